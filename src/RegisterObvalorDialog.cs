/*
 * Presents a fixed-size dialog with two read-only boxes, ten editable text boxes and a date
 * picker. On Load the ten text boxes are filled from settings, and Register's click handler writes
 * all ten back and saves them before the dialog returns OK. Cancel or Escape skips that handler,
 * so the stored settings stay as they were. The purchase date is never stored; it is read only
 * through DatePurchased.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Collects the registration details for an activated product. The caller sets
	/// ObvalorProductName and ActivationCode before showing it. The text fields start from the
	/// saved Reg* settings, and clicking Register (OK) saves them back before the caller reads
	/// them.
	/// </summary>
	public class RegisterObvalorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.Label lblProductName;
		/// <summary>
		/// Read-only and left out of the tab order; only ObvalorProductName fills it.
		/// </summary>
		private System.Windows.Forms.TextBox txtProductName;
		private System.Windows.Forms.Label lblActivationCode;
		private System.Windows.Forms.TextBox txtActivationCode;
		private System.Windows.Forms.Label lblFirstName;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.Label lblLastName;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.Label lblAddress1;
		private System.Windows.Forms.TextBox txtAddress1;
		private System.Windows.Forms.Label lblAddress2;
		private System.Windows.Forms.TextBox txtAddress2;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.Label lblState;
		private System.Windows.Forms.TextBox txtState;
		private System.Windows.Forms.Label lblZip;
		private System.Windows.Forms.TextBox txtZip;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.TextBox txtCountry;
		private System.Windows.Forms.Label lblEmailAddress;
		private System.Windows.Forms.TextBox txtEmailAddress;
		private System.Windows.Forms.Label lblDatePurchased;
		/// <summary>
		/// The picker starts at its default value, today's date, because Load does not set it.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dtpDatePurchased;
		private System.Windows.Forms.Label lblPurchasedFrom;
		private System.Windows.Forms.TextBox txtPurchasedFrom;
		/// <summary>
		/// This is the AcceptButton, so Enter also runs btnOK_Click. The Click handler runs before
		/// the OK result ends the dialog.
		/// </summary>
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The text box exists once the constructor has run, so the caller can set this before
		/// ShowDialog.
		/// </summary>
		public string ObvalorProductName
		{
			get { return txtProductName.Text; }
			set { txtProductName.Text = value; }
		}

		public string ActivationCode
		{
			get { return txtActivationCode.Text; }
			set { txtActivationCode.Text = value; }
		}

		/// <summary>
		/// The chosen purchase date in yyyy-MM-dd form, for example 2012-07-01.
		/// </summary>
		public string DatePurchased
		{
			// Short format changes only what the picker shows; this value never has a time part.
			get { return dtpDatePurchased.Value.ToString("yyyy-MM-dd"); }
		}

		/// <summary>
		/// The fields get their saved values at Load, not here, so reading the text boxes before
		/// the dialog is shown gives empty text.
		/// </summary>
		public RegisterObvalorDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.lblInstructions = new System.Windows.Forms.Label();
			this.lblProductName = new System.Windows.Forms.Label();
			this.txtProductName = new System.Windows.Forms.TextBox();
			this.lblActivationCode = new System.Windows.Forms.Label();
			this.txtActivationCode = new System.Windows.Forms.TextBox();
			this.lblFirstName = new System.Windows.Forms.Label();
			this.txtFirstName = new System.Windows.Forms.TextBox();
			this.lblLastName = new System.Windows.Forms.Label();
			this.txtLastName = new System.Windows.Forms.TextBox();
			this.lblAddress1 = new System.Windows.Forms.Label();
			this.txtAddress1 = new System.Windows.Forms.TextBox();
			this.lblAddress2 = new System.Windows.Forms.Label();
			this.txtAddress2 = new System.Windows.Forms.TextBox();
			this.lblCity = new System.Windows.Forms.Label();
			this.txtCity = new System.Windows.Forms.TextBox();
			this.lblState = new System.Windows.Forms.Label();
			this.txtState = new System.Windows.Forms.TextBox();
			this.lblZip = new System.Windows.Forms.Label();
			this.txtZip = new System.Windows.Forms.TextBox();
			this.lblCountry = new System.Windows.Forms.Label();
			this.txtCountry = new System.Windows.Forms.TextBox();
			this.lblEmailAddress = new System.Windows.Forms.Label();
			this.txtEmailAddress = new System.Windows.Forms.TextBox();
			this.lblDatePurchased = new System.Windows.Forms.Label();
			this.dtpDatePurchased = new System.Windows.Forms.DateTimePicker();
			this.lblPurchasedFrom = new System.Windows.Forms.Label();
			this.txtPurchasedFrom = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInstructions
			// 
			this.lblInstructions.Location = new System.Drawing.Point(12, 8);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(368, 32);
			this.lblInstructions.TabIndex = 19;
			this.lblInstructions.Text = "Enter your registration information and click Register.";
			this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblProductName
			// 
			this.lblProductName.Location = new System.Drawing.Point(12, 44);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.Size = new System.Drawing.Size(104, 20);
			this.lblProductName.TabIndex = 20;
			this.lblProductName.Text = "Product:";
			this.lblProductName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtProductName
			// 
			this.txtProductName.ReadOnly = true;
			this.txtProductName.Location = new System.Drawing.Point(120, 44);
			this.txtProductName.Name = "txtProductName";
			this.txtProductName.Size = new System.Drawing.Size(260, 20);
			this.txtProductName.TabStop = false;
			// 
			// lblActivationCode
			// 
			this.lblActivationCode.Location = new System.Drawing.Point(12, 68);
			this.lblActivationCode.Name = "lblActivationCode";
			this.lblActivationCode.Size = new System.Drawing.Size(104, 20);
			this.lblActivationCode.TabIndex = 21;
			this.lblActivationCode.Text = "Activation Code:";
			this.lblActivationCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtActivationCode
			// 
			this.txtActivationCode.ReadOnly = true;
			this.txtActivationCode.Location = new System.Drawing.Point(120, 68);
			this.txtActivationCode.Name = "txtActivationCode";
			this.txtActivationCode.Size = new System.Drawing.Size(260, 20);
			this.txtActivationCode.TabStop = false;
			// 
			// lblFirstName
			// 
			this.lblFirstName.Location = new System.Drawing.Point(12, 104);
			this.lblFirstName.Name = "lblFirstName";
			this.lblFirstName.Size = new System.Drawing.Size(104, 20);
			this.lblFirstName.TabIndex = 22;
			this.lblFirstName.Text = "First Name:";
			this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtFirstName
			// 
			this.txtFirstName.Location = new System.Drawing.Point(120, 104);
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Size = new System.Drawing.Size(260, 20);
			this.txtFirstName.TabIndex = 0;
			// 
			// lblLastName
			// 
			this.lblLastName.Location = new System.Drawing.Point(12, 128);
			this.lblLastName.Name = "lblLastName";
			this.lblLastName.Size = new System.Drawing.Size(104, 20);
			this.lblLastName.TabIndex = 23;
			this.lblLastName.Text = "Last Name:";
			this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtLastName
			// 
			this.txtLastName.Location = new System.Drawing.Point(120, 128);
			this.txtLastName.Name = "txtLastName";
			this.txtLastName.Size = new System.Drawing.Size(260, 20);
			this.txtLastName.TabIndex = 1;
			// 
			// lblAddress1
			// 
			this.lblAddress1.Location = new System.Drawing.Point(12, 152);
			this.lblAddress1.Name = "lblAddress1";
			this.lblAddress1.Size = new System.Drawing.Size(104, 20);
			this.lblAddress1.TabIndex = 24;
			this.lblAddress1.Text = "Address 1:";
			this.lblAddress1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtAddress1
			// 
			this.txtAddress1.Location = new System.Drawing.Point(120, 152);
			this.txtAddress1.Name = "txtAddress1";
			this.txtAddress1.Size = new System.Drawing.Size(260, 20);
			this.txtAddress1.TabIndex = 2;
			// 
			// lblAddress2
			// 
			this.lblAddress2.Location = new System.Drawing.Point(12, 176);
			this.lblAddress2.Name = "lblAddress2";
			this.lblAddress2.Size = new System.Drawing.Size(104, 20);
			this.lblAddress2.TabIndex = 25;
			this.lblAddress2.Text = "Address 2:";
			this.lblAddress2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtAddress2
			// 
			this.txtAddress2.Location = new System.Drawing.Point(120, 176);
			this.txtAddress2.Name = "txtAddress2";
			this.txtAddress2.Size = new System.Drawing.Size(260, 20);
			this.txtAddress2.TabIndex = 3;
			// 
			// lblCity
			// 
			this.lblCity.Location = new System.Drawing.Point(12, 200);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(104, 20);
			this.lblCity.TabIndex = 26;
			this.lblCity.Text = "City:";
			this.lblCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCity
			// 
			this.txtCity.Location = new System.Drawing.Point(120, 200);
			this.txtCity.Name = "txtCity";
			this.txtCity.Size = new System.Drawing.Size(260, 20);
			this.txtCity.TabIndex = 4;
			// 
			// lblState
			// 
			this.lblState.Location = new System.Drawing.Point(12, 224);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(104, 20);
			this.lblState.TabIndex = 27;
			this.lblState.Text = "State:";
			this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtState
			// 
			this.txtState.Location = new System.Drawing.Point(120, 224);
			this.txtState.Name = "txtState";
			this.txtState.Size = new System.Drawing.Size(260, 20);
			this.txtState.TabIndex = 5;
			// 
			// lblZip
			// 
			this.lblZip.Location = new System.Drawing.Point(12, 248);
			this.lblZip.Name = "lblZip";
			this.lblZip.Size = new System.Drawing.Size(104, 20);
			this.lblZip.TabIndex = 28;
			this.lblZip.Text = "Zip:";
			this.lblZip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtZip
			// 
			this.txtZip.Location = new System.Drawing.Point(120, 248);
			this.txtZip.Name = "txtZip";
			this.txtZip.Size = new System.Drawing.Size(260, 20);
			this.txtZip.TabIndex = 6;
			// 
			// lblCountry
			// 
			this.lblCountry.Location = new System.Drawing.Point(12, 272);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(104, 20);
			this.lblCountry.TabIndex = 29;
			this.lblCountry.Text = "Country:";
			this.lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCountry
			// 
			this.txtCountry.Location = new System.Drawing.Point(120, 272);
			this.txtCountry.Name = "txtCountry";
			this.txtCountry.Size = new System.Drawing.Size(260, 20);
			this.txtCountry.TabIndex = 7;
			// 
			// lblEmailAddress
			// 
			this.lblEmailAddress.Location = new System.Drawing.Point(12, 296);
			this.lblEmailAddress.Name = "lblEmailAddress";
			this.lblEmailAddress.Size = new System.Drawing.Size(104, 20);
			this.lblEmailAddress.TabIndex = 30;
			this.lblEmailAddress.Text = "Email Address:";
			this.lblEmailAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtEmailAddress
			// 
			this.txtEmailAddress.Location = new System.Drawing.Point(120, 296);
			this.txtEmailAddress.Name = "txtEmailAddress";
			this.txtEmailAddress.Size = new System.Drawing.Size(260, 20);
			this.txtEmailAddress.TabIndex = 8;
			// 
			// lblDatePurchased
			// 
			this.lblDatePurchased.Location = new System.Drawing.Point(12, 320);
			this.lblDatePurchased.Name = "lblDatePurchased";
			this.lblDatePurchased.Size = new System.Drawing.Size(104, 20);
			this.lblDatePurchased.TabIndex = 31;
			this.lblDatePurchased.Text = "Date Purchased:";
			this.lblDatePurchased.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dtpDatePurchased
			// 
			this.dtpDatePurchased.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDatePurchased.Location = new System.Drawing.Point(120, 320);
			this.dtpDatePurchased.Name = "dtpDatePurchased";
			this.dtpDatePurchased.Size = new System.Drawing.Size(260, 20);
			this.dtpDatePurchased.TabIndex = 9;
			// 
			// lblPurchasedFrom
			// 
			this.lblPurchasedFrom.Location = new System.Drawing.Point(12, 344);
			this.lblPurchasedFrom.Name = "lblPurchasedFrom";
			this.lblPurchasedFrom.Size = new System.Drawing.Size(104, 20);
			this.lblPurchasedFrom.TabIndex = 32;
			this.lblPurchasedFrom.Text = "Purchased From:";
			this.lblPurchasedFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtPurchasedFrom
			// 
			this.txtPurchasedFrom.Location = new System.Drawing.Point(120, 344);
			this.txtPurchasedFrom.Name = "txtPurchasedFrom";
			this.txtPurchasedFrom.Size = new System.Drawing.Size(260, 20);
			this.txtPurchasedFrom.TabIndex = 10;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(224, 380);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "Register";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(305, 380);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			// 
			// RegisterObvalorDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 415);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.lblProductName);
			this.Controls.Add(this.txtProductName);
			this.Controls.Add(this.lblActivationCode);
			this.Controls.Add(this.txtActivationCode);
			this.Controls.Add(this.lblFirstName);
			this.Controls.Add(this.txtFirstName);
			this.Controls.Add(this.lblLastName);
			this.Controls.Add(this.txtLastName);
			this.Controls.Add(this.lblAddress1);
			this.Controls.Add(this.txtAddress1);
			this.Controls.Add(this.lblAddress2);
			this.Controls.Add(this.txtAddress2);
			this.Controls.Add(this.lblCity);
			this.Controls.Add(this.txtCity);
			this.Controls.Add(this.lblState);
			this.Controls.Add(this.txtState);
			this.Controls.Add(this.lblZip);
			this.Controls.Add(this.txtZip);
			this.Controls.Add(this.lblCountry);
			this.Controls.Add(this.txtCountry);
			this.Controls.Add(this.lblEmailAddress);
			this.Controls.Add(this.txtEmailAddress);
			this.Controls.Add(this.lblDatePurchased);
			this.Controls.Add(this.dtpDatePurchased);
			this.Controls.Add(this.lblPurchasedFrom);
			this.Controls.Add(this.txtPurchasedFrom);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegisterObvalorDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register Obvalor";
			this.Load += new System.EventHandler(this.RegisterObvalorDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void RegisterObvalorDialog_Load(object sender, System.EventArgs e)
		{
			// The fields start from the details saved at the last registration.
			txtFirstName.Text = Properties.Settings.Default.RegFirstName;
			txtLastName.Text = Properties.Settings.Default.RegLastName;
			txtAddress1.Text = Properties.Settings.Default.RegAddress1;
			txtAddress2.Text = Properties.Settings.Default.RegAddress2;
			txtCity.Text = Properties.Settings.Default.RegCity;
			txtState.Text = Properties.Settings.Default.RegState;
			txtZip.Text = Properties.Settings.Default.RegZip;
			txtCountry.Text = Properties.Settings.Default.RegCountry;
			txtEmailAddress.Text = Properties.Settings.Default.RegEmailAddress;
			txtPurchasedFrom.Text = Properties.Settings.Default.RegPurchasedFrom;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The caller reads these settings as soon as the dialog returns OK.
			Properties.Settings.Default.RegFirstName = txtFirstName.Text;
			Properties.Settings.Default.RegLastName = txtLastName.Text;
			Properties.Settings.Default.RegAddress1 = txtAddress1.Text;
			Properties.Settings.Default.RegAddress2 = txtAddress2.Text;
			Properties.Settings.Default.RegCity = txtCity.Text;
			Properties.Settings.Default.RegState = txtState.Text;
			Properties.Settings.Default.RegZip = txtZip.Text;
			Properties.Settings.Default.RegCountry = txtCountry.Text;
			Properties.Settings.Default.RegEmailAddress = txtEmailAddress.Text;
			Properties.Settings.Default.RegPurchasedFrom = txtPurchasedFrom.Text;
			// Saving here lets the next dialog's Load start from these values; the product name,
			// the activation code and the date are not stored.
			Properties.Settings.Default.Save();
		}
	}
}
