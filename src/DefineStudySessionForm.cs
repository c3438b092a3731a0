using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Summary description for DefineStudySessionForm.
	/// </summary>
	public class DefineStudySessionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept in a field so that Dispose removes the same delegate instance it added. Otherwise
		/// the shared notification center would keep a reference to this form after it closes.
		/// </summary>
		NotificationCenter.InitLockDownStateHandler initLockDownStateHandler;
	
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Button btnAllQuestions;
		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.Label lblQuestions;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.PictureBox pbHelp;
		private System.Windows.Forms.DataGridView dgvQuestions;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ObvalorQuiz currentQuiz;

		private int totalQuestionsChosen;

		public DefineStudySessionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			NotificationCenter nc = AppController.gNotificationCenter;
			
			// A lockdown notification closes this form (see HandleInitLockDownState).
			initLockDownStateHandler = new NotificationCenter.InitLockDownStateHandler ( HandleInitLockDownState );
			
			nc.OnInitLockDownState += initLockDownStateHandler;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// This must mirror the subscription made in the constructor, using the stored
				// delegate.
				NotificationCenter nc = AppController.gNotificationCenter;
				
				nc.OnInitLockDownState -= initLockDownStateHandler;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefineStudySessionForm));
			this.lblDescription = new System.Windows.Forms.Label();
			this.btnAllQuestions = new System.Windows.Forms.Button();
			this.btnCreate = new System.Windows.Forms.Button();
			this.lblQuestions = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnReset = new System.Windows.Forms.Button();
			this.pbHelp = new System.Windows.Forms.PictureBox();
			this.dgvQuestions = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvQuestions)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 9);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(424, 16);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.Text = "Study Session Map for <enter test name>";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnAllQuestions
			// 
			this.btnAllQuestions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAllQuestions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAllQuestions.Location = new System.Drawing.Point(16, 456);
			this.btnAllQuestions.Name = "btnAllQuestions";
			this.btnAllQuestions.Size = new System.Drawing.Size(96, 24);
			this.btnAllQuestions.TabIndex = 2;
			this.btnAllQuestions.Text = "All Questions";
			this.btnAllQuestions.Click += new System.EventHandler(this.btnAllQuestions_Click);
			// 
			// btnCreate
			// 
			this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCreate.Location = new System.Drawing.Point(726, 456);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(136, 24);
			this.btnCreate.TabIndex = 4;
			this.btnCreate.Text = "Create Study Session";
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// lblQuestions
			// 
			this.lblQuestions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblQuestions.Location = new System.Drawing.Point(703, 424);
			this.lblQuestions.Name = "lblQuestions";
			this.lblQuestions.Size = new System.Drawing.Size(160, 16);
			this.lblQuestions.TabIndex = 5;
			this.lblQuestions.Text = "0000 questions.";
			this.lblQuestions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(8, 400);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(472, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "*Type in the number of questions you\'d like to study for any subject(s).";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReset.Location = new System.Drawing.Point(136, 456);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(96, 24);
			this.btnReset.TabIndex = 2;
			this.btnReset.Text = "Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// pbHelp
			// 
			this.pbHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pbHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbHelp.Image = ((System.Drawing.Image)(resources.GetObject("pbHelp.Image")));
			this.pbHelp.Location = new System.Drawing.Point(845, 7);
			this.pbHelp.Name = "pbHelp";
			this.pbHelp.Size = new System.Drawing.Size(20, 20);
			this.pbHelp.TabIndex = 8;
			this.pbHelp.TabStop = false;
			this.pbHelp.Click += new System.EventHandler(this.pbHelp_Click);
			// 
			// dgvQuestions
			// 
			this.dgvQuestions.AllowUserToAddRows = false;
			this.dgvQuestions.AllowUserToDeleteRows = false;
			this.dgvQuestions.AllowUserToResizeRows = false;
			this.dgvQuestions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.dgvQuestions.BackgroundColor = System.Drawing.Color.White;
			this.dgvQuestions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvQuestions.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dgvQuestions.Location = new System.Drawing.Point(11, 28);
			this.dgvQuestions.Name = "dgvQuestions";
			this.dgvQuestions.RowHeadersVisible = false;
			this.dgvQuestions.RowTemplate.Height = 18;
			this.dgvQuestions.Size = new System.Drawing.Size(851, 369);
			this.dgvQuestions.TabIndex = 9;
			this.dgvQuestions.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvQuestions_CellDoubleClick);
			this.dgvQuestions.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvQuestions_EditingControlShowing);
			this.dgvQuestions.CurrentCellChanged += new System.EventHandler(this.dgvQuestions_CurrentCellChanged);
			// 
			// DefineStudySessionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(875, 494);
			this.Controls.Add(this.dgvQuestions);
			this.Controls.Add(this.pbHelp);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblQuestions);
			this.Controls.Add(this.btnCreate);
			this.Controls.Add(this.btnAllQuestions);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.btnReset);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(500, 448);

			this.Name = "DefineStudySessionForm";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Study Session";
			this.Activated += new System.EventHandler(this.DefineStudySessionForm_Activated);
			((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvQuestions)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public ObvalorQuiz CurrentQuiz
		{
			get { return currentQuiz; }
			set { currentQuiz = value; }
		}

		public int TotalQuestionsChosen
		{
			get { return totalQuestionsChosen; }
			set { totalQuestionsChosen = value; }
		}

		/// <summary>
		/// The first activation builds the grid from the test map, with each QuestionsInStudy cell
		/// at 0 and each topic at "All", and computes the total label. Later activations keep what
		/// the user has entered.
		/// </summary>
		private void DefineStudySessionForm_Activated(object sender, System.EventArgs e)
		{
			string description = String.Format("Study Session Map for {0} Test", CurrentQuiz.Name);
			
			lblDescription.Text = description;
			if (dgvQuestions.Columns.Count == 0)
			{
				PopulateDataGridView();
				DisplayTotalNumberOfQuestionsChosen();
			}
		}

		//+==============================+
		//|									 |
		//| EVENT HANDLERS					 |
		//|									 |
		//+==============================+
		private void dgvQuestions_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Validation runs before summing because the summing step int.Parses every
			// QuestionsInStudy cell. A cell left non-numeric would make that parse throw.
			NumberOfQuestionsChosenValid();
			DisplayTotalNumberOfQuestionsChosen();
		}

		/// <summary>
		/// Used to handle events from the comboboxes
		/// into the DataGridView.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgvQuestions_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// EditingControlShowing also fires for text cells. Only combo editing controls get the
			// topic handlers.
			ComboBox combo = e.Control as ComboBox;
			if (combo != null)
			{
				// Remove an existing event-handler, if present, to avoid 
				// adding multiple handlers when the editing control is reused.
				//... Event handler has form: void combo_SelectedIndexChanged(Object sender, EventArgs e)
				combo.SelectedIndexChanged -= new EventHandler(this.ComboBox_SelectedIndexChanged);
				// Add the event handler. 
				combo.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
				combo.DropDown -= new EventHandler(this.ComboBox_DropDown);
				combo.DropDown += new EventHandler(this.ComboBox_DropDown);
			}
		}

		private void ComboBox_DropDown(object sender, EventArgs e)
		{
			(sender as ComboBox).BackColor =  Color.White;
		}

		/// <summary>
		/// Used to handle events from the comboboxes
		/// into the DataGridView.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A reused editing control is emptied for its next cell, with no item selected.
			if ((sender as ComboBox).SelectedItem == null)
				return;
			(sender as ComboBox).BackColor =  Color.White;
			string selectedTopicTitle = (sender as ComboBox).SelectedItem.ToString();
			int selectedTopic=(sender as ComboBox).SelectedIndex;
			// The ChapterNumber column is hidden but still holds each row's chapter key.
			int chapterNumber = int.Parse(dgvQuestions.CurrentRow.Cells["ChapterNumber"].Value.ToString());
			int currentRow = dgvQuestions.CurrentRow.Index;
			
			string newNumberOfAvailableQuestionsForTopic;

			//indexes (when a topic IS selected):
			//	--> Skipping 0 because this index is always "All".
			//  --> Start at 1 everything else is equal.
			if (selectedTopic == 0)
			{
				newNumberOfAvailableQuestionsForTopic = CurrentQuiz.AvailableQuestionsPerChapter()[chapterNumber.ToString()].ToString();
				dgvQuestions.CurrentRow.Cells["QuestionsInStudy"].Value = newNumberOfAvailableQuestionsForTopic;
			}
			else
			{
				newNumberOfAvailableQuestionsForTopic = QuestionDatabaseMiner.NumberOfQuestionsAvailableForChapterNumber_TopicNumber_Quiz(chapterNumber, selectedTopic, CurrentQuiz).ToString();
				dgvQuestions.CurrentRow.Cells["QuestionsInStudy"].Value = newNumberOfAvailableQuestionsForTopic;
			}

			// AvailableInStudy becomes the topic's count, so later clamping limits the row to that
			// topic. For example, 40 in the chapter but 7 in the topic clamps a typed 20 down to
			// 7.
			dgvQuestions.CurrentRow.Cells["AvailableInStudy"].Value = newNumberOfAvailableQuestionsForTopic;
		}

		private void dgvQuestions_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Column 1 is ChapterTitle, because ChapterNumber is 0 even though it is hidden.
			// Double-clicking a title restores the row's request to the whole chapter's count.
			if ((dgvQuestions.SelectedCells.Count > 0) && dgvQuestions.SelectedCells[0].ColumnIndex == 1)
			{
				int chapterNumber = int.Parse(dgvQuestions.CurrentRow.Cells["ChapterNumber"].Value.ToString());
				//When a topic is deselected, populate the Questions In Study
				//with the total number of questions for the chapter.
				string chapterQuestionCount = CurrentQuiz.AvailableQuestionsPerChapter()[chapterNumber.ToString()].ToString();
				dgvQuestions.CurrentRow.Cells["QuestionsInStudy"].Value = chapterQuestionCount;
				// The topic goes back to "All" and the limit to the chapter's; empty chapters have no topic.
				if (dgvQuestions.CurrentRow.Cells["Topic"].Value != null)
				{
					dgvQuestions.CurrentRow.Cells["Topic"].Value = "All";
					dgvQuestions.CurrentRow.Cells["AvailableInStudy"].Value = chapterQuestionCount;
				}
			}
		}

		/// <summary>
		/// This method creates a study session with the number of questions specified in the 
		/// study session map. The resulting test will be a dynamic test; based on user
		/// requests to answer questions in any category, majic will add the number of
		/// questions requested to the dynamic test pool based on the user input in
		/// the test map.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCreate_Click(object sender, System.EventArgs e)
		{
			//Makes sure the number of questions chosen in the datagrid is valid
			NumberOfQuestionsChosenValid();
			
			// The total is recomputed from the clamped cells, so the zero check below sees
			// corrected values.
			DisplayTotalNumberOfQuestionsChosen();

			//Error case #1: A study session must have some questions to study. 
			//If there are zero questions display an appropriate error message
			//and ask the user to change the number of questions for the study session.
			if(TotalQuestionsChosen==0)
			{
				MessageBox.Show("Please add questions to the study session.");
				return;
			}
			
			//+=====================================+
			//|                                     |
			//| COLLECT UI INPUT....................|
			//|                                     |
			//+=====================================+

			//This section collects and packages ui input for the creation of a Study Session
			//The ui input is contained within an DRARONIAStringDictionaries: testMap and topicsMapStudyS
			DRARONIAStringDictionary testMap = new DRARONIAStringDictionary();
			DRARONIAStringDictionary topicsMapStudySession = new DRARONIAStringDictionary();

			// AllowUserToAddRows is false, so every row here was built by PopulateDataGridView and
			// has non-null ChapterNumber and QuestionsInStudy values.
			foreach (DataGridViewRow row in dgvQuestions.Rows)
			{
				string currentChapterNumber = row.Cells["ChapterNumber"].Value.ToString();
				string questionsInStudy = row.Cells["QuestionsInStudy"].Value.ToString();

				//Note: This is an example of a dictionary with an inner array.
				//The ChapterNumber is the key of the dictionary. The QuestionsInStudy
				//is an array index. When we iterate over the dictionary we obtain the
				//values of all the cells in our DataGridView in the "QuestionsInStudy" column
				//into a dictionary item.
				testMap.Add(currentChapterNumber, questionsInStudy);

				//This code block collects the user selected topics from the Test Map.
				//1. Instantiate the combobox at the selected (currently focused) cell index
				//2. Continue iff questions have been added to the topic map, otherwise set the
				//topics are zero in the Study Session that is created immediately after the Map Session.
				//3. The topicsMapStudySession is assigned a NEW Key if more than one category/chapter number
				//has a topic selected. keys for previously selected items are retained and stored in the
				//DRARONIADictionary. The value for whatever is found at a new (nonexistent in the dictionary) key 
				//is set to the number of items retrieved with a call to SelectedIndex
				DataGridViewComboBoxCell comboBoxCell = (DataGridViewComboBoxCell)row.Cells["Topic"];
				// Rows for chapters with no questions never get a topic value, so they add no
				// entry to the topics map.
				if (comboBoxCell.Value != null)
				{
					string comboBoxValue = comboBoxCell.Value.ToString();
					// The position within the combo items is stored as a string. "All" is stored
					// as "0", and the first real topic as "1".
					string selectedItemCounter = comboBoxCell.Items.IndexOf(comboBoxValue).ToString();
					topicsMapStudySession.Add(currentChapterNumber, selectedItemCounter);
				}
			}

			//+=====================================+
			//|                                     |
			//|LERNING SESSION INIT..................|
			//|                                     |
			//+=====================================+
			//Majic core control transferred to the ObvalorQuiz object
			//for initializing a study session.
			CurrentQuiz.InitializeForStudySessionWithTestMap_TopicsMap(testMap, topicsMapStudySession);

			//Step 1: Get a reference to the apps window
			//Step 2: Add the controller to the new view controller as an instance property
			//Step 3: Show the view controller
			//=================================================================
			StudySessionForm studySessionForm = new StudySessionForm();
			studySessionForm.CurrentQuiz = CurrentQuiz;
			studySessionForm.MdiParent = AppController.gMdiParent;
			studySessionForm.Show();
		}

		private void btnAllQuestions_Click(object sender, System.EventArgs e)
		{
			SelectAllQuestions();
			DisplayTotalNumberOfQuestionsChosen();
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			PopulateDataGridView();
		}

		private void pbHelp_Click(object sender, System.EventArgs e)
		{
			AppController appController = AppController.SharedInstance();
			appController.OpenContextSensitiveHelpForm();
			appController.contextSensitiveHelpForm.ConfigureHelpWindowForTopic("DefineStudySession");
		}
		//+=========================+
		//|					    |
		//| METHODS			    |
		//|						    |
		//+=========================+
		/// <summary>
		/// Method to populate the DataGridView component
		/// on the StudySession Window.
		/// </summary>
		private void PopulateDataGridView()
		{
			//Setup the columns of the DataGridView
			// Rows go first, while their columns still stand: Mono's Columns.Clear drops the
			// columns before it moves the current cell, and CurrentCellChanged reads the cells.
			// A typed count that could not be stored leaves its cell in edit mode under Mono; that
			// edit is dropped first, or Rows.Clear throws.
			dgvQuestions.CancelEdit();
			dgvQuestions.Rows.Clear();
			dgvQuestions.Columns.Clear();
			DataGridViewComboBoxColumn comboBoxTopicColumn = new DataGridViewComboBoxColumn();
			comboBoxTopicColumn.HeaderText = "Topic";
			comboBoxTopicColumn.Name = "Topic";
			dgvQuestions.Columns.Add("ChapterNumber","Chapter Number");
			dgvQuestions.Columns.Add("ChapterTitle", "Chapter Title");
			dgvQuestions.Columns.Add(comboBoxTopicColumn);
			dgvQuestions.Columns.Add("AvailableInStudy", "Available Questions");
			dgvQuestions.Columns.Add("QuestionsInStudy", "Questions in Study Session*");

			// One grid row is created per test map entry, in list order.
			TestMapEntryList testMapsList = ObvalorInfoManager.SharedInstance().TestMapEntriesForQuizWithName(CurrentQuiz.Name);
			foreach (TestMapEntry thisTestMapEntry in testMapsList) 
			{
				int enChapterNumber = thisTestMapEntry.ChapterNumber;
				string enChapterTitle = thisTestMapEntry.ChapterTitle;
				int enNumberOfQuestions = thisTestMapEntry.NumQuestions;
				
				DataGridViewRow row = new DataGridViewRow();
				
				DataGridViewTextBoxCell chapterNumberCell = new DataGridViewTextBoxCell();
				DataGridViewTextBoxCell titleCell = new DataGridViewTextBoxCell();
				DataGridViewComboBoxCell comboBoxCell = new DataGridViewComboBoxCell();
				DataGridViewTextBoxCell availableQuestionsCell = new DataGridViewTextBoxCell();
				DataGridViewTextBoxCell selectedQuestionsCell = new DataGridViewTextBoxCell();

				//Build a string dictionary of available questions for this quiz mapped by chapter number
				StringDictionary availableQuestionsByChapter = CurrentQuiz.AvailableQuestionsPerChapter();
				string chapterNumberString = Convert.ToString(enChapterNumber); 
				// The StringDictionary indexer returns null for a missing key. Every chapter in
				// the test map therefore needs an entry in AvailableQuestionsPerChapter, or
				// ToString throws here.
				string availableQuestionsString = availableQuestionsByChapter[chapterNumberString].ToString(); 
					
				//Get available topics for this chapter and quiz.
				//Note that we have to ask for the topics for this
				//chapter number and this quiz so that we get both
				//topics for the content testing test and for the
				//alternate test(s). Then we also check to ensure
				//that there actually are some questions for the
				//chapter topics.
				ArrayList topicTitlesList = ObvalorInfoManager.SharedInstance().TopicTitlesForChapterNumber_Quiz(enChapterNumber, CurrentQuiz);
				
				// Chapters with zero questions get an empty combo and show 0 available, so neither
				// they nor their topics can be requested.
				if ((enNumberOfQuestions != 0)) 
				{
					comboBoxCell.Items.Add("All");
					foreach (string thisTopicTitle in topicTitlesList)
						comboBoxCell.Items.Add(thisTopicTitle);
					
					// The list holds at least "All", so the count is at least 1. WinForms rejects
					// MaxDropDownItems values outside 1 to 100.
					comboBoxCell.MaxDropDownItems = comboBoxCell.Items.Count;
					comboBoxCell.Value = comboBoxCell.Items[0];
				}
				
				chapterNumberCell.Value = enChapterNumber.ToString();
				titleCell.Value = enChapterTitle;
				if (enNumberOfQuestions == 0)
					availableQuestionsCell.Value = 0;
				else
					availableQuestionsCell.Value = availableQuestionsString;
				// Every row starts with nothing requested. The user types counts or presses All
				// Questions.
				selectedQuestionsCell.Value = 0;
				
				//Build
				row.Cells.Add(chapterNumberCell);
				row.Cells.Add(titleCell);
				row.Cells.Add(comboBoxCell);
				row.Cells.Add(availableQuestionsCell);
				row.Cells.Add(selectedQuestionsCell);

				// Lock the Chapter Title column for edits.
				titleCell.ReadOnly = true;
				
				//Add the row
				dgvQuestions.Rows.Add(row);
			}

			//Configure the display of the columns within the grid.
			dgvQuestions.Columns["ChapterNumber"].Visible = false;
			dgvQuestions.Columns["AvailableInStudy"].Width = 200;
			dgvQuestions.Columns["QuestionsInStudy"].Width = 200;
			dgvQuestions.Columns["ChapterTitle"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dgvQuestions.Columns["Topic"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dgvQuestions.Columns["AvailableInStudy"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dgvQuestions.Columns["QuestionsInStudy"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		}

		/// <summary>
		/// This method determines whether a DataGridView cell's value is a valid input
		/// for the study session object. The method coerces ill formed inputs into well formed
		/// inputs. For example, ensures that the number of questions requested by the user
		/// is a number. If not, the method handles this error and set's the value to 0.
		/// Additional tests are performed to insure that the number of questions from a
		/// category requested, do not exceed the maximum number of available questions. 
		/// </summary>
		public void NumberOfQuestionsChosenValid()
		{
			//Grab the value of: Questions in Study Session
			foreach (DataGridViewRow dgvr in dgvQuestions.Rows)
			{
				// AvailableInStudy always holds a number written by this form, so this parse is
				// not guarded. QuestionsInStudy is user-typed, so it is parsed inside try.
				int availableQuestionsInStudySession = int.Parse(dgvr.Cells["AvailableInStudy"].Value.ToString());
				int questionsInStudySession;

				//Handle the error case if the value of the cell is not a number and make sure to
				//update the cell to have a proper number value.
				try 
				{questionsInStudySession = int.Parse(dgvr.Cells["QuestionsInStudy"].Value.ToString());}
				catch
				{questionsInStudySession=0; dgvr.Cells["QuestionsInStudy"].Value=0;}

				//If the value of the cell is greater than the number of available questions
				//from the category that the user selected, then update the value in the
				//dataGridView's cell to the available amount of questions in the category.
				if (questionsInStudySession>availableQuestionsInStudySession)
				{
					// For example, with 12 available, a typed 20 becomes 12. "abc" becomes 0 in
					// the catch, and -3 becomes 0 below.
					dgvr.Cells["QuestionsInStudy"].Value = availableQuestionsInStudySession;
				}

				//Make sure the user didn't enter a negative number.
				//If they did set the value in the cell to zero (0).
				if (questionsInStudySession<0)
					dgvr.Cells["QuestionsInStudy"].Value = 0;
			}
		}

		/// <summary>
		/// This method displays the total number of questions that have been selected
		/// for the study session. The method gets the questionsInStudySession value from
		/// each DataGridView cell and adds the values to TotalQuestionsChosen. Once this
		/// method has completed it then updates the label (lblQuestions) on the view.
		/// </summary>
		public void DisplayTotalNumberOfQuestionsChosen()
		{
			//Iterate each row in the datagridview
			TotalQuestionsChosen = 0;
			foreach (DataGridViewRow dgvr in dgvQuestions.Rows)
			{
				// This assumes every cell is numeric. Callers run NumberOfQuestionsChosenValid
				// first, or have just written numbers into the cells.
				int questionsInStudySession = int.Parse(dgvr.Cells["QuestionsInStudy"].Value.ToString());
				TotalQuestionsChosen = TotalQuestionsChosen + questionsInStudySession;
			}

			string questionsTotalDescriptor = String.Format("{0} questions", TotalQuestionsChosen);
			lblQuestions.Text = questionsTotalDescriptor;
		}

		/// <summary>
		/// This method will set the value of the cell in the datagrid at the
		/// total number of questions available to zero (0). 
		/// </summary>
		public void ResetSelectedQuestionsColumn()
		{
			foreach (DataGridViewRow row in dgvQuestions.Rows)
			{
				row.Cells["QuestionsInStudy"].Value = 0;
			}
		}

		/// <summary>
		/// This method will populate the "Selected" column of the DataGridView
		/// with the total possible number of questions for this course.
		/// </summary>
		public void SelectAllQuestions()
		{
			//iterate the Available column of the grid and place the
			//number of available questions into the selected column
			foreach (DataGridViewRow row in dgvQuestions.Rows)
			{
				// This copies the per-row limit, which is the topic count when a topic is
				// selected. The result therefore never exceeds what validation allows.
				int availableQuestions = int.Parse(row.Cells["AvailableInStudy"].Value.ToString());
				row.Cells["QuestionsInStudy"].Value = availableQuestions;
			}
		}

		private int GetSelectedRowInDataGrid()
		{
			// CurrentRow is null when the grid has no current cell, so callers need a populated
			// grid with focus.
			return dgvQuestions.CurrentRow.Index;
		}

		private int GetNumberOfAvailableQuestionsForRow(int rowSelected)
		{
			return (int) dgvQuestions[1,GetSelectedRowInDataGrid()
				].Value;
		}

		private void AssignValueToQuestionsChosenField
			(int rowSelected, int numberOfQuestions)
		{
			dgvQuestions[2,GetSelectedRowInDataGrid()].Value = numberOfQuestions;
		}

		public void HandleInitLockDownState ( object sender )
		{
			// Lockdown closes the form; Dispose then unsubscribes this handler.
			Close();
		}
	}
}
