/*
 * Lists the stored quizzes in a list box and lets the user open, remove, print, export, edit,
 * import or rename them. The list box's DataSource is storedQuizListBoxItems, so a list-box index
 * is also an index into that array. Each handler uses it to find the selected QuizInfoObject, then
 * fetches the full descriptor from the quizzes database by that object's UniqueID. The Enabled
 * state of most buttons is bound to StoredQuizListBoxHasResults. The form re-reads the database
 * whenever the notification center reports a change, and the import handler itself sends one. The
 * subscription made in the constructor is removed in Dispose.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace obvalor
{
	public class StoredQuizzesForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Held in a field so Dispose removes the same delegate that the constructor attached to
        /// the notification center.
        /// </summary>
        private NotificationCenter.StoredQuizzesChangedHandler storedQuizzesChangedHandler;
        private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Label lblTestName;
		private System.Windows.Forms.Label staticLabelDatabase;
		private System.Windows.Forms.Label staticLabelTestName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnRemoveQuiz;
		private System.Windows.Forms.Button btnEditInQuizmaker;
		private System.Windows.Forms.Button btnOpenQuiz;
		private System.Windows.Forms.Label lblTimeAllowed;
		private System.Windows.Forms.Label lblNumberOfQuestions;
		private System.Windows.Forms.ListBox lbStoredQuizzes;
		private System.Windows.Forms.Button btnPrintQuiz;
        private System.Windows.Forms.Button btnExportQuiz;
        private System.Windows.Forms.Button btnImportQuiz;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds one QuizInfoObject per stored quiz, in the order QuizDescriptors returns them.
        /// InitializeStoredQuizList replaces this instance, while btnRemoveQuiz_Click removes items
        /// from it in place.
        /// </summary>
        private ArrayList storedQuizListBoxItems = new ArrayList();

        public StoredQuizzesForm()
		{
			InitializeComponent();

	        NotificationCenter localNotificationCenter = AppController.gNotificationCenter;

	        this.storedQuizzesChangedHandler = new NotificationCenter.StoredQuizzesChangedHandler(this.HandleStoredQuizzesChanged);
	        // From here on a StoredQuizzesChanged notification reloads this form's list, even
	        // before Load has filled it for the first time.
	        localNotificationCenter.OnStoredQuizzesChanged += this.storedQuizzesChangedHandler;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup, including the unsubscribe, runs only on the Dispose() path, not
            // from a finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }

                // Unsubscribe from the notification center
                AppController.gNotificationCenter.OnStoredQuizzesChanged -= this.storedQuizzesChangedHandler;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StoredQuizzesForm));
            this.btnRemoveQuiz = new System.Windows.Forms.Button();
            this.btnEditInQuizmaker = new System.Windows.Forms.Button();
            this.btnOpenQuiz = new System.Windows.Forms.Button();
            this.lbStoredQuizzes = new System.Windows.Forms.ListBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.lblTestName = new System.Windows.Forms.Label();
            this.staticLabelDatabase = new System.Windows.Forms.Label();
            this.staticLabelTestName = new System.Windows.Forms.Label();
            this.lblTimeAllowed = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblNumberOfQuestions = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnPrintQuiz = new System.Windows.Forms.Button();
            this.btnExportQuiz = new System.Windows.Forms.Button();
            this.btnImportQuiz = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnRemoveQuiz
            // 
            this.btnRemoveQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemoveQuiz.Location = new System.Drawing.Point(216, 48);
            this.btnRemoveQuiz.Name = "btnRemoveQuiz";
            this.btnRemoveQuiz.Size = new System.Drawing.Size(128, 24);
            this.btnRemoveQuiz.TabIndex = 1;
            this.btnRemoveQuiz.Text = "Remove Quiz";
            this.btnRemoveQuiz.Click += new System.EventHandler(this.btnRemoveQuiz_Click);
            // 
            // btnEditInQuizmaker
            // 
            this.btnEditInQuizmaker.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnEditInQuizmaker.Location = new System.Drawing.Point(216, 176);
            this.btnEditInQuizmaker.Name = "btnEditInQuizmaker";
            this.btnEditInQuizmaker.Size = new System.Drawing.Size(128, 24);
            this.btnEditInQuizmaker.TabIndex = 4;
            this.btnEditInQuizmaker.Text = "Edit in QuizMaker";
            this.btnEditInQuizmaker.Click += new System.EventHandler(this.btnEditInQuizmaker_Click);
            // 
            // btnOpenQuiz
            // 
            this.btnOpenQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOpenQuiz.Location = new System.Drawing.Point(216, 16);
            this.btnOpenQuiz.Name = "btnOpenQuiz";
            this.btnOpenQuiz.Size = new System.Drawing.Size(128, 24);
            this.btnOpenQuiz.TabIndex = 0;
            this.btnOpenQuiz.Text = "Open Quiz";
            this.btnOpenQuiz.Click += new System.EventHandler(this.btnOpenQuiz_Click);
            // 
            // lbStoredQuizzes
            // 
            this.lbStoredQuizzes.Location = new System.Drawing.Point(16, 16);
            this.lbStoredQuizzes.Name = "lbStoredQuizzes";
            this.lbStoredQuizzes.Size = new System.Drawing.Size(184, 225);
            this.lbStoredQuizzes.TabIndex = 7;
            this.lbStoredQuizzes.SelectedIndexChanged += new System.EventHandler(this.lbStoredQuizzes_SelectedIndexChanged);
            this.lbStoredQuizzes.DoubleClick += new System.EventHandler(this.lbStoredQuizzes_DoubleClick);
            // 
            // lblDatabase
            // 
            this.lblDatabase.Location = new System.Drawing.Point(96, 288);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(256, 23);
            this.lblDatabase.TabIndex = 32;
            this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTestName
            // 
            this.lblTestName.Location = new System.Drawing.Point(96, 256);
            this.lblTestName.Name = "lblTestName";
            this.lblTestName.Size = new System.Drawing.Size(256, 23);
            this.lblTestName.TabIndex = 31;
            this.lblTestName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // staticLabelDatabase
            // 
            this.staticLabelDatabase.Location = new System.Drawing.Point(32, 288);
            this.staticLabelDatabase.Name = "staticLabelDatabase";
            this.staticLabelDatabase.Size = new System.Drawing.Size(57, 23);
            this.staticLabelDatabase.TabIndex = 30;
            this.staticLabelDatabase.Text = "Database:";
            this.staticLabelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // staticLabelTestName
            // 
            this.staticLabelTestName.Location = new System.Drawing.Point(24, 256);
            this.staticLabelTestName.Name = "staticLabelTestName";
            this.staticLabelTestName.Size = new System.Drawing.Size(64, 23);
            this.staticLabelTestName.TabIndex = 29;
            this.staticLabelTestName.Text = "Test Name:";
            this.staticLabelTestName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTimeAllowed
            // 
            this.lblTimeAllowed.Location = new System.Drawing.Point(96, 320);
            this.lblTimeAllowed.Name = "lblTimeAllowed";
            this.lblTimeAllowed.Size = new System.Drawing.Size(256, 23);
            this.lblTimeAllowed.TabIndex = 32;
            this.lblTimeAllowed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 320);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 23);
            this.label4.TabIndex = 30;
            this.label4.Text = "Time Allowed:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNumberOfQuestions
            // 
            this.lblNumberOfQuestions.Location = new System.Drawing.Point(96, 352);
            this.lblNumberOfQuestions.Name = "lblNumberOfQuestions";
            this.lblNumberOfQuestions.Size = new System.Drawing.Size(256, 23);
            this.lblNumberOfQuestions.TabIndex = 32;
            this.lblNumberOfQuestions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(23, 352);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 23);
            this.label6.TabIndex = 30;
            this.label6.Text = "Questions:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnPrintQuiz
            // 
            this.btnPrintQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrintQuiz.Location = new System.Drawing.Point(216, 80);
            this.btnPrintQuiz.Name = "btnPrintQuiz";
            this.btnPrintQuiz.Size = new System.Drawing.Size(128, 24);
            this.btnPrintQuiz.TabIndex = 2;
            this.btnPrintQuiz.Text = "Print Quiz";
            this.btnPrintQuiz.Click += new System.EventHandler(this.btnPrintQuiz_Click);
            // 
            // btnExportQuiz
            // 
            this.btnExportQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnExportQuiz.Location = new System.Drawing.Point(216, 112);
            this.btnExportQuiz.Name = "btnExportQuiz";
            this.btnExportQuiz.Size = new System.Drawing.Size(128, 24);
            this.btnExportQuiz.TabIndex = 3;
            this.btnExportQuiz.Text = "Export Quiz";
            this.btnExportQuiz.Click += new System.EventHandler(this.btnExportQuiz_Click);
            // 
            // btnImportQuiz
            // 
            this.btnImportQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnImportQuiz.Location = new System.Drawing.Point(216, 144);
            this.btnImportQuiz.Name = "btnImportQuiz";
            this.btnImportQuiz.Size = new System.Drawing.Size(128, 24);
            this.btnImportQuiz.TabIndex = 3;
            this.btnImportQuiz.Text = "Import Quiz";
            this.btnImportQuiz.Click += new System.EventHandler(this.btnImportQuiz_Click);
            // 
            // StoredQuizzesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(362, 389);
            this.Controls.Add(this.lblDatabase);
            this.Controls.Add(this.lblTestName);
            this.Controls.Add(this.staticLabelDatabase);
            this.Controls.Add(this.staticLabelTestName);
            this.Controls.Add(this.lbStoredQuizzes);
            this.Controls.Add(this.btnOpenQuiz);
            this.Controls.Add(this.btnEditInQuizmaker);
            this.Controls.Add(this.btnRemoveQuiz);
            this.Controls.Add(this.lblTimeAllowed);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblNumberOfQuestions);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnPrintQuiz);
            this.Controls.Add(this.btnImportQuiz);
            this.Controls.Add(this.btnExportQuiz);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StoredQuizzesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Stored Quizzes";
            this.Load += new System.EventHandler(this.StoredQuizzesForm_Load);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// True when the list box holds at least one item. WinForms bindings listen for a
        /// PropertyNameChanged event on their source, so the buttons bound in Load re-read this
        /// whenever StoredQuizListBoxHasResultsChanged fires.
        /// </summary>
        public bool StoredQuizListBoxHasResults
        {
	        get {
		        if (lbStoredQuizzes.Items.Count > 0)
		        {
			        return true;}
		        else {
			        return false;}
	        }
        }

        public event EventHandler StoredQuizListBoxHasResultsChanged;

        /// <summary>
        /// Raised after the list may have gained or lost items, so every button bound to
        /// StoredQuizListBoxHasResults turns on or off.
        /// </summary>
        protected virtual void OnStoredQuizListBoxHasResultsChanged()
        {
            if (StoredQuizListBoxHasResultsChanged != null)
            {
                StoredQuizListBoxHasResultsChanged(this, EventArgs.Empty);
            }
        }

		private void StoredQuizzesForm_Load(object sender, System.EventArgs e)
		{
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			// The list is filled before the bindings below are added, so each binding first reads
			// the property with the list already loaded; an empty database leaves these five
			// buttons disabled.
			InitializeStoredQuizList();
			CreateListBoxContextMenu();

			// Bind the Open button's Enabled property to the list's HasResults state
			btnOpenQuiz.DataBindings.Add("Enabled",this,"StoredQuizListBoxHasResults");

			// Bind the Remove button's Enabled property to the list's HasResults state
			btnRemoveQuiz.DataBindings.Add("Enabled",this,"StoredQuizListBoxHasResults");

			// Import is not bound, so quizzes can still be imported into an empty list.
			btnEditInQuizmaker.DataBindings.Add("Enabled",this,"StoredQuizListBoxHasResults");
			btnPrintQuiz.DataBindings.Add("Enabled",this,"StoredQuizListBoxHasResults");
            btnExportQuiz.DataBindings.Add("Enabled",this,"StoredQuizListBoxHasResults");
		}

		private void lbStoredQuizzes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when the selection is cleared, for example by ClearSelected
			// during removal; the labels then keep their last values.
			int i = ((ListBox)sender).SelectedIndex;
			
			// Don't try to do anything if we have nothing selected
			if (i == -1)
				return;

            // The index maps straight onto storedQuizListBoxItems because that array is the list
            // box's DataSource.
            QuizInfoObject qio = (QuizInfoObject)storedQuizListBoxItems[i];
            lblTestName.Text = qio.DisplayName;
            lblDatabase.Text = qio.QuestionDatabaseFileNamesString;
            lblNumberOfQuestions.Text = qio.NumberOfQuestions;
            lblTimeAllowed.Text = qio.MinutesAllowed;
        }

        private void lbStoredQuizzes_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking an entry behaves like the Open Quiz button, including its empty-list
			// and no-selection checks.
			btnOpenQuiz_Click(sender, e);
		}

		/// <summary>
		/// Attaches a context menu with a single rename entry to the list box.
		/// </summary>
		private void CreateListBoxContextMenu()
		{
			// create the contextMenu
			ContextMenu lbStoredQuizzesContextMenu = new ContextMenu();

			MenuItem menuItem1 = new MenuItem();
			menuItem1.Text = "Rename Quiz...";
			menuItem1.Click += new System.EventHandler(this.menuItemRenameQuiz_Click);
			lbStoredQuizzesContextMenu.MenuItems.Add(menuItem1);
			lbStoredQuizzes.ContextMenu = lbStoredQuizzesContextMenu;
		}

		/// <summary>
		/// Rebuilds storedQuizListBoxItems by converting each descriptor from the quizzes database
		/// into a QuizInfoObject, then rebinds the list box to the new array.
		/// </summary>
		private void InitializeStoredQuizList()
		{
            // Clear the array of all items
            storedQuizListBoxItems = new ArrayList();

            foreach (string quizDescriptor in QuizzesDatabaseManager.SharedInstance().QuizDescriptors())
            {
                QuizInfoObject qio = QuizDescriptorUtilities.QuizInfoObjectFromQuizDescriptor(quizDescriptor);
                this.storedQuizListBoxItems.Add(qio);
            }

            // Clear the list every time, or else it will add new items each time this method is called
            this.lbStoredQuizzes.DataSource = new ArrayList();

            // DisplayMember goes first: under Mono, set after the DataSource it leaves nothing selected.
            this.lbStoredQuizzes.DisplayMember = "DisplayName";
            this.lbStoredQuizzes.DataSource = this.storedQuizListBoxItems;
		}

        /// <summary>
        /// Requires a selection, since the index is used directly on storedQuizListBoxItems. Only
        /// the UniqueID lives in the list item; the full descriptor text is fetched from the
        /// database on each call.
        /// </summary>
        private string QuizDescriptorForCurrentlySelectedStoredQuiz()
        {
            int selectedIndex = this.lbStoredQuizzes.SelectedIndex;
            QuizInfoObject quizInfoObject = (QuizInfoObject)this.storedQuizListBoxItems[selectedIndex];
            string uniqueID = quizInfoObject.UniqueID;
            return QuizzesDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(uniqueID);
        }

        /// <summary>
        /// True when the graded quizzes database already holds a descriptor with this UniqueID;
        /// Open uses it to refuse a quiz that was already submitted.
        /// </summary>
        private bool QuizWithUniqueIdHasAlreadyBeenGraded(string uniqueID)
        {
            bool hasAlreadyBeenGraded = false;
            if (GradedQuizzesDatabaseManager.SharedInstance().QuizDescriptorWithUniqueIDAlreadyExists(uniqueID))
                hasAlreadyBeenGraded = true;
            return hasAlreadyBeenGraded;
        }

		/// <summary>
		/// Ignores the click when the list is empty or nothing is selected, and refuses a graded
		/// quiz. Otherwise it builds a fresh ObvalorQuiz from the stored descriptor, shows it in an
		/// MDI child QuizForm, registers that window and writes a tracker record.
		/// </summary>
		private void btnOpenQuiz_Click(object sender, System.EventArgs e)
		{
			if (this.storedQuizListBoxItems.Count == 0)
				return;
			if (this.lbStoredQuizzes.SelectedIndex == -1)
				return;
			int selectedIndex = this.lbStoredQuizzes.SelectedIndex; 
			QuizInfoObject quizInfoObject = (QuizInfoObject)this.storedQuizListBoxItems[selectedIndex];
			string uniqueID = quizInfoObject.UniqueID;
            if (QuizWithUniqueIdHasAlreadyBeenGraded(uniqueID))
            {
                string captionString = "Quiz already submitted.";
                string bodyString = "A quiz may be submitted for grading only once.";
                MessageBox.Show(bodyString, captionString, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

			// Create a new quiz
            ObvalorQuiz newQuiz = ObvalorQuiz.QuizFromQuizDescriptorXML(this.QuizDescriptorForCurrentlySelectedStoredQuiz());
            // Every quiz opened from this form gets the fixed login singleuser.
            newQuiz.StudentLogin = "singleuser";
            newQuiz.StartTime = System.DateTime.Now;
            // The deadline counts from the moment of opening: a quiz opened at 10:00 with
            // MinutesAllowed 30 expires at 10:30.
            newQuiz.ExpireTime = newQuiz.StartTime.AddMinutes(newQuiz.MinutesAllowed);
            
            QuizForm newQuizForm = new QuizForm();
            newQuizForm.MdiParent = AppController.gMdiParent;
            newQuizForm.CurrentQuiz = newQuiz;
			newQuizForm.Show();

            // Register the quiz window with the notification center
            AppController.gNotificationCenter.QuizWindowOpened_uniqueID(this, newQuiz.UniqueID);
        
		    // Save the test tracker record
		    TestTracker testTracker = new TestTracker();
            // The record is keyed by the same login and UniqueID set on the quiz above.
            testTracker.WriteTestTrackerRecordForUserLogin_quizUniqueID(newQuiz.StudentLogin, newQuiz.UniqueID);


		}

		/// <summary>
		/// Acts only when the confirmation dialog returns OK. The selected quiz is deleted from the
		/// database, then from the backing array; the list is then rebound and a neighbouring item
		/// is selected.
		/// </summary>
		private void btnRemoveQuiz_Click(object sender, System.EventArgs e)
		{
			// If there is nothing in the list, don't allow removal
            if (this.storedQuizListBoxItems.Count == 0)
				return;

			ConfirmStoredQuizRemovalDialog confirmStoredQuizRemovalDialog = new ConfirmStoredQuizRemovalDialog();

			DialogResult oKCancelResult = confirmStoredQuizRemovalDialog.ShowDialog(this);

            if (oKCancelResult == DialogResult.OK)
            {
                int selectedIndex = this.lbStoredQuizzes.SelectedIndex;
                QuizInfoObject quizInfoObject = (QuizInfoObject)this.storedQuizListBoxItems[selectedIndex];
                string uniqueID = quizInfoObject.UniqueID;

                // Remove the quiz from the database
			    QuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(uniqueID);

                // Clear the selection in the list box
                this.lbStoredQuizzes.ClearSelected();

                // Remove the quiz from the array backing the list box
                this.storedQuizListBoxItems.RemoveAt(selectedIndex);

                // Refresh the list box; its CurrencyManager first, or its position may lie past the
                // end of the shortened list.
                ((CurrencyManager)this.lbStoredQuizzes.BindingContext[storedQuizListBoxItems]).Refresh();
                // Switching to an empty list and back makes the list box rebind to the shortened
                // array.
                this.lbStoredQuizzes.DataSource = new ArrayList();
                this.lbStoredQuizzes.DataSource = storedQuizListBoxItems;
                // Set after the rebind so items are shown by their DisplayName.
                this.lbStoredQuizzes.DisplayMember = "DisplayName";

                // Select either the first item, or the item above the one that was deleted
                if (selectedIndex == 0 && this.lbStoredQuizzes.Items.Count > 0)
                {
                    this.lbStoredQuizzes.SelectedIndex = 0;
                }
                else
                {
                    // Removing index 3 of five items selects index 2. Removing the only item
                    // leaves the list empty, so this sets -1 and clears the selection.
                    this.lbStoredQuizzes.SelectedIndex = selectedIndex - 1;
                }
            }
            else
            {
                confirmStoredQuizRemovalDialog.Close();
            }
            confirmStoredQuizRemovalDialog.Dispose();
            // Fires after both OK and Cancel, so the bound buttons re-read
            // StoredQuizListBoxHasResults; they turn off once the last quiz has been removed.
            this.OnStoredQuizListBoxHasResultsChanged();
		}

		/// <summary>
		/// Opens the stored descriptor in a new QuizMaker MDI child. That form is shown before
		/// InitWithQuizDescriptor runs and is closed again if the call returns false.
		/// </summary>
		private void btnEditInQuizmaker_Click(object sender, System.EventArgs e)
		{
            // If there is nothing in the list, don't allow editing
            if (this.storedQuizListBoxItems.Count == 0)
				return;

            string quizDescriptor = this.QuizDescriptorForCurrentlySelectedStoredQuiz();

            // Open the Quizmaker
            QuizMakerForm newQuizMaker = new QuizMakerForm();
            newQuizMaker.MdiParent = AppController.gMdiParent; 
            newQuizMaker.Show();
            bool success = newQuizMaker.InitWithQuizDescriptor(quizDescriptor);
            if (success == false)
                newQuizMaker.Close();
		}

		/// <summary>
		/// Builds a quiz from the selected stored descriptor and hands it to a new QuizPrinterForm,
		/// shown as an MDI child of AppController.SharedInstance().
		/// </summary>
		private void btnPrintQuiz_Click(object sender, System.EventArgs e)
		{
			ObvalorQuiz quizToPrint = ObvalorQuiz.QuizFromQuizDescriptorXML(QuizDescriptorForCurrentlySelectedStoredQuiz());

			QuizPrinterForm quizPrintingForm = new QuizPrinterForm();
			quizPrintingForm.QuizToPrint = quizToPrint;
            quizPrintingForm.MdiParent = AppController.SharedInstance();
			quizPrintingForm.Show();
		}

        /// <summary>
        /// Builds a quiz from the selected stored descriptor and hands it to a new
        /// QuizExporterForm, shown as an MDI child of AppController.SharedInstance().
        /// </summary>
        private void btnExportQuiz_Click(object sender, EventArgs e)
        {
            ObvalorQuiz quizToExport = ObvalorQuiz.QuizFromQuizDescriptorXML(QuizDescriptorForCurrentlySelectedStoredQuiz());
            
            QuizExporterForm quizExporterForm = new QuizExporterForm();
            quizExporterForm.QuizToExport = quizToExport;
            quizExporterForm.MdiParent = AppController.SharedInstance();
            quizExporterForm.Show();
        }

        /// <summary>
        /// Lets the user pick an XML file and accepts it only if its root serializes as a
        /// quizDescriptor whose first attribute is name. A UniqueID already in the database is
        /// rejected. Otherwise the descriptor is saved and the change is broadcast, so every
        /// listening form reloads, this one included.
        /// </summary>
        private void btnImportQuiz_Click(object sender, EventArgs e)
        {
            // Open a standard filename dialog 
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "XML files (*.xml)|*.xml";

            DialogResult result = openFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                string pathname = openFileDialog.FileName;

                XmlDocument xmlDocument = new System.Xml.XmlDocument();
                // With no resolver, Load fetches no external DTD or entity that the file refers
                // to.
                xmlDocument.XmlResolver = null;
                // A file that is not well-formed XML is no quiz descriptor either.
                try
                {
                    xmlDocument.Load(pathname);
                }
                catch (XmlException)
                {
                    // A file that is not well-formed XML is dropped without any message.
                    return;
                }

                // The root element alone, without any XML declaration the file begins with.
                string quizDescriptor = xmlDocument.DocumentElement.OuterXml;
                // Try to convert the text to a quiz. If it doesn't look like a quiz descriptor, return
                if (quizDescriptor.StartsWith("<quizDescriptor name=") == true)
                {
                    ObvalorQuiz importedQuiz = ObvalorQuiz.QuizFromQuizDescriptorXML(quizDescriptor);
                    string importedQuizUniqueID = importedQuiz.UniqueID;

                    // If a quiz with that unique ID already exists, we can't save. It is an error.
                    if (QuizzesDatabaseManager.SharedInstance().QuizWithUniqueIdAlreadyExists(importedQuizUniqueID))
                    {
                        MessageBoxIcon warningIcon = MessageBoxIcon.Asterisk;
                        string messageBoxCaption = "Quiz Already Exists";
                        string messageBoxBody = "This quiz already exists in the stored quizzes database. A quiz can be only be imported once.";
                        MessageBox.Show(this, messageBoxBody, messageBoxCaption, MessageBoxButtons.OK, warningIcon);
                        return;
                    }

                    // Saved only after the duplicate check, so through this path a UniqueID enters
                    // the stored quizzes database at most once.
                    bool success = QuizzesDatabaseManager.SharedInstance().SaveQuizDescriptorToDatabase(quizDescriptor);
                    if (success == true)
                    {
                        MessageBox.Show(AppController.SharedInstance(), "Quiz saved successfully. You may access this quiz using the Test menu.");
                        // Notify observers that the StoredQuizzesDatabase has been changed
                        AppController.gNotificationCenter.StoredQuizzesChanged();
                    }
                    else
                    {
                        MessageBox.Show(AppController.SharedInstance(), "Error saving quiz.");
                    }
                }
            }
        }

        /// <summary>
        /// Renames the selected quiz in the database, then reloads the whole list so the new
        /// DisplayName shows. An empty new name, Cancel, or no selection changes nothing.
        /// </summary>
        private void menuItemRenameQuiz_Click(object sender, EventArgs e)
        {
            // If there is nothing selected, return
            int selectedIndex = this.lbStoredQuizzes.SelectedIndex;
            if (selectedIndex == -1)
                return;

            // Show a dialog asking for a new name for the quiz;
            QuizInfoObject quizInfoObject = (QuizInfoObject)this.storedQuizListBoxItems[selectedIndex];
            string currentDisplayName = quizInfoObject.DisplayName;

            RenameQuizDialog renameQuizDialog = new RenameQuizDialog();
            renameQuizDialog.QuizName = currentDisplayName;

            // If they click OK...
            DialogResult oKCancelResult = renameQuizDialog.ShowDialog(this);
            if (oKCancelResult == DialogResult.OK)
            {
                // Get the new quiz name out of the dialog
                string newDisplayName = renameQuizDialog.QuizName;
                // Disposed before the empty-name check so that the early return below still leaves
                // the dialog disposed.
                renameQuizDialog.Dispose();
                if (newDisplayName.Length <= 0)
                    return;

                // Rename the quiz in the database                                        
                string uniqueId = quizInfoObject.UniqueID;
                QuizzesDatabaseManager.SharedInstance().RenameQuizWithUniqueID(uniqueId, newDisplayName);

                // Reload all the stored quizzes from the database
                InitializeStoredQuizList();
            }
            else
            {
                renameQuizDialog.Close();
                renameQuizDialog.Dispose();
            }
        }

        /// <summary>
        /// Called through the notification center whenever stored quizzes change, including after
        /// an import from this form. It reloads the list, then lets the bound buttons re-read
        /// whether the list has items.
        /// </summary>
        public void HandleStoredQuizzesChanged()
        {
            this.InitializeStoredQuizList();
            this.OnStoredQuizListBoxHasResultsChanged();
        }

    }
}
