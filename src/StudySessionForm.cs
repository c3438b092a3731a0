/*
 * Runs one study session over a quiz's question list. A left-hand owner-drawn list shows each
 * question with a colored bulb for its status, and the right side shows the selected question, its
 * three answer choices, the user's notes and an explanation pane. The list box's selection, the
 * CurrentQuestionIndex property and the quiz's QuestionsUsed list are tied together by data
 * binding, so changing the index moves every bound control to the same question, and most view
 * refreshes run from lbQuestions_SelectedIndexChanged. CurrentQuiz must be set before the form
 * loads, because Load builds the bindings from it and nearly every member indexes QuestionsUsed by
 * CurrentQuestionIndex. Answering, marking and eliminating choices change the shared PWQuestion
 * objects in place, and Finish, once confirmed, records the session as graded, opens the graded
 * view and closes the form without the close prompt.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using obvalor.Properties;

namespace obvalor
{
	public class StudySessionForm : Form
	{
		private Label lblNumberOfQuestions;
		private Label lblQuestionsRemaining;
		private Label lblQuestionsMarked;
		private Label lblQuestionsRemainingText;
		private Label lblQuestionsAnsweredText;
		private Label lblQuestionsAnswered;
		private Label lblQuestionsMarkedText;
		private Panel StatusPanel;
		private ImageList DotImageList;
        private TextBox txtUserNotes;
		private Button btnStudyGuide;
		private Button btnUnmark;
		private Button btnMark;
		private Button btnPrevious;
		private Button btnNext;
		private Button btnCalculator;
		private Button btnFinish;
		private Panel ButtonPanel;
        private Label lblCurrentQuestion;
		private Label lblUserNotes;
		private Button btnShowExplanation;
		private ListBox lbQuestions;
		private System.ComponentModel.IContainer components;
		private RadioButton btnAnswerC;
		private RadioButton btnAnswerB;
		private RadioButton btnAnswerA;
		private Button btnViewFigures;
		private TextBox txtExplanation;
		private TextBox txtQuestion;
		/// <summary>
		/// Holds at most one figure window per form; both figure buttons close the previous one
		/// before opening a new one.
		/// </summary>
		private FigureForm figureForm = null;
		/// <summary>
		/// Holds at most one chapter window; btnStudyGuide_Click closes the old one before opening
		/// another.
		/// </summary>
		private ChapterStudyForm chapterStudyForm = null;
		/// <summary>
		/// Kept so Dispose can unsubscribe the same delegate instance the constructor subscribed.
		/// </summary>
		private NotificationCenter.AlwaysShowExplanationBoxPrefChangedHandler alwaysShowExplanationBoxPrefChangedHandler;
        private NotificationCenter.InitLockDownStateHandler initLockDownStateHandler;

		private ObvalorQuiz currentQuiz = null;

		public ObvalorQuiz CurrentQuiz {
			get { return currentQuiz; }
			set { currentQuiz = value; }
		}

		private string currentQuestionLabel;

		public string CurrentQuestionLabel {
			get
			{
				// Built from the index each time rather than read from the stored field: index 4
				// in a 25-question quiz gives "Question 5 of 25".
				int temp = CurrentQuestionIndex + 1;
				return "Question " + temp.ToString() + " of " + currentQuiz.NumberOfQuestions.ToString();
			}
            // Setting stores a value the getter never reads; its effect is raising the Changed
            // event, which makes the binding on lblCurrentQuestion read the computed text again.
            set
            {
                currentQuestionLabel = value;
                this.OnCurrentQuestionLabelChanged();
            }
		}

        public event System.EventHandler CurrentQuestionLabelChanged;
        /// <summary>
        /// Each On...Changed method raises the event named after one property; WinForms binding
        /// listens for a PropertyNameChanged event on the source object, so raising it is what
        /// makes bound controls read the property again.
        /// </summary>
        protected virtual void OnCurrentQuestionLabelChanged()
        {
            if (CurrentQuestionLabelChanged != null)
            {
                CurrentQuestionLabelChanged(this, EventArgs.Empty);
            }
        }

        private int currentQuestionIndex;

        /// <summary>
        /// Bound two ways to lbQuestions.SelectedIndex in SetUpBindings: the list's selection
        /// writes here, and setting it from code (Next, Previous, Load) raises
        /// CurrentQuestionIndexChanged so the list, and through it every control bound to
        /// QuestionsUsed, moves to the same question.
        /// </summary>
        public int CurrentQuestionIndex
        {
            get { return currentQuestionIndex; }
            set
            {
                currentQuestionIndex = value;
                this.OnCurrentQuestionIndexChanged();
                // The label and the answer fonts are computed from the index; Mono refreshes a
                // binding only on its own property's Changed event.
                this.OnCurrentQuestionLabelChanged();
                this.OnAnswerChoiceAFontChanged();
                this.OnAnswerChoiceBFontChanged();
                this.OnAnswerChoiceCFontChanged();
            }
        }

        public event System.EventHandler CurrentQuestionIndexChanged;
        protected virtual void OnCurrentQuestionIndexChanged()
        {
            if (CurrentQuestionIndexChanged != null)
            {
                CurrentQuestionIndexChanged(this, EventArgs.Empty);
            }
        }

		private bool shouldShowFeedbackPane;

		/// <summary>
		/// Drives the Visible binding of the explanation box and the ten feedback labels; the
		/// explanation figure button is not bound, so every change must be followed by
		/// SetViewExplanationFiguresButtonVisibility.
		/// </summary>
		public bool ShouldShowFeedbackPane {
			get { return shouldShowFeedbackPane; }
            set
            {
                shouldShowFeedbackPane = value;
                this.OnShouldShowFeedbackPaneChanged();
            }
		}

        public event System.EventHandler ShouldShowFeedbackPaneChanged;
        protected virtual void OnShouldShowFeedbackPaneChanged()
        {
            if (ShouldShowFeedbackPaneChanged != null)
            {
                ShouldShowFeedbackPaneChanged(this, EventArgs.Empty);
            }
        }

		private Panel lblLine1;
		private Panel lblLine2;
		private Panel lblLine3;
		private Panel lblLine5;
		private Panel LegendPanel;
		private Label lblAnsweredCorrect;
		private Label lblAnsweredIncorrect;
		private Label lblMarked;
		private Label lblUnanswered;
		private ContextMenu contextMenuAnswerElimination;
		private MenuItem menuItemEliminateAnswerChoice;
		private MenuItem menuItemRemoveStrikethrough;
		private Label slblCorrectChoice;
		private Label lblCorrectChoice;
		private Label slblWELVALIXQuestionNumber;
		private Label lblWELVALIXQuestionNumber;
		private Label slblCategory;
		private Label lblCategory;
		private Button btnSaveStudySession;
		private Label slblReference;
		private Label lblReference;
		private Label slblSMKC;
		private Label lblSMKC;
		private Button btnViewExplanationFigures;
		private PictureBox pbAnsweredCorrect;
		private PictureBox pbUnanswered;
		private PictureBox pbMarked;
		private PictureBox pbAnsweredIncorrect;
		private RichTextBox rtbAnswerA;
		private RichTextBox rtbAnswerB;
		private RichTextBox rtbAnswerC;
		
		/// <summary>
		/// Bound to rtbAnswerA.Font. Returns a new Font from the box's current font, struck out
		/// when the current question has choice A eliminated and regular otherwise, so the flag on
		/// the question, not the control, holds the state. Reading it needs CurrentQuiz set and the
		/// index inside QuestionsUsed.
		/// </summary>
		public Font AnswerChoiceAFont {
			get {
				PWQuestion	tempQ = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
				if (tempQ.AnswerChoiceAHasBeenEliminated) {
					return new Font(this.rtbAnswerA.Font, FontStyle.Strikeout);
				} else {
					return new Font(this.rtbAnswerA.Font, FontStyle.Regular);
				}
			}
		}

        public event System.EventHandler AnswerChoiceAFontChanged;
        protected virtual void OnAnswerChoiceAFontChanged()
        {
            if (AnswerChoiceAFontChanged != null)
            {
                AnswerChoiceAFontChanged(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// Same as AnswerChoiceAFont, for choice B and rtbAnswerB.
		/// </summary>
		public Font AnswerChoiceBFont {
			get {
				PWQuestion	tempQ = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
				if (tempQ.AnswerChoiceBHasBeenEliminated) {
					return new Font(this.rtbAnswerB.Font, FontStyle.Strikeout);
				} else {
					return new Font(this.rtbAnswerB.Font, FontStyle.Regular);
				}
			}
		}

        public event System.EventHandler AnswerChoiceBFontChanged;
        protected virtual void OnAnswerChoiceBFontChanged()
        {
            if (AnswerChoiceBFontChanged != null)
            {
                AnswerChoiceBFontChanged(this, EventArgs.Empty);
            }
        }
		/// <summary>
		/// Same as AnswerChoiceAFont, for choice C and rtbAnswerC.
		/// </summary>
		public Font AnswerChoiceCFont {
			get {
				PWQuestion	tempQ = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
				if (tempQ.AnswerChoiceCHasBeenEliminated) {
					return new Font(this.rtbAnswerC.Font, FontStyle.Strikeout);
				} else {
					return new Font(this.rtbAnswerC.Font, FontStyle.Regular);
				}
			}
		}
        public event System.EventHandler AnswerChoiceCFontChanged;
        protected virtual void OnAnswerChoiceCFontChanged()
        {
            if (AnswerChoiceCFontChanged != null)
            {
                AnswerChoiceCFontChanged(this, EventArgs.Empty);
            }
        }

		private bool studySessionIsCompleted;

		/// <summary>
		/// When true, closing skips the confirmation prompt; SubmitQuiz sets it before closing and
		/// Load resets it to false.
		/// </summary>
		public bool StudySessionIsCompleted {
			get { return studySessionIsCompleted; }
			set { studySessionIsCompleted = value; }
		}
		#region private methods

		/// <summary>
		/// Subscribes to two notification-center events through stored delegates; Dispose removes
		/// those same delegates, so the center keeps no reference to a disposed form.
		/// </summary>
		public StudySessionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            NotificationCenter myCenter = AppController.gNotificationCenter;
            alwaysShowExplanationBoxPrefChangedHandler = new NotificationCenter.AlwaysShowExplanationBoxPrefChangedHandler(HandleShowExplanationBoxPrefChanged);
            myCenter.OnAlwaysShowExplanationBoxPrefChanged += alwaysShowExplanationBoxPrefChangedHandler;
            initLockDownStateHandler = new NotificationCenter.InitLockDownStateHandler(HandleInitLockDownState);
            myCenter.OnInitLockDownState += initLockDownStateHandler;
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
                // Without this removal the center would keep the form reachable and keep calling
                // its handlers after disposal.
                NotificationCenter myCenter = AppController.gNotificationCenter;
                myCenter.OnAlwaysShowExplanationBoxPrefChanged -=
                    alwaysShowExplanationBoxPrefChangedHandler;
                myCenter.OnInitLockDownState -= initLockDownStateHandler;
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StudySessionForm));
			this.lblNumberOfQuestions = new System.Windows.Forms.Label();
			this.lblQuestionsRemaining = new System.Windows.Forms.Label();
			this.lblQuestionsMarked = new System.Windows.Forms.Label();
			this.lblQuestionsRemainingText = new System.Windows.Forms.Label();
			this.lblQuestionsAnsweredText = new System.Windows.Forms.Label();
			this.lblQuestionsAnswered = new System.Windows.Forms.Label();
			this.lblQuestionsMarkedText = new System.Windows.Forms.Label();
			this.StatusPanel = new System.Windows.Forms.Panel();
			this.DotImageList = new System.Windows.Forms.ImageList(this.components);
			this.txtUserNotes = new System.Windows.Forms.TextBox();
			this.btnStudyGuide = new System.Windows.Forms.Button();
			this.btnUnmark = new System.Windows.Forms.Button();
			this.btnMark = new System.Windows.Forms.Button();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCalculator = new System.Windows.Forms.Button();
			this.btnFinish = new System.Windows.Forms.Button();
			this.ButtonPanel = new System.Windows.Forms.Panel();
			this.btnSaveStudySession = new System.Windows.Forms.Button();
			this.lblCurrentQuestion = new System.Windows.Forms.Label();
			this.contextMenuAnswerElimination = new System.Windows.Forms.ContextMenu();
			this.menuItemEliminateAnswerChoice = new System.Windows.Forms.MenuItem();
			this.menuItemRemoveStrikethrough = new System.Windows.Forms.MenuItem();
			this.lblUserNotes = new System.Windows.Forms.Label();
			this.btnShowExplanation = new System.Windows.Forms.Button();
			this.lbQuestions = new System.Windows.Forms.ListBox();
			this.btnAnswerC = new System.Windows.Forms.RadioButton();
			this.btnAnswerB = new System.Windows.Forms.RadioButton();
			this.btnAnswerA = new System.Windows.Forms.RadioButton();
			this.btnViewFigures = new System.Windows.Forms.Button();
			this.txtExplanation = new System.Windows.Forms.TextBox();
			this.txtQuestion = new System.Windows.Forms.TextBox();
			this.lblLine1 = new System.Windows.Forms.Panel();
			this.lblLine2 = new System.Windows.Forms.Panel();
			this.lblLine3 = new System.Windows.Forms.Panel();
			this.lblLine5 = new System.Windows.Forms.Panel();
			this.LegendPanel = new System.Windows.Forms.Panel();
			this.pbMarked = new System.Windows.Forms.PictureBox();
			this.pbAnsweredIncorrect = new System.Windows.Forms.PictureBox();
			this.pbAnsweredCorrect = new System.Windows.Forms.PictureBox();
			this.pbUnanswered = new System.Windows.Forms.PictureBox();
			this.lblAnsweredCorrect = new System.Windows.Forms.Label();
			this.lblAnsweredIncorrect = new System.Windows.Forms.Label();
			this.lblMarked = new System.Windows.Forms.Label();
			this.lblUnanswered = new System.Windows.Forms.Label();
			this.slblCorrectChoice = new System.Windows.Forms.Label();
			this.lblCorrectChoice = new System.Windows.Forms.Label();
			this.slblWELVALIXQuestionNumber = new System.Windows.Forms.Label();
			this.lblWELVALIXQuestionNumber = new System.Windows.Forms.Label();
			this.slblCategory = new System.Windows.Forms.Label();
			this.lblCategory = new System.Windows.Forms.Label();
			this.slblReference = new System.Windows.Forms.Label();
			this.lblReference = new System.Windows.Forms.Label();
			this.slblSMKC = new System.Windows.Forms.Label();
			this.lblSMKC = new System.Windows.Forms.Label();
			this.btnViewExplanationFigures = new System.Windows.Forms.Button();
			this.rtbAnswerA = new System.Windows.Forms.RichTextBox();
			this.rtbAnswerB = new System.Windows.Forms.RichTextBox();
			this.rtbAnswerC = new System.Windows.Forms.RichTextBox();
			this.StatusPanel.SuspendLayout();
			this.ButtonPanel.SuspendLayout();
			this.LegendPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbMarked)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnsweredIncorrect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnsweredCorrect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbUnanswered)).BeginInit();
			this.SuspendLayout();
			// 
			// lblNumberOfQuestions
			// 
			this.lblNumberOfQuestions.Location = new System.Drawing.Point(16, 8);
			this.lblNumberOfQuestions.Name = "lblNumberOfQuestions";
			this.lblNumberOfQuestions.Size = new System.Drawing.Size(176, 16);
			this.lblNumberOfQuestions.TabIndex = 0;
			this.lblNumberOfQuestions.Text = "1000 Questions";
			this.lblNumberOfQuestions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblQuestionsRemaining
			// 
			this.lblQuestionsRemaining.Location = new System.Drawing.Point(152, 24);
			this.lblQuestionsRemaining.Name = "lblQuestionsRemaining";
			this.lblQuestionsRemaining.Size = new System.Drawing.Size(40, 23);
			this.lblQuestionsRemaining.TabIndex = 1;
			this.lblQuestionsRemaining.Text = "1000";
			this.lblQuestionsRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsMarked
			// 
			this.lblQuestionsMarked.Location = new System.Drawing.Point(152, 48);
			this.lblQuestionsMarked.Name = "lblQuestionsMarked";
			this.lblQuestionsMarked.Size = new System.Drawing.Size(40, 23);
			this.lblQuestionsMarked.TabIndex = 2;
			this.lblQuestionsMarked.Text = "1000";
			this.lblQuestionsMarked.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsRemainingText
			// 
			this.lblQuestionsRemainingText.Location = new System.Drawing.Point(8, 24);
			this.lblQuestionsRemainingText.Name = "lblQuestionsRemainingText";
			this.lblQuestionsRemainingText.Size = new System.Drawing.Size(144, 23);
			this.lblQuestionsRemainingText.TabIndex = 3;
			this.lblQuestionsRemainingText.Text = "Questions Remaining:";
			this.lblQuestionsRemainingText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsAnsweredText
			// 
			this.lblQuestionsAnsweredText.Location = new System.Drawing.Point(8, 0);
			this.lblQuestionsAnsweredText.Name = "lblQuestionsAnsweredText";
			this.lblQuestionsAnsweredText.Size = new System.Drawing.Size(144, 23);
			this.lblQuestionsAnsweredText.TabIndex = 4;
			this.lblQuestionsAnsweredText.Text = "Questions Answered:";
			this.lblQuestionsAnsweredText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsAnswered
			// 
			this.lblQuestionsAnswered.Location = new System.Drawing.Point(152, 0);
			this.lblQuestionsAnswered.Name = "lblQuestionsAnswered";
			this.lblQuestionsAnswered.Size = new System.Drawing.Size(40, 23);
			this.lblQuestionsAnswered.TabIndex = 5;
			this.lblQuestionsAnswered.Text = "1000";
			this.lblQuestionsAnswered.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsMarkedText
			// 
			this.lblQuestionsMarkedText.Location = new System.Drawing.Point(8, 48);
			this.lblQuestionsMarkedText.Name = "lblQuestionsMarkedText";
			this.lblQuestionsMarkedText.Size = new System.Drawing.Size(144, 23);
			this.lblQuestionsMarkedText.TabIndex = 6;
			this.lblQuestionsMarkedText.Text = "Questions Marked:";
			this.lblQuestionsMarkedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StatusPanel
			// 
			this.StatusPanel.Controls.Add(this.lblQuestionsMarked);
			this.StatusPanel.Controls.Add(this.lblQuestionsRemaining);
			this.StatusPanel.Controls.Add(this.lblQuestionsAnswered);
			this.StatusPanel.Controls.Add(this.lblQuestionsRemainingText);
			this.StatusPanel.Controls.Add(this.lblQuestionsMarkedText);
			this.StatusPanel.Controls.Add(this.lblQuestionsAnsweredText);
			this.StatusPanel.Location = new System.Drawing.Point(8, 29);
			this.StatusPanel.Name = "StatusPanel";
			this.StatusPanel.Size = new System.Drawing.Size(184, 64);
			this.StatusPanel.TabIndex = 11;
			// 
			// DotImageList
			// 
			this.DotImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DotImageList.ImageStream")));
			this.DotImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.DotImageList.Images.SetKeyName(0, "");
			this.DotImageList.Images.SetKeyName(1, "");
			this.DotImageList.Images.SetKeyName(2, "");
			this.DotImageList.Images.SetKeyName(3, "");
			// 
			// txtUserNotes
			// 
			this.txtUserNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtUserNotes.Location = new System.Drawing.Point(216, 552);
			this.txtUserNotes.Multiline = true;
			this.txtUserNotes.Name = "txtUserNotes";
			this.txtUserNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtUserNotes.Size = new System.Drawing.Size(696, 64);
			this.txtUserNotes.TabIndex = 18;
			// 
			// btnStudyGuide
			// 
			this.btnStudyGuide.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStudyGuide.Location = new System.Drawing.Point(106, 8);
			this.btnStudyGuide.Name = "btnStudyGuide";
			this.btnStudyGuide.Size = new System.Drawing.Size(80, 23);
			this.btnStudyGuide.TabIndex = 19;
			this.btnStudyGuide.Text = "Study Guide";
			this.btnStudyGuide.Click += new System.EventHandler(this.btnStudyGuide_Click);
			// 
			// btnUnmark
			// 
			this.btnUnmark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnUnmark.Location = new System.Drawing.Point(192, 8);
			this.btnUnmark.Name = "btnUnmark";
			this.btnUnmark.Size = new System.Drawing.Size(75, 23);
			this.btnUnmark.TabIndex = 20;
			this.btnUnmark.Text = "Unmark";
			this.btnUnmark.Click += new System.EventHandler(this.btnUnmark_Click);
			// 
			// btnMark
			// 
			this.btnMark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMark.Location = new System.Drawing.Point(272, 8);
			this.btnMark.Name = "btnMark";
			this.btnMark.Size = new System.Drawing.Size(75, 23);
			this.btnMark.TabIndex = 21;
			this.btnMark.Text = "Mark";
			this.btnMark.Click += new System.EventHandler(this.btnMark_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPrevious.Location = new System.Drawing.Point(352, 8);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(75, 23);
			this.btnPrevious.TabIndex = 22;
			this.btnPrevious.Text = "Previous";
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnNext
			// 
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNext.Location = new System.Drawing.Point(432, 8);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 23;
			this.btnNext.Text = "Next";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCalculator
			// 
			this.btnCalculator.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCalculator.Location = new System.Drawing.Point(512, 8);
			this.btnCalculator.Name = "btnCalculator";
			this.btnCalculator.Size = new System.Drawing.Size(75, 23);
			this.btnCalculator.TabIndex = 24;
			this.btnCalculator.Text = "Calculator";
			this.btnCalculator.Click += new System.EventHandler(this.btnCalculator_Click);
			// 
			// btnFinish
			// 
			this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFinish.Location = new System.Drawing.Point(592, 8);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(75, 23);
			this.btnFinish.TabIndex = 25;
			this.btnFinish.Text = "Finish";
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// ButtonPanel
			// 
			this.ButtonPanel.Controls.Add(this.btnCalculator);
			this.ButtonPanel.Controls.Add(this.btnUnmark);
			this.ButtonPanel.Controls.Add(this.btnStudyGuide);
			this.ButtonPanel.Controls.Add(this.btnMark);
			this.ButtonPanel.Controls.Add(this.btnPrevious);
			this.ButtonPanel.Controls.Add(this.btnNext);
			this.ButtonPanel.Controls.Add(this.btnFinish);
			this.ButtonPanel.Controls.Add(this.btnSaveStudySession);
			this.ButtonPanel.Location = new System.Drawing.Point(240, 624);
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Size = new System.Drawing.Size(672, 40);
			this.ButtonPanel.TabIndex = 26;
			// 
			// btnSaveStudySession
			// 
			this.btnSaveStudySession.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveStudySession.Location = new System.Drawing.Point(24, 8);
			this.btnSaveStudySession.Name = "btnSaveStudySession";
			this.btnSaveStudySession.Size = new System.Drawing.Size(75, 23);
			this.btnSaveStudySession.TabIndex = 19;
			this.btnSaveStudySession.Text = "Save";
			this.btnSaveStudySession.Click += new System.EventHandler(this.btnSaveStudySession_Click);
			// 
			// lblCurrentQuestion
			// 
			this.lblCurrentQuestion.Location = new System.Drawing.Point(216, 0);
			this.lblCurrentQuestion.Name = "lblCurrentQuestion";
			this.lblCurrentQuestion.Size = new System.Drawing.Size(168, 23);
			this.lblCurrentQuestion.TabIndex = 27;
			this.lblCurrentQuestion.Text = "Question 999 of 999";
			this.lblCurrentQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// contextMenuAnswerElimination
			// 
			this.contextMenuAnswerElimination.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemEliminateAnswerChoice,
            this.menuItemRemoveStrikethrough});
			// 
			// menuItemEliminateAnswerChoice
			// 
			this.menuItemEliminateAnswerChoice.Index = 0;
			this.menuItemEliminateAnswerChoice.Text = "Eliminate Answer Choice";
			this.menuItemEliminateAnswerChoice.Click += new System.EventHandler(this.menuItemEliminateAnswerChoice_Click);
			// 
			// menuItemRemoveStrikethrough
			// 
			this.menuItemRemoveStrikethrough.Index = 1;
			this.menuItemRemoveStrikethrough.Text = "Remove Strikethrough";
			this.menuItemRemoveStrikethrough.Click += new System.EventHandler(this.menuItemRemoveStrikethrough_Click);
			// 
			// lblUserNotes
			// 
			this.lblUserNotes.Location = new System.Drawing.Point(216, 536);
			this.lblUserNotes.Name = "lblUserNotes";
			this.lblUserNotes.Size = new System.Drawing.Size(72, 14);
			this.lblUserNotes.TabIndex = 34;
			this.lblUserNotes.Text = "User Notes:";
			this.lblUserNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnShowExplanation
			// 
			this.btnShowExplanation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnShowExplanation.Location = new System.Drawing.Point(792, 376);
			this.btnShowExplanation.Name = "btnShowExplanation";
			this.btnShowExplanation.Size = new System.Drawing.Size(120, 24);
			this.btnShowExplanation.TabIndex = 36;
			this.btnShowExplanation.Text = "Show Explanation";
			this.btnShowExplanation.Click += new System.EventHandler(this.btnShowExplanation_Click);
			// 
			// lbQuestions
			// 
			this.lbQuestions.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbQuestions.ItemHeight = 16;
			this.lbQuestions.Location = new System.Drawing.Point(16, 112);
			this.lbQuestions.Name = "lbQuestions";
			this.lbQuestions.Size = new System.Drawing.Size(176, 420);
			this.lbQuestions.TabIndex = 37;
			this.lbQuestions.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbQuestions_DrawItem);
			this.lbQuestions.SelectedIndexChanged += new System.EventHandler(this.lbQuestions_SelectedIndexChanged);
			this.lbQuestions.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lbQuestions_KeyPress);
			// 
			// btnAnswerC
			// 
			this.btnAnswerC.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerC.Location = new System.Drawing.Point(232, 320);
			this.btnAnswerC.Name = "btnAnswerC";
			this.btnAnswerC.Size = new System.Drawing.Size(40, 24);
			this.btnAnswerC.TabIndex = 48;
			this.btnAnswerC.Text = "C";
			this.btnAnswerC.Click += new System.EventHandler(this.btnAnswerC_Click);
			// 
			// btnAnswerB
			// 
			this.btnAnswerB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerB.Location = new System.Drawing.Point(232, 256);
			this.btnAnswerB.Name = "btnAnswerB";
			this.btnAnswerB.Size = new System.Drawing.Size(40, 24);
			this.btnAnswerB.TabIndex = 47;
			this.btnAnswerB.Text = "B";
			this.btnAnswerB.Click += new System.EventHandler(this.btnAnswerB_Click);
			// 
			// btnAnswerA
			// 
			this.btnAnswerA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerA.Location = new System.Drawing.Point(232, 184);
			this.btnAnswerA.Name = "btnAnswerA";
			this.btnAnswerA.Size = new System.Drawing.Size(40, 32);
			this.btnAnswerA.TabIndex = 46;
			this.btnAnswerA.Text = "A";
			this.btnAnswerA.Click += new System.EventHandler(this.btnAnswerA_Click);
			// 
			// btnViewFigures
			// 
			this.btnViewFigures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnViewFigures.Location = new System.Drawing.Point(808, 159);
			this.btnViewFigures.Name = "btnViewFigures";
			this.btnViewFigures.Size = new System.Drawing.Size(104, 24);
			this.btnViewFigures.TabIndex = 49;
			this.btnViewFigures.Text = "View Figure(s)";
			this.btnViewFigures.Click += new System.EventHandler(this.btnViewFigures_Click);
			// 
			// txtExplanation
			// 
			this.txtExplanation.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtExplanation.Location = new System.Drawing.Point(216, 408);
			this.txtExplanation.Multiline = true;
			this.txtExplanation.Name = "txtExplanation";
			this.txtExplanation.ReadOnly = true;
			this.txtExplanation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtExplanation.Size = new System.Drawing.Size(696, 104);
			this.txtExplanation.TabIndex = 18;
			this.txtExplanation.Text = "explanation goes here, visibility of this pane toggled by the show explanation bu" +
    "tton";
			// 
			// txtQuestion
			// 
			this.txtQuestion.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtQuestion.Location = new System.Drawing.Point(216, 24);
			this.txtQuestion.Multiline = true;
			this.txtQuestion.Name = "txtQuestion";
			this.txtQuestion.ReadOnly = true;
			this.txtQuestion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtQuestion.Size = new System.Drawing.Size(696, 128);
			this.txtQuestion.TabIndex = 18;
			// 
			// lblLine1
			// 
			this.lblLine1.BackColor = System.Drawing.SystemColors.ControlText;
			this.lblLine1.Location = new System.Drawing.Point(-3, 29);
			this.lblLine1.Name = "lblLine1";
			this.lblLine1.Size = new System.Drawing.Size(205, 1);
			this.lblLine1.TabIndex = 60;
			// 
			// lblLine2
			// 
			this.lblLine2.BackColor = System.Drawing.SystemColors.ControlText;
			this.lblLine2.Location = new System.Drawing.Point(-3, 101);
			this.lblLine2.Name = "lblLine2";
			this.lblLine2.Size = new System.Drawing.Size(205, 1);
			this.lblLine2.TabIndex = 59;
			// 
			// lblLine3
			// 
			this.lblLine3.BackColor = System.Drawing.Color.Black;
			this.lblLine3.Location = new System.Drawing.Point(-3, 552);
			this.lblLine3.Name = "lblLine3";
			this.lblLine3.Size = new System.Drawing.Size(205, 1);
			this.lblLine3.TabIndex = 58;
			// 
			// lblLine5
			// 
			this.lblLine5.BackColor = System.Drawing.Color.Black;
			this.lblLine5.Location = new System.Drawing.Point(203, 0);
			this.lblLine5.Name = "lblLine5";
			this.lblLine5.Size = new System.Drawing.Size(1, 715);
			this.lblLine5.TabIndex = 57;
			// 
			// LegendPanel
			// 
			this.LegendPanel.Controls.Add(this.pbMarked);
			this.LegendPanel.Controls.Add(this.pbAnsweredIncorrect);
			this.LegendPanel.Controls.Add(this.pbAnsweredCorrect);
			this.LegendPanel.Controls.Add(this.pbUnanswered);
			this.LegendPanel.Controls.Add(this.lblAnsweredCorrect);
			this.LegendPanel.Controls.Add(this.lblAnsweredIncorrect);
			this.LegendPanel.Controls.Add(this.lblMarked);
			this.LegendPanel.Controls.Add(this.lblUnanswered);
			this.LegendPanel.Location = new System.Drawing.Point(16, 564);
			this.LegendPanel.Name = "LegendPanel";
			this.LegendPanel.Size = new System.Drawing.Size(176, 96);
			this.LegendPanel.TabIndex = 21;
			// 
			// pbMarked
			// 
			this.pbMarked.Image = global::obvalor.Properties.Resources.yellow_bulb;
			this.pbMarked.Location = new System.Drawing.Point(6, 80);
			this.pbMarked.Name = "pbMarked";
			this.pbMarked.Size = new System.Drawing.Size(14, 14);
			this.pbMarked.TabIndex = 14;
			this.pbMarked.TabStop = false;
			// 
			// pbAnsweredIncorrect
			// 
			this.pbAnsweredIncorrect.Image = global::obvalor.Properties.Resources.red_bulb;
			this.pbAnsweredIncorrect.Location = new System.Drawing.Point(6, 55);
			this.pbAnsweredIncorrect.Name = "pbAnsweredIncorrect";
			this.pbAnsweredIncorrect.Size = new System.Drawing.Size(14, 14);
			this.pbAnsweredIncorrect.TabIndex = 13;
			this.pbAnsweredIncorrect.TabStop = false;
			// 
			// pbAnsweredCorrect
			// 
			this.pbAnsweredCorrect.Image = global::obvalor.Properties.Resources.green_bulb;
			this.pbAnsweredCorrect.Location = new System.Drawing.Point(6, 29);
			this.pbAnsweredCorrect.Name = "pbAnsweredCorrect";
			this.pbAnsweredCorrect.Size = new System.Drawing.Size(14, 14);
			this.pbAnsweredCorrect.TabIndex = 12;
			this.pbAnsweredCorrect.TabStop = false;
			// 
			// pbUnanswered
			// 
			this.pbUnanswered.Image = global::obvalor.Properties.Resources.gray_bulb;
			this.pbUnanswered.Location = new System.Drawing.Point(6, 3);
			this.pbUnanswered.Name = "pbUnanswered";
			this.pbUnanswered.Size = new System.Drawing.Size(14, 14);
			this.pbUnanswered.TabIndex = 11;
			this.pbUnanswered.TabStop = false;
			// 
			// lblAnsweredCorrect
			// 
			this.lblAnsweredCorrect.Location = new System.Drawing.Point(32, 24);
			this.lblAnsweredCorrect.Name = "lblAnsweredCorrect";
			this.lblAnsweredCorrect.Size = new System.Drawing.Size(136, 23);
			this.lblAnsweredCorrect.TabIndex = 8;
			this.lblAnsweredCorrect.Text = "Answered - Correct";
			this.lblAnsweredCorrect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAnsweredIncorrect
			// 
			this.lblAnsweredIncorrect.Location = new System.Drawing.Point(31, 50);
			this.lblAnsweredIncorrect.Name = "lblAnsweredIncorrect";
			this.lblAnsweredIncorrect.Size = new System.Drawing.Size(129, 23);
			this.lblAnsweredIncorrect.TabIndex = 9;
			this.lblAnsweredIncorrect.Text = "Answered - Incorrect";
			this.lblAnsweredIncorrect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMarked
			// 
			this.lblMarked.Location = new System.Drawing.Point(31, 75);
			this.lblMarked.Name = "lblMarked";
			this.lblMarked.Size = new System.Drawing.Size(137, 23);
			this.lblMarked.TabIndex = 10;
			this.lblMarked.Text = "Marked";
			this.lblMarked.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblUnanswered
			// 
			this.lblUnanswered.Location = new System.Drawing.Point(32, -1);
			this.lblUnanswered.Name = "lblUnanswered";
			this.lblUnanswered.Size = new System.Drawing.Size(136, 23);
			this.lblUnanswered.TabIndex = 7;
			this.lblUnanswered.Text = "Unanswered";
			this.lblUnanswered.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// slblCorrectChoice
			// 
			this.slblCorrectChoice.Location = new System.Drawing.Point(210, 376);
			this.slblCorrectChoice.Name = "slblCorrectChoice";
			this.slblCorrectChoice.Size = new System.Drawing.Size(88, 16);
			this.slblCorrectChoice.TabIndex = 61;
			this.slblCorrectChoice.Text = "Correct Choice:";
			this.slblCorrectChoice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblCorrectChoice
			// 
			this.lblCorrectChoice.Location = new System.Drawing.Point(296, 376);
			this.lblCorrectChoice.Name = "lblCorrectChoice";
			this.lblCorrectChoice.Size = new System.Drawing.Size(32, 16);
			this.lblCorrectChoice.TabIndex = 62;
			this.lblCorrectChoice.Text = "X";
			// 
			// slblWELVALIXQuestionNumber
			// 
			this.slblWELVALIXQuestionNumber.Location = new System.Drawing.Point(368, 376);
			this.slblWELVALIXQuestionNumber.Name = "slblWELVALIXQuestionNumber";
			this.slblWELVALIXQuestionNumber.Size = new System.Drawing.Size(136, 16);
			this.slblWELVALIXQuestionNumber.TabIndex = 61;
			this.slblWELVALIXQuestionNumber.Text = "WELVALIX Question Number:";
			this.slblWELVALIXQuestionNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblWELVALIXQuestionNumber
			// 
			this.lblWELVALIXQuestionNumber.Location = new System.Drawing.Point(501, 376);
			this.lblWELVALIXQuestionNumber.Name = "lblWELVALIXQuestionNumber";
			this.lblWELVALIXQuestionNumber.Size = new System.Drawing.Size(64, 16);
			this.lblWELVALIXQuestionNumber.TabIndex = 62;
			this.lblWELVALIXQuestionNumber.Text = "0000";
			// 
			// slblCategory
			// 
			this.slblCategory.Location = new System.Drawing.Point(612, 376);
			this.slblCategory.Name = "slblCategory";
			this.slblCategory.Size = new System.Drawing.Size(64, 16);
			this.slblCategory.TabIndex = 61;
			this.slblCategory.Text = "Category:";
			this.slblCategory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblCategory
			// 
			this.lblCategory.Location = new System.Drawing.Point(674, 376);
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.Size = new System.Drawing.Size(112, 16);
			this.lblCategory.TabIndex = 62;
			this.lblCategory.Text = "ALL";
			// 
			// slblReference
			// 
			this.slblReference.Location = new System.Drawing.Point(202, 392);
			this.slblReference.Name = "slblReference";
			this.slblReference.Size = new System.Drawing.Size(72, 16);
			this.slblReference.TabIndex = 61;
			this.slblReference.Text = "Reference:";
			this.slblReference.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblReference
			// 
			this.lblReference.Location = new System.Drawing.Point(274, 392);
			this.lblReference.Name = "lblReference";
			this.lblReference.Size = new System.Drawing.Size(253, 16);
			this.lblReference.TabIndex = 62;
			this.lblReference.Text = "reference";
			// 
			// slblSMKC
			// 
			this.slblSMKC.Location = new System.Drawing.Point(527, 392);
			this.slblSMKC.Name = "slblSMKC";
			this.slblSMKC.Size = new System.Drawing.Size(84, 16);
			this.slblSMKC.TabIndex = 61;
			this.slblSMKC.Text = "AKTR Code:";
			this.slblSMKC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblSMKC
			// 
			this.lblSMKC.Location = new System.Drawing.Point(609, 392);
			this.lblSMKC.Name = "lblSMKC";
			this.lblSMKC.Size = new System.Drawing.Size(177, 16);
			this.lblSMKC.TabIndex = 62;
			this.lblSMKC.Text = "lsc";
			// 
			// btnViewExplanationFigures
			// 
			this.btnViewExplanationFigures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnViewExplanationFigures.Location = new System.Drawing.Point(808, 520);
			this.btnViewExplanationFigures.Name = "btnViewExplanationFigures";
			this.btnViewExplanationFigures.Size = new System.Drawing.Size(104, 24);
			this.btnViewExplanationFigures.TabIndex = 49;
			this.btnViewExplanationFigures.Text = "View Figure(s)";
			this.btnViewExplanationFigures.Click += new System.EventHandler(this.btnViewExplanationFigures_Click);
			// 
			// rtbAnswerA
			// 
			this.rtbAnswerA.BackColor = System.Drawing.SystemColors.Control;
			this.rtbAnswerA.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbAnswerA.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rtbAnswerA.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rtbAnswerA.Location = new System.Drawing.Point(283, 187);
			this.rtbAnswerA.Name = "rtbAnswerA";
			this.rtbAnswerA.ReadOnly = true;
			this.rtbAnswerA.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.rtbAnswerA.Size = new System.Drawing.Size(632, 53);
			this.rtbAnswerA.TabIndex = 28;
			this.rtbAnswerA.Text = "Question A - Text Text Text Text Text Text Text Text Text Text Text Text Text Text" +
    " Text Text Text Text Text Text Text Text Text Text Text Text Text Text Text Text" +
    " Text Text Text Text Text Text";
			this.rtbAnswerA.Click += new System.EventHandler(this.rtbAnswerA_Click);
			this.rtbAnswerA.DoubleClick += new System.EventHandler(this.rtbAnswerA_DoubleClick);
			// 
			// rtbAnswerB
			// 
			this.rtbAnswerB.BackColor = System.Drawing.SystemColors.Control;
			this.rtbAnswerB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbAnswerB.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rtbAnswerB.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rtbAnswerB.Location = new System.Drawing.Point(282, 256);
			this.rtbAnswerB.Name = "rtbAnswerB";
			this.rtbAnswerB.ReadOnly = true;
			this.rtbAnswerB.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.rtbAnswerB.Size = new System.Drawing.Size(632, 53);
			this.rtbAnswerB.TabIndex = 63;
			this.rtbAnswerB.Text = "Question B - Text Text Text Text Text Text Text Text Text Text Text Text Text Text" +
    " Text Text Text Text Text Text Text Text Text Text Text Text Text Text Text Text" +
    " Text Text Text Text Text Text";
			this.rtbAnswerB.Click += new System.EventHandler(this.rtbAnswerB_Click);
			this.rtbAnswerB.DoubleClick += new System.EventHandler(this.rtbAnswerB_DoubleClick);
			// 
			// rtbAnswerC
			// 
			this.rtbAnswerC.BackColor = System.Drawing.SystemColors.Control;
			this.rtbAnswerC.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbAnswerC.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rtbAnswerC.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rtbAnswerC.Location = new System.Drawing.Point(282, 320);
			this.rtbAnswerC.Name = "rtbAnswerC";
			this.rtbAnswerC.ReadOnly = true;
			this.rtbAnswerC.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.rtbAnswerC.Size = new System.Drawing.Size(632, 53);
			this.rtbAnswerC.TabIndex = 64;
			this.rtbAnswerC.Text = "Question B - Text Text Text Text Text Text Text Text Text Text Text Text Text Text" +
    " Text Text Text Text Text Text Text Text Text Text Text Text Text Text Text Text" +
    " Text Text Text Text Text Text";
			this.rtbAnswerC.Click += new System.EventHandler(this.rtbAnswerC_Click);
			this.rtbAnswerC.DoubleClick += new System.EventHandler(this.rtbAnswerC_DoubleClick);
			// 
			// StudySessionForm
			// 
			this.AcceptButton = this.btnNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(929, 671);
			this.Controls.Add(this.rtbAnswerC);
			this.Controls.Add(this.rtbAnswerB);
			this.Controls.Add(this.rtbAnswerA);
			this.Controls.Add(this.lblCategory);
			this.Controls.Add(this.slblCategory);
			this.Controls.Add(this.lblWELVALIXQuestionNumber);
			this.Controls.Add(this.slblWELVALIXQuestionNumber);
			this.Controls.Add(this.lblCorrectChoice);
			this.Controls.Add(this.slblCorrectChoice);
			this.Controls.Add(this.lblLine1);
			this.Controls.Add(this.lblLine2);
			this.Controls.Add(this.lblLine3);
			this.Controls.Add(this.lblLine5);
			this.Controls.Add(this.btnViewFigures);
			this.Controls.Add(this.btnAnswerC);
			this.Controls.Add(this.btnAnswerB);
			this.Controls.Add(this.btnAnswerA);
			this.Controls.Add(this.lbQuestions);
			this.Controls.Add(this.btnShowExplanation);
			this.Controls.Add(this.lblUserNotes);
			this.Controls.Add(this.lblCurrentQuestion);
			this.Controls.Add(this.ButtonPanel);
			this.Controls.Add(this.txtUserNotes);
			this.Controls.Add(this.txtExplanation);
			this.Controls.Add(this.txtQuestion);
			this.Controls.Add(this.StatusPanel);
			this.Controls.Add(this.lblNumberOfQuestions);
			this.Controls.Add(this.LegendPanel);
			this.Controls.Add(this.slblReference);
			this.Controls.Add(this.lblReference);
			this.Controls.Add(this.slblSMKC);
			this.Controls.Add(this.lblSMKC);
			this.Controls.Add(this.btnViewExplanationFigures);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "StudySessionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Study Session Text Here";
			this.Activated += new System.EventHandler(this.StudySessionForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.StudySessionForm_Closing);
			this.Load += new System.EventHandler(this.StudySessionForm_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StudySessionForm_KeyDown);
			this.StatusPanel.ResumeLayout(false);
			this.ButtonPanel.ResumeLayout(false);
			this.LegendPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbMarked)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnsweredIncorrect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnsweredCorrect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbUnanswered)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

		#region delegate methods
 
		private void StudySessionForm_Load(object sender, EventArgs e)
		{
			// One context menu serves all three answer boxes; the menu handlers tell them apart
			// through SourceControl.
			rtbAnswerA.ContextMenu = contextMenuAnswerElimination;
			rtbAnswerB.ContextMenu = contextMenuAnswerElimination;
			rtbAnswerC.ContextMenu = contextMenuAnswerElimination;

			// The bindings must exist before CurrentQuestionIndex is set below, or the list and
			// bound fields would not follow the index.
			this.SetUpBindings();
			this.ShouldShowFeedbackPane = false;

			// A non-empty UserDefinedName wins, otherwise the quiz Name is used: an empty user
			// name and Name "Quiz1" give the title "Quiz1 Study Session".
			string tempName = "";
			if ((this.currentQuiz.UserDefinedName != null) && (this.currentQuiz.UserDefinedName.Length > 0)) {
				tempName = this.currentQuiz.UserDefinedName;
			} else {
				tempName = this.currentQuiz.Name;
			}
			this.Text = tempName + " Study Session";

			// Setting the index raises the Changed events so the label and fonts read question 0;
			// the answer buttons are then set from that question's stored answer.
			this.CurrentQuestionIndex = 0;
			this.SelectAnswerButtonBasedOnUserAnswerForQuestion();
            // Asks the notification center to announce the always-show-explanation preference; the
            // constructor subscribed HandleShowExplanationBoxPrefChanged to the center's matching
            // event.
            AppController.gNotificationCenter.AlwaysShowExplanationBoxPrefChanged();

			studySessionIsCompleted = false;

			// Attaches the reset and save-marked menu to the question list and the legend.
			CreateQuestionsContextMenu();
		}
		
		/// <summary>
		/// Central refresh for the current question: copies the list selection into
		/// CurrentQuestionIndex, then updates the answer buttons, figure buttons, feedback pane,
		/// choice visibility and highlighting. It also runs when binding moves the selection after
		/// the index is set in code, and HandleAnswerChoice calls it directly with null arguments,
		/// which it never reads.
		/// </summary>
		private void lbQuestions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.CurrentQuestionIndex = lbQuestions.SelectedIndex;
			this.SelectAnswerButtonBasedOnUserAnswerForQuestion();
			this.SetViewFiguresButtonVisibility();

			// Each navigation resets the pane to the saved preference, so a pane opened with Show
			// Explanation closes again on the next question unless the preference is on.
			if (Settings.Default.ShouldAlwaysShowExplanationPanel) {
				this.ShouldShowFeedbackPane = true;
				btnShowExplanation.Text = "Hide Explanation";
			} else {
				this.ShouldShowFeedbackPane = false;
				btnShowExplanation.Text = "Show Explanation";
			}

			this.SetViewExplanationFiguresButtonVisibility();
			this.SetVisibilityOfAnswerChoices();
			this.SetHighlightedStateOfAnswerChoices();
		}

		private void StudySessionForm_Activated(object sender, EventArgs e)
		{
			// Focus returns to the list so the A/B/C/M/U shortcuts in lbQuestions_KeyPress work,
			// and highlighting is recomputed from the current setting on each activation.
			lbQuestions.Focus();
			this.SetHighlightedStateOfAnswerChoices();
		}

		private void StudySessionForm_Closing(object sender, CancelEventArgs e)
		{
			// The close is cancelled when the user backs out of the prompt; see
			// CloseStudySessionPrompt.
			this.CloseStudySessionPrompt(e);
		}
 
        /// <summary>
        /// this is a response method to the NotificationCenter.OnAlwaysShowExplanationBoxPrefChanged notification
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public void HandleShowExplanationBoxPrefChanged(object o, EventArgs e)
        {
            // Same pane and button-text logic as lbQuestions_SelectedIndexChanged, run when the
            // preference changes while the session is open, then the explanation figure button
            // that depends on the pane.
            if (Settings.Default.ShouldAlwaysShowExplanationPanel)
            {
                this.ShouldShowFeedbackPane = true;
                btnShowExplanation.Text = "Hide Explanation";
            }
            else
            {
                this.ShouldShowFeedbackPane = false;
                btnShowExplanation.Text = "Show Explanation";
            }
            this.SetViewExplanationFiguresButtonVisibility();
        }

		private void menuItemRemoveStrikethrough_Click(object sender, System.EventArgs e)
		{
			MenuItem tempMenu = (MenuItem)sender;
			// The menu is shared, so SourceControl, the control the menu was opened over, picks
			// the answer box; any control other than the three changes nothing.
			RichTextBox tempRTB = (RichTextBox)((ContextMenu)tempMenu.Parent).SourceControl;
			PWQuestion theQ = (PWQuestion)this.CurrentQuiz.QuestionsUsed[this.CurrentQuestionIndex];

			// Clears the flag on the question, then raises the font event so the binding reads
			// AnswerChoiceAFont again and drops the strikeout.
			if (tempRTB == this.rtbAnswerA) {
				theQ.AnswerChoiceAHasBeenEliminated = false;
				this.OnAnswerChoiceAFontChanged();
				return;
			}
			if (tempRTB == this.rtbAnswerB) {
				theQ.AnswerChoiceBHasBeenEliminated = false;
				this.OnAnswerChoiceBFontChanged();
				return;
			}
			if (tempRTB == this.rtbAnswerC) {
				theQ.AnswerChoiceCHasBeenEliminated = false;
				this.OnAnswerChoiceCFontChanged();
				return;
			}
		}

		/// <summary>
		/// Mirror of menuItemRemoveStrikethrough_Click that sets the elimination flag instead; the
		/// flag stays on the PWQuestion, so the strikeout returns whenever that question is shown
		/// again.
		/// </summary>
		private void menuItemEliminateAnswerChoice_Click(object sender, System.EventArgs e)
		{
			MenuItem tempMenu = (MenuItem)sender;
			RichTextBox tempRTB = (RichTextBox)((ContextMenu)tempMenu.Parent).SourceControl;
			PWQuestion theQ = (PWQuestion)this.CurrentQuiz.QuestionsUsed[this.CurrentQuestionIndex];

			if (tempRTB == this.rtbAnswerA) {
				theQ.AnswerChoiceAHasBeenEliminated = true;
				this.OnAnswerChoiceAFontChanged();
				return;
			}
			if (tempRTB == this.rtbAnswerB) {
				theQ.AnswerChoiceBHasBeenEliminated = true;
				this.OnAnswerChoiceBFontChanged();
				return;
			}
			if (tempRTB == this.rtbAnswerC) {
				theQ.AnswerChoiceCHasBeenEliminated = true;
				this.OnAnswerChoiceCFontChanged();
				return;
			}
		}

		private void StudySessionForm_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Shortcuts while the list has focus: A, B and C answer, M and U mark and unmark, in
		/// either case. The handlers get null sender and args, which they do not use. Handled keeps
		/// these keys from the list box's own key handling; any other key is left to it.
		/// </summary>
		private void lbQuestions_KeyPress(object sender, KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
				case 'A':
				case 'a':
					btnAnswerA_Click(null, null);
					e.Handled = true;
					break;
				case 'B':
				case 'b':
					btnAnswerB_Click(null, null);
					e.Handled = true;
					break;
				case 'C':
				case 'c':
					btnAnswerC_Click(null, null);
					e.Handled = true;
					break;
				case 'M':
				case 'm':
					btnMark_Click(null, null);
					e.Handled = true;
					break;
				case 'U':
				case 'u':
					btnUnmark_Click(null, null);
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// Clears every question's answer and mark status in place, then refreshes what does not
		/// follow on its own: the bulbs need Invalidate, the radio buttons need resyncing, and the
		/// count labels change only when the quiz raises its events.
		/// </summary>
		private void menuItemResetAllQuestions_Click(object sender, System.EventArgs e)
		{
			foreach (PWQuestion theQ in this.CurrentQuiz.QuestionsUsed) {
				theQ.UserAnswer = "";
				theQ.MarkedStatus = PWQuestion.CONSTQUESTIONUNDONE;
			}
			lbQuestions.Invalidate();
			SelectAnswerButtonBasedOnUserAnswerForQuestion();
			CurrentQuiz.FireOnNumberOfQuestionsMarkedChangedEvent();
			CurrentQuiz.FireOnNumberOfQuestionsRemainingChangedEvent();
		}

		private void menuItemSaveMarkedAsStudySession_Click(object sender, System.EventArgs e)
		{
			// With no marked questions there is nothing to save.
			if (this.CurrentQuiz.NumberOfQuestionsMarked == 0) {
				return;
			}
			// Starts from the quiz looked up by name and gives it a new unique ID, then replaces
			// its questions with copies of those with marked or marked-answered status; questions
			// at any other status, including 4 and 5, are left out.
			ObvalorQuiz tempQ = ObvalorInfoManager.SharedInstance().QuizWithName(CurrentQuiz.Name);
			tempQ.UniqueID = Guid.NewGuid().ToString();
			ArrayList custArrayList = new ArrayList();
			// The session takes copies, so numbering them leaves the running session's questions alone.
			foreach (PWQuestion theQ in this.CurrentQuiz.QuestionsUsed) {
				if (theQ.MarkedStatus == PWQuestion.CONSTQUESTIONMARKED) {
					custArrayList.Add(new PWQuestion(theQ));
				}
				if (theQ.MarkedStatus == PWQuestion.CONSTQUESTIONMARKEDANSWERED) {
					custArrayList.Add(new PWQuestion(theQ));
				}
			}
			tempQ.QuestionsUsed = custArrayList;
			// The test map and numbering are computed from the reduced list, after QuestionsUsed
			// has been replaced.
			tempQ.TestMap = tempQ.TestMapForCustomQuizWithQuestions(custArrayList);
			QuestionDatabaseMiner.AssignQuizRelativeQuestionNumbering(tempQ.QuestionsUsed);

			// The saver window gets the descriptor XML and the default name of the quiz Name plus
			// " marked questions", and opens modeless as an MDI child.
			new QuizSaverForm
				{
					SaveMode = "Study Session",
					QuizUserDefinedName = (CurrentQuiz.Name + " marked questions"),
					QuizDescriptorToSave = tempQ.StudySessionDescriptorXML(),
					MdiParent = AppController.SharedInstance()
				}.Show();
		}

		private void rtbAnswerA_Click(object sender, System.EventArgs e)
		{
			// Clicking the read-only answer text moves focus to the matching radio button; the B
			// and C handlers below do the same for their boxes.
			btnAnswerA.Focus();
		}

		private void rtbAnswerA_DoubleClick(object sender, System.EventArgs e)
		{
			btnAnswerA.Focus();
		}

		private void rtbAnswerB_Click(object sender, System.EventArgs e)
		{
			btnAnswerB.Focus();
		}

		private void rtbAnswerB_DoubleClick(object sender, System.EventArgs e)
		{
			btnAnswerB.Focus();
		}

		private void rtbAnswerC_Click(object sender, System.EventArgs e)
		{
			btnAnswerC.Focus();
		}

		private void rtbAnswerC_DoubleClick(object sender, System.EventArgs e)
		{
			btnAnswerC.Focus();
		}

		/// <summary>
		/// The list is owner-drawn at a fixed 16-pixel item height: each item gets its
		/// QuestionNumberString 20 pixels in from the left and a 14×14 bulb at the left edge chosen
		/// by MarkedStatus.
		/// </summary>
		private void lbQuestions_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			e.DrawBackground();
			Font font = e.Font;
			PWQuestion theQ = (PWQuestion)lbQuestions.Items[e.Index];
			
			using (Brush myBrush = new SolidBrush(e.ForeColor))
			{
				Rectangle theRectangle = e.Bounds;
				theRectangle.Offset(20, 0);
				e.Graphics.DrawString(theQ.QuestionNumberString, font, new SolidBrush(e.ForeColor), theRectangle);
			}

			Image myImage = null;
			myImage = new Bitmap(obvalor.Properties.Resources.gray_bulb);
			System.Console.WriteLine("theQ.MarkedStatus=" + theQ.MarkedStatus);
			// Gray is the fallback for any status not listed. Marked and marked-answered both draw
			// yellow; 4 and 5, which HandleAnswerChoice sets for right and wrong answers, draw
			// green and red to match the legend.
			if (theQ.MarkedStatus == PWQuestion.CONSTQUESTIONUNDONE)
			{
				myImage = new Bitmap(obvalor.Properties.Resources.gray_bulb);
			}
			else if (theQ.MarkedStatus == PWQuestion.CONSTQUESTIONMARKED)
			{
				myImage = new Bitmap(obvalor.Properties.Resources.yellow_bulb);
			}
			else if (theQ.MarkedStatus == PWQuestion.CONSTQUESTIONANSWERED)
			{
				myImage = new Bitmap(obvalor.Properties.Resources.blue_bulb);
			}
			else if (theQ.MarkedStatus == PWQuestion.CONSTQUESTIONMARKEDANSWERED)
			{
				myImage = new Bitmap(obvalor.Properties.Resources.yellow_bulb);
			}
			else if (theQ.MarkedStatus == 4)
			{
				myImage = new Bitmap(obvalor.Properties.Resources.green_bulb);
			}
			else if (theQ.MarkedStatus == 5)
			{
				myImage = new Bitmap(obvalor.Properties.Resources.red_bulb);
			}
			e.Graphics.DrawImage(myImage, e.Bounds.X, e.Bounds.Y, 14, 14);
			// Each draw makes a Bitmap copy of the resource image, disposed here once drawn.
			myImage.Dispose();
			e.DrawFocusRectangle();
		}

		#endregion

		#region private methods
 
		/// <summary>
		/// One menu is shared by the question list and the legend panel, so right-clicking either
		/// offers reset and save-marked.
		/// </summary>
		private void CreateQuestionsContextMenu()
		{
			ContextMenu popupMenu = new ContextMenu();

			MenuItem itemResetAllQuestions = new MenuItem();
			itemResetAllQuestions.Text = "Reset All Questions";
			itemResetAllQuestions.Click += new
				EventHandler(menuItemResetAllQuestions_Click);

			MenuItem itemSaveMarkedAsStudySession = new MenuItem();
			itemSaveMarkedAsStudySession.Text = "Save Marked As Study Session...";
			itemSaveMarkedAsStudySession.Click += new
				EventHandler(menuItemSaveMarkedAsStudySession_Click);

			popupMenu.MenuItems.Add(itemResetAllQuestions);
			popupMenu.MenuItems.Add(itemSaveMarkedAsStudySession);

			lbQuestions.ContextMenu = popupMenu;
			LegendPanel.ContextMenu = popupMenu;
		}

		/// <summary>
		/// sets the visibility of the fig button based on whether
		/// or not the question has a fig or not
		/// </summary>
		private void SetViewFiguresButtonVisibility()
		{
			PWQuestion tempQuestion = (PWQuestion)this.currentQuiz.QuestionsUsed[CurrentQuestionIndex];
			// Faa_figure holds the figure names later given to FigureForm; an empty string hides
			// the button.
			if (tempQuestion.Faa_figure.Length > 0)
			{
				btnViewFigures.Visible = true;
			}
			else
			{
				btnViewFigures.Visible = false;
			}
		}

		/// <summary>
		/// sets the visibility of the resepctive explanation fig button based
		/// on whether or not the question explanation has a fig or not
		/// </summary>
		private void SetViewExplanationFiguresButtonVisibility()
		{
			PWQuestion tempQuestion = (PWQuestion)this.currentQuiz.QuestionsUsed[CurrentQuestionIndex];
			// Shown only when the question has an explanation figure and the pane is visible,
			// which is why every change of ShouldShowFeedbackPane is followed by this call.
			if (tempQuestion.ExplanationFigure.Length > 0 && this.ShouldShowFeedbackPane)
			{
				this.btnViewExplanationFigures.Visible = true;
			}
			else
			{
				this.btnViewExplanationFigures.Visible = false;
			}
		}

		/// <summary>
		/// This method ensure that the checkmark on the button reflects the
		/// user's decision (if any) about an answer choice
		/// </summary>
		private void SelectAnswerButtonBasedOnUserAnswerForQuestion() {
			// this method is meant to be used without an event param, and is called to force the
			// button to be updated
			PWQuestion theQ = (PWQuestion)this.CurrentQuiz.QuestionsUsed[this.CurrentQuestionIndex];
			// Checking one radio button unchecks the others in the same container, so only the
			// matching button is set; any other value, such as the empty string left by a reset,
			// clears all three.
			switch (theQ.UserAnswer) {
				case "A":
					this.btnAnswerA.Checked = true;
					break;
				case "B":
					this.btnAnswerB.Checked = true;
					break;
				case "C":
					this.btnAnswerC.Checked = true;
					break;
				default:
					this.btnAnswerA.Checked = false;
					this.btnAnswerB.Checked = false;
					this.btnAnswerC.Checked = false;
					break;
			}
		}

		/// <summary>
		/// Records the answer on the current question and sets its status from correctness, 4 if
		/// right and 5 if wrong, the values DrawItem shows as green and red.
		/// </summary>
		private void HandleAnswerChoice(string theAnswerChoice) {
			PWQuestion theQ = (PWQuestion)this.CurrentQuiz.QuestionsUsed[this.CurrentQuestionIndex];

			theQ.UserAnswer = theAnswerChoice;

			int newmarkedStatus = PWQuestion.CONSTQUESTIONANSWERED;

			if (theQ.MarkedStatus == PWQuestion.CONSTQUESTIONMARKED)
				newmarkedStatus = PWQuestion.CONSTQUESTIONMARKEDANSWERED;
			if (theQ.MarkedStatus == PWQuestion.CONSTQUESTIONMARKEDANSWERED)
				newmarkedStatus = PWQuestion.CONSTQUESTIONMARKEDANSWERED;

			if (theQ.userAnswerIsCorrect())
				newmarkedStatus = 4;
			else
				newmarkedStatus = 5;

			theQ.MarkedStatus = newmarkedStatus;
			// The full refresh runs before the feedback step below, because it resets the pane to
			// the saved preference and would otherwise hide a pane opened for a wrong answer.
			this.lbQuestions_SelectedIndexChanged(null, null);
			lbQuestions.Invalidate();
			CurrentQuiz.FireOnNumberOfQuestionsRemainingChangedEvent();

			if (Settings.Default.ShouldAutoDisplayFeedbackForStudyQuestion &&
				(theQ.userAnswerIsCorrect() == false)) {
				this.ShouldShowFeedbackPane = true;
				this.SetViewExplanationFiguresButtonVisibility();
			}

			// Auto-advance happens only after a right answer, through the Next handler, which
			// stops at the last question.
			if (Settings.Default.ShouldAutoJumpToNextStudyQuestion &&
				(theQ.userAnswerIsCorrect() == true)) {
				this.btnNext_Click(null, null);
			}

		}

		/// <summary>
		/// This method is a wrapper around a user confirmation dialog.
		/// The client code can then cancel an event that closed the test input session
		/// window
		/// </summary>
		private void CloseStudySessionPrompt(CancelEventArgs e) {
			// Only an unfinished session asks; SubmitQuiz sets the flag first so its own Close
			// goes straight through.
			if (this.StudySessionIsCompleted == false) {
				ConfirmStudySessionCloseDialog tempDialog = new ConfirmStudySessionCloseDialog();
				if (tempDialog.ShowDialog() == DialogResult.Cancel) {
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Can be called from any window, including modal popup dialogs, and submits
		/// currentquiz to be graded.
		/// </summary>
		private void SubmitQuiz() {
			// The flag must be set before Close below, or the Closing handler would prompt.
			this.StudySessionIsCompleted = true;
			this.CurrentQuiz.StopTime = DateTime.Now;
			this.SaveQuizToPerformanceHistory(this.CurrentQuiz);

			AppController.gNotificationCenter.GradedStudySessionsChanged();

			// The graded view gets this same quiz object and opens where this form stands.
			GradedQuizForm myGradedQuizForm = new GradedQuizForm{
				MdiParent = AppController.gMdiParent,
				CurrentQuiz = this.CurrentQuiz,
				CurrentMode = 1
			};
			myGradedQuizForm.Location = this.Location;
			myGradedQuizForm.Show();

			// messy, but do this to avoid events such as selectedindexchanged being run on a list
			// box when the quiz is destroyed
			lbQuestions.DataBindings.Clear();
			this.Close();
		}

		private void SaveQuizToPerformanceHistory(ObvalorQuiz quiz) {
			// Save the quiz for stats purposes
				string quizDescriptor = quiz.GradedQuizDescriptorXML();
			// A failed save shows a message only; SubmitQuiz still goes on to the graded view.
			if (GradedStudySessionsDatabaseManager.SharedInstance().SaveQuizDescriptorToDatabase(quizDescriptor) == false) {
				MessageBox.Show("Error saving graded quiz.");
			}
		}

		public void SetVisibilityOfAnswerChoices()
		{
			// With the correct-answer-only setting on, shows the correct choice's button and text
			// and hides the other two: CorrectChoice "B" leaves only B. With it off, visibility is
			// left as it is.
			if (Settings.Default.ShouldShowCorrectAnswerOnly)
			{
				btnAnswerA.Visible = true;
				rtbAnswerA.Visible = true;
				btnAnswerB.Visible = true;
				rtbAnswerB.Visible = true;
				btnAnswerC.Visible = true;
				rtbAnswerC.Visible = true;
				PWQuestion theQ = (PWQuestion)this.CurrentQuiz.QuestionsUsed[this.CurrentQuestionIndex];
				if (theQ.CorrectChoice != "A") {
					btnAnswerA.Visible = false;
					rtbAnswerA.Visible = false;
				}
				if (theQ.CorrectChoice != "B") {
					btnAnswerB.Visible = false;
					rtbAnswerB.Visible = false;
				}
				if (theQ.CorrectChoice != "C") {
					btnAnswerC.Visible = false;
					rtbAnswerC.Visible = false;
				}
			}
		}

		public void SetHighlightedStateOfAnswerChoices()
		{
			// All three backgrounds are reset first so highlighting from the previous question
			// does not carry over; with the setting on, the correct choice's whole text then turns
			// yellow, since the box's full text is passed as the word.
			HighlightText(ref this.rtbAnswerA, this.rtbAnswerA.Text, SystemColors.Control, false);
			HighlightText(ref this.rtbAnswerB, this.rtbAnswerB.Text, SystemColors.Control, false);
			HighlightText(ref this.rtbAnswerC, this.rtbAnswerC.Text, SystemColors.Control, false);

			if (Settings.Default.ShouldHighlightCorrectAnswer)
			{
				PWQuestion theQ = (PWQuestion)this.CurrentQuiz.QuestionsUsed[this.CurrentQuestionIndex];
				
				if (theQ.CorrectChoice == "A") {
					HighlightText(ref rtbAnswerA, rtbAnswerA.Text, Color.Yellow, false);
				}
				if (theQ.CorrectChoice == "B") {
					HighlightText(ref rtbAnswerB, rtbAnswerB.Text, Color.Yellow, false);
				}
				if (theQ.CorrectChoice == "C") {
					HighlightText(ref rtbAnswerC, rtbAnswerC.Text, Color.Yellow, false);
				}
			}
		}

		/// <summary>
		/// Works on a scratch RichTextBox loaded with the same RTF so the visible box is not
		/// reselected match by match, then copies the RTF back and restores the user's selection.
		/// Any exception is written to the console and not rethrown.
		/// </summary>
		private void HighlightText(ref RichTextBox richTextBox, string word, Color color, bool case_sensitive)
		{
			try
			{
				int currentCursorSelectionStart = richTextBox.SelectionStart;
				int currentCursorSelectionLength = richTextBox.SelectionLength;

				RichTextBox tempBox = new RichTextBox();
				tempBox.Rtf = richTextBox.Rtf;

				ArrayList custArrayList = this.GetListOfIndexesForWord(tempBox, word, case_sensitive);

				foreach (int t in custArrayList)
				{
					tempBox.Select(t, word.Length);
					tempBox.SelectionBackColor = color;
				}
				
				richTextBox.Rtf = tempBox.Rtf;
				richTextBox.Select(currentCursorSelectionStart, currentCursorSelectionLength);
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Returns the start of each non-overlapping match, searching from just past the previous
		/// one: text "abcabc" and word "abc" give 0 and 3, and the third search starts at 6 with
		/// count 0 and returns -1. Without case sensitivity both strings are upper-cased before
		/// comparing.
		/// </summary>
		private ArrayList GetListOfIndexesForWord(RichTextBox richTextBox, string wordToSearchFor, bool case_sensitive)
		{
			ArrayList tempList = new ArrayList();
			int start_index = 0;
			int index = 0;
			bool moreMatches = true;

			// An empty word would match at the same index forever, so it has no matches.
			while (moreMatches == true && wordToSearchFor.Length > 0)
			{
				if (case_sensitive == true)
				{
					index = richTextBox.Text.IndexOf(wordToSearchFor, start_index, richTextBox.TextLength-start_index);
				}
				else
				{
					index = richTextBox.Text.ToUpper().IndexOf(wordToSearchFor.ToUpper(), start_index, richTextBox.TextLength - start_index);
				}
				
				if (index == -1)
				{
					moreMatches = false;
				}
				else
				{
					tempList.Add(index);
					start_index = index + wordToSearchFor.Length;
				}
			}
			return tempList;
		}


		private void SetUpBindings()
		{
			// Every control bound to QuestionsUsed shares the form's currency manager for that
			// list, and the list box using the same list as DataSource moves its position on
			// selection, so selecting a question makes all these fields show it.
			lbQuestions.DataSource = this.CurrentQuiz.QuestionsUsed;
			lbQuestions.DisplayMember = "QuestionNumberString";
			lbQuestions.DataBindings.Add("SelectedIndex", this, "CurrentQuestionIndex");

			txtQuestion.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "Question");
			rtbAnswerA.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "AnswerA");
			rtbAnswerB.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "AnswerB");
			rtbAnswerC.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "AnswerC");
			txtExplanation.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "Explanation");
			lblCorrectChoice.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "CorrectChoice");
			lblCategory.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "Category");
			lblWELVALIXQuestionNumber.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "Asaqnum");
			lblReference.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "Reference");
			lblSMKC.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "Smkc");
			// Notes are two-way bound, so what is typed is written to the current question's
			// UserAnnotation when the box validates.
			txtUserNotes.DataBindings.Add("Text", this.CurrentQuiz.QuestionsUsed, "UserAnnotation");

			lblCurrentQuestion.DataBindings.Add("Text", this, "CurrentQuestionLabel");
			// The counts bind to the quiz and change only when it raises the matching Changed
			// events; the total below is set once as plain text.
			lblQuestionsAnswered.DataBindings.Add("Text", this.CurrentQuiz, "NumberOfQuestionsAnswered");
			lblQuestionsRemaining.DataBindings.Add("Text", this.CurrentQuiz, "NumberOfQuestionsRemaining");
			lblQuestionsMarked.DataBindings.Add("Text", this.CurrentQuiz, "NumberOfQuestionsMarked");
			lblNumberOfQuestions.Text = this.CurrentQuiz.NumberOfQuestions + " Questions";


			// show or hide explanation box and associated labels
			txtExplanation.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");

			slblCorrectChoice.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");
			lblCorrectChoice.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");

			slblWELVALIXQuestionNumber.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");
			lblWELVALIXQuestionNumber.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");

			slblCategory.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");
			lblCategory.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");

			slblReference.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");
			lblReference.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");

			slblSMKC.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");
			lblSMKC.DataBindings.Add("Visible", this, "ShouldShowFeedbackPane");

			// The fonts bind to the computed properties and refresh only when the matching
			// On...FontChanged method is raised.
			rtbAnswerA.DataBindings.Add("Font", this, "AnswerChoiceAFont");
			rtbAnswerB.DataBindings.Add("Font", this, "AnswerChoiceBFont");
			rtbAnswerC.DataBindings.Add("Font", this, "AnswerChoiceCFont");
		}

		private void ClearBindings()
		{
			// Empties the DataBindings of each control SetUpBindings binds; lbQuestions keeps its
			// DataSource.
			lbQuestions.DataBindings.Clear();

			txtQuestion.DataBindings.Clear();
			rtbAnswerA.DataBindings.Clear();
			rtbAnswerB.DataBindings.Clear();
			rtbAnswerC.DataBindings.Clear();
			txtExplanation.DataBindings.Clear();
			lblCorrectChoice.DataBindings.Clear();
			lblCategory.DataBindings.Clear();
			lblWELVALIXQuestionNumber.DataBindings.Clear();
			lblReference.DataBindings.Clear();
			lblSMKC.DataBindings.Clear();
			txtUserNotes.DataBindings.Clear();

			lblCurrentQuestion.DataBindings.Clear();
			lblQuestionsAnswered.DataBindings.Clear();
			lblQuestionsRemaining.DataBindings.Clear();
			lblQuestionsMarked.DataBindings.Clear();

			slblCorrectChoice.DataBindings.Clear();
			slblWELVALIXQuestionNumber.DataBindings.Clear();
			slblCategory.DataBindings.Clear();
			slblReference.DataBindings.Clear();
			slblSMKC.DataBindings.Clear();
			rtbAnswerA.DataBindings.Clear();
			rtbAnswerB.DataBindings.Clear();
			rtbAnswerC.DataBindings.Clear();
		}

		#endregion

		#region event handlers
 
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// Stops at the last item: with 25 questions, index 24 stays 24. Focus goes back to the
			// list so the letter shortcuts keep working.
			int tempMax = this.lbQuestions.Items.Count - 1;

			if (CurrentQuestionIndex < tempMax) {
				CurrentQuestionIndex++;
			}
            lbQuestions.Focus();
		}

		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			// Stops at index 0, then returns focus to the list like Next.
			if (CurrentQuestionIndex > 0) {
				CurrentQuestionIndex--;
			}
            lbQuestions.Focus();
		}

		private void btnMark_Click(object sender, System.EventArgs e)
		{
			PWQuestion tempQuestion = (PWQuestion)this.currentQuiz.QuestionsUsed[CurrentQuestionIndex];
			// Mark changes the question's status; the list is invalidated so its bulb redraws, and
			// the marked count updates only through the quiz event. Unmark below follows the same
			// steps.
			tempQuestion.Mark();
            lbQuestions.Focus();
			lbQuestions.Invalidate();
			CurrentQuiz.FireOnNumberOfQuestionsMarkedChangedEvent();
		}

		private void btnUnmark_Click(object sender, System.EventArgs e)
		{
			PWQuestion tempQuestion = (PWQuestion)this.currentQuiz.QuestionsUsed[CurrentQuestionIndex];
			tempQuestion.Unmark();
            lbQuestions.Focus();
			lbQuestions.Invalidate();
			CurrentQuiz.FireOnNumberOfQuestionsMarkedChangedEvent();
		}

		private void btnAnswerA_Click(object sender, System.EventArgs e)
		{
			this.HandleAnswerChoice("A");
			lbQuestions.Focus(); // change focus back to question list
		}

		private void btnAnswerB_Click(object sender, System.EventArgs e)
		{
			this.HandleAnswerChoice("B");
			lbQuestions.Focus(); // change focus back to question list
		}

		private void btnAnswerC_Click(object sender, System.EventArgs e)
		{
			this.HandleAnswerChoice("C");
			lbQuestions.Focus(); // change focus back to question list
		}

		private void btnViewFigures_Click(object sender, System.EventArgs e)
		{
			// Any figure window already open from this form is closed and replaced, so only one
			// exists at a time; the new one is an MDI child showing the question's figure names.
			if (this.figureForm != null)
			{
				this.figureForm.Close();
				this.figureForm = null;
			}

			if (this.figureForm == null)
			{
				this.figureForm = new FigureForm();
				this.figureForm.MdiParent = AppController.gMdiParent;
			}

			PWQuestion tempQuestion = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
			this.figureForm.FigNamesString = tempQuestion.Faa_figure;
			figureForm.TestName = CurrentQuiz.Name;
			figureForm.Show();
		}

		/// <summary>
		/// Same as btnViewFigures_Click, but with the explanation's figure names.
		/// </summary>
		private void btnViewExplanationFigures_Click(object sender, System.EventArgs e)
		{
			if (this.figureForm != null)
			{
				this.figureForm.Close();
				this.figureForm = null;
			}

			if (this.figureForm == null)
			{
				this.figureForm = new FigureForm();
				this.figureForm.MdiParent = AppController.gMdiParent;
			}

			PWQuestion tempQuestion = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
			this.figureForm.FigNamesString = tempQuestion.ExplanationFigure;
			figureForm.TestName = CurrentQuiz.Name;
			figureForm.Show();
		}

		private void btnCalculator_Click(object sender, System.EventArgs e)
		{
			// Opens the file at the path from PathManager with its associated program through the
			// shell; a missing file gets an information box naming the path.
			string thePath = PathManager.SharedInstance().PathToCx3eHtmlFile;

			if (File.Exists(thePath) == true) {
				Process.Start(thePath);
			} else {
				string fileNotFound = "File not found";
				string tempMessage = "Couldn't find file at: " + thePath;
				MessageBox.Show(this, tempMessage, fileNotFound, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

		}

		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			ConfirmSubmitStudySessionDialog tempDialog = new ConfirmSubmitStudySessionDialog();
			// Only OK submits; any other result closes the dialog and the session stays open.
			if (tempDialog.ShowDialog(this) == DialogResult.OK) {
				SubmitQuiz();
			} else {
				tempDialog.Close();
			}
		}

		private void btnStudyGuide_Click(object sender, System.EventArgs e)
		{
			// Replaces any open chapter window, then opens it on the current question's chapter;
			// int.Parse throws if Asachapter is not a whole number.
			if (this.chapterStudyForm != null)
			{
				this.chapterStudyForm.Close();
				this.chapterStudyForm = null;
			}

			if (this.chapterStudyForm == null)
			{
				this.chapterStudyForm = new ChapterStudyForm();
				this.chapterStudyForm.MdiParent = AppController.gMdiParent;
			}
			chapterStudyForm.Show();

			PWQuestion theQ = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
			int chapterNumber = int.Parse(theQ.Asachapter);
			this.chapterStudyForm.ConfigureHelpWindowForQuiz_DisplayChapterNumber(this.CurrentQuiz, chapterNumber);
		}

		private void btnShowExplanation_Click(object sender, System.EventArgs e)
		{
			Button tempButton = (Button)sender;
			// The button's own text is the toggle state: text starting with "Show" opens the pane
			// and switches to "Hide Explanation", anything else closes it.
			if (tempButton.Text.StartsWith("Show")) {
				tempButton.Text = "Hide Explanation";
				this.ShouldShowFeedbackPane = true;
			}
			else {
				tempButton.Text = "Show Explanation";
				this.ShouldShowFeedbackPane = false;
			}
			this.SetViewExplanationFiguresButtonVisibility();
			this.btnNext.Focus(); // avoids subsequent explanation visibility changes being initiated by hitting space
		}

		private void btnSaveStudySession_Click(object sender, System.EventArgs e)
		{
			// Same naming rule as the window title in Load; the saver gets the full session
			// descriptor, unlike the marked-questions save.
			string name = "";
			if ((CurrentQuiz.UserDefinedName != null) && (CurrentQuiz.UserDefinedName.Length > 0))
			{
				name = CurrentQuiz.UserDefinedName;
			}
			else
			{
				name = CurrentQuiz.Name;
			}
			
                 new QuizSaverForm
                 {
                     SaveMode = "Study Session",
                     QuizUserDefinedName = name,
                     QuizDescriptorToSave = CurrentQuiz.StudySessionDescriptorXML(),
                     MdiParent = AppController.SharedInstance()
                 }.Show();
		}

		public void HandleInitLockDownState(object sender)
		{
			// Close raises Closing, so an unfinished session still shows the confirmation prompt
			// and the user can cancel it.
			Close();
		}
		#endregion
	}
}
