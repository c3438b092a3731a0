/*
 * A question picker and quiz builder. The user chooses a database, test and chapter, then runs a
 * chapter search, a field search or a number-range search. Hits appear in the left list, and each
 * one can be moved into the right-hand quiz list and back. searchHits and questionsInQuiz are
 * ArrayLists bound as DataSource to the two list boxes, and each item shows its Asaqnum. After
 * each change the matching On...Changed method raises events, so the data-bound count labels and
 * button Enabled states re-read the public properties. The quiz list becomes descriptor XML for
 * the save, print and export forms, and the form closes itself when the global notification center
 * raises its lock-down event.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Specialized;

namespace obvalor
{
	/// <summary>
	/// Summary description for QuizMaker.
	/// </summary>
	public class QuizMakerForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept in a field so Dispose can take the same handler back off the global notification
		/// center.
		/// </summary>
		private NotificationCenter.InitLockDownStateHandler initLockDownStateHandler;
		#region forms code
		private System.Windows.Forms.CheckBox cbShuffleAnswerStems;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtStartQuestionNum;
		private System.Windows.Forms.TextBox txtEndQuestionNum;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnRetrieveQuestionsInRange;
		private System.Windows.Forms.Button btnPrintQuiz;
		private System.Windows.Forms.Button btnExportQuiz;
		private System.Windows.Forms.Button btnOneStepCreateQuiz;
		private System.Windows.Forms.Panel SearchForQuestionPanel;
		private System.Windows.Forms.Panel QuestionDetailPanel;
		private System.Windows.Forms.Panel BuildQuizPanel;
		private System.Windows.Forms.Label lblSearchForQuestionsHeading;
		private System.Windows.Forms.Label lblQuestionDetail;
		private System.Windows.Forms.TabControl QuizSearchTabControl;
		private System.Windows.Forms.TabPage tabChapterSearch;
		private System.Windows.Forms.TabPage tabAdvancedSearch;
		private System.Windows.Forms.Label lblDatabaseComboBox;
		private System.Windows.Forms.Label lblTestName;
		private System.Windows.Forms.Label lblChapterName;
		private System.Windows.Forms.Button btnGetChapterQuestions;
		private System.Windows.Forms.Label lblHits;
		private System.Windows.Forms.Button btnAddToQuiz;
		private System.Windows.Forms.Button btnAddAllToQuiz;
		private System.Windows.Forms.Label lblQuestionsInCustomQuiz;
		private System.Windows.Forms.Label lblQ;
		private System.Windows.Forms.Label lblA;
		private System.Windows.Forms.Label lblB;
		private System.Windows.Forms.Label lblC;
		private System.Windows.Forms.Label lblExpl;
		private System.Windows.Forms.Label lblAnswerA;
		private System.Windows.Forms.Label lblAnswerB;
		private System.Windows.Forms.Label lblAnswerC;
		private System.Windows.Forms.Button btnSaveStudySession;
		private System.Windows.Forms.Button btnSaveQuiz;
		private System.Windows.Forms.Label lblBuildACustomQuiz;
		private System.Windows.Forms.Label lblSMKC;
		private System.Windows.Forms.ComboBox comboBoxDatabase;
		private System.Windows.Forms.ComboBox comboBoxTestName;
		private System.Windows.Forms.ComboBox comboBoxChapterName;
		private System.Windows.Forms.ListBox lbQuestionsFromSearch;
		private System.Windows.Forms.Label labelWELVALIXQuestionNumber;
		private System.Windows.Forms.Label labelSmkc;
		private System.Windows.Forms.Label lblAsaqnum;
		private System.Windows.Forms.Label staticlabelAdvSearchQuestion;
		private System.Windows.Forms.TextBox tbAdvSearchFaa_figure;
		private System.Windows.Forms.TextBox tbAdvSearchSmkc;
		private System.Windows.Forms.TextBox tbAdvSearchAsaqnum;
		private System.Windows.Forms.Label staticlabelAdvSearchAsaqnum;
		private System.Windows.Forms.Label staticlabelAdvSearchAnswers;
		private System.Windows.Forms.Label staticlabelAdvSearchFaa_figure;
		private System.Windows.Forms.Label staticlabelAdvSearchSmkc;
		private System.Windows.Forms.TextBox tbAdvSearchExplanation;
		private System.Windows.Forms.TextBox tbAdvSearchAnswers;
		private System.Windows.Forms.TextBox tbAdvSearchQuestion;
		private System.Windows.Forms.Label staticlabelAdvSearchExplanation;
		private System.Windows.Forms.ListBox lbQuestionsInQuiz;
		private System.Windows.Forms.TextBox lblQuestion;
		private System.Windows.Forms.TextBox lblExplanation;
		private System.Windows.Forms.Label lblNumberOfSearchHits;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Counts the items in the search list box, not searchHits. For example, 1 gives "1
		/// Question" and 0 gives "0 Questions". Once the binding in Load reads it, this text
		/// replaces the designer's "0 questions.".
		/// </summary>
		public string NumberOfSearchHits
		{
			get
			{
				int numHits = lbQuestionsFromSearch.Items.Count;
				string str = string.Format("{0} {1}", numHits, (numHits == 1) ? "Question" : "Questions");
				return str;
			}
		}
		/// <summary>
		/// Windows Forms data binding listens for an event named after the property plus "Changed",
		/// so raising this makes lblNumberOfSearchHits re-read NumberOfSearchHits.
		/// </summary>
		public event System.EventHandler NumberOfSearchHitsChanged;
		// Raised with the count, so the ">>" binding to SearchResultsHasQuestions is re-read.
		public event System.EventHandler SearchResultsHasQuestionsChanged;
		/// <summary>
		/// Call this after every change to the search list's contents, because both bound
		/// properties are derived from its item count.
		/// </summary>
		protected virtual void OnNumberOfSearchHitsChanged()
		{
			if (NumberOfSearchHitsChanged != null)
				NumberOfSearchHitsChanged(this, EventArgs.Empty);
			if (SearchResultsHasQuestionsChanged != null)
				SearchResultsHasQuestionsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Reads the questionsInQuiz ArrayList rather than the list box. The save, study-session,
		/// print, export, "&lt;&lt;" and shuffle controls bind their Enabled state to it.
		/// </summary>
		public bool CustomQuizHasQuestions
		{
			get
			{	
				if (questionsInQuiz.Count > 0)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Bound to the Enabled state of the "&gt;&gt;" button, so adding all is possible only
		/// while the search list shows at least one item.
		/// </summary>
		public bool SearchResultsHasQuestions
		{
			get 
			{
				if (lbQuestionsFromSearch.Items.Count > 0)
					return true;
				else
					return false;
			}
		}
		

		/// <summary>
		/// Same wording rule as NumberOfSearchHits, but it counts questionsInQuiz; 3 gives "3
		/// Questions".
		/// </summary>
		public string NumberOfQuestionsInCustomQuiz
		{
			get
			{
				int numHits = questionsInQuiz.Count;
				string str = string.Format("{0} {1}", numHits, (numHits == 1) ? "Question" : "Questions");
				return str;
			}

		}
		private System.Windows.Forms.Label lblNumberOfQuestionsInCustomQuiz;
		public event System.EventHandler NumberOfQuestionsInCustomQuizChanged;
		// Raised with the count, so the bindings to CustomQuizHasQuestions (save, print, export,
		// remove all, shuffle) are re-read.
		public event System.EventHandler CustomQuizHasQuestionsChanged;
		/// <summary>
		/// Call this after any change to questionsInQuiz, so the count label and every control
		/// bound to CustomQuizHasQuestions refresh together.
		/// </summary>
		protected virtual void OnNumberOfQuestionsInCustomQuizChanged()
		{
			if (NumberOfQuestionsInCustomQuizChanged != null)
				NumberOfQuestionsInCustomQuizChanged(this, EventArgs.Empty);
			if (CustomQuizHasQuestionsChanged != null)
				CustomQuizHasQuestionsChanged(this, EventArgs.Empty);
		}
	

		/// <summary>
		/// Drives the Enabled state of "&gt;"; SelectedIndex is -1 when nothing in the search list
		/// is selected.
		/// </summary>
		public bool SearchResultsHasASelectedQuestion
		{
			get
			{
				if (lbQuestionsFromSearch.SelectedIndex != -1)
					return true;
				else
					return false;
			}
		}
		/// <summary>
		/// Raised from lbQuestionsFromSearch_SelectedIndexChanged on every selection change,
		/// including a change to no selection.
		/// </summary>
		public event System.EventHandler SearchResultsHasASelectedQuestionChanged;
		protected virtual void OnSearchResultsHasASelectedQuestionChanged()
		{
			if (SearchResultsHasASelectedQuestionChanged != null)
				SearchResultsHasASelectedQuestionChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Drives the Enabled state of "&lt;", the button that removes the selected quiz question.
		/// </summary>
		public bool QuestionsInQuizHasASelectedQuestion
		{
			get
			{
				if (lbQuestionsInQuiz.SelectedIndex != -1)
					return true;
				else
					return false;
			}
		}
		/// <summary>
		/// Raised from lbQuestionsInQuiz_SelectedIndexChanged, so "&lt;" is disabled again once the
		/// quiz selection clears.
		/// </summary>
		public event System.EventHandler QuestionsInQuizHasASelectedQuestionChanged;
		protected virtual void OnQuestionsInQuizHasASelectedQuestionChanged()
		{
			if (QuestionsInQuizHasASelectedQuestionChanged != null)
				QuestionsInQuizHasASelectedQuestionChanged(this, EventArgs.Empty);
		}

		private System.Windows.Forms.Button btnAdvSearchShowAllRecordForDB;
		private System.Windows.Forms.Button btnAdvSearchClearSearchFields;
		private System.Windows.Forms.Button btnAdvSearchSearch;
		private System.Windows.Forms.Label slblCorrectChoice;
		private System.Windows.Forms.Label lblCorrectChoice;
		private System.Windows.Forms.Label slblDatabase;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Button btnRemoveAllFromQuiz;
		private System.Windows.Forms.Button btnRemoveFromQuiz;
		#endregion
		/// <summary>
		/// QuestionSearchHit objects shown in lbQuestionsFromSearch. Positions match the list box
		/// indexes, which DisplaySelectedQuestion and the add path rely on. Each query or Zap
		/// replaces the whole instance.
		/// </summary>
		private ArrayList searchHits = new ArrayList();
		/// <summary>
		/// QuestionSearchHit objects shown in lbQuestionsInQuiz, in quiz order; the descriptor XML
		/// is built from this list.
		/// </summary>
		private ArrayList questionsInQuiz = new ArrayList();
		
		
		/// <summary>
		/// Used as a set of keys in the form Asaqnum + "_" + SourceDatabaseFileName, each with the
		/// value 1. Keys are added when questions return from the quiz and removed when they move
		/// into it.
		/// </summary>
		private Hashtable searchHitsSeenHash = new Hashtable();
		/// <summary>
		/// Holds a key for each question moved into the quiz. A Hashtable indexer returns null for
		/// a missing key, which is what the add paths test to skip duplicates.
		/// </summary>
		private Hashtable questionsInQuizSeenHash = new Hashtable();
		private System.Windows.Forms.Panel pnlQuikMakerDivider;
		private System.Windows.Forms.CheckBox cbExcludeQuestionsWithFigures;

		private System.Windows.Forms.CheckBox cbChapterSearchExcludeQuestionsWithFigures;
		private System.Windows.Forms.Button btnViewFigs;
		private System.Windows.Forms.Label lblInvisFaaFigure;
		private System.Windows.Forms.CheckBox cbShuffleQuestions;

		/// <summary>
		/// Controls must exist before anything else runs. The subscription makes the shared
		/// notification center hold a reference to this form until Dispose removes it.
		/// </summary>
		public QuizMakerForm()
		{
			InitializeComponent();
			NotificationCenter nc = AppController.gNotificationCenter;
			this.initLockDownStateHandler = new NotificationCenter.InitLockDownStateHandler(this.HandleInitLockDownState);
			nc.OnInitLockDownState += this.initLockDownStateHandler;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The notification handler is removed only on the disposing path, where managed
			// objects may still be touched.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Without this, the notification center would keep this disposed form alive and
				// still call HandleInitLockDownState on it.
				AppController.gNotificationCenter.OnInitLockDownState -= this.initLockDownStateHandler;
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuizMakerForm));
			this.SearchForQuestionPanel = new System.Windows.Forms.Panel();
			this.QuizSearchTabControl = new System.Windows.Forms.TabControl();
			this.tabChapterSearch = new System.Windows.Forms.TabPage();
			this.cbChapterSearchExcludeQuestionsWithFigures = new System.Windows.Forms.CheckBox();
			this.btnGetChapterQuestions = new System.Windows.Forms.Button();
			this.comboBoxChapterName = new System.Windows.Forms.ComboBox();
			this.lblChapterName = new System.Windows.Forms.Label();
			this.comboBoxTestName = new System.Windows.Forms.ComboBox();
			this.lblTestName = new System.Windows.Forms.Label();
			this.tabAdvancedSearch = new System.Windows.Forms.TabPage();
			this.pnlQuikMakerDivider = new System.Windows.Forms.Panel();
			this.cbExcludeQuestionsWithFigures = new System.Windows.Forms.CheckBox();
			this.btnAdvSearchShowAllRecordForDB = new System.Windows.Forms.Button();
			this.btnAdvSearchClearSearchFields = new System.Windows.Forms.Button();
			this.btnAdvSearchSearch = new System.Windows.Forms.Button();
			this.staticlabelAdvSearchAnswers = new System.Windows.Forms.Label();
			this.staticlabelAdvSearchFaa_figure = new System.Windows.Forms.Label();
			this.staticlabelAdvSearchSmkc = new System.Windows.Forms.Label();
			this.staticlabelAdvSearchQuestion = new System.Windows.Forms.Label();
			this.tbAdvSearchExplanation = new System.Windows.Forms.TextBox();
			this.tbAdvSearchAnswers = new System.Windows.Forms.TextBox();
			this.tbAdvSearchQuestion = new System.Windows.Forms.TextBox();
			this.tbAdvSearchFaa_figure = new System.Windows.Forms.TextBox();
			this.tbAdvSearchSmkc = new System.Windows.Forms.TextBox();
			this.tbAdvSearchAsaqnum = new System.Windows.Forms.TextBox();
			this.staticlabelAdvSearchAsaqnum = new System.Windows.Forms.Label();
			this.staticlabelAdvSearchExplanation = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtStartQuestionNum = new System.Windows.Forms.TextBox();
			this.txtEndQuestionNum = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnRetrieveQuestionsInRange = new System.Windows.Forms.Button();
			this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
			this.lblDatabaseComboBox = new System.Windows.Forms.Label();
			this.lbQuestionsFromSearch = new System.Windows.Forms.ListBox();
			this.lblNumberOfSearchHits = new System.Windows.Forms.Label();
			this.btnAddAllToQuiz = new System.Windows.Forms.Button();
			this.btnAddToQuiz = new System.Windows.Forms.Button();
			this.lblHits = new System.Windows.Forms.Label();
			this.QuestionDetailPanel = new System.Windows.Forms.Panel();
			this.btnViewFigs = new System.Windows.Forms.Button();
			this.lblQuestion = new System.Windows.Forms.TextBox();
			this.lblSMKC = new System.Windows.Forms.Label();
			this.lblAnswerC = new System.Windows.Forms.Label();
			this.lblAnswerB = new System.Windows.Forms.Label();
			this.lblAnswerA = new System.Windows.Forms.Label();
			this.lblExpl = new System.Windows.Forms.Label();
			this.lblC = new System.Windows.Forms.Label();
			this.lblB = new System.Windows.Forms.Label();
			this.lblA = new System.Windows.Forms.Label();
			this.lblQ = new System.Windows.Forms.Label();
			this.labelWELVALIXQuestionNumber = new System.Windows.Forms.Label();
			this.labelSmkc = new System.Windows.Forms.Label();
			this.lblAsaqnum = new System.Windows.Forms.Label();
			this.lblExplanation = new System.Windows.Forms.TextBox();
			this.slblCorrectChoice = new System.Windows.Forms.Label();
			this.lblCorrectChoice = new System.Windows.Forms.Label();
			this.slblDatabase = new System.Windows.Forms.Label();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.BuildQuizPanel = new System.Windows.Forms.Panel();
			this.lbQuestionsInQuiz = new System.Windows.Forms.ListBox();
			this.lblNumberOfQuestionsInCustomQuiz = new System.Windows.Forms.Label();
			this.lblQuestionsInCustomQuiz = new System.Windows.Forms.Label();
			this.cbShuffleQuestions = new System.Windows.Forms.CheckBox();
			this.cbShuffleAnswerStems = new System.Windows.Forms.CheckBox();
			this.btnSaveStudySession = new System.Windows.Forms.Button();
			this.btnSaveQuiz = new System.Windows.Forms.Button();
			this.btnPrintQuiz = new System.Windows.Forms.Button();
			this.btnExportQuiz = new System.Windows.Forms.Button();
			this.btnRemoveAllFromQuiz = new System.Windows.Forms.Button();
			this.btnRemoveFromQuiz = new System.Windows.Forms.Button();
			this.lblSearchForQuestionsHeading = new System.Windows.Forms.Label();
			this.lblBuildACustomQuiz = new System.Windows.Forms.Label();
			this.lblQuestionDetail = new System.Windows.Forms.Label();
			this.lblInvisFaaFigure = new System.Windows.Forms.Label();
			this.btnOneStepCreateQuiz = new System.Windows.Forms.Button();
			this.SearchForQuestionPanel.SuspendLayout();
			this.QuizSearchTabControl.SuspendLayout();
			this.tabChapterSearch.SuspendLayout();
			this.tabAdvancedSearch.SuspendLayout();
			this.QuestionDetailPanel.SuspendLayout();
			this.BuildQuizPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// SearchForQuestionPanel
			// 
			this.SearchForQuestionPanel.BackColor = System.Drawing.SystemColors.Control;
			this.SearchForQuestionPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SearchForQuestionPanel.Controls.Add(this.QuizSearchTabControl);
			this.SearchForQuestionPanel.Controls.Add(this.comboBoxDatabase);
			this.SearchForQuestionPanel.Controls.Add(this.lblDatabaseComboBox);
			this.SearchForQuestionPanel.Location = new System.Drawing.Point(8, 24);
			this.SearchForQuestionPanel.Name = "SearchForQuestionPanel";
			this.SearchForQuestionPanel.Size = new System.Drawing.Size(488, 248);
			this.SearchForQuestionPanel.TabIndex = 0;
			// 
			// QuizSearchTabControl
			// 
			this.QuizSearchTabControl.Controls.Add(this.tabChapterSearch);
			this.QuizSearchTabControl.Controls.Add(this.tabAdvancedSearch);
			this.QuizSearchTabControl.Location = new System.Drawing.Point(16, 40);
			this.QuizSearchTabControl.Multiline = true;
			this.QuizSearchTabControl.Name = "QuizSearchTabControl";
			this.QuizSearchTabControl.SelectedIndex = 0;
			this.QuizSearchTabControl.Size = new System.Drawing.Size(456, 197);
			this.QuizSearchTabControl.TabIndex = 0;
			// 
			// tabChapterSearch
			// 
			this.tabChapterSearch.BackColor = System.Drawing.SystemColors.Control;
			this.tabChapterSearch.Controls.Add(this.cbChapterSearchExcludeQuestionsWithFigures);
			this.tabChapterSearch.Controls.Add(this.btnGetChapterQuestions);
			this.tabChapterSearch.Controls.Add(this.comboBoxChapterName);
			this.tabChapterSearch.Controls.Add(this.lblChapterName);
			this.tabChapterSearch.Controls.Add(this.comboBoxTestName);
			this.tabChapterSearch.Controls.Add(this.lblTestName);
			this.tabChapterSearch.Location = new System.Drawing.Point(4, 22);
			this.tabChapterSearch.Name = "tabChapterSearch";
			this.tabChapterSearch.Size = new System.Drawing.Size(448, 171);
			this.tabChapterSearch.TabIndex = 0;
			this.tabChapterSearch.Text = "Chapter Search";
			// 
			// cbChapterSearchExcludeQuestionsWithFigures
			// 
			this.cbChapterSearchExcludeQuestionsWithFigures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbChapterSearchExcludeQuestionsWithFigures.Location = new System.Drawing.Point(96, 80);
			this.cbChapterSearchExcludeQuestionsWithFigures.Name = "cbChapterSearchExcludeQuestionsWithFigures";
			this.cbChapterSearchExcludeQuestionsWithFigures.Size = new System.Drawing.Size(216, 24);
			this.cbChapterSearchExcludeQuestionsWithFigures.TabIndex = 18;
			this.cbChapterSearchExcludeQuestionsWithFigures.Text = "Exclude questions with figures";
			// 
			// btnGetChapterQuestions
			// 
			this.btnGetChapterQuestions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnGetChapterQuestions.Location = new System.Drawing.Point(264, 112);
			this.btnGetChapterQuestions.Name = "btnGetChapterQuestions";
			this.btnGetChapterQuestions.Size = new System.Drawing.Size(144, 24);
			this.btnGetChapterQuestions.TabIndex = 13;
			this.btnGetChapterQuestions.Text = "Get Chapter Questions";
			this.btnGetChapterQuestions.Click += new System.EventHandler(this.btnGetChapterQuestions_Click);
			// 
			// comboBoxChapterName
			// 
			this.comboBoxChapterName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChapterName.Location = new System.Drawing.Point(96, 51);
			this.comboBoxChapterName.Name = "comboBoxChapterName";
			this.comboBoxChapterName.Size = new System.Drawing.Size(312, 21);
			this.comboBoxChapterName.TabIndex = 12;
			this.comboBoxChapterName.SelectedIndexChanged += new System.EventHandler(this.comboBoxChapterName_SelectedIndexChanged);
			// 
			// lblChapterName
			// 
			this.lblChapterName.Location = new System.Drawing.Point(16, 54);
			this.lblChapterName.Name = "lblChapterName";
			this.lblChapterName.Size = new System.Drawing.Size(88, 16);
			this.lblChapterName.TabIndex = 11;
			this.lblChapterName.Text = "Chapter Name:";
			this.lblChapterName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxTestName
			// 
			this.comboBoxTestName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTestName.Location = new System.Drawing.Point(96, 24);
			this.comboBoxTestName.Name = "comboBoxTestName";
			this.comboBoxTestName.Size = new System.Drawing.Size(312, 21);
			this.comboBoxTestName.TabIndex = 10;
			this.comboBoxTestName.SelectedIndexChanged += new System.EventHandler(this.comboBoxTestName_SelectedIndexChanged);
			// 
			// lblTestName
			// 
			this.lblTestName.Location = new System.Drawing.Point(32, 27);
			this.lblTestName.Name = "lblTestName";
			this.lblTestName.Size = new System.Drawing.Size(64, 16);
			this.lblTestName.TabIndex = 9;
			this.lblTestName.Text = "Test Name:";
			this.lblTestName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabAdvancedSearch
			// 
			this.tabAdvancedSearch.BackColor = System.Drawing.SystemColors.Control;
			this.tabAdvancedSearch.Controls.Add(this.pnlQuikMakerDivider);
			this.tabAdvancedSearch.Controls.Add(this.cbExcludeQuestionsWithFigures);
			this.tabAdvancedSearch.Controls.Add(this.btnAdvSearchShowAllRecordForDB);
			this.tabAdvancedSearch.Controls.Add(this.btnAdvSearchClearSearchFields);
			this.tabAdvancedSearch.Controls.Add(this.btnAdvSearchSearch);
			this.tabAdvancedSearch.Controls.Add(this.staticlabelAdvSearchAnswers);
			this.tabAdvancedSearch.Controls.Add(this.staticlabelAdvSearchFaa_figure);
			this.tabAdvancedSearch.Controls.Add(this.staticlabelAdvSearchSmkc);
			this.tabAdvancedSearch.Controls.Add(this.staticlabelAdvSearchQuestion);
			this.tabAdvancedSearch.Controls.Add(this.tbAdvSearchExplanation);
			this.tabAdvancedSearch.Controls.Add(this.tbAdvSearchAnswers);
			this.tabAdvancedSearch.Controls.Add(this.tbAdvSearchQuestion);
			this.tabAdvancedSearch.Controls.Add(this.tbAdvSearchFaa_figure);
			this.tabAdvancedSearch.Controls.Add(this.tbAdvSearchSmkc);
			this.tabAdvancedSearch.Controls.Add(this.tbAdvSearchAsaqnum);
			this.tabAdvancedSearch.Controls.Add(this.staticlabelAdvSearchAsaqnum);
			this.tabAdvancedSearch.Controls.Add(this.staticlabelAdvSearchExplanation);
			this.tabAdvancedSearch.Controls.Add(this.label1);
			this.tabAdvancedSearch.Controls.Add(this.txtStartQuestionNum);
			this.tabAdvancedSearch.Controls.Add(this.txtEndQuestionNum);
			this.tabAdvancedSearch.Controls.Add(this.label2);
			this.tabAdvancedSearch.Controls.Add(this.btnRetrieveQuestionsInRange);
			this.tabAdvancedSearch.Location = new System.Drawing.Point(4, 22);
			this.tabAdvancedSearch.Name = "tabAdvancedSearch";
			this.tabAdvancedSearch.Size = new System.Drawing.Size(448, 171);
			this.tabAdvancedSearch.TabIndex = 1;
			this.tabAdvancedSearch.Text = "Advanced Search";
			// 
			// pnlQuikMakerDivider
			// 
			this.pnlQuikMakerDivider.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlQuikMakerDivider.Location = new System.Drawing.Point(8, 136);
			this.pnlQuikMakerDivider.Name = "pnlQuikMakerDivider";
			this.pnlQuikMakerDivider.Size = new System.Drawing.Size(430, 1);
			this.pnlQuikMakerDivider.TabIndex = 18;
			// 
			// cbExcludeQuestionsWithFigures
			// 
			this.cbExcludeQuestionsWithFigures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbExcludeQuestionsWithFigures.Location = new System.Drawing.Point(71, 85);
			this.cbExcludeQuestionsWithFigures.Name = "cbExcludeQuestionsWithFigures";
			this.cbExcludeQuestionsWithFigures.Size = new System.Drawing.Size(216, 24);
			this.cbExcludeQuestionsWithFigures.TabIndex = 17;
			this.cbExcludeQuestionsWithFigures.Text = "Exclude questions with figures";
			// 
			// btnAdvSearchShowAllRecordForDB
			// 
			this.btnAdvSearchShowAllRecordForDB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdvSearchShowAllRecordForDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdvSearchShowAllRecordForDB.Location = new System.Drawing.Point(104, 109);
			this.btnAdvSearchShowAllRecordForDB.Name = "btnAdvSearchShowAllRecordForDB";
			this.btnAdvSearchShowAllRecordForDB.Size = new System.Drawing.Size(144, 19);
			this.btnAdvSearchShowAllRecordForDB.TabIndex = 16;
			this.btnAdvSearchShowAllRecordForDB.Text = "Show All Records for DB";
			this.btnAdvSearchShowAllRecordForDB.Click += new System.EventHandler(this.btnAdvSearchShowAllRecordForDB_Click);
			// 
			// btnAdvSearchClearSearchFields
			// 
			this.btnAdvSearchClearSearchFields.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdvSearchClearSearchFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdvSearchClearSearchFields.Location = new System.Drawing.Point(256, 109);
			this.btnAdvSearchClearSearchFields.Name = "btnAdvSearchClearSearchFields";
			this.btnAdvSearchClearSearchFields.Size = new System.Drawing.Size(112, 19);
			this.btnAdvSearchClearSearchFields.TabIndex = 15;
			this.btnAdvSearchClearSearchFields.Text = "Clear Search Fields";
			this.btnAdvSearchClearSearchFields.Click += new System.EventHandler(this.btnAdvSearchClearSearchFields_Click);
			// 
			// btnAdvSearchSearch
			// 
			this.btnAdvSearchSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdvSearchSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdvSearchSearch.Location = new System.Drawing.Point(376, 109);
			this.btnAdvSearchSearch.Name = "btnAdvSearchSearch";
			this.btnAdvSearchSearch.Size = new System.Drawing.Size(56, 19);
			this.btnAdvSearchSearch.TabIndex = 14;
			this.btnAdvSearchSearch.Text = "Search";
			this.btnAdvSearchSearch.Click += new System.EventHandler(this.btnAdvSearchSearch_Click);
			// 
			// staticlabelAdvSearchAnswers
			// 
			this.staticlabelAdvSearchAnswers.Location = new System.Drawing.Point(253, 40);
			this.staticlabelAdvSearchAnswers.Name = "staticlabelAdvSearchAnswers";
			this.staticlabelAdvSearchAnswers.Size = new System.Drawing.Size(51, 23);
			this.staticlabelAdvSearchAnswers.TabIndex = 11;
			this.staticlabelAdvSearchAnswers.Text = "Answers:";
			this.staticlabelAdvSearchAnswers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// staticlabelAdvSearchFaa_figure
			// 
			this.staticlabelAdvSearchFaa_figure.Location = new System.Drawing.Point(321, 16);
			this.staticlabelAdvSearchFaa_figure.Name = "staticlabelAdvSearchFaa_figure";
			this.staticlabelAdvSearchFaa_figure.Size = new System.Drawing.Size(39, 23);
			this.staticlabelAdvSearchFaa_figure.TabIndex = 10;
			this.staticlabelAdvSearchFaa_figure.Text = "Figure:";
			this.staticlabelAdvSearchFaa_figure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// staticlabelAdvSearchSmkc
			// 
			this.staticlabelAdvSearchSmkc.Location = new System.Drawing.Point(168, 15);
			this.staticlabelAdvSearchSmkc.Name = "staticlabelAdvSearchSmkc";
			this.staticlabelAdvSearchSmkc.Size = new System.Drawing.Size(40, 23);
			this.staticlabelAdvSearchSmkc.TabIndex = 9;
			this.staticlabelAdvSearchSmkc.Text = "AKTR:";
			this.staticlabelAdvSearchSmkc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// staticlabelAdvSearchQuestion
			// 
			this.staticlabelAdvSearchQuestion.Location = new System.Drawing.Point(10, 40);
			this.staticlabelAdvSearchQuestion.Name = "staticlabelAdvSearchQuestion";
			this.staticlabelAdvSearchQuestion.Size = new System.Drawing.Size(56, 23);
			this.staticlabelAdvSearchQuestion.TabIndex = 7;
			this.staticlabelAdvSearchQuestion.Text = "Question:";
			this.staticlabelAdvSearchQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbAdvSearchExplanation
			// 
			this.tbAdvSearchExplanation.Location = new System.Drawing.Point(72, 64);
			this.tbAdvSearchExplanation.Name = "tbAdvSearchExplanation";
			this.tbAdvSearchExplanation.Size = new System.Drawing.Size(360, 20);
			this.tbAdvSearchExplanation.TabIndex = 5;
			// 
			// tbAdvSearchAnswers
			// 
			this.tbAdvSearchAnswers.Location = new System.Drawing.Point(308, 40);
			this.tbAdvSearchAnswers.Name = "tbAdvSearchAnswers";
			this.tbAdvSearchAnswers.Size = new System.Drawing.Size(124, 20);
			this.tbAdvSearchAnswers.TabIndex = 4;
			// 
			// tbAdvSearchQuestion
			// 
			this.tbAdvSearchQuestion.Location = new System.Drawing.Point(72, 40);
			this.tbAdvSearchQuestion.Name = "tbAdvSearchQuestion";
			this.tbAdvSearchQuestion.Size = new System.Drawing.Size(168, 20);
			this.tbAdvSearchQuestion.TabIndex = 3;
			// 
			// tbAdvSearchFaa_figure
			// 
			this.tbAdvSearchFaa_figure.Location = new System.Drawing.Point(360, 16);
			this.tbAdvSearchFaa_figure.Name = "tbAdvSearchFaa_figure";
			this.tbAdvSearchFaa_figure.Size = new System.Drawing.Size(72, 20);
			this.tbAdvSearchFaa_figure.TabIndex = 2;
			// 
			// tbAdvSearchSmkc
			// 
			this.tbAdvSearchSmkc.Location = new System.Drawing.Point(208, 16);
			this.tbAdvSearchSmkc.Name = "tbAdvSearchSmkc";
			this.tbAdvSearchSmkc.Size = new System.Drawing.Size(96, 20);
			this.tbAdvSearchSmkc.TabIndex = 1;
			// 
			// tbAdvSearchAsaqnum
			// 
			this.tbAdvSearchAsaqnum.Location = new System.Drawing.Point(72, 16);
			this.tbAdvSearchAsaqnum.Name = "tbAdvSearchAsaqnum";
			this.tbAdvSearchAsaqnum.Size = new System.Drawing.Size(80, 20);
			this.tbAdvSearchAsaqnum.TabIndex = 0;
			// 
			// staticlabelAdvSearchAsaqnum
			// 
			this.staticlabelAdvSearchAsaqnum.Location = new System.Drawing.Point(6, 16);
			this.staticlabelAdvSearchAsaqnum.Name = "staticlabelAdvSearchAsaqnum";
			this.staticlabelAdvSearchAsaqnum.Size = new System.Drawing.Size(64, 23);
			this.staticlabelAdvSearchAsaqnum.TabIndex = 7;
			this.staticlabelAdvSearchAsaqnum.Text = "WELVALIX qnum:";
			this.staticlabelAdvSearchAsaqnum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// staticlabelAdvSearchExplanation
			// 
			this.staticlabelAdvSearchExplanation.Location = new System.Drawing.Point(24, 64);
			this.staticlabelAdvSearchExplanation.Name = "staticlabelAdvSearchExplanation";
			this.staticlabelAdvSearchExplanation.Size = new System.Drawing.Size(40, 23);
			this.staticlabelAdvSearchExplanation.TabIndex = 7;
			this.staticlabelAdvSearchExplanation.Text = "Expl:";
			this.staticlabelAdvSearchExplanation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 144);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 23);
			this.label1.TabIndex = 9;
			this.label1.Text = "Start:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtStartQuestionNum
			// 
			this.txtStartQuestionNum.Location = new System.Drawing.Point(56, 144);
			this.txtStartQuestionNum.Name = "txtStartQuestionNum";
			this.txtStartQuestionNum.Size = new System.Drawing.Size(72, 20);
			this.txtStartQuestionNum.TabIndex = 1;
			// 
			// txtEndQuestionNum
			// 
			this.txtEndQuestionNum.Location = new System.Drawing.Point(176, 144);
			this.txtEndQuestionNum.Name = "txtEndQuestionNum";
			this.txtEndQuestionNum.Size = new System.Drawing.Size(72, 20);
			this.txtEndQuestionNum.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(128, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 23);
			this.label2.TabIndex = 9;
			this.label2.Text = "End:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnRetrieveQuestionsInRange
			// 
			this.btnRetrieveQuestionsInRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRetrieveQuestionsInRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnRetrieveQuestionsInRange.Location = new System.Drawing.Point(272, 144);
			this.btnRetrieveQuestionsInRange.Name = "btnRetrieveQuestionsInRange";
			this.btnRetrieveQuestionsInRange.Size = new System.Drawing.Size(160, 19);
			this.btnRetrieveQuestionsInRange.TabIndex = 15;
			this.btnRetrieveQuestionsInRange.Text = "Retrieve Questions in Range";
			this.btnRetrieveQuestionsInRange.Click += new System.EventHandler(this.btnRetrieveQuestionsInRange_Click);
			// 
			// comboBoxDatabase
			// 
			this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDatabase.Location = new System.Drawing.Point(88, 10);
			this.comboBoxDatabase.Name = "comboBoxDatabase";
			this.comboBoxDatabase.Size = new System.Drawing.Size(368, 21);
			this.comboBoxDatabase.TabIndex = 8;
			this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
			// 
			// lblDatabaseComboBox
			// 
			this.lblDatabaseComboBox.Location = new System.Drawing.Point(16, 14);
			this.lblDatabaseComboBox.Name = "lblDatabaseComboBox";
			this.lblDatabaseComboBox.Size = new System.Drawing.Size(56, 16);
			this.lblDatabaseComboBox.TabIndex = 7;
			this.lblDatabaseComboBox.Text = "Database:";
			this.lblDatabaseComboBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbQuestionsFromSearch
			// 
			this.lbQuestionsFromSearch.Location = new System.Drawing.Point(24, 25);
			this.lbQuestionsFromSearch.Name = "lbQuestionsFromSearch";
			this.lbQuestionsFromSearch.Size = new System.Drawing.Size(144, 121);
			this.lbQuestionsFromSearch.TabIndex = 17;
			this.lbQuestionsFromSearch.SelectedIndexChanged += new System.EventHandler(this.lbQuestionsFromSearch_SelectedIndexChanged);
			this.lbQuestionsFromSearch.DoubleClick += new System.EventHandler(this.lbQuestionsFromSearch_DoubleClick);
			// 
			// lblNumberOfSearchHits
			// 
			this.lblNumberOfSearchHits.Location = new System.Drawing.Point(23, 146);
			this.lblNumberOfSearchHits.Name = "lblNumberOfSearchHits";
			this.lblNumberOfSearchHits.Size = new System.Drawing.Size(88, 16);
			this.lblNumberOfSearchHits.TabIndex = 16;
			this.lblNumberOfSearchHits.Text = "0 questions.";
			this.lblNumberOfSearchHits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnAddAllToQuiz
			// 
			this.btnAddAllToQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddAllToQuiz.Location = new System.Drawing.Point(184, 56);
			this.btnAddAllToQuiz.Name = "btnAddAllToQuiz";
			this.btnAddAllToQuiz.Size = new System.Drawing.Size(35, 24);
			this.btnAddAllToQuiz.TabIndex = 15;
			this.btnAddAllToQuiz.Text = ">>";
			this.btnAddAllToQuiz.Click += new System.EventHandler(this.btnAddAllToQuiz_Click);
			// 
			// btnAddToQuiz
			// 
			this.btnAddToQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddToQuiz.Location = new System.Drawing.Point(184, 25);
			this.btnAddToQuiz.Name = "btnAddToQuiz";
			this.btnAddToQuiz.Size = new System.Drawing.Size(35, 24);
			this.btnAddToQuiz.TabIndex = 14;
			this.btnAddToQuiz.Text = ">";
			this.btnAddToQuiz.Click += new System.EventHandler(this.btnAddToQuiz_Click);
			// 
			// lblHits
			// 
			this.lblHits.Location = new System.Drawing.Point(24, 9);
			this.lblHits.Name = "lblHits";
			this.lblHits.Size = new System.Drawing.Size(136, 16);
			this.lblHits.TabIndex = 9;
			this.lblHits.Text = "Questions from Search:";
			this.lblHits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// QuestionDetailPanel
			// 
			this.QuestionDetailPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.QuestionDetailPanel.BackColor = System.Drawing.SystemColors.Control;
			this.QuestionDetailPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.QuestionDetailPanel.Controls.Add(this.btnViewFigs);
			this.QuestionDetailPanel.Controls.Add(this.lblQuestion);
			this.QuestionDetailPanel.Controls.Add(this.lblSMKC);
			this.QuestionDetailPanel.Controls.Add(this.lblAnswerC);
			this.QuestionDetailPanel.Controls.Add(this.lblAnswerB);
			this.QuestionDetailPanel.Controls.Add(this.lblAnswerA);
			this.QuestionDetailPanel.Controls.Add(this.lblExpl);
			this.QuestionDetailPanel.Controls.Add(this.lblC);
			this.QuestionDetailPanel.Controls.Add(this.lblB);
			this.QuestionDetailPanel.Controls.Add(this.lblA);
			this.QuestionDetailPanel.Controls.Add(this.lblQ);
			this.QuestionDetailPanel.Controls.Add(this.labelWELVALIXQuestionNumber);
			this.QuestionDetailPanel.Controls.Add(this.labelSmkc);
			this.QuestionDetailPanel.Controls.Add(this.lblAsaqnum);
			this.QuestionDetailPanel.Controls.Add(this.lblExplanation);
			this.QuestionDetailPanel.Controls.Add(this.slblCorrectChoice);
			this.QuestionDetailPanel.Controls.Add(this.lblCorrectChoice);
			this.QuestionDetailPanel.Controls.Add(this.slblDatabase);
			this.QuestionDetailPanel.Controls.Add(this.lblDatabase);
			this.QuestionDetailPanel.Location = new System.Drawing.Point(8, 297);
			this.QuestionDetailPanel.Name = "QuestionDetailPanel";
			this.QuestionDetailPanel.Size = new System.Drawing.Size(912, 343);
			this.QuestionDetailPanel.TabIndex = 1;
			// 
			// btnViewFigs
			// 
			this.btnViewFigs.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnViewFigs.Location = new System.Drawing.Point(831, 1);
			this.btnViewFigs.Name = "btnViewFigs";
			this.btnViewFigs.Size = new System.Drawing.Size(57, 21);
			this.btnViewFigs.TabIndex = 20;
			this.btnViewFigs.Text = "View Figs";
			this.btnViewFigs.UseVisualStyleBackColor = true;
			this.btnViewFigs.Visible = false;
			this.btnViewFigs.Click += new System.EventHandler(this.btnViewFigs_Click);
			// 
			// lblQuestion
			// 
			this.lblQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblQuestion.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblQuestion.Location = new System.Drawing.Point(40, 24);
			this.lblQuestion.Multiline = true;
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.ReadOnly = true;
			this.lblQuestion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.lblQuestion.Size = new System.Drawing.Size(848, 72);
			this.lblQuestion.TabIndex = 19;
			// 
			// lblSMKC
			// 
			this.lblSMKC.Location = new System.Drawing.Point(503, 6);
			this.lblSMKC.Name = "lblSMKC";
			this.lblSMKC.Size = new System.Drawing.Size(192, 16);
			this.lblSMKC.TabIndex = 18;
			this.lblSMKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAnswerC
			// 
			this.lblAnswerC.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAnswerC.Location = new System.Drawing.Point(40, 180);
			this.lblAnswerC.Name = "lblAnswerC";
			this.lblAnswerC.Size = new System.Drawing.Size(832, 38);
			this.lblAnswerC.TabIndex = 17;
			// 
			// lblAnswerB
			// 
			this.lblAnswerB.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAnswerB.Location = new System.Drawing.Point(40, 141);
			this.lblAnswerB.Name = "lblAnswerB";
			this.lblAnswerB.Size = new System.Drawing.Size(832, 38);
			this.lblAnswerB.TabIndex = 16;
			// 
			// lblAnswerA
			// 
			this.lblAnswerA.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAnswerA.Location = new System.Drawing.Point(40, 101);
			this.lblAnswerA.Name = "lblAnswerA";
			this.lblAnswerA.Size = new System.Drawing.Size(832, 38);
			this.lblAnswerA.TabIndex = 15;
			// 
			// lblExpl
			// 
			this.lblExpl.Location = new System.Drawing.Point(8, 224);
			this.lblExpl.Name = "lblExpl";
			this.lblExpl.Size = new System.Drawing.Size(32, 16);
			this.lblExpl.TabIndex = 14;
			this.lblExpl.Text = "Expl:";
			this.lblExpl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblC
			// 
			this.lblC.Location = new System.Drawing.Point(24, 176);
			this.lblC.Name = "lblC";
			this.lblC.Size = new System.Drawing.Size(16, 24);
			this.lblC.TabIndex = 13;
			this.lblC.Text = "C:";
			this.lblC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblB
			// 
			this.lblB.Location = new System.Drawing.Point(24, 138);
			this.lblB.Name = "lblB";
			this.lblB.Size = new System.Drawing.Size(16, 24);
			this.lblB.TabIndex = 12;
			this.lblB.Text = "B:";
			this.lblB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblA
			// 
			this.lblA.Location = new System.Drawing.Point(24, 98);
			this.lblA.Name = "lblA";
			this.lblA.Size = new System.Drawing.Size(16, 21);
			this.lblA.TabIndex = 11;
			this.lblA.Text = "A:";
			this.lblA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblQ
			// 
			this.lblQ.Location = new System.Drawing.Point(24, 24);
			this.lblQ.Name = "lblQ";
			this.lblQ.Size = new System.Drawing.Size(16, 16);
			this.lblQ.TabIndex = 10;
			this.lblQ.Text = "Q:";
			this.lblQ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelWELVALIXQuestionNumber
			// 
			this.labelWELVALIXQuestionNumber.Location = new System.Drawing.Point(24, 6);
			this.labelWELVALIXQuestionNumber.Name = "labelWELVALIXQuestionNumber";
			this.labelWELVALIXQuestionNumber.Size = new System.Drawing.Size(128, 16);
			this.labelWELVALIXQuestionNumber.TabIndex = 10;
			this.labelWELVALIXQuestionNumber.Text = "WELVALIX Question Number:";
			this.labelWELVALIXQuestionNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelSmkc
			// 
			this.labelSmkc.Location = new System.Drawing.Point(426, 6);
			this.labelSmkc.Name = "labelSmkc";
			this.labelSmkc.Size = new System.Drawing.Size(79, 16);
			this.labelSmkc.TabIndex = 18;
			this.labelSmkc.Text = "AKTR Code:";
			this.labelSmkc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblAsaqnum
			// 
			this.lblAsaqnum.Location = new System.Drawing.Point(152, 6);
			this.lblAsaqnum.Name = "lblAsaqnum";
			this.lblAsaqnum.Size = new System.Drawing.Size(101, 16);
			this.lblAsaqnum.TabIndex = 10;
			this.lblAsaqnum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblExplanation
			// 
			this.lblExplanation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblExplanation.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblExplanation.Location = new System.Drawing.Point(40, 224);
			this.lblExplanation.Multiline = true;
			this.lblExplanation.Name = "lblExplanation";
			this.lblExplanation.ReadOnly = true;
			this.lblExplanation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.lblExplanation.Size = new System.Drawing.Size(848, 104);
			this.lblExplanation.TabIndex = 19;
			// 
			// slblCorrectChoice
			// 
			this.slblCorrectChoice.Location = new System.Drawing.Point(701, 6);
			this.slblCorrectChoice.Name = "slblCorrectChoice";
			this.slblCorrectChoice.Size = new System.Drawing.Size(92, 16);
			this.slblCorrectChoice.TabIndex = 18;
			this.slblCorrectChoice.Text = "Correct Answer:";
			this.slblCorrectChoice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblCorrectChoice
			// 
			this.lblCorrectChoice.Location = new System.Drawing.Point(793, 6);
			this.lblCorrectChoice.Name = "lblCorrectChoice";
			this.lblCorrectChoice.Size = new System.Drawing.Size(26, 16);
			this.lblCorrectChoice.TabIndex = 18;
			this.lblCorrectChoice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// slblDatabase
			// 
			this.slblDatabase.Location = new System.Drawing.Point(259, 6);
			this.slblDatabase.Name = "slblDatabase";
			this.slblDatabase.Size = new System.Drawing.Size(68, 16);
			this.slblDatabase.TabIndex = 10;
			this.slblDatabase.Text = "Database:";
			this.slblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDatabase
			// 
			this.lblDatabase.Location = new System.Drawing.Point(326, 6);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(92, 16);
			this.lblDatabase.TabIndex = 10;
			this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BuildQuizPanel
			// 
			this.BuildQuizPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.BuildQuizPanel.BackColor = System.Drawing.SystemColors.Control;
			this.BuildQuizPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BuildQuizPanel.Controls.Add(this.lbQuestionsInQuiz);
			this.BuildQuizPanel.Controls.Add(this.lblNumberOfQuestionsInCustomQuiz);
			this.BuildQuizPanel.Controls.Add(this.lblQuestionsInCustomQuiz);
			this.BuildQuizPanel.Controls.Add(this.lbQuestionsFromSearch);
			this.BuildQuizPanel.Controls.Add(this.lblHits);
			this.BuildQuizPanel.Controls.Add(this.btnAddToQuiz);
			this.BuildQuizPanel.Controls.Add(this.btnAddAllToQuiz);
			this.BuildQuizPanel.Controls.Add(this.lblNumberOfSearchHits);
			this.BuildQuizPanel.Controls.Add(this.cbShuffleQuestions);
			this.BuildQuizPanel.Controls.Add(this.cbShuffleAnswerStems);
			this.BuildQuizPanel.Controls.Add(this.btnSaveStudySession);
			this.BuildQuizPanel.Controls.Add(this.btnSaveQuiz);
			this.BuildQuizPanel.Controls.Add(this.btnPrintQuiz);
			this.BuildQuizPanel.Controls.Add(this.btnExportQuiz);
			this.BuildQuizPanel.Controls.Add(this.btnRemoveAllFromQuiz);
			this.BuildQuizPanel.Controls.Add(this.btnRemoveFromQuiz);
			this.BuildQuizPanel.Location = new System.Drawing.Point(512, 24);
			this.BuildQuizPanel.Name = "BuildQuizPanel";
			this.BuildQuizPanel.Size = new System.Drawing.Size(408, 248);
			this.BuildQuizPanel.TabIndex = 2;
			// 
			// lbQuestionsInQuiz
			// 
			this.lbQuestionsInQuiz.Location = new System.Drawing.Point(232, 25);
			this.lbQuestionsInQuiz.Name = "lbQuestionsInQuiz";
			this.lbQuestionsInQuiz.Size = new System.Drawing.Size(152, 121);
			this.lbQuestionsInQuiz.TabIndex = 23;
			this.lbQuestionsInQuiz.SelectedIndexChanged += new System.EventHandler(this.lbQuestionsInQuiz_SelectedIndexChanged);
			this.lbQuestionsInQuiz.DoubleClick += new System.EventHandler(this.lbQuestionsInQuiz_DoubleClick);
			// 
			// lblNumberOfQuestionsInCustomQuiz
			// 
			this.lblNumberOfQuestionsInCustomQuiz.Location = new System.Drawing.Point(232, 146);
			this.lblNumberOfQuestionsInCustomQuiz.Name = "lblNumberOfQuestionsInCustomQuiz";
			this.lblNumberOfQuestionsInCustomQuiz.Size = new System.Drawing.Size(88, 16);
			this.lblNumberOfQuestionsInCustomQuiz.TabIndex = 17;
			this.lblNumberOfQuestionsInCustomQuiz.Text = "0 questions.";
			this.lblNumberOfQuestionsInCustomQuiz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsInCustomQuiz
			// 
			this.lblQuestionsInCustomQuiz.Location = new System.Drawing.Point(232, 9);
			this.lblQuestionsInCustomQuiz.Name = "lblQuestionsInCustomQuiz";
			this.lblQuestionsInCustomQuiz.Size = new System.Drawing.Size(136, 16);
			this.lblQuestionsInCustomQuiz.TabIndex = 11;
			this.lblQuestionsInCustomQuiz.Text = "Questions in custom quiz:";
			this.lblQuestionsInCustomQuiz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbShuffleQuestions
			// 
			this.cbShuffleQuestions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbShuffleQuestions.Location = new System.Drawing.Point(26, 176);
			this.cbShuffleQuestions.Name = "cbShuffleQuestions";
			this.cbShuffleQuestions.Size = new System.Drawing.Size(120, 24);
			this.cbShuffleQuestions.TabIndex = 24;
			this.cbShuffleQuestions.Text = "Shuffle Questions";
			// 
			// cbShuffleAnswerStems
			// 
			this.cbShuffleAnswerStems.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbShuffleAnswerStems.Location = new System.Drawing.Point(26, 208);
			this.cbShuffleAnswerStems.Name = "cbShuffleAnswerStems";
			this.cbShuffleAnswerStems.Size = new System.Drawing.Size(149, 24);
			this.cbShuffleAnswerStems.TabIndex = 24;
			this.cbShuffleAnswerStems.Text = "Shuffle Answer Stems";
			// 
			// btnSaveStudySession
			// 
			this.btnSaveStudySession.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveStudySession.Location = new System.Drawing.Point(176, 176);
			this.btnSaveStudySession.Name = "btnSaveStudySession";
			this.btnSaveStudySession.Size = new System.Drawing.Size(136, 24);
			this.btnSaveStudySession.TabIndex = 21;
			this.btnSaveStudySession.Text = "Save Study Session";
			this.btnSaveStudySession.Click += new System.EventHandler(this.btnSaveStudySession_Click);
			// 
			// btnSaveQuiz
			// 
			this.btnSaveQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveQuiz.Location = new System.Drawing.Point(320, 176);
			this.btnSaveQuiz.Name = "btnSaveQuiz";
			this.btnSaveQuiz.Size = new System.Drawing.Size(64, 22);
			this.btnSaveQuiz.TabIndex = 22;
			this.btnSaveQuiz.Text = "Save Quiz";
			this.btnSaveQuiz.Click += new System.EventHandler(this.btnSaveQuiz_Click);
			// 
			// btnPrintQuiz
			// 
			this.btnPrintQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPrintQuiz.Location = new System.Drawing.Point(320, 209);
			this.btnPrintQuiz.Name = "btnPrintQuiz";
			this.btnPrintQuiz.Size = new System.Drawing.Size(64, 22);
			this.btnPrintQuiz.TabIndex = 22;
			this.btnPrintQuiz.Text = "Print";
			this.btnPrintQuiz.Click += new System.EventHandler(this.btnPrintQuiz_Click);
			// 
			// btnExportQuiz
			// 
			this.btnExportQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnExportQuiz.Location = new System.Drawing.Point(248, 208);
			this.btnExportQuiz.Name = "btnExportQuiz";
			this.btnExportQuiz.Size = new System.Drawing.Size(64, 23);
			this.btnExportQuiz.TabIndex = 8;
			this.btnExportQuiz.Text = "Export";
			this.btnExportQuiz.Click += new System.EventHandler(this.btnExportQuiz_Click);
			// 
			// btnRemoveAllFromQuiz
			// 
			this.btnRemoveAllFromQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRemoveAllFromQuiz.Location = new System.Drawing.Point(184, 120);
			this.btnRemoveAllFromQuiz.Name = "btnRemoveAllFromQuiz";
			this.btnRemoveAllFromQuiz.Size = new System.Drawing.Size(35, 24);
			this.btnRemoveAllFromQuiz.TabIndex = 15;
			this.btnRemoveAllFromQuiz.Text = "<<";
			this.btnRemoveAllFromQuiz.Click += new System.EventHandler(this.btnRemoveAllFromQuiz_Click);
			// 
			// btnRemoveFromQuiz
			// 
			this.btnRemoveFromQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRemoveFromQuiz.Location = new System.Drawing.Point(184, 88);
			this.btnRemoveFromQuiz.Name = "btnRemoveFromQuiz";
			this.btnRemoveFromQuiz.Size = new System.Drawing.Size(35, 24);
			this.btnRemoveFromQuiz.TabIndex = 14;
			this.btnRemoveFromQuiz.Text = "<";
			this.btnRemoveFromQuiz.Click += new System.EventHandler(this.btnRemoveFromQuiz_Click);
			// 
			// lblSearchForQuestionsHeading
			// 
			this.lblSearchForQuestionsHeading.Location = new System.Drawing.Point(8, 8);
			this.lblSearchForQuestionsHeading.Name = "lblSearchForQuestionsHeading";
			this.lblSearchForQuestionsHeading.Size = new System.Drawing.Size(128, 16);
			this.lblSearchForQuestionsHeading.TabIndex = 5;
			this.lblSearchForQuestionsHeading.Text = "Search For Questions";
			this.lblSearchForQuestionsHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBuildACustomQuiz
			// 
			this.lblBuildACustomQuiz.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblBuildACustomQuiz.Location = new System.Drawing.Point(512, 8);
			this.lblBuildACustomQuiz.Name = "lblBuildACustomQuiz";
			this.lblBuildACustomQuiz.Size = new System.Drawing.Size(248, 16);
			this.lblBuildACustomQuiz.TabIndex = 6;
			this.lblBuildACustomQuiz.Text = "Build a Custom Quiz or Study Session";
			this.lblBuildACustomQuiz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionDetail
			// 
			this.lblQuestionDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblQuestionDetail.Location = new System.Drawing.Point(8, 279);
			this.lblQuestionDetail.Name = "lblQuestionDetail";
			this.lblQuestionDetail.Size = new System.Drawing.Size(128, 16);
			this.lblQuestionDetail.TabIndex = 7;
			this.lblQuestionDetail.Text = "Question Detail";
			this.lblQuestionDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblInvisFaaFigure
			// 
			this.lblInvisFaaFigure.AutoSize = true;
			this.lblInvisFaaFigure.Location = new System.Drawing.Point(819, 278);
			this.lblInvisFaaFigure.Name = "lblInvisFaaFigure";
			this.lblInvisFaaFigure.Size = new System.Drawing.Size(86, 13);
			this.lblInvisFaaFigure.TabIndex = 8;
			this.lblInvisFaaFigure.Text = "lblInvisFaaFigure";
			this.lblInvisFaaFigure.Visible = false;
			// 
			// btnOneStepCreateQuiz
			// 
			this.btnOneStepCreateQuiz.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnOneStepCreateQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOneStepCreateQuiz.Location = new System.Drawing.Point(792, 2);
			this.btnOneStepCreateQuiz.Name = "btnOneStepCreateQuiz";
			this.btnOneStepCreateQuiz.Size = new System.Drawing.Size(128, 20);
			this.btnOneStepCreateQuiz.TabIndex = 9;
			this.btnOneStepCreateQuiz.Text = "One-Step Quiz...";
			this.btnOneStepCreateQuiz.Click += new System.EventHandler(this.btnOneStepCreateQuiz_Click);
			// 
			// QuizMakerForm
			// 
			this.AcceptButton = this.btnAdvSearchSearch;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(935, 654);
			this.Controls.Add(this.btnOneStepCreateQuiz);
			this.Controls.Add(this.lblInvisFaaFigure);
			this.Controls.Add(this.SearchForQuestionPanel);
			this.Controls.Add(this.lblQuestionDetail);
			this.Controls.Add(this.lblBuildACustomQuiz);
			this.Controls.Add(this.lblSearchForQuestionsHeading);
			this.Controls.Add(this.BuildQuizPanel);
			this.Controls.Add(this.QuestionDetailPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "QuizMakerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "QuizMaker";
			this.Load += new System.EventHandler(this.QuizMakerForm_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuizMakerForm_KeyDown);
			this.SearchForQuestionPanel.ResumeLayout(false);
			this.QuizSearchTabControl.ResumeLayout(false);
			this.tabChapterSearch.ResumeLayout(false);
			this.tabAdvancedSearch.ResumeLayout(false);
			this.tabAdvancedSearch.PerformLayout();
			this.QuestionDetailPanel.ResumeLayout(false);
			this.QuestionDetailPanel.PerformLayout();
			this.BuildQuizPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Bindings are added here, after the controls exist. The combo boxes are filled in the
		/// order database, tests, chapters, because each step reads the SelectedItem of the one
		/// before it. Setting Text on a drop-down-list combo selects the matching item, so the
		/// SelectedIndexChanged handlers can also run during these steps and refill the dependent
		/// boxes.
		/// </summary>
		private void QuizMakerForm_Load(object sender, System.EventArgs e)
		{
			// Together with MaximizeBox = false, this keeps the form from being resized at run
			// time.
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			
			// Each binding re-reads its source property whenever the matching ...Changed event on
			// this form is raised.
			lblNumberOfSearchHits.DataBindings.Add("Text", this, "NumberOfSearchHits");
			lblNumberOfQuestionsInCustomQuiz.DataBindings.Add("Text", this, "NumberOfQuestionsInCustomQuiz");

			btnSaveQuiz.DataBindings.Add("Enabled", this, "CustomQuizHasQuestions");
			btnSaveStudySession.DataBindings.Add("Enabled", this, "CustomQuizHasQuestions");
			btnPrintQuiz.DataBindings.Add("Enabled", this, "CustomQuizHasQuestions");
			btnExportQuiz.DataBindings.Add("Enabled", this, "CustomQuizHasQuestions");
			cbShuffleAnswerStems.DataBindings.Add("Enabled", this, "CustomQuizHasQuestions");
			cbShuffleQuestions.DataBindings.Add("Enabled", this, "CustomQuizHasQuestions");
			
			// ">" follows the search selection, ">>" follows non-empty results, "<" follows the
			// quiz selection and "<<" follows a non-empty quiz.
			btnAddToQuiz.DataBindings.Add("Enabled", this, "SearchResultsHasASelectedQuestion");
			btnAddAllToQuiz.DataBindings.Add("Enabled", this, "SearchResultsHasQuestions");
			btnRemoveFromQuiz.DataBindings.Add("Enabled", this, "QuestionsInQuizHasASelectedQuestion");
			btnRemoveAllFromQuiz.DataBindings.Add("Enabled", this, "CustomQuizHasQuestions");
				
			populateDatabaseComboBox();
			{
				// An empty saved name skips the restore and leaves the first database selected by
				// populateDatabaseComboBox. If names repeat, the last match wins.
				string databaseName = obvalor.Properties.Settings.Default.NameOfLastSelectedDatabase;
				if (databaseName.Length > 0)
				{
					foreach (object itemAsObject in comboBoxDatabase.Items)
					{
						if (itemAsObject.ToString() == databaseName)
						{
							comboBoxDatabase.Text = databaseName;
						}
					}
				}
			}
			// Runs again after the restore, so the test list matches whichever database is now
			// selected.
			populateTestNamesComboBox();
			{
				string testName = obvalor.Properties.Settings.Default.NameOfLastSelectedTest;
				if (testName.Length > 0)
				{
					foreach (object itemAsObject in comboBoxTestName.Items)
					{
						if (itemAsObject.ToString() == testName)
						{
							comboBoxTestName.Text =  testName;
						}
					}
				}
			}
			populateChaptersComboBox();
			// Falls back to the first test when no test is selected.
			if (comboBoxTestName.Text == "")
				comboBoxTestName.Text = comboBoxTestName.Items[0].ToString();

			

			Console.WriteLine ("TO_DO: check to see if demo buttons are being disabled");
			// The active product counts as the demo when its ProductName equals the demo product's
			// name. In that case both save buttons are switched off after the bindings were set.
			IObvalorProduct demoProduct = ProductFactory.CreateProduct(
				ProductFactory.ProductType.DEMO);
			if (AppController.SharedInstance().ActiveObvalorProduct.ProductName == demoProduct.ProductName)
			{
				btnSaveQuiz.Enabled = false;
				btnSaveStudySession.Enabled = false;
			}
		}

		/// <summary>
		/// Order matters here: stale hits are cleared first, then tests are refilled for the new
		/// database, then chapters for the newly selected test.
		/// </summary>
		private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ZapSearchHits();
			populateTestNamesComboBox();
			populateChaptersComboBox();
		}

		private void comboBoxTestName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ZapSearchHits();
			// The chapters are the chosen test's own; the list is empty while the tests are refilled.
			if (comboBoxTestName.SelectedItem != null)
				populateChaptersComboBox();
		}

		/// <summary>
		/// Any chapter change drops the current hits, so the list never shows results for a
		/// different chapter than the one selected.
		/// </summary>
		private void comboBoxChapterName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ZapSearchHits();
		}

		private void QuizMakerForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		
		/// <summary>
		/// A double-click does the same as the "&gt;" button.
		/// </summary>
		private void lbQuestionsFromSearch_DoubleClick(object sender, System.EventArgs e)
		{
			AddSelectedItemFromSearchResultsListboxToQuiz();
		}

		/// <summary>
		/// A double-click does the same as the "&lt;" button.
		/// </summary>
		private void lbQuestionsInQuiz_DoubleClick(object sender, System.EventArgs e)
		{
			RemoveSelectedItemFromQuestionsInQuizListbox();
		}

		/// <summary>
		/// The detail panel shows whichever list was last clicked. The change event is raised even
		/// for -1, so "&gt;" disables when the selection clears.
		/// </summary>
		private void lbQuestionsFromSearch_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListBox lb = (ListBox)sender;
			if (lb.SelectedIndex != -1)
			{
				DisplaySelectedQuestion(lb);
			}
			OnSearchResultsHasASelectedQuestionChanged();
		}

		private void lbQuestionsInQuiz_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListBox lb = (ListBox)sender;
			if (lb.SelectedIndex != -1)
			{
				DisplaySelectedQuestion(lb);
			}
			OnQuestionsInQuizHasASelectedQuestionChanged();
		}

		#region miscellaneous methods
		/// <summary>
		/// Lists the database names for the active product, selects the first one and sizes the
		/// drop-down to show every entry.
		/// </summary>
		public void populateDatabaseComboBox()
		{
			comboBoxDatabase.Items.Clear();
			
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			string productName = AppController.SharedInstance().ActiveObvalorProduct.ProductName;
			ArrayList databaseNames = im.DatabaseNamesForProductName(productName);
			foreach (string databaseName in databaseNames)
			{
				comboBoxDatabase.Items.Add(databaseName);
			}

			{
				// Setting Text to the first item selects it, which can raise
				// comboBoxDatabase_SelectedIndexChanged and cascade into the test and chapter
				// refills.
				comboBoxDatabase.Text =  comboBoxDatabase.Items[0].ToString();
			}
			comboBoxDatabase.MaxDropDownItems = comboBoxDatabase.Items.Count;
		}

		/// <summary>
		/// The database name is mapped to an identifier first, because the quiz names are looked up
		/// by that identifier.
		/// </summary>
		public void populateTestNamesComboBox()
		{
			comboBoxTestName.Items.Clear();
			
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			string databaseName = comboBoxDatabase.SelectedItem.ToString();
			string databaseIdentifier = im.DatabaseIdentifierForDatabaseName(databaseName);
			ArrayList quizNames = im.QuizNamesForDatabaseIdentifier(databaseIdentifier);
			foreach (string quizName in quizNames)
			{
				comboBoxTestName.Items.Add(quizName);
			}

			// select the first quiz name
			{
				comboBoxTestName.Text =  comboBoxTestName.Items[0].ToString();
			}
			comboBoxTestName.MaxDropDownItems = comboBoxTestName.Items.Count;
		}

		/// <summary>
		/// Chapter titles are added in the order the info manager returns them. SimpleQuery relies
		/// on this, using the combo's SelectedIndex as an index into TestMapEntriesForQuizWithName.
		/// </summary>
		public void populateChaptersComboBox()
		{
			comboBoxChapterName.Items.Clear();

			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			string testName = comboBoxTestName.SelectedItem.ToString();
			ArrayList chapterTitles = im.ChapterTitlesForQuizWithName(testName);
			foreach (string currentTitle in chapterTitles)
			{
				comboBoxChapterName.Items.Add(currentTitle);
			}
			// select the first chapter
			{
				comboBoxChapterName.Text =  comboBoxChapterName.Items[0].ToString();
			}
			comboBoxChapterName.MaxDropDownItems = comboBoxChapterName.Items.Count;			
		}

		/// <summary>
		/// Setting DataSource to the same ArrayList instance does not refresh a ListBox, so it is
		/// first pointed at an empty list and then back at searchHits; this forces the control to
		/// re-read the contents after the list has been changed in place. The list's CurrencyManager
		/// is refreshed first, or its position may lie past the end of a shortened list.
		/// </summary>
		private void RebindSearchHits()
		{
			((CurrencyManager)lbQuestionsFromSearch.BindingContext[searchHits]).Refresh();
			lbQuestionsFromSearch.DataSource = new ArrayList();
			lbQuestionsFromSearch.DataSource = searchHits;
			// DisplayMember must be set again after each DataSource change; each QuestionSearchHit
			// is shown by its Asaqnum property.
			lbQuestionsFromSearch.DisplayMember = "Asaqnum";
		}

		/// <summary>
		/// Same two-step rebind as RebindSearchHits: a throwaway empty list first, so the control
		/// notices in-place changes to questionsInQuiz, after the same CurrencyManager refresh.
		/// </summary>
		private void RebindQuestionsInQuiz()
		{
			((CurrencyManager)lbQuestionsInQuiz.BindingContext[questionsInQuiz]).Refresh();
			lbQuestionsInQuiz.DataSource = new ArrayList();
			lbQuestionsInQuiz.DataSource = questionsInQuiz;
			lbQuestionsInQuiz.DisplayMember = "Asaqnum";
		}

		/// <summary>
		/// Swaps in a fresh empty list instead of clearing the old one, then raises the change
		/// events so the count label and "&gt;&gt;" update. searchHitsSeenHash is left as it is.
		/// </summary>
		private void ZapSearchHits()
		{
			searchHits = new ArrayList();
			lbQuestionsFromSearch.DataSource = searchHits;
			lbQuestionsFromSearch.DisplayMember = "Asaqnum";
			lbQuestionsFromSearch.ClearSelected();
			OnNumberOfSearchHitsChanged();
		}

		/// <summary>
		/// Empties the quiz the same way. questionsInQuizSeenHash is left as it is, so callers
		/// remove the keys themselves beforehand.
		/// </summary>
		private void ZapQuestionsInQuiz()
		{
			questionsInQuiz = new ArrayList();
			lbQuestionsInQuiz.DataSource = questionsInQuiz;
			lbQuestionsInQuiz.DisplayMember = "Asaqnum";
			lbQuestionsInQuiz.ClearSelected();
			OnNumberOfQuestionsInCustomQuizChanged();
		}

		/// <summary>
		/// Chapter search: runs a query for the selected test's database, chapter number and
		/// categories, optionally without questions that have figures. The results replace
		/// searchHits and go through the same empty-list rebind.
		/// </summary>
		private void SimpleQuery()
		{
			lbQuestionsInQuiz.ClearSelected();
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			
			string quizName = comboBoxTestName.SelectedItem.ToString();
			ArrayList quizCategories = im.CategoriesForQuizWithName(quizName);
			String databaseIdentifier = im.PullsFromDatabaseIdentifierForQuizName(quizName);
			// The combo's SelectedIndex picks the test-map entry at the same position; for
			// example, the third chapter uses entry [2] and queries its PullsFromChapterNumber.
			int chapterNum = ((TestMapEntry)im.TestMapEntriesForQuizWithName(quizName)[comboBoxChapterName.SelectedIndex]).PullsFromChapterNumber;
			
			bool excludeQuestionsWithFigs = cbChapterSearchExcludeQuestionsWithFigures.Checked;
			searchHits = QuestionDatabaseMiner.SearchHitsForDatabaseIdentifier_ChapterNumber_Categories_ShouldExcludeFigs(databaseIdentifier, chapterNum, quizCategories, excludeQuestionsWithFigs);
			lbQuestionsFromSearch.DataSource = new ArrayList();
			lbQuestionsFromSearch.DataSource = searchHits;
			lbQuestionsFromSearch.DisplayMember = "Asaqnum";
			OnNumberOfSearchHitsChanged();
		}
		/// <summary>
		/// Field search: every text box goes in as a term, and empty boxes are passed as empty
		/// strings rather than left out. The figures flag is passed as "True" or "False" via
		/// Convert.ToString.
		/// </summary>
		private void AdvancedQuery()
		{
			lbQuestionsInQuiz.ClearSelected();
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();

			string quizName = comboBoxTestName.SelectedItem.ToString();
			String databaseIdentifier = im.PullsFromDatabaseIdentifierForQuizName(quizName);
			
			// StringDictionary stores keys in lower case, so the miner's lookups match whatever
			// case it uses.
			StringDictionary searchTermsDict = new StringDictionary();
			searchTermsDict["asaqnum"] = tbAdvSearchAsaqnum.Text;
			searchTermsDict["smkc"] = tbAdvSearchSmkc.Text; 
			searchTermsDict["faa_figure"] = tbAdvSearchFaa_figure.Text;
			searchTermsDict["question"] = tbAdvSearchQuestion.Text;
			searchTermsDict["answerchoice"] = tbAdvSearchAnswers.Text;
			searchTermsDict["explanation"] = tbAdvSearchExplanation.Text;
			searchTermsDict["exclude_questions_with_figures"] = Convert.ToString(cbExcludeQuestionsWithFigures.Checked);
			searchHits = QuestionDatabaseMiner.SearchHitsForDatabaseIdentifier_MatchingSearchTerms(databaseIdentifier, searchTermsDict);
			lbQuestionsFromSearch.DataSource = new ArrayList();
			lbQuestionsFromSearch.DataSource = searchHits;
			lbQuestionsFromSearch.DisplayMember = "Asaqnum";
			lbQuestionsFromSearch.ClearSelected();
			OnNumberOfSearchHitsChanged();
		}

		/// <summary>
		/// Replaces the quiz list with the questions in the descriptor, in the order of its
		/// questionsUsed/q nodes. Every q node needs rn and db attributes, or reading them throws.
		/// The quiz's seen-hash is rebuilt to match, and the method always returns true.
		/// </summary>
		public bool InitWithQuizDescriptor(string quizDescriptorXML)
		{
			XmlDocument quizDescriptorDocument = new XmlDocument();
			quizDescriptorDocument.InnerXml = quizDescriptorXML;
			// The path is relative to the root element. It matches the
			// quizDescriptor/questionsUsed/q shape that DescriptorXMLForQuestionsInQuiz_SaveMode
			// writes, so saved descriptors load back.
			XmlNodeList nodes = quizDescriptorDocument.DocumentElement.SelectNodes("questionsUsed/q");
			ArrayList quizDescriptorInArrayList = new ArrayList();
			questionsInQuizSeenHash.Clear();
			foreach (XmlNode node in nodes)
			{
				string recordNumberAsString = node.Attributes["rn"].Value;
				string databaseIdentifier = node.Attributes["db"].Value;
				
				// The descriptor keeps only rn and db, so each question's Asaqnum is fetched
				// again, for the list display and for the seen-key.
				string asaqnum = QuestionDatabaseMiner.AsaqnumWithRecordNumber_ForDatabaseIdentifier(recordNumberAsString, databaseIdentifier);
				QuestionSearchHit questionSearchHit = new QuestionSearchHit(recordNumberAsString, asaqnum, databaseIdentifier);
				quizDescriptorInArrayList.Add(questionSearchHit);
				// Uses the same Asaqnum + "_" + database key as the add and remove paths, so later
				// adds still skip these questions.
				questionsInQuizSeenHash[asaqnum + "_" + databaseIdentifier] = 1;
			}
			bool isLoadedOK = true;
			questionsInQuiz = quizDescriptorInArrayList;
			RebindQuestionsInQuiz();
			OnNumberOfQuestionsInCustomQuizChanged();
			lbQuestionsInQuiz.Focus();
			return isLoadedOK;
		}
		
		/// <summary>
		/// Moves the selected hit into the quiz unless its key is already there. The hit leaves the
		/// search list either way. When the last row is selected, the selection steps up before the
		/// removal. For example, with 3 hits and index 2 selected, index 1 is selected, item 2 is
		/// removed and index 1 is reselected after the rebind. With a single hit the index ends at
		/// -1, which clears the selection.
		/// </summary>
		private void AddSelectedItemFromSearchResultsListboxToQuiz()
		{
			int ndxOfCurrentlySelectedItem = lbQuestionsFromSearch.SelectedIndex;
			if (ndxOfCurrentlySelectedItem == -1) {return;} // nothing selected, so do nothing
			QuestionSearchHit currentQuestionSearchHit = (QuestionSearchHit)searchHits[ndxOfCurrentlySelectedItem];
			string key = currentQuestionSearchHit.Asaqnum + "_" + currentQuestionSearchHit.SourceDatabaseFileName;
			// transfer item in search results to questions in quiz - don't add it again if it's already there.
			if (questionsInQuizSeenHash[key] == null)
			{
				questionsInQuiz.Add(currentQuestionSearchHit);
				questionsInQuizSeenHash[key] = 1;
				searchHitsSeenHash.Remove(key);
			}
			
			// remove the question from the search results - everything after the selected index moves up
			
			// in the special case where we're to the item is the last item in the selected index listbox, move the selected item up one - THEN remove the question from the search results
			int numberOfItemsInSearchHits = lbQuestionsFromSearch.Items.Count;
			// Measured from the list box before the removal, so lastIndex is the position of the
			// item about to go.
			int lastIndex = numberOfItemsInSearchHits - 1;
			if (lbQuestionsFromSearch.SelectedIndex == lastIndex)
			{
				// Changing SelectedIndex raises SelectedIndexChanged, so the detail panel shows
				// the neighbour above before the removal.
				lbQuestionsFromSearch.SelectedIndex--;
				searchHits.RemoveAt(ndxOfCurrentlySelectedItem);
				ndxOfCurrentlySelectedItem--;
			}
			else
			{
				searchHits.RemoveAt(ndxOfCurrentlySelectedItem);
			}
			// refresh the list data source
			RebindSearchHits();
			// A rebind resets the selection, which is why the saved index is applied again
			// afterwards.
			RebindQuestionsInQuiz();
			// set the selectedIndex to ensure synch...
			lbQuestionsFromSearch.SelectedIndex = ndxOfCurrentlySelectedItem;
			
			OnNumberOfSearchHitsChanged();
			OnNumberOfQuestionsInCustomQuizChanged();
		}

		/// <summary>
		/// The quiz question is appended to the end of searchHits, not put back at its old
		/// position. After the removal the index is clamped to the shorter list. For example,
		/// removing index 2 of 3 leaves 2 items, so index 1 is selected; removing the only item
		/// gives -1.
		/// </summary>
		private void RemoveSelectedItemFromQuestionsInQuizListbox()
		{
			int ndxOfCurrentlySelectedItem = lbQuestionsInQuiz.SelectedIndex;
			if (ndxOfCurrentlySelectedItem == -1) {return;} // nothing selected, so do nothing
			QuestionSearchHit currentQuestionSearchHit = (QuestionSearchHit)questionsInQuiz[ndxOfCurrentlySelectedItem];
			string key = currentQuestionSearchHit.Asaqnum + "_" + currentQuestionSearchHit.SourceDatabaseFileName;
			// transfer item selected in quiz to search results - don't add it again if it's already there.
			if (searchHitsSeenHash[key] == null)
			{
				searchHits.Add(currentQuestionSearchHit);
				searchHitsSeenHash[key] = 1;
				questionsInQuizSeenHash.Remove(key);
			}
			// remove the question from the quiz - everything after the selected index moves up
			questionsInQuiz.RemoveAt(ndxOfCurrentlySelectedItem);
			
			// refresh the list data source
			RebindSearchHits();
			RebindQuestionsInQuiz();

			OnNumberOfSearchHitsChanged();
			OnNumberOfQuestionsInCustomQuizChanged();

			// set the selectedIndex to ensure synch - make sure we're not selecting a non-existent item
			if (ndxOfCurrentlySelectedItem >= lbQuestionsInQuiz.Items.Count)
			{
				ndxOfCurrentlySelectedItem--;
			}
			lbQuestionsInQuiz.SelectedIndex = ndxOfCurrentlySelectedItem;
			
		}

		/// <summary>
		/// Picks the hit at the box's selected index from the list behind that box. A ListBox that
		/// is neither list leaves the hit null, and nothing changes. The full question is fetched
		/// by record number alone, and Convert.ToInt32 throws FormatException on a non-numeric
		/// record number.
		/// </summary>
		public void DisplaySelectedQuestion(ListBox sender)
		{
			int ndxOfCurrentlySelectedItem = sender.SelectedIndex;

			// two sources of questions to be displayed
			QuestionSearchHit currentQuestionSearchHit = null;
			if (sender == lbQuestionsFromSearch)
			{
				currentQuestionSearchHit = (QuestionSearchHit)searchHits[ndxOfCurrentlySelectedItem];
			}
			else if (sender == lbQuestionsInQuiz)
			{
				currentQuestionSearchHit = (QuestionSearchHit)questionsInQuiz[ndxOfCurrentlySelectedItem];
			}

			if (currentQuestionSearchHit != null)
			{
				// we now have the currently selected question
				string recordNumberAsString = currentQuestionSearchHit.RecordNumberAsString;
				string sourceDatabaseFileName = currentQuestionSearchHit.SourceDatabaseFileName;
				PWQuestion pwq = QuestionDatabaseMiner.QuestionWithID(Convert.ToInt32(recordNumberAsString));
				lblQuestion.Text = pwq.Question;
				lblAnswerA.Text = pwq.AnswerA;
				lblAnswerB.Text = pwq.AnswerB;
				lblAnswerC.Text = pwq.AnswerC;
				lblAsaqnum.Text = pwq.Asaqnum;
				lblSMKC.Text = pwq.Smkc;
				lblExplanation.Text = pwq.Explanation;
				lblCorrectChoice.Text = pwq.CorrectChoice;
				lblDatabase.Text = pwq.SourceDatabaseFileName;
				// The figure names are held in a hidden label for btnViewFigs_Click, and View Figs
				// is shown only when there is at least one name.
				lblInvisFaaFigure.Text = pwq.Faa_figure;
				if (pwq.Faa_figure.Length > 0)
				{
					btnViewFigs.Visible = true;
				}
				else 
				{
					btnViewFigs.Visible = false;
				}

			}
		}

		/// <summary>
		/// Passed to DescriptorXMLForQuestionsInQuiz_SaveMode as an int: Quiz is 0, StudySession is
		/// 1.
		/// </summary>
		private enum SaveModes {Quiz, StudySession};

		public string StudySessionDescriptorXMLForQuestionsInQuiz()
		{
			return DescriptorXMLForQuestionsInQuiz_SaveMode((int)SaveModes.StudySession);
		}

		public string QuizDescriptorXMLForQuestionsInQuiz()
		{
			return DescriptorXMLForQuestionsInQuiz_SaveMode((int)SaveModes.Quiz);
		}

		/// <summary>
		/// Builds the descriptor from a shallow copy of questionsInQuiz, so shuffling never
		/// reorders the visible quiz list. Each call makes a new GUID, so two saves of the same
		/// list get different uniqueID values. Study-session mode adds ua, mk and anno attributes
		/// that quiz mode leaves out, and every q element gets an "so" stem order.
		/// </summary>
		public string DescriptorXMLForQuestionsInQuiz_SaveMode(int saveMode)
		{
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			
			string databaseName = comboBoxDatabase.SelectedItem.ToString();
			string customQuizName = im.CustomQuizNameForDatabaseName(databaseName);

			string customQuizID = System.Guid.NewGuid().ToString(); // generate a GUID
			// make a copy of questionsInQuiz, shuffled if requested
			ArrayList qlist = (ArrayList)(questionsInQuiz.Clone());
			if (cbShuffleQuestions.Checked)
			{
				ArrayListAdditions.Shuffle(ref qlist);
			}

			XmlDocument quizDescriptorDocument = new XmlDocument();
			XmlElement quizElt = quizDescriptorDocument.CreateElement("quizDescriptor");
			quizElt.SetAttribute("name", customQuizName);
			quizElt.SetAttribute("userDefinedName", "my custom quiz");
			quizElt.SetAttribute("uniqueID", customQuizID);
			quizElt.SetAttribute("minutesAllowed", "90");
			quizElt.SetAttribute("numberOfQuestions", questionsInQuiz.Count.ToString());
			// bool.ToString() writes "True".
			quizElt.SetAttribute("isCustomQuiz", true.ToString());
			quizElt.SetAttribute("studentLogin", "singleuser");
			quizElt.SetAttribute("creatorLogin", "singleuser");
			quizDescriptorDocument.AppendChild(quizElt);

			// <q db="ProductA_I_AS" rn="3809" ua="2" mk="-1" anno="" />
			XmlElement questionsUsedElt = quizDescriptorDocument.CreateElement("questionsUsed");
		
			foreach (QuestionSearchHit qsh in qlist)
			{
				
				XmlElement qElt = quizDescriptorDocument.CreateElement("q");
				qElt.SetAttribute("db", qsh.SourceDatabaseFileName);
				qElt.SetAttribute("rn", qsh.RecordNumberAsString);
				if (saveMode == (int)SaveModes.StudySession)
				{
					qElt.SetAttribute("ua", "");
					qElt.SetAttribute("mk", "0");
					qElt.SetAttribute("anno", "");
				}

				// this attribute, "so" stands for "stem order" - it indicates what order the #PWSTEM# tokens in the question should be displayed as
				if (cbShuffleAnswerStems.Checked)
				{
					// Each question gets its own random order when shuffling is on; otherwise
					// every question keeps "123".
					string stemOrder = PWQuestion.RandomShuffleOrder();
					qElt.SetAttribute("so", stemOrder);
				}
				else
				{
					qElt.SetAttribute("so", "123");
				}
				
				questionsUsedElt.AppendChild(qElt);
			}
			quizElt.AppendChild(questionsUsedElt);
			
			
			// No XML declaration is created, so the result starts directly with the quizDescriptor
			// element.
			return quizDescriptorDocument.OuterXml;
		}
		#endregion

		#region event handlers
		private void btnGetChapterQuestions_Click(object sender, System.EventArgs e)
		{
			SimpleQuery();
		}

		private void btnAddToQuiz_Click(object sender, System.EventArgs e)
		{
			AddSelectedItemFromSearchResultsListboxToQuiz();
		}

		/// <summary>
		/// Copies each hit not already in the quiz, then empties the search list entirely,
		/// including hits skipped as duplicates. Selecting index 0 afterwards shows the first quiz
		/// question in the detail panel.
		/// </summary>
		private void btnAddAllToQuiz_Click(object sender, System.EventArgs e)
		{
			// transfer each item in search results to questions in quiz - don't add it if it's already there.	
			foreach (QuestionSearchHit qsh in searchHits)
			{
				string key = qsh.Asaqnum + "_" + qsh.SourceDatabaseFileName;				
				if (questionsInQuizSeenHash[key] == null)
				{
					questionsInQuiz.Add(qsh);
					questionsInQuizSeenHash[key] = 1;
					searchHitsSeenHash.Remove(key);
				}
			}

			// remove the questions from the search results
			lbQuestionsInQuiz.DataSource = new ArrayList();
			lbQuestionsInQuiz.DataSource = questionsInQuiz;
			lbQuestionsInQuiz.DisplayMember = "Asaqnum";
			lbQuestionsInQuiz.ClearSelected();
			ZapSearchHits();
			lbQuestionsInQuiz.SelectedIndex = 0;
			lbQuestionsInQuiz.Focus();
			OnNumberOfSearchHitsChanged();
			OnNumberOfQuestionsInCustomQuizChanged();
		}

		private void btnRemoveFromQuiz_Click(object sender, System.EventArgs e)
		{
			RemoveSelectedItemFromQuestionsInQuizListbox();
		}

		/// <summary>
		/// Each quiz question not already in searchHits is appended to it, and both lists are
		/// rebound. The quiz is then emptied, and the first search hit is selected so its details
		/// show.
		/// </summary>
		private void btnRemoveAllFromQuiz_Click(object sender, System.EventArgs e)
		{
			// transfer item in quiz to search results - don't add it again if it's already there.	
			foreach (QuestionSearchHit qsh in questionsInQuiz)
			{
				string key = qsh.Asaqnum + "_" + qsh.SourceDatabaseFileName;
				
				if (searchHitsSeenHash[key] == null)
				{
					searchHits.Add(qsh);
					searchHitsSeenHash[key] = 1;
					questionsInQuizSeenHash.Remove(key);
				}
			}
			RebindQuestionsInQuiz();
			RebindSearchHits();
			
			ZapQuestionsInQuiz();
			lbQuestionsFromSearch.SelectedIndex = 0;
			OnNumberOfSearchHitsChanged();
			OnNumberOfQuestionsInCustomQuizChanged();
	}

		private void btnAdvSearchSearch_Click(object sender, System.EventArgs e)
		{
			AdvancedQuery();
		}

		/// <summary>
		/// The empty check repeats what the Enabled binding already blocks. The saver opens
		/// non-modally as an MDI child and receives the descriptor XML and the custom quiz name for
		/// the selected database.
		/// </summary>
		private void btnSaveQuiz_Click(object sender, System.EventArgs e)
		{
			if (questionsInQuiz.Count == 0)
			{
				MessageBox.Show("Please add questions to a custom quiz before saving.");
				return;
			}
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			
			string databaseName = comboBoxDatabase.SelectedItem.ToString();
			string customQuizName = im.CustomQuizNameForDatabaseName(databaseName);
			
			string quizDescriptorToSave = QuizDescriptorXMLForQuestionsInQuiz();
			
			new QuizSaverForm(){SaveMode = "Quiz", QuizUserDefinedName = customQuizName, MinutesAllowed = 90, QuizDescriptorToSave = quizDescriptorToSave, MdiParent = AppController.SharedInstance()}.Show();
		}

		/// <summary>
		/// Same flow as saving a quiz, but the descriptor comes from study-session mode, so each q
		/// element carries the extra ua, mk and anno attributes.
		/// </summary>
		private void btnSaveStudySession_Click(object sender, System.EventArgs e)
		{
			if (questionsInQuiz.Count == 0)
			{
				MessageBox.Show("Please add questions to a custom study session before saving.");
				return;
			}
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			
			string databaseName = comboBoxDatabase.SelectedItem.ToString();
			string customQuizName = im.CustomQuizNameForDatabaseName(databaseName);
			
			string studySessionDescriptorToSave = StudySessionDescriptorXMLForQuestionsInQuiz();
			
			new QuizSaverForm(){SaveMode = "Study Session", QuizUserDefinedName = customQuizName, MinutesAllowed = 90, QuizDescriptorToSave = studySessionDescriptorToSave, MdiParent = AppController.SharedInstance()}.Show();
		}

		// clear all the search fields
		private void btnAdvSearchClearSearchFields_Click(object sender, System.EventArgs e)
		{
			tbAdvSearchAnswers.Text = "";
			tbAdvSearchAsaqnum.Text = "";
			tbAdvSearchExplanation.Text = "";
			tbAdvSearchFaa_figure.Text = "";
			tbAdvSearchQuestion.Text = "";
			tbAdvSearchSmkc.Text = "";
		}

		// clear search fields, and implicitly search, which will return all records for database
		private void btnAdvSearchShowAllRecordForDB_Click(object sender, System.EventArgs e)
		{
			// Calls the handlers directly; neither one reads sender or e, so null is safe to pass.
			btnAdvSearchClearSearchFields_Click(null, null);
			btnAdvSearchSearch_Click(null, null);
		}

		/// <summary>
		/// float.Parse follows the current culture and throws FormatException on empty or
		/// non-numeric text, which shows the message and aborts. Valid bounds query the selected
		/// test's database, and the results replace searchHits.
		/// </summary>
		private void btnRetrieveQuestionsInRange_Click(object sender, System.EventArgs e)
		{
			float startNum, endNum;
			try
			{
				startNum = float.Parse(txtStartQuestionNum.Text);
				endNum = float.Parse(txtEndQuestionNum.Text);
			}
			catch (FormatException ex)
			{
				string errorMessage = "Error parsing the start/end of the questions range.";
				MessageBox.Show("Please ensure that the value entered consists only of a sequence of digits ranging from 0 to 9.",  errorMessage);
				Console.WriteLine("ex={0}", ex);
				return;
			}
			
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			
			string quizName = comboBoxTestName.SelectedItem.ToString();
			string databaseIdentifier = im.PullsFromDatabaseIdentifierForQuizName(quizName);

			searchHits = QuestionDatabaseMiner.SearchHitsWithQuestionNumbersRangingFromStartNumber_toEndNumber_forDatabaseIdentifier(startNum, endNum, databaseIdentifier);
			lbQuestionsFromSearch.DataSource = new ArrayList();
			lbQuestionsFromSearch.DataSource = searchHits;
			lbQuestionsFromSearch.DisplayMember = "Asaqnum";
			OnNumberOfSearchHitsChanged();
		}

		/// <summary>
		/// The quiz is built from the same descriptor XML that a save would write, so the shuffle
		/// check boxes apply to the printout too.
		/// </summary>
		private void btnPrintQuiz_Click(object sender, System.EventArgs e)
		{
			if (questionsInQuiz.Count == 0)
			{
				MessageBox.Show("Please add questions to a custom quiz before saving.");
				return;
			}
			
			ObvalorQuiz quizToShow = ObvalorQuiz.QuizFromQuizDescriptorXML(QuizDescriptorXMLForQuestionsInQuiz());
			
			new QuizPrinterForm(){QuizToPrint = quizToShow, MdiParent = AppController.SharedInstance()}.Show();
		}

		/// <summary>
		/// Like printing, the export uses freshly built descriptor XML, which gets a new uniqueID
		/// and new shuffle orders on each click.
		/// </summary>
		private void btnExportQuiz_Click(object sender, System.EventArgs e)
		{
			if (questionsInQuiz.Count == 0)
			{
				MessageBox.Show("Please add questions to a custom quiz before saving.");
				return;
			}
			
			ObvalorQuiz quizToExport = ObvalorQuiz.QuizFromQuizDescriptorXML(QuizDescriptorXMLForQuestionsInQuiz());
			
			new QuizExporterForm(){QuizToExport = quizToExport, MdiParent = AppController.SharedInstance()}.Show();
		}

		/// <summary>
		/// Looks up the stored quiz under the custom quiz name for the selected database and hands
		/// both to the one-step form. This one opens under AppController.gMdiParent.
		/// </summary>
		private void btnOneStepCreateQuiz_Click(object sender, System.EventArgs e)
		{
			ObvalorInfoManager im = ObvalorInfoManager.SharedInstance();
			
			string databaseName = comboBoxDatabase.SelectedItem.ToString();
			string customQuizName = im.CustomQuizNameForDatabaseName(databaseName);
			
			ObvalorQuiz currentQuiz = im.QuizWithName(customQuizName);
			
			new OneStepCustomQuiz(){CurrentQuiz = currentQuiz, DatabaseNameForOneStepQuiz = databaseName, MdiParent = AppController.gMdiParent}.Show();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
		}

		#endregion

		#region NotificationCenter Handlers
	/// <summary>
	/// Raised by the notification center. Closing a non-modal form disposes it, and Dispose then
	/// removes this handler.
	/// </summary>
	public void HandleInitLockDownState(object sender)
	{
		this.Close();
	}
		#endregion

		private void btnViewFigs_Click(object sender, System.EventArgs e)
		{
			// lblInvisFaaFigure holds the figure names that DisplaySelectedQuestion stored for the
			// question shown last.
			new FigureForm(){MdiParent = AppController.gMdiParent, FigNamesString = lblInvisFaaFigure.Text, TestName = "QuizMaker"}.Show();
		}
	}
}
