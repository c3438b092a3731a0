using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace obvalor
{
	public class StoredStudySessionsForm : System.Windows.Forms.Form
	{
		NotificationCenter.StoredStudySessionsChangedHandler storedStudySessionsChangedHandler;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Label lblTestName;
		private System.Windows.Forms.Label staticLabelDatabase;
		private System.Windows.Forms.Label staticLabelTestName;
		private System.Windows.Forms.Label lblNumberOfQuestions;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ListBox lbStoredStudySessions;
		private System.Windows.Forms.Button btnRemoveStudySession;
		private System.Windows.Forms.Button btnEditInQuizmaker;
		private System.Windows.Forms.Button btnOpenStudySession;
		private System.ComponentModel.Container components = null;
		private ArrayList storedQuizListBoxItems = new ArrayList();

		public StoredStudySessionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			// Subscribing to the shared notification center keeps this form alive until Dispose
			// removes the handler; the same delegate instance is kept for that removal.
			NotificationCenter noteCenter = AppController.gNotificationCenter;
			storedStudySessionsChangedHandler = new NotificationCenter.StoredStudySessionsChangedHandler(this.HandleStoredStudySessionsChanged);
			noteCenter.OnStoredStudySessionsChanged += storedStudySessionsChangedHandler;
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

				//Remove event handler
				AppController.gNotificationCenter.OnStoredStudySessionsChanged -= storedStudySessionsChangedHandler;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StoredStudySessionsForm));
			this.btnRemoveStudySession = new System.Windows.Forms.Button();
			this.btnEditInQuizmaker = new System.Windows.Forms.Button();
			this.btnOpenStudySession = new System.Windows.Forms.Button();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.lblTestName = new System.Windows.Forms.Label();
			this.staticLabelDatabase = new System.Windows.Forms.Label();
			this.staticLabelTestName = new System.Windows.Forms.Label();
			this.lbStoredStudySessions = new System.Windows.Forms.ListBox();
			this.lblNumberOfQuestions = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnRemoveStudySession
			// 
			this.btnRemoveStudySession.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRemoveStudySession.Location = new System.Drawing.Point(216, 48);
			this.btnRemoveStudySession.Name = "btnRemoveStudySession";
			this.btnRemoveStudySession.Size = new System.Drawing.Size(144, 23);
			this.btnRemoveStudySession.TabIndex = 1;
			this.btnRemoveStudySession.Text = "Remove Study Session";
			this.btnRemoveStudySession.Click += new System.EventHandler(this.btnRemoveStudySession_Click);
			// 
			// btnEditInQuizmaker
			// 
			this.btnEditInQuizmaker.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEditInQuizmaker.Location = new System.Drawing.Point(216, 80);
			this.btnEditInQuizmaker.Name = "btnEditInQuizmaker";
			this.btnEditInQuizmaker.Size = new System.Drawing.Size(144, 23);
			this.btnEditInQuizmaker.TabIndex = 2;
			this.btnEditInQuizmaker.Text = "Edit in QuizMaker";
			this.btnEditInQuizmaker.Click += new System.EventHandler(this.btnEditInQuizmaker_Click);
			// 
			// btnOpenStudySession
			// 
			this.btnOpenStudySession.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOpenStudySession.Location = new System.Drawing.Point(216, 16);
			this.btnOpenStudySession.Name = "btnOpenStudySession";
			this.btnOpenStudySession.Size = new System.Drawing.Size(144, 23);
			this.btnOpenStudySession.TabIndex = 3;
			this.btnOpenStudySession.Text = "Open Study Session";
			this.btnOpenStudySession.Click += new System.EventHandler(this.btnOpenStudySession_Click);
			// 
			// lblDatabase
			// 
			this.lblDatabase.Location = new System.Drawing.Point(96, 192);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(256, 23);
			this.lblDatabase.TabIndex = 41;
			this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTestName
			// 
			this.lblTestName.Location = new System.Drawing.Point(96, 160);
			this.lblTestName.Name = "lblTestName";
			this.lblTestName.Size = new System.Drawing.Size(256, 23);
			this.lblTestName.TabIndex = 39;
			this.lblTestName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// staticLabelDatabase
			// 
			this.staticLabelDatabase.Location = new System.Drawing.Point(32, 192);
			this.staticLabelDatabase.Name = "staticLabelDatabase";
			this.staticLabelDatabase.Size = new System.Drawing.Size(57, 23);
			this.staticLabelDatabase.TabIndex = 38;
			this.staticLabelDatabase.Text = "Database:";
			this.staticLabelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// staticLabelTestName
			// 
			this.staticLabelTestName.Location = new System.Drawing.Point(24, 160);
			this.staticLabelTestName.Name = "staticLabelTestName";
			this.staticLabelTestName.Size = new System.Drawing.Size(64, 23);
			this.staticLabelTestName.TabIndex = 34;
			this.staticLabelTestName.Text = "Name:";
			this.staticLabelTestName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbStoredStudySessions
			// 
			this.lbStoredStudySessions.Location = new System.Drawing.Point(16, 16);
			this.lbStoredStudySessions.Name = "lbStoredStudySessions";
			this.lbStoredStudySessions.Size = new System.Drawing.Size(184, 134);
			this.lbStoredStudySessions.TabIndex = 33;
			this.lbStoredStudySessions.DoubleClick += new System.EventHandler(this.lbStoredStudySessions_DoubleClick);
			this.lbStoredStudySessions.SelectedIndexChanged += new System.EventHandler(this.lbStoredStudySessions_SelectedIndexChanged);
			// 
			// lblNumberOfQuestions
			// 
			this.lblNumberOfQuestions.Location = new System.Drawing.Point(96, 224);
			this.lblNumberOfQuestions.Name = "lblNumberOfQuestions";
			this.lblNumberOfQuestions.Size = new System.Drawing.Size(256, 23);
			this.lblNumberOfQuestions.TabIndex = 42;
			this.lblNumberOfQuestions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(26, 224);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 23);
			this.label6.TabIndex = 36;
			this.label6.Text = "Questions:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// StoredStudySessionsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(378, 261);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.lblTestName);
			this.Controls.Add(this.staticLabelDatabase);
			this.Controls.Add(this.staticLabelTestName);
			this.Controls.Add(this.lbStoredStudySessions);
			this.Controls.Add(this.lblNumberOfQuestions);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.btnOpenStudySession);
			this.Controls.Add(this.btnEditInQuizmaker);
			this.Controls.Add(this.btnRemoveStudySession);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StoredStudySessionsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Stored Study Sessions";
			this.Load += new System.EventHandler(this.StoredStudySessionsForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		//
		// Property for whether there are one or more items in the list box.  This is
		// used to set whether the OPEN, REMOVE, and EDIT buttons are enabled or not.
		//
		public bool StoredStudySessionListBoxHasResults 
		{
			get 
			{
				if (lbStoredStudySessions.Items.Count > 0) {
					return true;
				} else {
					return false;
				}
			}
		}

		public event EventHandler StoredStudySessionListBoxHasResultsChanged;
		protected virtual void OnStoredStudySessionListBoxHasResultsChanged() {
			if(StoredStudySessionListBoxHasResultsChanged != null) {
				StoredStudySessionListBoxHasResultsChanged(this, EventArgs.Empty);
			}
		}

		private void StoredStudySessionsForm_Load(object sender, System.EventArgs e)
		{
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			// The list must be filled before the bindings are added, so the first read of
			// StoredStudySessionListBoxHasResults sees the loaded items.
			InitializeStoredStudySessionsList();

			//set up context menu of list box
			CreateListBoxContextMenu();

			//The databindings for the enabled status of the buttons
			btnOpenStudySession.DataBindings.Add("Enabled", this, "StoredStudySessionListBoxHasResults");
			btnRemoveStudySession.DataBindings.Add("Enabled", this, "StoredStudySessionListBoxHasResults");
			btnEditInQuizmaker.DataBindings.Add("Enabled", this, "StoredStudySessionListBoxHasResults");

		}

		private void lbStoredStudySessions_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			ListBox selectedListBox = (ListBox)sender;
			int selectedIndex = selectedListBox.SelectedIndex;

			if (selectedIndex != -1) {
				// The ListBox is bound to storedQuizListBoxItems, so its indices match this
				// ArrayList one for one; rebuilding one without rebinding the other breaks the
				// cast and lookup.
				QuizInfoObject currentlySelectedQuizInfoObject = (QuizInfoObject)storedQuizListBoxItems[selectedIndex];
				lblTestName.Text = currentlySelectedQuizInfoObject.DisplayName;
				lblDatabase.Text = currentlySelectedQuizInfoObject.QuestionDatabaseFileNamesString;
				lblNumberOfQuestions.Text = currentlySelectedQuizInfoObject.NumberOfQuestions;
			}
		}

		private void lbStoredStudySessions_DoubleClick(object sender, System.EventArgs e) {
			btnOpenStudySession_Click(sender, e);
		}

		private void InitializeStoredStudySessionsList() {
			this.storedQuizListBoxItems = new ArrayList();
			
			StudySessionsDatabaseManager dbManager = StudySessionsDatabaseManager.SharedInstance();
			foreach (string descriptor in dbManager.QuizDescriptors()) 
			{
				QuizInfoObject infoObject = QuizDescriptorUtilities.QuizInfoObjectFromQuizDescriptor(descriptor);	
				storedQuizListBoxItems.Add(infoObject);
			}
		
			// Assigning a fresh empty list first makes the ListBox drop its old binding;
			// reassigning the same ArrayList instance would leave the displayed items stale after
			// it was mutated or rebuilt.
			lbStoredStudySessions.DataSource = new ArrayList();
			// DisplayMember goes first: under Mono, set after the DataSource it leaves nothing selected.
			lbStoredStudySessions.DisplayMember = "DisplayName";
			lbStoredStudySessions.DataSource = storedQuizListBoxItems;
		}

		private string StudySessionDescriptorForCurrentlySelectedStoredStudySession() {
			int selectedIndex = lbStoredStudySessions.SelectedIndex;
			// Assumes an item is selected; callers only check that the list is non-empty, so a
			// SelectedIndex of -1 would throw here.
			string currentlySelectedQuizUniqueID = ((QuizInfoObject)storedQuizListBoxItems[selectedIndex]).UniqueID;
			return StudySessionsDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(currentlySelectedQuizUniqueID);
		}
	
		private void CreateListBoxContextMenu() {
			ContextMenu contextMenu = new ContextMenu();
			MenuItem renameMenu = new MenuItem();
			renameMenu.Text = "Rename Study Session...";
			renameMenu.Click += new System.EventHandler(menuItemRenameQuiz_Click);
			contextMenu.MenuItems.Add(renameMenu);

			lbStoredStudySessions.ContextMenu = contextMenu;
		}



		private void btnOpenStudySession_Click(object sender, System.EventArgs e)
		{
			//If the list of stored quizes is empty, just return
			if (storedQuizListBoxItems.Count == 0 ) {
				return;
			}

			//Get the descriptor of the currently selected quiz and build the quiz from it
			string quizDescriptor = StudySessionDescriptorForCurrentlySelectedStoredStudySession();
			ObvalorQuiz myQuiz = ObvalorQuiz.QuizFromStudySessionDescriptorXML(quizDescriptor);
			//Set the start time in case this study session is being opened from having been downloaded from the server
			myQuiz.StartTime = DateTime.Now;

			//Create the study session window
			StudySessionForm studySessionForm = new StudySessionForm();
			studySessionForm.MdiParent = AppController.gMdiParent;
			studySessionForm.CurrentQuiz = myQuiz;

			//display the window
			studySessionForm.Show();

		}

		private void btnRemoveStudySession_Click(object sender, System.EventArgs e) 
		{
			//If the list of stored quizes is empty, just return
			if (storedQuizListBoxItems.Count == 0) {
				return;
			} else {
				ConfirmStoredStudySessionRemovalDialog dialog = new ConfirmStoredStudySessionRemovalDialog();
			
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					//get the selected index of the quiz listbox
					int selectedIndex = lbStoredStudySessions.SelectedIndex;
					// Uses the selection taken after the modal dialog closes, so the item deleted
					// is whichever one is selected at that point.
					string currentlySelectedQuizUniqueID = ((QuizInfoObject)storedQuizListBoxItems[selectedIndex]).UniqueID;
					StudySessionsDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(currentlySelectedQuizUniqueID);
					//remove the selected quiz from the stored quiz list box items
					lbStoredStudySessions.ClearSelected();
					storedQuizListBoxItems.RemoveAt(selectedIndex);

					//Set the listbox as a new instance with the new values		
					// (its CurrencyManager first, or its position may lie past the end of the list)
					((CurrencyManager)lbStoredStudySessions.BindingContext[storedQuizListBoxItems]).Refresh();
					lbStoredStudySessions.DataSource = new ArrayList();
					lbStoredStudySessions.DataSource = storedQuizListBoxItems;
					lbStoredStudySessions.DisplayMember = "DisplayName";
				
					//Select the next item in the listbox.  If the deleted item had the index of 0, that means
					//the item was the first in the list, so just reselect index 0.  Otherwise, select the index
					// x - 1.
					if (selectedIndex == 0 && lbStoredStudySessions.Items.Count > 0) {
						lbStoredStudySessions.SelectedIndex = 0;
					} else {
						// When index 0 was deleted and the list is now empty, this sets
						// SelectedIndex to -1, which leaves nothing selected; otherwise the item
						// above the deleted one is selected.
						lbStoredStudySessions.SelectedIndex = selectedIndex - 1;
					}
				} else {
					dialog.Close();
				}
				dialog.Dispose();
			}

			//now because we modified the number of items in the list box, we
			//need to update this 
			OnStoredStudySessionListBoxHasResultsChanged();
		}

		private void btnEditInQuizmaker_Click(object sender, System.EventArgs e)
		{
			//If the list of study sessions is empty, just return
			if (storedQuizListBoxItems.Count == 0 ) {
				return;
			}

			//Get the descriptor of the currently selected quiz
			string quizDescriptor = StudySessionDescriptorForCurrentlySelectedStoredStudySession();

			//Set the window property
			QuizMakerForm quizMaker = new QuizMakerForm();
			quizMaker.MdiParent = AppController.gMdiParent;
			// The form is shown before loading the descriptor; if loading fails it is closed again
			// at once.
			quizMaker.Show();
			bool fileLoaded = quizMaker.InitWithQuizDescriptor(quizDescriptor);
			
			//If the file could not be loaded, close the window again
			if (!fileLoaded) {
				quizMaker.Close();
			}

		}

		//Used for the ContextMenu on the ListBox for renaming
		private void menuItemRenameQuiz_Click(object sender, EventArgs e) {

			//If nothing is selected, just return
			if (lbStoredStudySessions.SelectedIndex == -1 ) {
				return;
			}

			int currentlySelectedIndex = lbStoredStudySessions.SelectedIndex;
			QuizInfoObject currentlySelectedQuiz = (QuizInfoObject)storedQuizListBoxItems[currentlySelectedIndex];
			string currentlySelectedQuizName = currentlySelectedQuiz.DisplayName;

			//Put up the dialog which asks for the new quiz name
			RenameQuizDialog dialog = new RenameQuizDialog();
			dialog.QuizName = currentlySelectedQuizName;
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				
				//Get the rename text from the dialog
				string newQuizName = dialog.QuizName;

				// An empty name leaves the stored session unchanged; the list is only rebuilt
				// after a real rename.
				if (newQuizName.Length > 0) {
					string currentlySelectedQuizUniqueID = currentlySelectedQuiz.UniqueID;
					StudySessionsDatabaseManager.SharedInstance().RenameQuizWithUniqueID(currentlySelectedQuizUniqueID, newQuizName);
					//Set the listbox to contain the new changes.
					InitializeStoredStudySessionsList();
				}

			} else {
				dialog.Close();
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Called by the notification center whenever stored sessions change, including changes
		/// made by this form's own rename and delete.
		/// </summary>
		public void HandleStoredStudySessionsChanged() 
		{
			this.InitializeStoredStudySessionsList();
			OnStoredStudySessionListBoxHasResultsChanged();
		}
	}
}
