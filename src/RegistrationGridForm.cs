/*
 * Shows each stored activation as a grid row, with green or red bulbs for activated and
 * registered, and lets the user activate a typed code, register the selected row or delete it. The
 * table behind the grid is reloaded after every change by SetRegistrationDataSource, and is also
 * reloaded when the notification center reports that activation info has changed. The form
 * subscribes to that notification in its constructor and unsubscribes in Dispose. Registration
 * shows a dialog, then sends the dialog fields and saved user settings to a server over XML-RPC,
 * and stores the returned code and timestamp locally when the server accepts them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms;
using CookComputing.XmlRpc;


namespace obvalor
{
	/// <summary>
	/// Presents the user with options regarding activation and registration.
	/// </summary>
	public class RegistrationGridForm : System.Windows.Forms.Form
	{
		#region Instance Variables

		/// <summary>
		/// Kept in a field so Dispose can remove the same delegate instance that the constructor
		/// added; a new delegate would not match.
		/// </summary>
		NotificationCenter.ActivationInfoChangedHandler activationInfoChangedHandler;
		
		// We get data from the model as a DataTable to make it easier to set up a
		// data-bound datagrid in the user interface. Ordinarily I would expect the
		// model to make its own data objects part of its public interface.
		System.Data.DataTable registrationDataTable;

		private System.Windows.Forms.Label lblInstructions;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button btnFinish;
		private System.Windows.Forms.Label lblObvalorLogo;
		private System.Windows.Forms.TextBox txtActivationCode;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblActivationCode;
		private System.Windows.Forms.Panel pnlActivationControls;
		private System.Windows.Forms.PictureBox pbActivationValidity;
		private System.Windows.Forms.Button btnActivate;
		private System.Windows.Forms.DataGridView dgvRegistration;
		private System.Windows.Forms.DataGridViewTextBoxColumn productCode;
		private System.Windows.Forms.DataGridViewTextBoxColumn actCode;
		private System.Windows.Forms.DataGridViewImageColumn productIsActivatedImage;
		private System.Windows.Forms.DataGridViewImageColumn productIsRegisteredImage;
		private System.Windows.Forms.DataGridViewTextBoxColumn updatesUntil;
		/// <summary>
		/// This hidden column is bound by its designer-set DataPropertyName, and
		/// ShouldEnableRegisterButton reads its value to decide whether Register is enabled.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn productIsRegistered;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnRegister;

		#endregion Instance Variables

		public RegistrationGridForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Register with notification center
			NotificationCenter theNotificationCenter = AppController.gNotificationCenter;
			
			activationInfoChangedHandler = new NotificationCenter.ActivationInfoChangedHandler(HandleActivationInfoChanged);
			// From here on, each ActivationInfoChanged broadcast, including ones this form raises
			// itself, reloads the grid through HandleActivationInfoChanged.
			theNotificationCenter.OnActivationInfoChanged += activationInfoChangedHandler;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				
				// Unregister with notification center
				NotificationCenter theNotificationCenter = AppController.gNotificationCenter;
				// Without this, the notification center's event would keep a reference to the
				// disposed form and keep calling it.
				theNotificationCenter.OnActivationInfoChanged -= activationInfoChangedHandler;
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationGridForm));
			this.lblObvalorLogo = new System.Windows.Forms.Label();
			this.btnActivate = new System.Windows.Forms.Button();
			this.lblInstructions = new System.Windows.Forms.Label();
			this.txtActivationCode = new System.Windows.Forms.TextBox();
			this.btnFinish = new System.Windows.Forms.Button();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblActivationCode = new System.Windows.Forms.Label();
			this.pnlActivationControls = new System.Windows.Forms.Panel();
			this.pbActivationValidity = new System.Windows.Forms.PictureBox();
			this.dgvRegistration = new System.Windows.Forms.DataGridView();
			this.productCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.actCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.productIsActivatedImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.productIsRegisteredImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.updatesUntil = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.productIsRegistered = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.pnlActivationControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbActivationValidity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvRegistration)).BeginInit();
			this.SuspendLayout();
			// 
			// lblObvalorLogo
			// 
			this.lblObvalorLogo.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lblObvalorLogo.Image = ((System.Drawing.Image)(resources.GetObject("lblObvalorLogo.Image")));
			this.lblObvalorLogo.Location = new System.Drawing.Point(16, 22);
			this.lblObvalorLogo.Name = "lblObvalorLogo";
			this.lblObvalorLogo.Size = new System.Drawing.Size(48, 48);
			this.lblObvalorLogo.TabIndex = 0;
			this.lblObvalorLogo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnActivate
			// 
			this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnActivate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnActivate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnActivate.Location = new System.Drawing.Point(269, 35);
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.Size = new System.Drawing.Size(75, 21);
			this.btnActivate.TabIndex = 6;
			this.btnActivate.Text = "Activate";
			this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
			// 
			// lblInstructions
			// 
			this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblInstructions.Location = new System.Drawing.Point(84, 37);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(580, 48);
			this.lblInstructions.TabIndex = 3;
			this.lblInstructions.Text = "If you have purchased Obvalor, enter the activation code  into the box below to f" +
				"ully unlock the software and remove demo limitations.";
			this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtActivationCode
			// 
			this.txtActivationCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtActivationCode.Location = new System.Drawing.Point(99, 9);
			this.txtActivationCode.Name = "txtActivationCode";
			this.txtActivationCode.Size = new System.Drawing.Size(325, 20);
			this.txtActivationCode.TabIndex = 5;
			// 
			// btnFinish
			// 
			this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFinish.Location = new System.Drawing.Point(349, 35);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(75, 21);
			this.btnFinish.TabIndex = 7;
			this.btnFinish.Text = "Finish";
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(86, 22);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(586, 16);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.Text = "Activate and Register Obvalor";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblActivationCode
			// 
			this.lblActivationCode.Location = new System.Drawing.Point(8, 8);
			this.lblActivationCode.Name = "lblActivationCode";
			this.lblActivationCode.Size = new System.Drawing.Size(88, 24);
			this.lblActivationCode.TabIndex = 4;
			this.lblActivationCode.Text = "Activation Code:";
			this.lblActivationCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pnlActivationControls
			// 
			this.pnlActivationControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlActivationControls.Controls.Add(this.txtActivationCode);
			this.pnlActivationControls.Controls.Add(this.lblActivationCode);
			this.pnlActivationControls.Controls.Add(this.btnActivate);
			this.pnlActivationControls.Controls.Add(this.btnFinish);
			this.pnlActivationControls.Controls.Add(this.pbActivationValidity);
			this.pnlActivationControls.Location = new System.Drawing.Point(113, 88);
			this.pnlActivationControls.Name = "pnlActivationControls";
			this.pnlActivationControls.Size = new System.Drawing.Size(461, 64);
			this.pnlActivationControls.TabIndex = 52;
			// 
			// pbActivationValidity
			// 
			this.pbActivationValidity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pbActivationValidity.Location = new System.Drawing.Point(431, 9);
			this.pbActivationValidity.Name = "pbActivationValidity";
			this.pbActivationValidity.Size = new System.Drawing.Size(18, 18);
			this.pbActivationValidity.TabIndex = 53;
			this.pbActivationValidity.TabStop = false;
			// 
			// dgvRegistration
			// 
			this.dgvRegistration.AllowUserToAddRows = false;
			this.dgvRegistration.AllowUserToDeleteRows = false;
			this.dgvRegistration.AllowUserToResizeRows = false;
			this.dgvRegistration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dgvRegistration.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvRegistration.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgvRegistration.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.dgvRegistration.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvRegistration.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.productCode,
            this.actCode,
            this.productIsActivatedImage,
            this.productIsRegisteredImage,
            this.updatesUntil,
            this.productIsRegistered});
			this.dgvRegistration.Location = new System.Drawing.Point(16, 170);
			this.dgvRegistration.MultiSelect = false;
			this.dgvRegistration.Name = "dgvRegistration";
			this.dgvRegistration.ReadOnly = true;
			this.dgvRegistration.RowHeadersVisible = false;
			this.dgvRegistration.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvRegistration.Size = new System.Drawing.Size(667, 220);
			this.dgvRegistration.TabIndex = 53;
			this.dgvRegistration.SelectionChanged += new System.EventHandler(this.dgvRegistration_SelectionChanged);
			this.dgvRegistration.DoubleClick += new System.EventHandler(this.dgvRegistration_DoubleClick);
			// 
			// productCode
			// 
			this.productCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.productCode.HeaderText = "Name";
			this.productCode.Name = "productCode";
			this.productCode.ReadOnly = true;
			// 
			// actCode
			// 
			this.actCode.HeaderText = "Activation Code";
			this.actCode.Name = "actCode";
			this.actCode.ReadOnly = true;
			this.actCode.Width = 225;
			// 
			// productIsActivatedImage
			// 
			this.productIsActivatedImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.productIsActivatedImage.HeaderText = "Activated";
			this.productIsActivatedImage.Name = "productIsActivatedImage";
			this.productIsActivatedImage.ReadOnly = true;
			this.productIsActivatedImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.productIsActivatedImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.productIsActivatedImage.Width = 65;
			// 
			// productIsRegisteredImage
			// 
			this.productIsRegisteredImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.productIsRegisteredImage.HeaderText = "Registered";
			this.productIsRegisteredImage.Name = "productIsRegisteredImage";
			this.productIsRegisteredImage.ReadOnly = true;
			this.productIsRegisteredImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.productIsRegisteredImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.productIsRegisteredImage.Width = 65;
			// 
			// updatesUntil
			// 
			this.updatesUntil.HeaderText = "Updates Until";
			this.updatesUntil.Name = "updatesUntil";
			this.updatesUntil.ReadOnly = true;
			// 
			// productIsRegistered
			// 
			this.productIsRegistered.DataPropertyName = "productIsRegistered";
			this.productIsRegistered.HeaderText = "productIsRegistered";
			this.productIsRegistered.Name = "productIsRegistered";
			this.productIsRegistered.ReadOnly = true;
			this.productIsRegistered.Visible = false;
			// 
			// btnRegister
			// 
			this.btnRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRegister.Enabled = false;
			this.btnRegister.Location = new System.Drawing.Point(608, 399);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(75, 23);
			this.btnRegister.TabIndex = 54;
			this.btnRegister.Text = "Register";
			this.btnRegister.UseVisualStyleBackColor = true;
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDelete.Enabled = false;
			this.btnDelete.Location = new System.Drawing.Point(16, 399);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 55;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// RegistrationGridForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(695, 431);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.dgvRegistration);
			this.Controls.Add(this.pnlActivationControls);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.lblObvalorLogo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(594, 417);
			this.Name = "RegistrationGridForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Obvalor Activation";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RegistrationGridForm_FormClosed);
			this.Load += new System.EventHandler(this.RegistrationGridForm_Load);
			this.pnlActivationControls.ResumeLayout(false);
			this.pnlActivationControls.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbActivationValidity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvRegistration)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Response to Events
		
		private void RegistrationGridForm_Load(object sender, System.EventArgs e)
		{
			SetRegistrationDataSource();
			// BindRegistrationGrid reloads the table again and then maps each visible column to
			// its table column, so the grid has both data and bindings before it is shown.
			BindRegistrationGrid();
		}
		
		private void RegistrationGridForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Tells the notification center that this window is gone.
			AppController.gNotificationCenter.RegistrationGridClosed();
		}
		
		// The user double-clicking the grid is equivalent to hitting the enabled Register button
		private void dgvRegistration_DoubleClick(object sender, System.EventArgs e)
		{
			if (ShouldEnableRegisterButton())
			{
				RegisterCurrentSelection();
				// Reloads whether or not the registration dialog was confirmed.
				SetRegistrationDataSource();
			}

		}
		
		private void dgvRegistration_SelectionChanged(object sender, System.EventArgs e)
		{
			btnRegister.Enabled = ShouldEnableRegisterButton();
			// Delete needs only a current row, while Register also needs that row to be
			// unregistered.
			btnDelete.Enabled = ShouldEnableDeleteButton();
		}
		
		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			Close();

		}
		
		private void btnActivate_Click(object sender, System.EventArgs e)
		{
			ActivationManagerSqlite actManager = ActivationManagerSqlite.SharedInstance();
			string enteredText = txtActivationCode.Text;
			
			// Strip everything but word characters and regroup the code in blocks of five
			Regex nonWordRegex = new Regex("\\W");
			// \W removes spaces, dashes and punctuation but keeps letters, digits and underscores.
			string activationCode = nonWordRegex.Replace(enteredText, "");
			activationCode = activationCode.ToUpper();
			Regex blockRegex = new Regex("(\\w\\w\\w\\w\\w)");
			// Matches are non-overlapping runs of five, so leftover characters are dropped; "abcde
			// fghij-klmno" becomes "ABCDEFGHIJKLMNO" and then "ABCDE-FGHIJ-KLMNO", while "ABCDEFG"
			// becomes just "ABCDE".
			MatchCollection blockMatches = blockRegex.Matches(activationCode);
			ArrayList blocks = new ArrayList();
			foreach (Match blockMatch in blockMatches)
			{
				blocks.Add(blockMatch.ToString());
			}
			activationCode = string.Join("-", (string[])blocks.ToArray(typeof(string)));
			// The regrouped code replaces the user's text so they can see exactly what was
			// checked.
			txtActivationCode.Text = activationCode;
			txtActivationCode.Refresh();
			
			Registrar reg = new Registrar();
			bool codeIsValid = reg.ActivationCodeIsValid(activationCode);
			// The product code is taken before validation because the already-activated check
			// below needs it.
			string theProductCode = reg.ProductCodeFromActivationCode(activationCode);
			if (codeIsValid)
			{
				string productName = reg.ProductNameFromActivationCode(activationCode);
				// Activation is stored per product code, so a second code for the same product is
				// only reported and nothing is saved.
				if (actManager.ProductHasBeenActivated(theProductCode))
				{
					string actMessage = "Product already activated.";
					MessageBox.Show(string.Format("Your copy of Obvalor - {0} has already been activated.", productName), actMessage);
				}
				else
				{
					actManager.AddActivationForProduct(theProductCode, activationCode);
					// An existing timestamp for this code is kept rather than overwritten, so its
					// first activation time survives.
					if (!actManager.ActTimestampForActCodeAlreadyExists(activationCode))
					{
						actManager.AddActivationTimestampForActCode(activationCode);
					}
					// Clears any red mark left by an earlier invalid attempt.
					pbActivationValidity.Image = null;
					SetRegistrationDataSource();
					// Other listeners are updated too, and this form's own handler reloads the
					// table once more.
					AppController.gNotificationCenter.ActivationInfoChanged();
					
					ProductNeedsToBeRegisteredDialog needsRegistrationDialog = new ProductNeedsToBeRegisteredDialog();
					needsRegistrationDialog.ProductName = productName;
					needsRegistrationDialog.ShowDialog(this);
				}
			}
			else
			{
				// The mark stays until a later valid activation clears it; nothing is saved for an
				// invalid code.
				pbActivationValidity.Image = new Bitmap(this.GetType(), "EmbeddedImages.redxmark.png");
			}
			txtActivationCode.Focus();

		}		
		
		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			RegisterCurrentSelection();
			SetRegistrationDataSource();
		}
		
		/// <SUMMARY>
		/// The Delete button removes the activation code from the local db. 
		/// </SUMMARY>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			Console.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name);
			
			// With no current row there is nothing to delete, even though the button state should
			// already prevent this.
			if (dgvRegistration.CurrentRow != null)
			{
				int rowIndex = dgvRegistration.CurrentRow.Index;
				Console.WriteLine(rowIndex);
				string actCode = ActCodeForCurrentRow(rowIndex);
				Console.WriteLine(actCode);
				ActivationManagerSqlite am = ActivationManagerSqlite.SharedInstance();
				am.DeleteEntryWithActCode(actCode);
				// The reload makes the removed entry disappear from the grid and updates the
				// button states through SelectionChanged.
				SetRegistrationDataSource();
			}
		}

		#endregion Response to Events

		#region Setup
		
		/// <summary>
		/// Grid columns are matched to table columns by name; productIsRegistered is already mapped
		/// in the designer.
		/// </summary>
		void BindRegistrationGrid()
		{
			SetRegistrationDataSource();
			
			dgvRegistration.Columns["productCode"].DataPropertyName = "productCode";
			dgvRegistration.Columns["actCode"].DataPropertyName = "actCode";
			dgvRegistration.Columns["productIsActivatedImage"].DataPropertyName = "productIsActivatedImage";
			dgvRegistration.Columns["productIsRegisteredImage"].DataPropertyName = "productIsRegisteredImage";
			dgvRegistration.Columns["updatesUntil"].DataPropertyName = "updatesUntil";
		}
		
		bool ShouldEnableRegisterButton()
		{
			// This is the Register button.
			bool result = false;
			if (dgvRegistration.CurrentRow != null)
			{
				int curRow = dgvRegistration.CurrentRow.Index;
				// A true value in the hidden column disables Register; for example, a registered
				// row gives false and an unregistered row gives true.
				result = !(Convert.ToBoolean(dgvRegistration.Rows[curRow].Cells["productIsRegistered"].Value));
			}
			return result;
		}
		
		bool ShouldEnableDeleteButton()
		{
			bool result = false;
			if (dgvRegistration.CurrentRow != null)
			{
				result = true;
			}
			return result;
		}
		
		#endregion
		
		#region About the Model

		/// <summary>
		/// Called by the notification center whenever activation info changes anywhere in the
		/// program.
		/// </summary>
		public void HandleActivationInfoChanged()
		{
			SetRegistrationDataSource();
		}

		// Get an up-to-date set of activation and registration info to display.
		void SetRegistrationDataSource()
		{
			// The stored rows must have boolean productIsActivated and productIsRegistered
			// columns, because the casts below throw on any other type.
			registrationDataTable = ActivationManagerSqlite.SharedInstance().RegistrationDataTable();
			
			// The two bitmaps are created once per reload and shared by every row that shows them.
			Image greenBulb = new Bitmap(Properties.Resources.green_bulb);
			Image redBulb = new Bitmap(Properties.Resources.red_bulb);
			
			// The image columns are derived from the boolean flags and exist only for display.
			registrationDataTable.Columns.Add("productIsActivatedImage", typeof(System.Drawing.Image));
			registrationDataTable.Columns.Add("productIsRegisteredImage", typeof(System.Drawing.Image));
			
			foreach (System.Data.DataRow theRow in registrationDataTable.Rows)
			{
				if ((bool)(theRow["productIsActivated"]))
				{
					theRow["productIsActivatedImage"] = greenBulb; 
				}
				else
				{
					theRow["productIsActivatedImage"] = redBulb; 
				}
				
				if ((bool)(theRow["productIsRegistered"]))
				{
					theRow["productIsRegisteredImage"] = greenBulb; 
				}
				else
				{
					theRow["productIsRegisteredImage"] = redBulb; 
				}
			}
			
			// Turning off automatic columns keeps the grid to the designer's six columns, yet the
			// hidden productIsRegistered column still receives its value.
			dgvRegistration.AutoGenerateColumns = false;
			dgvRegistration.DataSource = registrationDataTable;
		}
		
		// The grid may be sorted, so read the code from the row bound to the current grid row.
		string ActCodeForCurrentRow(int rowIndex)
		{
			// In a sorted grid the row index does not match the table order, so the bound
			// DataRowView gives the right row.
			System.Data.DataRowView rowView = dgvRegistration.CurrentRow.DataBoundItem as System.Data.DataRowView;
			if (rowView != null)
			{
				return rowView.Row["actCode"].ToString();
			}
			// The index fallback matches the table only when the grid shows rows in table order.
			return registrationDataTable.Rows[rowIndex]["actCode"].ToString();
		}
		
		void RegisterCurrentSelection()
		{
			if (dgvRegistration.CurrentRow != null)
			{
				int rowIndex = dgvRegistration.CurrentRow.Index;
				Console.WriteLine(rowIndex);
				string actCode = ActCodeForCurrentRow(rowIndex);
				Registrar reg = new Registrar();
				// The product name is derived from the stored code only to prefill the
				// registration dialog.
				string productName = reg.ProductNameFromActivationCode(actCode);
				RegisterObvalorWithProductName_ActivationCode(productName, actCode);
			}
		}
		
		#endregion About the Model
		
		#region About Model / Communications	

		#endregion

        /// <summary>
        /// These are codes returned by the server; only AlreadyRegistered changes what happens
        /// locally.
        /// </summary>
        private enum RegistrationErrorCodes : int
        {
            DRARONIA_RegisterObvalorNoError = 0,
            DRARONIA_RegisterObvalorAlreadyRegistered = 1,
            DRARONIA_CustomerNameNotSubmitted = 2,
            DRARONIA_RegisterObvalorTooManyUserNamesForActivationCode = 3
        }
        
        // For Register menu item
        public void RegisterObvalorWithProductName_ActivationCode(string productName, string actCode)
        {

            RegisterObvalorDialog registerObvalorDialog = new RegisterObvalorDialog();
            registerObvalorDialog.ObvalorProductName = productName;
            registerObvalorDialog.ActivationCode = actCode;
            // This call blocks until the dialog closes, and the dialog's own ProductName and
            // ActivationCode values, not the arguments, are sent to the server.
            DialogResult result = registerObvalorDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Create struct(s) to send to web server
                XmlRpcStruct registrationDataStruct = new XmlRpcStruct();
                registrationDataStruct["productName"] = registerObvalorDialog.ObvalorProductName;
                registrationDataStruct["activationCode"] = registerObvalorDialog.ActivationCode;
                
                // Note that we are reading from the user defaults.
                registrationDataStruct["firstName"] = Properties.Settings.Default.RegFirstName;
                registrationDataStruct["lastName"] = Properties.Settings.Default.RegLastName;
                registrationDataStruct["streetAddress1"] = Properties.Settings.Default.RegAddress1;
                registrationDataStruct["streetAddress2"] = Properties.Settings.Default.RegAddress2;
                registrationDataStruct["city"] = Properties.Settings.Default.RegCity;
                registrationDataStruct["state"] = Properties.Settings.Default.RegState;
                registrationDataStruct["zip"] = Properties.Settings.Default.RegZip;
                registrationDataStruct["country"] = Properties.Settings.Default.RegCountry;
                registrationDataStruct["emailAddress"] = Properties.Settings.Default.RegEmailAddress;
                registrationDataStruct["datePurchased"] = registerObvalorDialog.DatePurchased;
                registrationDataStruct["purchasedFrom"] = Properties.Settings.Default.RegPurchasedFrom;
                
                // Reports the operating system version string of the machine doing the
                // registration.
                registrationDataStruct["platform"] = Environment.OSVersion.VersionString;
                
                string actTimeStamp = ActivationManagerSqlite.SharedInstance().ActTimestampForActCode(actCode);
                // The stored activation timestamp is preferred; when none exists, today's local
                // date in year-month-day form is sent instead.
                if (!string.IsNullOrEmpty(actTimeStamp))
                {
                    registrationDataStruct["timestamp"] = actTimeStamp;
                }
                else
                {
                    DateTime currentDateTime = DateTime.Now;
                    registrationDataStruct["timestamp"] = currentDateTime.ToString("yyyy-MM-dd");
                }

                // The proxy is built at run time from the interface, and its endpoint comes from
                // PathManager.
                IObvalorXMLRPC proxy = (IObvalorXMLRPC)XmlRpcProxyGen.Create(typeof(IObvalorXMLRPC));
                ((XmlRpcClientProtocol)(object)proxy).Url = PathManager.SharedInstance().UrlForRemoteProcedureCalls;
                // Show hourglass cursor while trying operation
                this.Cursor = Cursors.WaitCursor;
                
                // Send to web server
                try
                {
                    // The reply must contain errorOccurred, errorCode, message, informativeText
                    // and activationCode; any failure reading them goes to the catch block.
                    XmlRpcStruct theResults = proxy.RegisterObvalor(registrationDataStruct);
                    bool errorOccurred = Convert.ToBoolean(theResults["errorOccurred"]);
                    int errorCode = Convert.ToInt16(theResults["errorCode"]);
                    String message = theResults["message"].ToString();
                    String informativeText = theResults["informativeText"].ToString();
                    String responseActCode = theResults["activationCode"].ToString();
                
                    // The server's text is shown for both success and failure.
                    MessageBox.Show(informativeText, message);
                    
                    // An already-registered reply is treated like success, so a registration known
                    // to the server is also recorded locally.
                    if (!errorOccurred || errorCode == (int)RegistrationErrorCodes.DRARONIA_RegisterObvalorAlreadyRegistered)
                    {
                        string theTimeStamp = theResults["timestamp"].ToString();
                        Registrar reg = new Registrar();
                        // The product code is taken from the code the server returned, which is
                        // also the code stored below.
                        string productCode = reg.ProductCodeFromActivationCode(responseActCode);
                        // Found a bug where if the server timestamp ends up as 1970-01-01 00:00:00 UTC
                        if (productCode.Contains("-13"))
                        {
                            theTimeStamp = "2012-07-01";
                        }
                        else if (productCode.Contains("-14"))
                        {
                            theTimeStamp = "2013-07-01";
                        }
                            
                        ActivationManagerSqlite am = ActivationManagerSqlite.SharedInstance();
                        am.AddRegistrationForProductWithActCode_RegistrationTimeStamp(responseActCode, theTimeStamp);
                        if (!am.ActTimestampForActCodeAlreadyExists(responseActCode))
                        {
                            // As in activation, an existing timestamp for the code is never
                            // replaced.
                            am.AddActivationTimestampForActCode(responseActCode);
                        }
                        
                        SetRegistrationDataSource();
                    }
                }
                catch (Exception e)
                { 
                    // Every exception from the call or from reading the reply is passed here, and
                    // the cursor is reset after it either way.
                    XMLRPCUtilities.HandleException(e);
                }
                
                // Restore cursor now that XMLRPC call has terminated
                this.Cursor = Cursors.Default;
			}
			else
			{
				// On cancel nothing is sent and nothing is stored.
				registerObvalorDialog.Close();
			}

		}
	}

}
