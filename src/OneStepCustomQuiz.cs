/*
 * Builds a custom quiz from one test bank: the window lists the bank's chapters with their
 * available question counts, lets the user check chapters and enter a total, and spreads that
 * total across the checked chapters. Loading fills the test list from the shared info manager for
 * the database name set beforehand, restores the last chosen test when it is still listed, and
 * builds the chapter grid. The save and print buttons first run the validation, then build or
 * reuse the quiz held in currentQuiz and hand it to a saver or printer window shown as an MDI
 * child of AppController.SharedInstance(). Any change to the test, the checked chapters or the
 * total clears that cached quiz.
 */
namespace obvalor
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Windows.Forms;

	public class OneStepCustomQuiz : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnSaveQuiz;
		private System.Windows.Forms.ListView lvChapters;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtNumberOfQuestions;
		/// <summary>
		/// Cached quiz built from the current selections; it is cleared on load and whenever the
		/// test bank, the checked chapters or the total change, so a stale quiz is not reused.
		/// </summary>
		ObvalorQuiz currentQuiz;
		private System.Windows.Forms.Label lblQuizType;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnSaveStudySession;
        private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbTestName;
		private System.Windows.Forms.Button btnSelectAll;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// Database name the form works from; it must be set before the form loads, since loading
		/// uses it to find the quiz type label and the list of test banks.
		/// </summary>
		string databaseNameForOneStepQuiz;

		private System.ComponentModel.Container components = null;

		public OneStepCustomQuiz()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OneStepCustomQuiz));
			this.btnSaveQuiz = new System.Windows.Forms.Button();
			this.lvChapters = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.txtNumberOfQuestions = new System.Windows.Forms.TextBox();
			this.lblQuizType = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnSaveStudySession = new System.Windows.Forms.Button();
			this.cbTestName = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnSaveQuiz
			// 
			this.btnSaveQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveQuiz.Location = new System.Drawing.Point(368, 344);
			this.btnSaveQuiz.Name = "btnSaveQuiz";
			this.btnSaveQuiz.Size = new System.Drawing.Size(120, 23);
			this.btnSaveQuiz.TabIndex = 0;
			this.btnSaveQuiz.Text = "Save Quiz";
			this.btnSaveQuiz.Click += new System.EventHandler(this.btnSaveQuiz_Click);
			// 
			// lvChapters
			// 
			this.lvChapters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.lvChapters.Location = new System.Drawing.Point(16, 72);
			this.lvChapters.Name = "lvChapters";
			this.lvChapters.Size = new System.Drawing.Size(472, 224);
			this.lvChapters.TabIndex = 1;
			this.lvChapters.UseCompatibleStateImageBehavior = false;
			this.lvChapters.View = System.Windows.Forms.View.Details;
			this.lvChapters.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.Selection_Changed);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Chapters";
			this.columnHeader1.Width = 355;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Available";
			this.columnHeader2.Width = 112;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(272, 307);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Total number of questions:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtNumberOfQuestions
			// 
			this.txtNumberOfQuestions.Location = new System.Drawing.Point(440, 309);
			this.txtNumberOfQuestions.Name = "txtNumberOfQuestions";
			this.txtNumberOfQuestions.Size = new System.Drawing.Size(48, 20);
			this.txtNumberOfQuestions.TabIndex = 3;
			this.txtNumberOfQuestions.Text = "50";
			this.txtNumberOfQuestions.TextChanged += new System.EventHandler(this.Selection_Changed);
			// 
			// lblQuizType
			// 
			this.lblQuizType.Location = new System.Drawing.Point(88, 15);
			this.lblQuizType.Name = "lblQuizType";
			this.lblQuizType.Size = new System.Drawing.Size(320, 23);
			this.lblQuizType.TabIndex = 4;
			this.lblQuizType.Text = "quiz type goes here";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Test Type:";
			// 
			// btnSaveStudySession
			// 
			this.btnSaveStudySession.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveStudySession.Location = new System.Drawing.Point(226, 344);
			this.btnSaveStudySession.Name = "btnSaveStudySession";
			this.btnSaveStudySession.Size = new System.Drawing.Size(136, 23);
			this.btnSaveStudySession.TabIndex = 0;
			this.btnSaveStudySession.Text = "Save Study Session";
			this.btnSaveStudySession.Click += new System.EventHandler(this.btnSaveStudySession_Click);
			// 
			// cbTestName
			// 
			this.cbTestName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTestName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.cbTestName.Location = new System.Drawing.Point(88, 32);
			this.cbTestName.Name = "cbTestName";
			this.cbTestName.Size = new System.Drawing.Size(320, 24);
			this.cbTestName.TabIndex = 5;
			this.cbTestName.SelectedIndexChanged += new System.EventHandler(this.cbTestName_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "Test Name:";
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSelectAll.Location = new System.Drawing.Point(16, 309);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
			this.btnSelectAll.TabIndex = 6;
			this.btnSelectAll.Text = "Select All";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPrint.Location = new System.Drawing.Point(124, 344);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(96, 23);
			this.btnPrint.TabIndex = 0;
			this.btnPrint.Text = "Print Quiz";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// OneStepCustomQuiz
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 382);
			this.Controls.Add(this.btnSelectAll);
			this.Controls.Add(this.cbTestName);
			this.Controls.Add(this.lblQuizType);
			this.Controls.Add(this.txtNumberOfQuestions);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lvChapters);
			this.Controls.Add(this.btnSaveQuiz);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnSaveStudySession);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnPrint);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "OneStepCustomQuiz";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "One-Step: Build a Quiz";
			this.Load += new System.EventHandler(this.OneStepCustomQuiz_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public ObvalorQuiz CurrentQuiz		
		{
			set
			{
				currentQuiz = value;			
			}

			get
			{
				return currentQuiz;
			}
		}

		public string DatabaseNameForOneStepQuiz
		{
			set {databaseNameForOneStepQuiz = value;}
			get {return databaseNameForOneStepQuiz;}
		}
	
		/// <summary>
		/// Runs when the form loads: resets the cache, turns on check boxes in the chapter list,
		/// fills the test combo and selects a test before the grid is built.
		/// </summary>
		private void OneStepCustomQuiz_Load(object sender, System.EventArgs e)
		{			
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.CurrentQuiz = null;
			this.lvChapters.View = View.Details;
			this.lvChapters.CheckBoxes = true;
			this.lvChapters.FullRowSelect = true;
			this.lvChapters.GridLines = true;
			ObvalorInfoManager pim = ObvalorInfoManager.SharedInstance();
			string customQuizNameToUse = pim.CustomQuizNameForDatabaseName(this.DatabaseNameForOneStepQuiz);
			this.lblQuizType.Text = customQuizNameToUse;
		
			string dbid = pim.DatabaseIdentifierForDatabaseName(this.DatabaseNameForOneStepQuiz);
			ArrayList quizNames = pim.QuizNamesForDatabaseIdentifier(dbid);
			
			foreach(string quizName in quizNames)
			{
				this.cbTestName.Items.Add(quizName.ToString());
			}
			
			string savedTestName = Properties.Settings.Default.NameOfLastSelectedTest;

			// The saved test name is applied only if it still matches one of the listed tests;
			// otherwise the Text stays empty and the first listed test is used below.
			if(savedTestName.Length>0)
			{
				foreach(object q in this.cbTestName.Items)
				{
					if(q.ToString()==savedTestName)
						cbTestName.Text = savedTestName;
				}
			}

			if(cbTestName.Text=="")
				cbTestName.Text = cbTestName.Items[0].ToString();
				
			this.cbTestName.MaxDropDownItems = this.cbTestName.Items.Count;			
            // Builds the chapter rows for whichever test is now selected; new rows start
            // unchecked.
            CreateChapterGridForSelectedQuiz();
		}

		/// <summary>
		/// Switching test banks drops the cached quiz and rebuilds the chapter rows, which leaves
		/// no chapter checked.
		/// </summary>
		private void cbTestName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.CurrentQuiz = null;
			CreateChapterGridForSelectedQuiz();
		}

		private void Selection_Changed(object sender, System.EventArgs e)
		{
			this.CurrentQuiz = null;
		}

		/// <summary>
		/// Always builds a new quiz, even when one is cached, stores it as the current quiz, and
		/// opens a saver window in quiz mode with the quiz descriptor XML, name and time limit.
		/// </summary>
		private void btnSaveQuiz_Click(object sender, System.EventArgs e)
		{
			if(this.OneStepQuizIsProperlyConfigured()==false)
				return;

			ObvalorQuiz quiz = CreateCustomQuiz();
			this.CurrentQuiz = quiz;

			QuizSaverForm qsf = new QuizSaverForm();
			qsf.SaveMode = "Quiz";
			qsf.QuizUserDefinedName = this.CurrentQuiz.Name; 
            qsf.MinutesAllowed = this.CurrentQuiz.MinutesAllowed;
			qsf.QuizDescriptorToSave = this.CurrentQuiz.QuizDescriptorXML();
			qsf.MdiParent = AppController.SharedInstance();
			qsf.Show();															
		}

		/// <summary>
		/// Opens the saver window in study session mode with the study session descriptor, building
		/// a quiz only when none is cached.
		/// </summary>
		private void btnSaveStudySession_Click(object sender, System.EventArgs e)
		{			
			if(this.OneStepQuizIsProperlyConfigured()==false)
				return;

			// A study session or printout reuses the cached quiz so that its question draw stays
			// stable while the selections do; Save Quiz always builds a fresh one.
			if(this.CurrentQuiz==null)
			{
				ObvalorQuiz quiz = CreateCustomQuiz();
				this.CurrentQuiz = quiz;
			}
			// Holding Alt while clicking forces a fresh quiz even when a cached one exists,
			// replacing it.
			if((System.Windows.Forms.Control.ModifierKeys & Keys.Alt) == Keys.Alt) 
			{
				ObvalorQuiz quiz = CreateCustomQuiz();
				this.CurrentQuiz = quiz;
			}


			QuizSaverForm qsf = new QuizSaverForm();
			qsf.SaveMode = "Study Session";											
			qsf.QuizUserDefinedName = this.CurrentQuiz.Name; 
			qsf.MinutesAllowed = this.CurrentQuiz.MinutesAllowed;
			qsf.QuizDescriptorToSave = this.CurrentQuiz.StudySessionDescriptorXML();
			qsf.MdiParent = AppController.SharedInstance();
			qsf.Show();															
			
		}

		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<lvChapters.Items.Count;i++)
			{
				lvChapters.Items[i].Checked = true;
			}
		}

		/// <summary>
		/// Prints the cached quiz when there is one, so the printout matches a study session saved
		/// from the same selections.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			if(this.OneStepQuizIsProperlyConfigured()==false)
				return;

			if(this.CurrentQuiz==null)
			{
				ObvalorQuiz quiz = CreateCustomQuiz();
				this.CurrentQuiz = quiz;
			}

			
			QuizPrinterForm qpf = new QuizPrinterForm();
			qpf.QuizToPrint = this.CurrentQuiz;
			qpf.MdiParent = AppController.SharedInstance();			
			qpf.Show();													
	
		}
		
		/// <summary>
		/// Runs every check without stopping at the first failure, so one click can show several
		/// message boxes; it returns true only when all checks pass.
		/// </summary>
		public bool OneStepQuizIsProperlyConfigured()
		{
			bool allIsWell = true;
			
			if(this.NumberOfChaptersSelected()==0)
			{
				this.DisplayNoChaptersSelectedMessageBox();
				allIsWell = false;			
			}		
		
			if(this.txtNumberOfQuestions.Text.Length==0)
			{
				this.DisplayNumberOfQuestionsFieldIsBlankMessageBox();	
				allIsWell = false;
			}

			// validate the number of questions text box ->
            // must be an integer between 1 and the total 
			// number of questions available for the chapters selected
			int numQuestions=0;
			// A value that is not a whole number, or too large for an int, shows the parse error;
			// numQuestions then stays 0, so the availability check below does not also fire.
			try
			{
				numQuestions = Int32.Parse(this.txtNumberOfQuestions.Text);										
				if(numQuestions < 1)
				{
					this.DisplayNumberOfQuestionsFieldIsBlankMessageBox();
					allIsWell = false;
				}
			}	
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{												
				String theMessage = "Error parsing the number of questions.";
				System.Windows.Forms.MessageBox.Show("Please ensure that the value entered consists" 
					+ " only of a sequence of digits ranging from 0 to 9.",theMessage);
                Console.WriteLine ("ex={0}", ex);                
                allIsWell = false; 
			}			
			
			
			// Example: two checked chapters with 12 and 8 questions available allow at most 20;
			// entering 25 shows the not-enough message.
			int maxNumOfQuestionsAvailable = this.TotalNumberOfQuestionsAvailableForSelectedChapters();
			if(numQuestions > maxNumOfQuestionsAvailable)
			{
				this.DisplayNotEnoughQuestionsAvailableMessageBox();
				allIsWell = false;
			}
			
			return allIsWell;
		}
		

		/// <summary>
		/// Sums the available counts of the checked chapters as reported by
		/// InfoDictsForSelectedChapters; the sum is zero when none are checked.
		/// </summary>
		public int TotalNumberOfQuestionsAvailableForSelectedChapters()
		{
			int total=0;
			
			ArrayList availableInfoDicts = this.InfoDictsForSelectedChapters();
			foreach(Hashtable infoDict in availableInfoDicts)
			{
				String numQuestsAvailString = infoDict["numberOfQuestionsAvailable"].ToString();
				int numberOfQuestions = Int32.Parse(numQuestsAvailString);
				total += numberOfQuestions;
			}
			
			return total;
		}

		/// <summary>
		/// Returns one Hashtable per checked row, in list order, holding the chapter number as a
		/// string and its available count re-read from QuestionDatabaseMiner rather than from the
		/// grid text.
		/// </summary>
		public ArrayList InfoDictsForSelectedChapters()
		{
			StringDictionary availablePerChapterMap = QuestionDatabaseMiner.AvailableQuestionsPerChapterForQuizWithName(this.cbTestName.Text);						
			ArrayList availableInfoDicts = new ArrayList();
			for(int i=0;i<this.lvChapters.Items.Count;i++)
			{
				if(this.lvChapters.Items[i].Checked)
				{
					// Each list row carries its chapter number, so chapters need not start at 1
					// nor run without gaps.
					int displayedChapNum = (int)this.lvChapters.Items[i].Tag;
					String chapNumAsString = displayedChapNum.ToString();
					int availableQuestsInChapter = Int32.Parse(availablePerChapterMap[chapNumAsString]);

					Hashtable infoDict = new Hashtable();
					infoDict["numberOfQuestionsAvailable"] = availableQuestsInChapter;
					infoDict["chapNumAsString"]= chapNumAsString;
					
					availableInfoDicts.Add(infoDict);
				}				
			}
			return availableInfoDicts;
		}
		
		public void DisplayNoChaptersSelectedMessageBox()
		{
			String theTitle = "No chapters selected.";
			System.Windows.Forms.MessageBox.Show("Please select chapters before attempting to create a quiz or study session.",theTitle);
		}
		
		public void DisplayNumberOfQuestionsFieldIsBlankMessageBox()
		{
			String theTitle = "Number of questions not defined.";
			System.Windows.Forms.MessageBox.Show("Please enter the total number of questions desired before attempting to create a quiz or study session.",theTitle);			
		}

		public void DisplayNotEnoughQuestionsAvailableMessageBox()
		{
			String theTitle = "Not enough questions available.";
			string theMessage = "There are not enough questions available in the questions" + 
			                  " database to create a quiz with the chapters and number of questions" + 
			                  " you have selected."; 
			System.Windows.Forms.MessageBox.Show(theMessage,theTitle);		
		}
		
		public int NumberOfChaptersSelected()
		{
			int numSelected = 0;
			for(int i=0;i<this.lvChapters.Items.Count;i++)
			{
				if(this.lvChapters.Items[i].Checked)
				{
					numSelected++;					
				}	
			}
			return numSelected;	
		}

		/// <summary>
		/// Deals questions round-robin over the checked chapters in list order, skipping chapters
		/// already full, and stores each count as a string. Example: 4 requested from A with 1 and
		/// B with 3 available gives A=1, B=1, then B=2, then B=3. The loop ends only when the
		/// requested total is reached, so it relies on validation having kept the total between 1
		/// and the available sum.
		/// </summary>
		private DRARONIAStringDictionary TestmapForCustomQuiz(ObvalorQuiz quiz)
		{			
			DRARONIAStringDictionary testMap = new DRARONIAStringDictionary();
			
			// initialize ->			
			//	generate a key-value pair for each chapter number in the originating quiz				
			foreach(string chapNumKey in quiz.TestMap.Keys)
				testMap[chapNumKey] = "0";		
			
			
			//	get the chapter numbers of the chapters selected for the custom quiz.			
			ArrayList chapterInfoDicts = this.InfoDictsForSelectedChapters();
			int numChaptersSelected = chapterInfoDicts.Count;			
			int requestedNumQuestionsInCustomQuiz = Int32.Parse(this.txtNumberOfQuestions.Text);
			
			int numQuestionsAccountedFor = 0;
			bool done = false;
			while(done!=true)
			{
				for(int i=0; i<numChaptersSelected;i++)
				{					
					Hashtable chapterInfoDict = (Hashtable)chapterInfoDicts[i];
					String chapNumOfChapterToConsider = chapterInfoDict["chapNumAsString"].ToString();
				
					int numCurrentlyRequestedInTestMap = Int32.Parse(testMap[chapNumOfChapterToConsider]);
					numCurrentlyRequestedInTestMap++;

					int maxNumOfQuestionsAvailableForChapter = Int32.Parse(chapterInfoDict["numberOfQuestionsAvailable"].ToString());						
					if(numCurrentlyRequestedInTestMap <= maxNumOfQuestionsAvailableForChapter)
					{						
						testMap[chapNumOfChapterToConsider] = numCurrentlyRequestedInTestMap.ToString();					
						numQuestionsAccountedFor++;
					}
					
					// Checked after each chapter, so dealing can stop mid-pass: 3 requested from
					// two roomy chapters gives the first row 2 and the second 1.
					if(numQuestionsAccountedFor==requestedNumQuestionsInCustomQuiz)
					{
						done=true;				
						break;
					}
				}
			}				
			
			return testMap;
		}
		
		/// <summary>
		/// Fetches the selected test bank's quiz from the shared info manager and replaces its test
		/// map with the custom counts before preparing it for a study session.
		/// </summary>
		public ObvalorQuiz CreateCustomQuiz()
		{	
			string nameOfCustomTestBankToUse = this.cbTestName.SelectedItem.ToString();
			ObvalorInfoManager pim = ObvalorInfoManager.SharedInstance();
			ObvalorQuiz quiz =	pim.QuizWithName(nameOfCustomTestBankToUse);

			
			
			// The new map is seeded from the fetched quiz's own test map keys, so it must be built
			// before TestMap is reassigned.
			DRARONIAStringDictionary testMap = this.TestmapForCustomQuiz(quiz);

			quiz.TestMap = testMap;
			quiz.InitializeForStudySessionWithTestMap(quiz.TestMap);

			return quiz;
		}

		/// <summary>
		/// Rebuilds the rows from the selected test's test map entries, showing each chapter title
		/// and the available count looked up by chapter number.
		/// </summary>
		public void CreateChapterGridForSelectedQuiz()
		{
			this.lvChapters.Items.Clear();
			ObvalorInfoManager pim = ObvalorInfoManager.SharedInstance();
			string quizName = cbTestName.Text;
			ArrayList testMapEntries = pim.TestMapEntriesForQuizWithName(quizName);						
			StringDictionary availablePerChapterMap = QuestionDatabaseMiner.AvailableQuestionsPerChapterForQuizWithName(quizName);						
			foreach (TestMapEntry tme in testMapEntries)
			{
				String chapNumAsString = Convert.ToString(tme.ChapterNumber);
				String header = tme.ChapterTitle;
				String numQuestionsAvailable = availablePerChapterMap[chapNumAsString];
				
				string[] items = {header, numQuestionsAvailable};
				ListViewItem newLVItem = new ListViewItem(items, 0);
				// InfoDictsForSelectedChapters reads this Tag back with an (int) cast, so it has
				// to hold an int chapter number.
				newLVItem.Tag = tme.ChapterNumber;
				lvChapters.Items.Add(newLVItem);
			}						
		}
	}
}
