namespace obvalor
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Allows users to select a product (e.g., "Obvalor PPL"), one of the databases
	/// shipping with that product (e.g., 2.0.6), and a specific test within that database 
	/// (i.e., presumably a set of a specific number of questions randomly selected from among
	/// the database query results) 
	/// Changes of the selected database repopulate the test names, which in turn
	/// update the "Take Test" and "Study" buttons.
	/// </summary>
	public class ChooseQuizForm : System.Windows.Forms.Form
	{


	private System.Windows.Forms.ComboBox comboBoxDatabase;
	private System.Windows.Forms.ComboBox comboBoxTestName;
	private System.Windows.Forms.Label lblCopyright;
	private System.Windows.Forms.Button buttonCreateStudy;
	private System.Windows.Forms.Button buttonTakeTest;
	private System.Windows.Forms.Label slblProduct;
	private System.Windows.Forms.ComboBox comboBoxProduct;
	private System.Windows.Forms.Label slblDatabase;
	private System.Windows.Forms.Label slblTestName;
	private System.Windows.Forms.Label lblVersion;
	private System.Windows.Forms.Label lblDatabaseReleaseInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private NotificationCenter.ActivationInfoChangedHandler activationInfoChangedHandler;
		private NotificationCenter.UpdateCompletedSuccessfullyHandler updateCompletedSuccessfullyHandler;
		private NotificationCenter.InitLockDownStateHandler initLockDownStateHandler;
		private NotificationCenter.ReleaseLockDownStateHandler releaseLockDownStateHandler;
		// True from a lock-down notification until its release, so refilling the tests keeps Study locked.
		private bool lockedDown;

#region Bindables

		// Expose the bool indicating if there are more than one 
		// products registered.
		public bool MultipleProductsRegistered
		{
			get
			{
				// A single valid code counts the same as none, so the product selector is hidden
				// both when there is only the demo product and when there is one registered
				// product.
				if (ActivationManagerSqlite.SharedInstance().ValidActivationCodes().Count <= 1)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Support data binding of MultipleProductsRegistered.
		/// </summary>
		public event EventHandler MultipleProductsRegisteredChanged;
		/// <summary>
		/// Support data binding of MultipleProductsRegistered.
		/// </summary>
		protected virtual void OnMultipleProductsRegisteredChanged()
		{
			if (MultipleProductsRegisteredChanged != null)
			{
				MultipleProductsRegisteredChanged(this, EventArgs.Empty);
			}
		}

		// Expose the bool indicating if the active product is a multi-database product.
			public bool CurrentProductIsMultiDatabaseProduct
		{
			get
			{
				ObvalorInfoManager infoMgr = ObvalorInfoManager.SharedInstance();
				string currentProduct = AppController.SharedInstance().ActiveObvalorProduct.ProductName;
				// This reads the active product, so it must only be evaluated after a product has
				// been set in comboBoxProduct_SelectedIndexChanged.
				if (infoMgr.ProductIsSingleDatabaseProduct(currentProduct))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Support data binding of CurrentProductIsMultiDatabaseProduct.
		/// </summary>
		public event EventHandler CurrentProductIsMultiDatabaseProductChanged;
		/// <summary>
		/// Support data binding of CurrentProductIsMultiDatabaseProduct.
		/// </summary>
		protected virtual void OnCurrentProductIsMultiDatabaseProductChanged()
		{
			if (CurrentProductIsMultiDatabaseProductChanged != null)
			{
				CurrentProductIsMultiDatabaseProductChanged(this, EventArgs.Empty);
			}
		}

		// Expose the version number as a bindable property.
		public string Version{ get{ return "version " + AppController.SharedInstance().BuildID;} }

#endregion    // Bindable


		/// <summary>
		/// Ctor supporting the Singleton implementation.
		/// </summary>
		private ChooseQuizForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			NotificationCenter notiCenter = AppController.gNotificationCenter;

			// Register for notification.
			this.activationInfoChangedHandler = new NotificationCenter.ActivationInfoChangedHandler(HandleActivationInfoChanged);
			notiCenter.OnActivationInfoChanged += this.activationInfoChangedHandler;

			// Register for notification.
			this.updateCompletedSuccessfullyHandler = new NotificationCenter.UpdateCompletedSuccessfullyHandler(HandleUpdateCompletedSuccessfully);
			notiCenter.OnUpdateCompletedSuccessfully += this.updateCompletedSuccessfullyHandler;

			// Register for notification to LOCK.
			this.initLockDownStateHandler = new NotificationCenter.InitLockDownStateHandler(HandleInitLockDownState);
			notiCenter.OnInitLockDownState += this.initLockDownStateHandler;

			// Register for notification to UNLOCK.
			this.releaseLockDownStateHandler = new NotificationCenter.ReleaseLockDownStateHandler(HandleReleaseLockDownState);
			notiCenter.OnReleaseLockDownState += this.releaseLockDownStateHandler;
		}

		/// <summary>
		/// Supports the Singleton implementation.
		/// </summary>
		/// <returns></returns>
		public static ChooseQuizForm SharedInstance()
		{
			return instance;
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
				// Only two of the four subscriptions are removed here. The lock-down handlers stay
				// attached to the notification center after disposal.
				NotificationCenter notiCenter = AppController.gNotificationCenter;
				notiCenter.OnActivationInfoChanged -= this.activationInfoChangedHandler;
				notiCenter.OnUpdateCompletedSuccessfully -= this.updateCompletedSuccessfullyHandler;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseQuizForm));
			this.slblDatabase = new System.Windows.Forms.Label();
			this.slblTestName = new System.Windows.Forms.Label();
			this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
			this.comboBoxTestName = new System.Windows.Forms.ComboBox();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.buttonCreateStudy = new System.Windows.Forms.Button();
			this.buttonTakeTest = new System.Windows.Forms.Button();
			this.slblProduct = new System.Windows.Forms.Label();
			this.comboBoxProduct = new System.Windows.Forms.ComboBox();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblDatabaseReleaseInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// slblDatabase
			// 
			this.slblDatabase.BackColor = System.Drawing.Color.Transparent;
			this.slblDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.slblDatabase.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.slblDatabase.Location = new System.Drawing.Point(113, 264);
			this.slblDatabase.Name = "slblDatabase";
			this.slblDatabase.Size = new System.Drawing.Size(131, 23);
			this.slblDatabase.TabIndex = 0;
			this.slblDatabase.Text = "Database:";
			this.slblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// slblTestName
			// 
			this.slblTestName.BackColor = System.Drawing.Color.Transparent;
			this.slblTestName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.slblTestName.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.slblTestName.Location = new System.Drawing.Point(129, 304);
			this.slblTestName.Name = "slblTestName";
			this.slblTestName.Size = new System.Drawing.Size(115, 24);
			this.slblTestName.TabIndex = 1;
			this.slblTestName.Text = "Test Name:";
			this.slblTestName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxDatabase
			// 
			this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxDatabase.Location = new System.Drawing.Point(249, 264);
			this.comboBoxDatabase.Name = "comboBoxDatabase";
			this.comboBoxDatabase.Size = new System.Drawing.Size(323, 24);
			this.comboBoxDatabase.TabIndex = 2;
			this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
			// 
			// comboBoxTestName
			// 
			this.comboBoxTestName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTestName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxTestName.Location = new System.Drawing.Point(249, 304);
			this.comboBoxTestName.Name = "comboBoxTestName";
			this.comboBoxTestName.Size = new System.Drawing.Size(323, 24);
			this.comboBoxTestName.TabIndex = 3;
			this.comboBoxTestName.SelectedIndexChanged += new System.EventHandler(this.comboBoxTestName_SelectedIndexChanged);
			// 
			// lblCopyright
			// 
			this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
			this.lblCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCopyright.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblCopyright.Location = new System.Drawing.Point(195, 395);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(384, 18);
			this.lblCopyright.TabIndex = 4;
			this.lblCopyright.Text = "©Copyright 2026 Example Learning Press, Inc.";
			this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonCreateStudy
			// 
			this.buttonCreateStudy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCreateStudy.Location = new System.Drawing.Point(349, 354);
			this.buttonCreateStudy.Name = "buttonCreateStudy";
			this.buttonCreateStudy.Size = new System.Drawing.Size(104, 24);
			this.buttonCreateStudy.TabIndex = 5;
			this.buttonCreateStudy.Text = "Study";
			this.buttonCreateStudy.Click += new System.EventHandler(this.buttonCreateStudy_Click);
			// 
			// buttonTakeTest
			// 
			this.buttonTakeTest.BackColor = System.Drawing.SystemColors.Control;
			this.buttonTakeTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonTakeTest.Location = new System.Drawing.Point(469, 354);
			this.buttonTakeTest.Name = "buttonTakeTest";
			this.buttonTakeTest.Size = new System.Drawing.Size(104, 24);
			this.buttonTakeTest.TabIndex = 6;
			this.buttonTakeTest.Text = "Take a Test";
			this.buttonTakeTest.UseVisualStyleBackColor = false;
			this.buttonTakeTest.Click += new System.EventHandler(this.buttonTakeTest_Click);
			// 
			// slblProduct
			// 
			this.slblProduct.BackColor = System.Drawing.Color.Transparent;
			this.slblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.slblProduct.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.slblProduct.Location = new System.Drawing.Point(118, 224);
			this.slblProduct.Name = "slblProduct";
			this.slblProduct.Size = new System.Drawing.Size(123, 23);
			this.slblProduct.TabIndex = 0;
			this.slblProduct.Text = "Product:";
			this.slblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxProduct
			// 
			this.comboBoxProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxProduct.Location = new System.Drawing.Point(249, 224);
			this.comboBoxProduct.Name = "comboBoxProduct";
			this.comboBoxProduct.Size = new System.Drawing.Size(323, 24);
			this.comboBoxProduct.TabIndex = 2;
			this.comboBoxProduct.SelectedIndexChanged += new System.EventHandler(this.comboBoxProduct_SelectedIndexChanged);
			// 
			// lblVersion
			// 
			this.lblVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVersion.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblVersion.Location = new System.Drawing.Point(389, 443);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(190, 18);
			this.lblVersion.TabIndex = 7;
			this.lblVersion.Text = "version info";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDatabaseReleaseInfo
			// 
			this.lblDatabaseReleaseInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblDatabaseReleaseInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.lblDatabaseReleaseInfo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblDatabaseReleaseInfo.Location = new System.Drawing.Point(386, 424);
			this.lblDatabaseReleaseInfo.Name = "lblDatabaseReleaseInfo";
			this.lblDatabaseReleaseInfo.Size = new System.Drawing.Size(193, 18);
			this.lblDatabaseReleaseInfo.TabIndex = 8;
			this.lblDatabaseReleaseInfo.Text = "database info";
			this.lblDatabaseReleaseInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChooseQuizForm
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(632, 477);
			this.ControlBox = false;
			this.Controls.Add(this.lblDatabaseReleaseInfo);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.buttonTakeTest);
			this.Controls.Add(this.buttonCreateStudy);
			this.Controls.Add(this.comboBoxTestName);
			this.Controls.Add(this.comboBoxDatabase);
			this.Controls.Add(this.slblTestName);
			this.Controls.Add(this.slblDatabase);
			this.Controls.Add(this.slblProduct);
			this.Controls.Add(this.comboBoxProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChooseQuizForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Choose A Test";
			this.Activated += new System.EventHandler(this.ChooseQuizForm_Activated);
			this.Load += new System.EventHandler(this.ChooseQuiz_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChooseQuizForm_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Supports form initialization with data bindings, and related activity.
		/// Restores last-used product, database, and test values, so that starting this
		/// app can be rapid.
		/// </summary>
		/// <param name="sender">Self.</param>
		/// <param name="e">The event parameters for a form-load event.</param>
			private void ChooseQuiz_Load(object sender, System.EventArgs e)
			{
				// Version is read once when the binding is made, and it raises no change event.
				this.lblVersion.DataBindings.Add("Text", this, "Version");
				
				SetUpBindings();

				// Bindings are set up before the product list is filled, so the first product
				// selection can update visibility through the change events.
				PopulateProductTypeComboBox();

			}

		/// <summary>
		/// Handles tasks on form activation.
		/// </summary>
		/// <param name="sender">Self.</param>
		/// <param name="e">The event parameters for a form-activation event.</param>
		private void ChooseQuizForm_Activated(object sender, System.EventArgs e){}
			
		/// <summary>
		/// Responds to user selection of a product.
		/// Invokes both OnCurrentProductIsMultiDatabaseProductChanged() and PopulateDatabaseComboBox().
		///
		/// Side Effects:
		///		Sets the active product and the user-default string
		///		for the current product, which is used to reconstruct relevant state information when
		///		this app is re-launched.
		///	 </summary>
		/// <param name="sender">The data display control.</param>
		/// <param name="e">The (empty) event parameters for a user-selection-of-a-new-product event.</param>
		private void comboBoxProduct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string newProductName = ((ComboBox)sender).Text;

			ProductFactory pFactory = new ProductFactory();
			IObvalorProduct newObvalorProduct = pFactory.ProductForProductName(newProductName);
			AppController.SharedInstance().ActiveObvalorProduct = newObvalorProduct;

			Properties.Settings.Default.NameOfLastSelectedProduct = newProductName;

			string backgroundImageName = NameOfBackgroundImageForProduct();
			// The resource name is built from the product's image name, for example
			// "EmbeddedImages.X.jpg" for image X. If no embedded resource has that name, the
			// Bitmap constructor throws.
			this.BackgroundImage = new System.Drawing.Bitmap(this.GetType(), String.Format("EmbeddedImages.{0}.jpg", backgroundImageName));

			// The active product has to be set before this runs, because the Visible binding
			// re-reads CurrentProductIsMultiDatabaseProduct from AppController.
			OnCurrentProductIsMultiDatabaseProductChanged();

			// Repopulating the databases clears the test list and reselects a database, which in
			// turn refills the tests. The chain is product → database → test.
			PopulateDatabaseComboBox();
		}

		/// <summary>
		/// Responds to user selection of a database.
		/// Updates the release information and repopulates the test names.
		/// </summary>
		/// <param name="sender">The data display control.</param>
		/// <param name="e">The (empty) event parameters for a user-selection-of-a-new-database event.</param>
		private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string nameOfDatabase = NameOfCurrentlySelectedDatabase();
			// Selection handlers also fire when a list is cleared. An empty name is not saved, so
			// the remembered database survives a repopulation.
			if (nameOfDatabase.Length > 0)
			{
				Properties.Settings.Default.NameOfLastSelectedDatabase = nameOfDatabase;
			}
			UpdateDatabaseReleaseDateLabel();
			PopulateTestNameComboBox();
		}

		/// <summary>
		/// Responds to user selection of a test.
		/// </summary>
		/// <param name="sender">The data display control.</param>
		/// <param name="e">The (empty) event parameters for a user-selection-of-a-new-test event.</param>
		private void comboBoxTestName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string nameOfQuiz = NameOfCurrentlySelectedQuiz();
			// As with the database, an empty selection is not saved, so the remembered test
			// survives clearing the list.
			if (nameOfQuiz.Length > 0)
			{
				Properties.Settings.Default.NameOfLastSelectedTest = nameOfQuiz;
			}
		}

		/// <summary>
		/// Supports navigation around the user interface without using
		/// the input device (e.g., the mouse).
		/// </summary>
		/// <param name="sender">Self.</param>
		/// <param name="e">The keyboard event parameters.</param>
		private void ChooseQuizForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e){}

		/// <summary>
		/// Executes in response to user clicks on the "take test" button.
		/// </summary>
		/// <param name="sender">The button.</param>
		/// <param name="e">The (empty) event parameters for a button-click event.</param>
		private void buttonTakeTest_Click(object sender, System.EventArgs e)
		{
			// The buttons can be clicked while no test is selected, so a click is ignored when
			// SelectedItem is null.
			if (comboBoxTestName.SelectedItem == null)
			{
				return;
			}
			string selectedTestName = comboBoxTestName.SelectedItem.ToString();
			ObvalorInfoManager infoManager = ObvalorInfoManager.SharedInstance();
			ObvalorQuiz obvalorQuizToTake = infoManager.QuizWithName(selectedTestName);
			obvalorQuizToTake.IsCustomQuiz = false;
			obvalorQuizToTake.StudentLogin = "singleuser";

			// The flags and login are set before InitializeForQuizSession, and the quiz is
			// initialized before it is handed to the form.
			obvalorQuizToTake.InitializeForQuizSession();

			QuizForm qForm = new QuizForm();

			qForm.CurrentQuiz = obvalorQuizToTake;
			qForm.MdiParent = AppController.gMdiParent;

			qForm.Show();
			// Listeners are told about the window only after it is shown, and they receive the
			// quiz's UniqueID.
			AppController.gNotificationCenter.QuizWindowOpened_uniqueID(this, obvalorQuizToTake.UniqueID);
		}
            
		/// <summary>
		/// Configures the study session form for the selected obvalor quiz,
		/// but, note that this selection was already done,
		/// when the user selected the test name.
		/// </summary>
		/// <param name="sender">The  "create a study session" button.</param>
		/// <param name="e">The (empty) event parameters for a button-click event.</param>
		private void buttonCreateStudy_Click(object sender, System.EventArgs e)
		{
			if (comboBoxTestName.SelectedItem == null)
			{
				return;
			}
			ObvalorInfoManager infoManager = ObvalorInfoManager.SharedInstance();
			string selectedTestName = comboBoxTestName.SelectedItem.ToString();
			ObvalorQuiz obvalorQuizForStudy = infoManager.QuizWithName(selectedTestName);

			DefineStudySessionForm dialog = new DefineStudySessionForm();

			dialog.MdiParent = AppController.gMdiParent;
			dialog.CurrentQuiz = obvalorQuizForStudy;

			dialog.Show();
		}

		/// <summary>
		/// Invoked when an activation-code change has been made.
		/// Repopulates the product management control.
		/// </summary>
		public void HandleActivationInfoChanged()
		{
			PopulateProductTypeComboBox();
			OnMultipleProductsRegisteredChanged();
		}

		/// <summary>
		/// Support for vendor update feature.
		/// </summary>
		public void HandleUpdateCompletedSuccessfully()
		{
			UpdateDatabaseReleaseDateLabel();
		}

		/// <summary>
		/// Supports LockDown.
		/// </summary>
		/// <param name="sender">The object requesting the lock-down state.</param>
		public void HandleInitLockDownState(object sender)
		{
			// Lock-down disables only the Study button. Take a Test stays available.
			this.lockedDown = true;
			this.buttonCreateStudy.Enabled = false;
		}

		/// <summary>
		/// Supports LockDown.
		/// </summary>
		/// <param name="sender">The object requesting removal of the lock-down state.</param>
		public void HandleReleaseLockDownState(object sender)
		{
			// Release re-enables Study even when the current database has no tests. The next
			// repopulation corrects this.
			this.lockedDown = false;
			this.buttonCreateStudy.Enabled = true;
		}

#region Support Methods

		/// <summary>
		/// Establishes all data bindings created by this window.
		/// </summary>
		private void SetUpBindings()
		{
			// Binding to MultipleProductsRegistered controls the Visible property, so
			// when there is one product, the two controls defined below are not visible.
			this.comboBoxProduct.DataBindings.Add("Visible", this, "MultipleProductsRegistered");
			this.slblProduct.DataBindings.Add("Visible", this, "MultipleProductsRegistered");

			// Binding to CurrentProductIsMultiDatabaseProduct controls the Visible property, so
			// when the product has a single database,
			// the two controls defined below are not visible.
			this.comboBoxDatabase.DataBindings.Add("Visible", this, "CurrentProductIsMultiDatabaseProduct");
			this.slblDatabase.DataBindings.Add("Visible", this, "CurrentProductIsMultiDatabaseProduct");
		}

		/// <summary>
		/// Initializes the product management control.
		/// </summary>
		public void PopulateProductTypeComboBox()
		{
			this.comboBoxProduct.Items.Clear();
			ArrayList productControlValues = new ArrayList();
			ArrayList validActivationCodes = ActivationManagerSqlite.SharedInstance().ValidActivationCodes();
			Registrar reg = new Registrar();
			if (validActivationCodes.Count > 0)
			{
				// Ensure there are no duplicate product names.
				Dictionary<string, bool> uniqueProductNames = new Dictionary<string,bool>();
				foreach (string code in validActivationCodes)
				{
					string productName = reg.ProductNameFromActivationCode(code);
					if ((productName != null) && (productName.Length > 0))
					{
						// Using a dictionary means several activation codes for the same product
						// add only one menu entry. Names that are null or empty are skipped.
						uniqueProductNames[productName] = true;
					}
				}

				foreach (string productName in uniqueProductNames.Keys)
				{
					productControlValues.Add(productName);
				}

			}
			else // There are no registered products, so show the demo product.
			{
				// With no valid activation codes, only the demo product is offered.
				string demoProductName = "Obvalor Demo";
				productControlValues.Add(demoProductName);
			}

			foreach (string productName in productControlValues)
			{
				this.comboBoxProduct.Items.Add(productName);
			}

			if (this.comboBoxProduct.Items.Count > 0)
			{
				this.comboBoxProduct.MaxDropDownItems = this.comboBoxProduct.Items.Count;
			}
			else
			{
				this.comboBoxProduct.MaxDropDownItems = 1;
			}

			// Restore last-selected-product from user-defaults, to make start-up faster.
			string lastSelectedProduct = Properties.Settings.Default.NameOfLastSelectedProduct;
			if (lastSelectedProduct.Length > 0)
			{
				foreach (Object obj in this.comboBoxProduct.Items)
				{
					if (obj.ToString() == lastSelectedProduct)
					{
						// Setting Text on a DropDownList combobox selects the matching item, which
						// raises SelectedIndexChanged and starts the product → database → test
						// refill. If the name is no longer listed, nothing is selected and the
						// fallback below picks the first item.
						this.comboBoxProduct.Text = lastSelectedProduct;
					}
				}
			}

			// If nothing was restored, the first product is selected so that the database and test
			// lists are always populated when any product exists.
			if ((this.comboBoxProduct.Text == "") && (this.comboBoxProduct.Items.Count > 0))
			{
				this.comboBoxProduct.Text = this.comboBoxProduct.Items[0].ToString();
			}
		}


		/// <summary>
		/// Initializes the database management control for the active product
		/// and restores the last-selected database.
		/// </summary>
		public void PopulateDatabaseComboBox()
		{
			this.comboBoxDatabase.Items.Clear();
			// Both lists are cleared together so a test from the previous product can never stay
			// selected while its database list is being rebuilt.
			this.comboBoxDatabase.Text = "";

			this.comboBoxTestName.Items.Clear();
			this.comboBoxTestName.Text = "";
			ObvalorInfoManager infoManager = ObvalorInfoManager.SharedInstance();
			string productName = AppController.SharedInstance().ActiveObvalorProduct.ProductName;
			ICollection databaseNames =  infoManager.DatabaseNamesForProductName(productName);
			foreach (string dbName in databaseNames)
			{
				this.comboBoxDatabase.Items.Add(dbName);
			}

			if (this.comboBoxDatabase.Items.Count > 0)
			{
				this.comboBoxDatabase.MaxDropDownItems = this.comboBoxDatabase.Items.Count;
			}
			else
			{
				this.comboBoxDatabase.MaxDropDownItems = 1;
				this.comboBoxTestName.MaxDropDownItems = 1;
				this.buttonTakeTest.Enabled = false;
				this.buttonCreateStudy.Enabled = false;
				// With no databases, nothing is selected, so the test handler never runs. The
				// buttons are disabled here directly for that reason.
				return;
			}

			// Restore last-selected-database from user-defaults, to make start-up faster.
			string lastSelectedDatabase = Properties.Settings.Default.NameOfLastSelectedDatabase;
			if (lastSelectedDatabase.Length > 0)
			{
				foreach (Object obj in this.comboBoxDatabase.Items)
				{
					if (obj.ToString() == lastSelectedDatabase)
					{
						// This selection raises comboBoxDatabase_SelectedIndexChanged, which
						// refills the tests and updates the release label.
						this.comboBoxDatabase.Text = lastSelectedDatabase;
					}
				}
			}

			if ((this.comboBoxDatabase.Text == "") && (this.comboBoxDatabase.Items.Count > 0))
			{
				this.comboBoxDatabase.Text = this.comboBoxDatabase.Items[0].ToString();
			}
		}

		/// <summary>
		/// Supports displaying the names for quizzes from the currently selected database.
		/// </summary>
		public void PopulateTestNameComboBox()
		{
			this.comboBoxTestName.Items.Clear();
			this.comboBoxTestName.Text = "";
			// This can be reached when the database list is cleared, and with nothing selected
			// there are no tests to list.
			if (this.comboBoxDatabase.SelectedItem == null)
			{
				this.comboBoxTestName.MaxDropDownItems = 1;
				this.buttonTakeTest.Enabled = false;
				this.buttonCreateStudy.Enabled = false;
				return;
			}

			ObvalorInfoManager infoManager = ObvalorInfoManager.SharedInstance();
			string identifierForDatabaseName = infoManager.DatabaseIdentifierForDatabaseName(this.comboBoxDatabase.SelectedItem.ToString());
			ICollection quizNames = infoManager.QuizNamesForDatabaseIdentifier(identifierForDatabaseName);
			foreach (string quizName in quizNames)
			{
				this.comboBoxTestName.Items.Add(quizName.ToString());
			}
			if (this.comboBoxTestName.Items.Count > 0)
			{
				this.comboBoxTestName.MaxDropDownItems = this.comboBoxTestName.Items.Count;
			}
			else
			{
				this.comboBoxTestName.MaxDropDownItems = 1;
				this.buttonTakeTest.Enabled = false;
				this.buttonCreateStudy.Enabled = false;
				return;
			}

			// Restore last-selected-test from user-defaults, to make start-up faster.
			string lastSelectedQuiz = Properties.Settings.Default.NameOfLastSelectedTest;
			if (lastSelectedQuiz.Length > 0)
			{
				foreach (Object obj in this.comboBoxTestName.Items)
				{
					if (obj.ToString() == lastSelectedQuiz)
					{
						this.comboBoxTestName.Text = lastSelectedQuiz;
					}
				}
			}

			if ((this.comboBoxTestName.Text == "") && (this.comboBoxTestName.Items.Count > 0))
			{
				this.comboBoxTestName.Text = this.comboBoxTestName.Items[0].ToString();
			}
			// The buttons are enabled only at this point, after at least one test has been listed
			// and selected. Every early return above leaves them disabled, and Study stays
			// disabled during a lock-down.
			this.buttonTakeTest.Enabled = true;
			this.buttonCreateStudy.Enabled = !this.lockedDown;
		}

		/// <summary>
		/// Returns the name of the background image for the current product.
		/// </summary>
		/// <returns>The name of background image.</returns>
		public static string NameOfBackgroundImageForProduct()
		{
			return AppController.SharedInstance().ActiveObvalorProduct.NameOfBackgroundImage;
		}

		/// <summary>
		/// Returns the name of the currently selected database.
		/// </summary>
		/// <returns>The name of the database.</returns>
		public string NameOfCurrentlySelectedDatabase()
		{
			if (this.comboBoxDatabase.SelectedItem == null)
			{
				return "";
			}
			return this.comboBoxDatabase.SelectedItem.ToString();
		}

		/// <summary>
		/// Returns the name of the currently selected test.
		/// </summary>
		/// <returns>The name of the test.</returns>
		public string NameOfCurrentlySelectedQuiz()
		{
			if (this.comboBoxTestName.SelectedItem == null)
			{
				return "";
			}
			return this.comboBoxTestName.SelectedItem.ToString();
		}

		/// <summary>
		/// Executes an update to the database release information.
		/// </summary>
		private void UpdateDatabaseReleaseDateLabel()
		{
			string releaseDate = ObvalorInfoManager.SharedInstance().ReleaseDateOfQuestionDatabase();
			string labelText = String.Format("DB release: {0}", releaseDate);
			this.lblDatabaseReleaseInfo.Text = labelText;
		}
#endregion        // Support Methods

#region Singleton

		// The single instance of the ChooseQuizForm class.
		private static readonly ChooseQuizForm instance = new ChooseQuizForm();
#endregion
	}

}
