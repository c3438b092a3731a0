/*
 * Runs one timed quiz in a Windows Forms window. The caller sets CurrentQuiz first. The Load
 * handler then starts a CountDownTimer and data-binds the question list, question text, answer
 * labels, counters and clock, and opens on the first question. Navigation, answering, marking and
 * strike-through all act on the question at CurrentQuestionIndex, and each change raises a
 * ...Changed event or a quiz Fire... call so the bindings refresh. Finishing, timer expiry and
 * window closing all go through SubmitQuiz or CloseQuizPrompt, which stop the timer and clear
 * bindings before the window goes away.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace obvalor
{
	public class QuizForm : Form
	{
		#region Components

		/// <summary>
		/// Controls built and placed in InitializeComponent; the handlers below read and write
		/// them, and SetUpBindings ties most of them to the quiz.
		/// </summary>
		private System.Windows.Forms.RadioButton btnAnswerA;
		private System.Windows.Forms.RadioButton btnAnswerB;
		private System.Windows.Forms.RadioButton btnAnswerC;
		private System.Windows.Forms.Panel StatusPanel;
		private System.Windows.Forms.Label lblQuestionsMarked;
		private System.Windows.Forms.Label lblQuestionsRemainingText;
		private System.Windows.Forms.Label lblQuestionsMarkedText;
		private System.Windows.Forms.Label lblQuestionsRemaining;
		private System.Windows.Forms.Label lblQuestionsAnsweredText;
		private System.Windows.Forms.Label lblQuestionsAnswered;
		private System.Windows.Forms.ListBox lbQuestions;
		private System.Windows.Forms.ImageList DotImageList;
		private System.Windows.Forms.Panel LegendPanel;
		private System.Windows.Forms.Label lblAnswered;
		private System.Windows.Forms.Label lblMarked;
		private System.Windows.Forms.Label lblUnanswered;
		private System.Windows.Forms.Panel TimePanel;
		private System.Windows.Forms.Label lblTimeRemaining;
		private System.Windows.Forms.Label lblQuestionsMinutes;
		private System.Windows.Forms.Label lblCurrentQuestion;
		private System.Windows.Forms.Panel ButtonPanel;
		private System.Windows.Forms.Button btnCalculator;
		private System.Windows.Forms.Button btnUnmark;
		private System.Windows.Forms.Button btnMark;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnFinish;
		private System.Windows.Forms.Panel lblLine4;
		private System.Windows.Forms.Panel lblLine1;
		private System.Windows.Forms.Panel lblLine2;
		private System.Windows.Forms.Panel lblLine3;
		private System.Windows.Forms.Panel lblLine5;
		private System.Windows.Forms.Label lblAnswerC;
		private System.Windows.Forms.Label lblAnswerB;
		private System.Windows.Forms.Label lblAnswerA;
		private System.Windows.Forms.ContextMenu contextMenuAnswerElimination;
		private System.Windows.Forms.MenuItem menuItemEliminateAnswerChoice;
		private System.Windows.Forms.MenuItem menuItemRemoveStrikethrough;
		private System.Windows.Forms.Button btnViewFigures;
		private System.Windows.Forms.Button btnSaveQuizAsStudySession;
		private System.Windows.Forms.TextBox txtQuestion;
		private System.Windows.Forms.PictureBox pbMarked;
		private System.Windows.Forms.PictureBox pbAnswered;
		private System.Windows.Forms.PictureBox pbUnanswered;

		// Timer
		private CountDownTimer timer;

		// Figures window
		private FigureForm figureForm;

		// The container for components
		private System.ComponentModel.IContainer components;

		#endregion  // components
		
		#region Properties

		// Yo make the font change for the cross-out of answer choices:
		// Create properties that take the Font of the label at construction time, add
		// something user-defined, stash that value with the question and retrieve it at
		// construction time.  Changes to question state will generate events which in
		// turn cause the data binding for these font membership variables to change.

		private ObvalorQuiz currentQuiz;
		/// <summary>
		/// Must be assigned before the form loads, because QuizForm_Load, SetUpBindings and every
		/// per-question member dereference it without a null check.
		/// </summary>
		public ObvalorQuiz CurrentQuiz
		{
			get { return currentQuiz; }
			set { currentQuiz = value; }
		}

		private string currentQuestionLabel;
		/// <summary>
		/// The getter ignores the stored field and builds the text from the index, so index 0 in a
		/// 40-question quiz reads "Question 1 of 40". The setter only stores the field and raises
		/// the event that makes the bound label reread the getter.
		/// </summary>
		public string CurrentQuestionLabel
		{
			get { return string.Format("Question {0} of {1}", CurrentQuestionIndex + 1, currentQuiz.NumberOfQuestions); }
			set
			{
				currentQuestionLabel = value;
				OnCurrentQuestionLabelChanged();
			}
		}

		private int currentQuestionIndex;
		/// <summary>
		/// The setter does no range check. Any value given here is later used to index
		/// QuestionsUsed by the font getters and the question handlers.
		/// </summary>
		public int CurrentQuestionIndex
		{
			get { return currentQuestionIndex; }
			set
			{
				currentQuestionIndex = value;
				OnCurrentQuestionIndexChanged();
				// Mono's bindings reread only the property whose own Changed event fired, so the
				// label and the answer fonts, which follow the index, are told as well.
				OnCurrentQuestionLabelChanged();
				OnAnswerChoiceAFontChanged();
				OnAnswerChoiceBFontChanged();
				OnAnswerChoiceCFontChanged();
			}
		}

		/// <summary>
		/// Builds a new Font on every read from the label's current font, with the style replaced
		/// rather than combined. Because the binding feeds the result back into lblAnswerA.Font,
		/// toggling the flag switches cleanly between Strikeout and Regular.
		/// </summary>
		public Font AnswerChoiceAFont
		{
			get
			{
				PWQuestion question = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
				if (question.AnswerChoiceAHasBeenEliminated)
				{
					return new Font(lblAnswerA.Font, FontStyle.Strikeout);
				}
				else
				{
					return new Font(lblAnswerA.Font, FontStyle.Regular);
				}
			}
		}

		public Font AnswerChoiceBFont
		{
			get
			{
				PWQuestion question = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
				if (question.AnswerChoiceBHasBeenEliminated)
				{
					return new Font(lblAnswerB.Font, FontStyle.Strikeout);
				}
				else
				{
					return new Font(lblAnswerB.Font, FontStyle.Regular);
				}
			}
		}

		public Font AnswerChoiceCFont
		{
			get
			{
				PWQuestion question = (PWQuestion)CurrentQuiz.QuestionsUsed[CurrentQuestionIndex];
				if (question.AnswerChoiceCHasBeenEliminated)
				{
					return new Font(lblAnswerC.Font, FontStyle.Strikeout);
				}
				else
				{
					return new Font(lblAnswerC.Font, FontStyle.Regular);
				}
			}
		}

		/// <summary>
		/// Gates the close confirmation: CloseQuizPrompt asks only while this is false, so code
		/// that closes the window itself sets it true first.
		/// </summary>
		private bool quizIsCompleted;
		public bool QuizIsCompleted
		{
			get { return quizIsCompleted; }
			set { quizIsCompleted = value; }
		}

		#endregion  // Properties

		#region Constructors

		/// <summary>
		/// The quiz is not available here. Everything that needs it is deferred to QuizForm_Load,
		/// which runs after the caller has set CurrentQuiz.
		/// </summary>
		public QuizForm ()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		#endregion  // Constructors

		#region Cleaning up

		/// <summary>
		/// Disposing the container also disposes DotImageList, which was created with it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion  // Cleaning up

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuizForm));
			this.DotImageList = new System.Windows.Forms.ImageList(this.components);
			this.StatusPanel = new System.Windows.Forms.Panel();
			this.lblQuestionsMarked = new System.Windows.Forms.Label();
			this.lblQuestionsRemaining = new System.Windows.Forms.Label();
			this.lblQuestionsAnswered = new System.Windows.Forms.Label();
			this.lblQuestionsRemainingText = new System.Windows.Forms.Label();
			this.lblQuestionsMarkedText = new System.Windows.Forms.Label();
			this.lblQuestionsAnsweredText = new System.Windows.Forms.Label();
			this.LegendPanel = new System.Windows.Forms.Panel();
			this.pbMarked = new System.Windows.Forms.PictureBox();
			this.pbAnswered = new System.Windows.Forms.PictureBox();
			this.pbUnanswered = new System.Windows.Forms.PictureBox();
			this.lblAnswered = new System.Windows.Forms.Label();
			this.lblMarked = new System.Windows.Forms.Label();
			this.lblUnanswered = new System.Windows.Forms.Label();
			this.TimePanel = new System.Windows.Forms.Panel();
			this.lblQuestionsMinutes = new System.Windows.Forms.Label();
			this.lblTimeRemaining = new System.Windows.Forms.Label();
			this.lblCurrentQuestion = new System.Windows.Forms.Label();
			this.ButtonPanel = new System.Windows.Forms.Panel();
			this.btnCalculator = new System.Windows.Forms.Button();
			this.btnUnmark = new System.Windows.Forms.Button();
			this.btnMark = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnFinish = new System.Windows.Forms.Button();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.btnSaveQuizAsStudySession = new System.Windows.Forms.Button();
			this.lblAnswerC = new System.Windows.Forms.Label();
			this.contextMenuAnswerElimination = new System.Windows.Forms.ContextMenu();
			this.menuItemEliminateAnswerChoice = new System.Windows.Forms.MenuItem();
			this.menuItemRemoveStrikethrough = new System.Windows.Forms.MenuItem();
			this.lblAnswerB = new System.Windows.Forms.Label();
			this.lblAnswerA = new System.Windows.Forms.Label();
			this.btnViewFigures = new System.Windows.Forms.Button();
			this.btnAnswerA = new System.Windows.Forms.RadioButton();
			this.btnAnswerB = new System.Windows.Forms.RadioButton();
			this.btnAnswerC = new System.Windows.Forms.RadioButton();
			this.lbQuestions = new System.Windows.Forms.ListBox();
			this.lblLine4 = new System.Windows.Forms.Panel();
			this.lblLine1 = new System.Windows.Forms.Panel();
			this.lblLine2 = new System.Windows.Forms.Panel();
			this.lblLine3 = new System.Windows.Forms.Panel();
			this.lblLine5 = new System.Windows.Forms.Panel();
			this.txtQuestion = new System.Windows.Forms.TextBox();
			this.StatusPanel.SuspendLayout();
			this.LegendPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbMarked)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnswered)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbUnanswered)).BeginInit();
			this.TimePanel.SuspendLayout();
			this.ButtonPanel.SuspendLayout();
			this.SuspendLayout();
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
			// StatusPanel
			// 
			this.StatusPanel.Controls.Add(this.lblQuestionsMarked);
			this.StatusPanel.Controls.Add(this.lblQuestionsRemaining);
			this.StatusPanel.Controls.Add(this.lblQuestionsAnswered);
			this.StatusPanel.Controls.Add(this.lblQuestionsRemainingText);
			this.StatusPanel.Controls.Add(this.lblQuestionsMarkedText);
			this.StatusPanel.Controls.Add(this.lblQuestionsAnsweredText);
			this.StatusPanel.Location = new System.Drawing.Point(8, 62);
			this.StatusPanel.Name = "StatusPanel";
			this.StatusPanel.Size = new System.Drawing.Size(176, 64);
			this.StatusPanel.TabIndex = 18;
			// 
			// lblQuestionsMarked
			// 
			this.lblQuestionsMarked.Location = new System.Drawing.Point(144, 48);
			this.lblQuestionsMarked.Name = "lblQuestionsMarked";
			this.lblQuestionsMarked.Size = new System.Drawing.Size(48, 23);
			this.lblQuestionsMarked.TabIndex = 2;
			this.lblQuestionsMarked.Text = "1000";
			this.lblQuestionsMarked.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsRemaining
			// 
			this.lblQuestionsRemaining.Location = new System.Drawing.Point(144, 24);
			this.lblQuestionsRemaining.Name = "lblQuestionsRemaining";
			this.lblQuestionsRemaining.Size = new System.Drawing.Size(48, 23);
			this.lblQuestionsRemaining.TabIndex = 1;
			this.lblQuestionsRemaining.Text = "1000";
			this.lblQuestionsRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsAnswered
			// 
			this.lblQuestionsAnswered.Location = new System.Drawing.Point(144, 0);
			this.lblQuestionsAnswered.Name = "lblQuestionsAnswered";
			this.lblQuestionsAnswered.Size = new System.Drawing.Size(48, 23);
			this.lblQuestionsAnswered.TabIndex = 5;
			this.lblQuestionsAnswered.Text = "1000";
			this.lblQuestionsAnswered.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsRemainingText
			// 
			this.lblQuestionsRemainingText.Location = new System.Drawing.Point(0, 24);
			this.lblQuestionsRemainingText.Name = "lblQuestionsRemainingText";
			this.lblQuestionsRemainingText.Size = new System.Drawing.Size(144, 23);
			this.lblQuestionsRemainingText.TabIndex = 3;
			this.lblQuestionsRemainingText.Text = "Questions Remaining:";
			this.lblQuestionsRemainingText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsMarkedText
			// 
			this.lblQuestionsMarkedText.Location = new System.Drawing.Point(0, 48);
			this.lblQuestionsMarkedText.Name = "lblQuestionsMarkedText";
			this.lblQuestionsMarkedText.Size = new System.Drawing.Size(152, 23);
			this.lblQuestionsMarkedText.TabIndex = 6;
			this.lblQuestionsMarkedText.Text = "Questions Marked:";
			this.lblQuestionsMarkedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQuestionsAnsweredText
			// 
			this.lblQuestionsAnsweredText.Location = new System.Drawing.Point(0, 0);
			this.lblQuestionsAnsweredText.Name = "lblQuestionsAnsweredText";
			this.lblQuestionsAnsweredText.Size = new System.Drawing.Size(144, 23);
			this.lblQuestionsAnsweredText.TabIndex = 4;
			this.lblQuestionsAnsweredText.Text = "Questions Answered:";
			this.lblQuestionsAnsweredText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LegendPanel
			// 
			this.LegendPanel.Controls.Add(this.pbMarked);
			this.LegendPanel.Controls.Add(this.pbAnswered);
			this.LegendPanel.Controls.Add(this.pbUnanswered);
			this.LegendPanel.Controls.Add(this.lblAnswered);
			this.LegendPanel.Controls.Add(this.lblMarked);
			this.LegendPanel.Controls.Add(this.lblUnanswered);
			this.LegendPanel.Location = new System.Drawing.Point(8, 520);
			this.LegendPanel.Name = "LegendPanel";
			this.LegendPanel.Size = new System.Drawing.Size(176, 75);
			this.LegendPanel.TabIndex = 20;
			// 
			// pbMarked
			// 
			this.pbMarked.Image = (global::obvalor.Properties.Resources.yellow_bulb);
			this.pbMarked.Location = new System.Drawing.Point(6, 55);
			this.pbMarked.Name = "pbMarked";
			this.pbMarked.Size = new System.Drawing.Size(14, 14);
			this.pbMarked.TabIndex = 17;
			this.pbMarked.TabStop = false;
			// 
			// pbAnswered
			// 
			this.pbAnswered.Image = (global::obvalor.Properties.Resources.blue_bulb);
			this.pbAnswered.Location = new System.Drawing.Point(6, 29);
			this.pbAnswered.Name = "pbAnswered";
			this.pbAnswered.Size = new System.Drawing.Size(14, 14);
			this.pbAnswered.TabIndex = 16;
			this.pbAnswered.TabStop = false;
			// 
			// pbUnanswered
			// 
			this.pbUnanswered.Image = (global::obvalor.Properties.Resources.gray_bulb);
			this.pbUnanswered.InitialImage = (global::obvalor.Properties.Resources.gray_bulb);
			this.pbUnanswered.Location = new System.Drawing.Point(6, 3);
			this.pbUnanswered.Name = "pbUnanswered";
			this.pbUnanswered.Size = new System.Drawing.Size(14, 14);
			this.pbUnanswered.TabIndex = 15;
			this.pbUnanswered.TabStop = false;
			// 
			// lblAnswered
			// 
			this.lblAnswered.Location = new System.Drawing.Point(32, 24);
			this.lblAnswered.Name = "lblAnswered";
			this.lblAnswered.Size = new System.Drawing.Size(136, 23);
			this.lblAnswered.TabIndex = 8;
			this.lblAnswered.Text = "Answered";
			this.lblAnswered.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMarked
			// 
			this.lblMarked.Location = new System.Drawing.Point(31, 50);
			this.lblMarked.Name = "lblMarked";
			this.lblMarked.Size = new System.Drawing.Size(137, 23);
			this.lblMarked.TabIndex = 9;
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
			// TimePanel
			// 
			this.TimePanel.Controls.Add(this.lblQuestionsMinutes);
			this.TimePanel.Controls.Add(this.lblTimeRemaining);
			this.TimePanel.Location = new System.Drawing.Point(8, 8);
			this.TimePanel.Name = "TimePanel";
			this.TimePanel.Size = new System.Drawing.Size(176, 48);
			this.TimePanel.TabIndex = 21;
			// 
			// lblQuestionsMinutes
			// 
			this.lblQuestionsMinutes.Location = new System.Drawing.Point(0, 24);
			this.lblQuestionsMinutes.Name = "lblQuestionsMinutes";
			this.lblQuestionsMinutes.Size = new System.Drawing.Size(176, 23);
			this.lblQuestionsMinutes.TabIndex = 23;
			this.lblQuestionsMinutes.Text = "999 questions/180 minutes";
			this.lblQuestionsMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblTimeRemaining
			// 
			this.lblTimeRemaining.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTimeRemaining.Location = new System.Drawing.Point(37, 0);
			this.lblTimeRemaining.Name = "lblTimeRemaining";
			this.lblTimeRemaining.Size = new System.Drawing.Size(100, 23);
			this.lblTimeRemaining.TabIndex = 22;
			this.lblTimeRemaining.Text = "02:23:45";
			this.lblTimeRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCurrentQuestion
			// 
			this.lblCurrentQuestion.Location = new System.Drawing.Point(208, 0);
			this.lblCurrentQuestion.Name = "lblCurrentQuestion";
			this.lblCurrentQuestion.Size = new System.Drawing.Size(168, 23);
			this.lblCurrentQuestion.TabIndex = 29;
			this.lblCurrentQuestion.Text = "Question 999 of 999";
			this.lblCurrentQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ButtonPanel
			// 
			this.ButtonPanel.Controls.Add(this.btnCalculator);
			this.ButtonPanel.Controls.Add(this.btnUnmark);
			this.ButtonPanel.Controls.Add(this.btnMark);
			this.ButtonPanel.Controls.Add(this.btnNext);
			this.ButtonPanel.Controls.Add(this.btnFinish);
			this.ButtonPanel.Controls.Add(this.btnPrevious);
			this.ButtonPanel.Controls.Add(this.btnSaveQuizAsStudySession);
			this.ButtonPanel.Location = new System.Drawing.Point(240, 552);
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Size = new System.Drawing.Size(544, 40);
			this.ButtonPanel.TabIndex = 28;
			// 
			// btnCalculator
			// 
			this.btnCalculator.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCalculator.Location = new System.Drawing.Point(392, 8);
			this.btnCalculator.Name = "btnCalculator";
			this.btnCalculator.Size = new System.Drawing.Size(70, 23);
			this.btnCalculator.TabIndex = 24;
			this.btnCalculator.Text = "Calculator";
			this.btnCalculator.Click += new System.EventHandler(this.btnCalculator_Click);
			// 
			// btnUnmark
			// 
			this.btnUnmark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnUnmark.Location = new System.Drawing.Point(85, 8);
			this.btnUnmark.Name = "btnUnmark";
			this.btnUnmark.Size = new System.Drawing.Size(70, 23);
			this.btnUnmark.TabIndex = 20;
			this.btnUnmark.Text = "Unmark";
			this.btnUnmark.Click += new System.EventHandler(this.btnUnmark_Click);
			// 
			// btnMark
			// 
			this.btnMark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMark.Location = new System.Drawing.Point(162, 8);
			this.btnMark.Name = "btnMark";
			this.btnMark.Size = new System.Drawing.Size(70, 23);
			this.btnMark.TabIndex = 21;
			this.btnMark.Text = "Mark";
			this.btnMark.Click += new System.EventHandler(this.btnMark_Click);
			// 
			// btnNext
			// 
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNext.Location = new System.Drawing.Point(316, 8);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(70, 23);
			this.btnNext.TabIndex = 23;
			this.btnNext.Text = "Next";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnFinish
			// 
			this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFinish.Location = new System.Drawing.Point(469, 8);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(70, 23);
			this.btnFinish.TabIndex = 25;
			this.btnFinish.Text = "Finish";
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPrevious.Location = new System.Drawing.Point(239, 8);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(70, 23);
			this.btnPrevious.TabIndex = 22;
			this.btnPrevious.Text = "Previous";
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnSaveQuizAsStudySession
			// 
			this.btnSaveQuizAsStudySession.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveQuizAsStudySession.Location = new System.Drawing.Point(8, 8);
			this.btnSaveQuizAsStudySession.Name = "btnSaveQuizAsStudySession";
			this.btnSaveQuizAsStudySession.Size = new System.Drawing.Size(70, 23);
			this.btnSaveQuizAsStudySession.TabIndex = 20;
			this.btnSaveQuizAsStudySession.Text = "Save";
			this.btnSaveQuizAsStudySession.Click += new System.EventHandler(this.btnSaveQuizAsStudySession_Click);
			// 
			// lblAnswerC
			// 
			this.lblAnswerC.ContextMenu = this.contextMenuAnswerElimination;
			this.lblAnswerC.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAnswerC.Location = new System.Drawing.Point(264, 368);
			this.lblAnswerC.Name = "lblAnswerC";
			this.lblAnswerC.Size = new System.Drawing.Size(512, 55);
			this.lblAnswerC.TabIndex = 36;
			this.lblAnswerC.Text = "Question C - Text";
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
			// lblAnswerB
			// 
			this.lblAnswerB.ContextMenu = this.contextMenuAnswerElimination;
			this.lblAnswerB.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAnswerB.Location = new System.Drawing.Point(264, 304);
			this.lblAnswerB.Name = "lblAnswerB";
			this.lblAnswerB.Size = new System.Drawing.Size(512, 55);
			this.lblAnswerB.TabIndex = 35;
			this.lblAnswerB.Text = "Question B - Text";
			// 
			// lblAnswerA
			// 
			this.lblAnswerA.ContextMenu = this.contextMenuAnswerElimination;
			this.lblAnswerA.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAnswerA.Location = new System.Drawing.Point(264, 240);
			this.lblAnswerA.Name = "lblAnswerA";
			this.lblAnswerA.Size = new System.Drawing.Size(512, 55);
			this.lblAnswerA.TabIndex = 34;
			this.lblAnswerA.Text = "Question A - Text";
			// 
			// btnViewFigures
			// 
			this.btnViewFigures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnViewFigures.Location = new System.Drawing.Point(672, 192);
			this.btnViewFigures.Name = "btnViewFigures";
			this.btnViewFigures.Size = new System.Drawing.Size(104, 24);
			this.btnViewFigures.TabIndex = 41;
			this.btnViewFigures.Text = "View Figure(s)";
			this.btnViewFigures.Click += new System.EventHandler(this.btnViewFigures_Click);
			// 
			// btnAnswerA
			// 
			this.btnAnswerA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerA.Location = new System.Drawing.Point(224, 233);
			this.btnAnswerA.Name = "btnAnswerA";
			this.btnAnswerA.Size = new System.Drawing.Size(40, 32);
			this.btnAnswerA.TabIndex = 43;
			this.btnAnswerA.Text = "A";
			this.btnAnswerA.Click += new System.EventHandler(this.btnAnswerA_Click);
			// 
			// btnAnswerB
			// 
			this.btnAnswerB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerB.Location = new System.Drawing.Point(224, 301);
			this.btnAnswerB.Name = "btnAnswerB";
			this.btnAnswerB.Size = new System.Drawing.Size(40, 24);
			this.btnAnswerB.TabIndex = 44;
			this.btnAnswerB.Text = "B";
			this.btnAnswerB.Click += new System.EventHandler(this.btnAnswerB_Click);
			// 
			// btnAnswerC
			// 
			this.btnAnswerC.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerC.Location = new System.Drawing.Point(224, 366);
			this.btnAnswerC.Name = "btnAnswerC";
			this.btnAnswerC.Size = new System.Drawing.Size(40, 24);
			this.btnAnswerC.TabIndex = 45;
			this.btnAnswerC.Text = "C";
			this.btnAnswerC.Click += new System.EventHandler(this.btnAnswerC_Click);
			// 
			// lbQuestions
			// 
			this.lbQuestions.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbQuestions.ItemHeight = 16;
			this.lbQuestions.Location = new System.Drawing.Point(8, 144);
			this.lbQuestions.Name = "lbQuestions";
			this.lbQuestions.Size = new System.Drawing.Size(176, 356);
			this.lbQuestions.TabIndex = 46;
			this.lbQuestions.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbQuestions_DrawItem);
			this.lbQuestions.SelectedIndexChanged += new System.EventHandler(this.lbQuestions_SelectedIndexChanged);
			// 
			// lblLine4
			// 
			this.lblLine4.BackColor = System.Drawing.Color.Black;
			this.lblLine4.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lblLine4.Location = new System.Drawing.Point(194, 221);
			this.lblLine4.Name = "lblLine4";
			this.lblLine4.Size = new System.Drawing.Size(600, 1);
			this.lblLine4.TabIndex = 57;
			// 
			// lblLine1
			// 
			this.lblLine1.BackColor = System.Drawing.SystemColors.ControlText;
			this.lblLine1.Location = new System.Drawing.Point(1, 54);
			this.lblLine1.Name = "lblLine1";
			this.lblLine1.Size = new System.Drawing.Size(193, 1);
			this.lblLine1.TabIndex = 56;
			// 
			// lblLine2
			// 
			this.lblLine2.BackColor = System.Drawing.SystemColors.ControlText;
			this.lblLine2.Location = new System.Drawing.Point(1, 133);
			this.lblLine2.Name = "lblLine2";
			this.lblLine2.Size = new System.Drawing.Size(193, 1);
			this.lblLine2.TabIndex = 55;
			// 
			// lblLine3
			// 
			this.lblLine3.BackColor = System.Drawing.Color.Black;
			this.lblLine3.Location = new System.Drawing.Point(1, 511);
			this.lblLine3.Name = "lblLine3";
			this.lblLine3.Size = new System.Drawing.Size(193, 1);
			this.lblLine3.TabIndex = 54;
			// 
			// lblLine5
			// 
			this.lblLine5.BackColor = System.Drawing.Color.Black;
			this.lblLine5.Location = new System.Drawing.Point(194, 0);
			this.lblLine5.Name = "lblLine5";
			this.lblLine5.Size = new System.Drawing.Size(1, 598);
			this.lblLine5.TabIndex = 53;
			// 
			// txtQuestion
			// 
			this.txtQuestion.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtQuestion.Location = new System.Drawing.Point(208, 24);
			this.txtQuestion.Multiline = true;
			this.txtQuestion.Name = "txtQuestion";
			this.txtQuestion.ReadOnly = true;
			this.txtQuestion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtQuestion.Size = new System.Drawing.Size(568, 160);
			this.txtQuestion.TabIndex = 58;
			// 
			// QuizForm
			// 
			this.AcceptButton = this.btnNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(794, 599);
			this.Controls.Add(this.txtQuestion);
			this.Controls.Add(this.lblLine4);
			this.Controls.Add(this.lblLine1);
			this.Controls.Add(this.lblLine2);
			this.Controls.Add(this.lblLine3);
			this.Controls.Add(this.lblLine5);
			this.Controls.Add(this.lbQuestions);
			this.Controls.Add(this.btnAnswerC);
			this.Controls.Add(this.btnAnswerB);
			this.Controls.Add(this.btnAnswerA);
			this.Controls.Add(this.btnViewFigures);
			this.Controls.Add(this.lblAnswerC);
			this.Controls.Add(this.lblAnswerB);
			this.Controls.Add(this.lblAnswerA);
			this.Controls.Add(this.lblCurrentQuestion);
			this.Controls.Add(this.ButtonPanel);
			this.Controls.Add(this.TimePanel);
			this.Controls.Add(this.LegendPanel);
			this.Controls.Add(this.StatusPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "QuizForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "<name of test>";
			this.Activated += new System.EventHandler(this.QuizForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.QuizForm_Closing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.QuizForm_FormClosed);
			this.Load += new System.EventHandler(this.QuizForm_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuizForm_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.QuizForm_KeyPress);
			this.StatusPanel.ResumeLayout(false);
			this.LegendPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbMarked)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnswered)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbUnanswered)).EndInit();
			this.TimePanel.ResumeLayout(false);
			this.ButtonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion  // Windows Form Designer generated code
		
		#region Initialization

		/// <summary>
		/// Order matters here. The timer must exist before the form closes or is submitted, the
		/// bindings must exist before CurrentQuestionIndex is set so that list, text and labels
		/// move to question 1, and the answer buttons are synced only after the index is set.
		/// </summary>
		private void QuizForm_Load(object sender, System.EventArgs e)
		{
			//set up questions/minutes label
			string tmpString = String.Format("{0} questions/{1} minutes",
				currentQuiz.NumberOfQuestions, currentQuiz.MinutesAllowed);
			lblQuestionsMinutes.Text = tmpString;

			// Create the countdown timer
			SetUpCountdownTimer();

			SetUpBindings();
			// Prefers a non-empty UserDefinedName. Both null and "" fall back to the quiz Name, so
			// the title becomes "<name> Test".
			string tmpName = ""; //determine user-defined name of test
			if ((currentQuiz.UserDefinedName != null) && (currentQuiz.UserDefinedName.Length > 0))
			{
				tmpName = currentQuiz.UserDefinedName;
			}
			else
			{
				tmpName = currentQuiz.Name;
			}
			this.Text = String.Format("{0} Test", tmpName); //set window title
			CurrentQuestionIndex = 0;
			
			SelectAnswerButtonBasedOnUserAnswerForQuestion();

			QuizIsCompleted = false;   // we set this true upon submitting quiz

			CreateQuestionsContextMenu ();
		}

		/// <summary>
		/// One menu is shared by the question list and the legend panel, so right-clicking either
		/// offers the same reset and save-marked actions.
		/// </summary>
		private void CreateQuestionsContextMenu ()
		{
			ContextMenu tmpMenu = new ContextMenu ();
			MenuItem tmpResetAll = new MenuItem ("Reset All Questions");
			tmpResetAll.Click += new EventHandler (menuItemResetAllQuestions_Click);
			MenuItem tmpSaveMarked = new MenuItem ("Save Marked As Study Session...");
			tmpSaveMarked.Click += new EventHandler (menuItemSaveMarkedAsStudySession_Click);
			tmpMenu.MenuItems.Add (tmpResetAll);
			tmpMenu.MenuItems.Add (tmpSaveMarked);
			lbQuestions.ContextMenu = tmpMenu;
			LegendPanel.ContextMenu = tmpMenu;
		}
		
		/// <summary>
		/// Sets up data binding for the user interface to update automatically
		/// from data contained within our current quiz.
		/// </summary>
		private void SetUpBindings()
		{
			// The list and the text bindings use the same QuestionsUsed object, so they share one
			// currency position in the form's BindingContext. Moving the list selection therefore
			// also changes which question's text and answers are shown.
			lbQuestions.DataSource = CurrentQuiz.QuestionsUsed;
			lbQuestions.DisplayMember = "QuestionNumberString";
			// Two-way: a list click updates CurrentQuestionIndex, and setting the property moves
			// the list when CurrentQuestionIndexChanged fires.
			lbQuestions.DataBindings.Add("SelectedIndex", this, "CurrentQuestionIndex");
			txtQuestion.DataBindings.Add("Text", CurrentQuiz.QuestionsUsed, "Question");
			lblAnswerA.DataBindings.Add("Text", CurrentQuiz.QuestionsUsed, "AnswerA");
			lblAnswerB.DataBindings.Add("Text", CurrentQuiz.QuestionsUsed, "AnswerB");
			lblAnswerC.DataBindings.Add("Text", CurrentQuiz.QuestionsUsed, "AnswerC");
			// Bound to this form, so it refreshes only when CurrentQuestionLabelChanged is raised;
			// the CurrentQuestionIndex setter raises it.
			lblCurrentQuestion.DataBindings.Add("Text", this, "CurrentQuestionLabel");
			lblQuestionsAnswered.DataBindings.Add("Text", CurrentQuiz, "NumberOfQuestionsAnswered");
			lblQuestionsRemaining.DataBindings.Add("Text", CurrentQuiz, "NumberOfQuestionsRemaining");
			lblQuestionsMarked.DataBindings.Add("Text", CurrentQuiz, "NumberOfQuestionsMarked");
			// These read the strike-through state of the current question. They are refreshed by
			// the three AnswerChoice...FontChanged events raised from the index setter and the
			// context-menu handlers.
			lblAnswerA.DataBindings.Add("Font", this, "AnswerChoiceAFont");
			lblAnswerB.DataBindings.Add("Font", this, "AnswerChoiceBFont");
			lblAnswerC.DataBindings.Add("Font", this, "AnswerChoiceCFont");
		}
		
		/// <summary>
		/// Clearing a control's DataBindings removes every binding on it, including the answer
		/// labels' Font bindings. The lblTimeRemaining binding to the timer is not touched here.
		/// </summary>
		private void ClearBindings()
		{
			lbQuestions.DataBindings.Clear();
			txtQuestion.DataBindings.Clear();
			lblAnswerA.DataBindings.Clear();
			lblAnswerB.DataBindings.Clear();
			lblAnswerC.DataBindings.Clear();
			lblCurrentQuestion.DataBindings.Clear();
			lblQuestionsAnswered.DataBindings.Clear();
			lblQuestionsRemaining.DataBindings.Clear();
			lblQuestionsMarked.DataBindings.Clear();
		}

		#endregion  // Initialization

		#region Event Handlers

		/// <summary>
		/// Event handler enclosing the behavior that occurs when the countdown timer
		/// expires when there is still an opportunity to complete the quiz.
		/// </summary>
		public void HandleTimeExpired (Object theTimer, EventArgs e)
		{
			// A time warning left open is closed first: under Mono a window does not close while
			// another modal dialog is active.
			foreach (Form tmpForm in new ArrayList (Application.OpenForms))
			{
				// The loop walks an ArrayList copy because closing a form removes it from
				// Application.OpenForms, which would change the collection during enumeration.
				if (tmpForm is TimeWillExpireDialog)
					tmpForm.Close ();
			}
			TimeExpiredDialog tmpDialog = new TimeExpiredDialog ();
			// Cancel closes the window without grading. QuizIsCompleted is set before Close so
			// CloseQuizPrompt does not ask again. Any other result grades the quiz through
			// SubmitQuiz.
			if (tmpDialog.ShowDialog(this) == DialogResult.Cancel)
			{
				tmpDialog.Close();   // if we don't explicitly do this the TimeExpiredDialog remains open
				ClearBindings ();
				QuizIsCompleted = true;
				this.Close ();
			}
			else
			{
				SubmitQuiz ();
			}
		}
		
		/// <summary>
		/// Event handler enclosing the behavior that occurs when the countdown timer
		/// has five minutes remaining.
		/// </summary>
		public void HandleFiveMinute (Object theTimer, EventArgs e)
		{
			// Modal: the quiz window is blocked until the warning is dismissed, unless
			// HandleTimeExpired closes it first.
			TimeWillExpireDialog tmpDialog = new TimeWillExpireDialog(5);
			tmpDialog.ShowDialog ();
		}

		/// <summary>
		/// Event handler enclosing the behavior that occurs when the countdown timer
		/// has one minute remaining.
		/// </summary>
		public void HandleOneMinute (Object theTimer, EventArgs e)
		{
			TimeWillExpireDialog tmpDialog = new TimeWillExpireDialog(1);
			tmpDialog.ShowDialog ();
		}


		/// <summary>
		/// Any non-empty Faa_figure string shows the button; an empty string hides it.
		/// </summary>
		private void SetViewFiguresButtonVisibility ()
		{
			if (((PWQuestion)currentQuiz.QuestionsUsed[this.CurrentQuestionIndex]).Faa_figure.Length > 0)
			{
				btnViewFigures.Visible = true;
			}
			else
			{
				btnViewFigures.Visible = false;
			}
		}
		
		/// <summary>
		/// The radio buttons share one container, so checking one clears the other two. Any
		/// UserAnswer other than "A", "B" or "C", including "" after a reset, falls to default and
		/// leaves none checked.
		/// </summary>
		private void SelectAnswerButtonBasedOnUserAnswerForQuestion()
		{			
			switch (((PWQuestion) (CurrentQuiz.QuestionsUsed[CurrentQuestionIndex])).UserAnswer)
			{
				case "A":
					btnAnswerA.Checked = true;
					break;
				case "B":
					btnAnswerB.Checked = true;
					break;
				case "C":
					btnAnswerC.Checked = true;
					break;
				default:
					btnAnswerA.Checked = false;
					btnAnswerB.Checked = false;
					btnAnswerC.Checked = false;
					break;
			}
		}

		/// <summary>
		/// Status rule: a marked question that gets an answer becomes marked-answered, an already
		/// marked-answered one stays so, and every other status becomes answered. For example, a
		/// marked unanswered question answered "B" keeps its yellow bulb.
		/// </summary>
		private void HandleAnswerChoice(string theAnswerChoice)
		{
			PWQuestion tmpQuest = (PWQuestion) (CurrentQuiz.QuestionsUsed[CurrentQuestionIndex]); 
			tmpQuest.UserAnswer = theAnswerChoice;
			int tmpMarkStat = PWQuestion.CONSTQUESTIONANSWERED;
			if (tmpQuest.MarkedStatus == PWQuestion.CONSTQUESTIONMARKED)
			{
				tmpMarkStat = PWQuestion.CONSTQUESTIONMARKEDANSWERED;
			}
			else if (tmpQuest.MarkedStatus == PWQuestion.CONSTQUESTIONMARKEDANSWERED)
			{
				tmpMarkStat = PWQuestion.CONSTQUESTIONMARKEDANSWERED;
			}
			tmpQuest.MarkedStatus = tmpMarkStat;
			
			// Calling the selection handler directly re-syncs the index, the radio buttons and the
			// figure button to the current list selection.
			lbQuestions_SelectedIndexChanged (null, null);
			// selecting the next index will not change, so we need to invalidate the items explicitly
			lbQuestions.Invalidate ();
			
			// Only the remaining-count event is raised here, which refreshes the labels bound to
			// the quiz's question counts.
			CurrentQuiz.FireOnNumberOfQuestionsRemainingChangedEvent ();
		}
		
		#endregion  // Event Handlers
		
		/// <summary>
		/// Convenience method constructing the quiz timer
		/// </summary>
		private void SetUpCountdownTimer()
		{
			// Counts down from MinutesAllowed minutes and 0 seconds.
			timer = new CountDownTimer( 0, CurrentQuiz.MinutesAllowed, 0 );
			// The three handlers are attached before the clock text is bound. HandleTimeExpired
			// may grade the quiz or close the window on its own.
			timer.OnTimeExpired += new CountDownTimer.TimeExpiredHandler(this.HandleTimeExpired);
			timer.OnOneRemaining += new CountDownTimer.OneMinuteHandler(this.HandleOneMinute);
			timer.OnFiveRemaining += new CountDownTimer.FiveMinuteHandler(this.HandleFiveMinute);
			// The clock label shows the timer's TimeRemainingHMS text and follows its change
			// notifications.
			lblTimeRemaining.DataBindings.Add("Text", timer, "TimeRemainingHMS");
		}

		#region Responding to user input

		/// <summary>
		/// If the currentIndex is less than the last index of this quiz, increment it
		/// </summary>
		private void btnNext_Click (object sender, System.EventArgs e)
		{
			// Uses the list's item count, so on the last question the click does nothing. With 40
			// items, lastIndex is 39 and index 39 stays put.
			int lastIndex = lbQuestions.Items.Count - 1;
			if (this.CurrentQuestionIndex < lastIndex)
				this.CurrentQuestionIndex++;
			
			// Move focus back to the list as the ebullient user continues to input
			lbQuestions.Focus ();
		}

		/// <summary>
		/// If the currentIndex is greater than zero, decrement it
		/// </summary>
		private void btnPrevious_Click (object sender, System.EventArgs e)
		{
			// On the first question the click leaves the index at 0.
			if (this.CurrentQuestionIndex > 0)
				this.CurrentQuestionIndex--;
			
			lbQuestions.Focus ();
		}

		private void btnMark_Click (object sender, System.EventArgs e)
		{
			PWQuestion currQuest = (PWQuestion) (CurrentQuiz.QuestionsUsed[CurrentQuestionIndex]);
			// The status change inside Mark is shown only after the Invalidate repaints the bulbs
			// and the marked counter is refreshed by the event below.
			currQuest.Mark ();
			
			// Move focus back to the list as the ebullient user continues to input
			lbQuestions.Focus ();
			lbQuestions.Invalidate (); //update marking of quest
			CurrentQuiz.FireOnNumberOfQuestionsMarkedChangedEvent ();
		}
		private void btnUnmark_Click(object sender, System.EventArgs e)
		{
			PWQuestion currQuest = (PWQuestion) (CurrentQuiz.QuestionsUsed [CurrentQuestionIndex]);
			// Mirrors btnMark_Click: change the status, repaint the list, then refresh the marked
			// count.
			currQuest.Unmark ();
			
			// Move focus back to the list as the ebullient user continues to input
			lbQuestions.Focus ();
			lbQuestions.Invalidate (); //update marking of quest
			CurrentQuiz.FireOnNumberOfQuestionsMarkedChangedEvent ();
		}
		
		/// <summary>
		/// The key handler calls these with null arguments as well, so they must not use sender or
		/// e.
		/// </summary>
		private void btnAnswerA_Click(object sender, System.EventArgs e)
		{
			HandleAnswerChoice ("A");
			// Move focus back to the list as the ebullient user continues to input
			lbQuestions.Focus ();
		}

		private void btnAnswerB_Click(object sender, System.EventArgs e)
		{
			HandleAnswerChoice ("B");
			// Move focus back to the list as the ebullient user continues to input
			lbQuestions.Focus ();
		}

		private void btnAnswerC_Click(object sender, System.EventArgs e)
		{
			HandleAnswerChoice ("C");
			// Move focus back to the list as the ebullient user continues to input
			lbQuestions.Focus ();
		}
		
		private void btnViewFigures_Click (object sender, System.EventArgs e)
		{
			// At most one figure window is kept. An open one is closed and dropped, so every click
			// builds a fresh FigureForm for the current question.
			if (this.figureForm != null)
			{
				figureForm.Close ();
				figureForm = null;
			}

			if (this.figureForm == null)
			{
				this.figureForm = new FigureForm ();
				this.figureForm.MdiParent = AppController.gMdiParent;
			}
				
			PWQuestion tmpQuest = (PWQuestion) (CurrentQuiz.QuestionsUsed [CurrentQuestionIndex]);
			// The figure window gets this question's Faa_figure string and the quiz Name to locate
			// its figures.
			figureForm.FigNamesString = tmpQuest.Faa_figure;
			figureForm.TestName = this.CurrentQuiz.Name;
			figureForm.Show ();
		}

		private void btnCalculator_Click(object sender, System.EventArgs e)
		{
			// If the file exists, its path is passed to Process.Start. Otherwise a message names
			// the path that was looked for.
			string tmpPath = PathManager.SharedInstance().PathToCx3eHtmlFile;
			if (File.Exists (tmpPath))
			{
				Process.Start (tmpPath);
			}
			else
			{
				string tmpCaption = "File not found";
				string tmpString = String.Format("Couldn't find file at: {0}", tmpPath);
				MessageBox.Show (this, tmpString, tmpCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		/// We submit after the intent is acknowledged.
		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			GradedQuizzesDatabaseManager tmpGradedDBMgr  = GradedQuizzesDatabaseManager.SharedInstance();
			// Checked first so a quiz already stored as graded is never submitted twice, even if
			// time is nearly up.
			if (tmpGradedDBMgr.QuizHasBeenSubmittedForGrading (CurrentQuiz))
			{
				MessageBox.Show ("A quiz may be submitted for grading only once",
				                 "Quiz already submitted",
				                 MessageBoxButtons.OK,
				                 MessageBoxIcon.Warning);
			}
			else if (timer.SecondsRemaining < 60)
			{
				SubmitQuiz ();
			}
			else
			{
				ConfirmSubmitQuizDialog tmpDialog = new ConfirmSubmitQuizDialog ();
				if (tmpDialog.ShowDialog(this) == DialogResult.OK)
				{
					SubmitQuiz ();
				}
				else
				{
					tmpDialog.Close ();   // if we don't explicitly do this the ConfirmSubmitQuizDialog remains open
				}
			}
		}

		private void btnSaveQuizAsStudySession_Click(object sender, System.EventArgs e)
		{
			SaveQuizAsStudySession ();
		}

		/// <summary>
		/// Runs on list clicks and on direct calls. It copies the list's selection into
		/// CurrentQuestionIndex and then updates the answer buttons and the figure button for that
		/// question.
		/// </summary>
		private void lbQuestions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.CurrentQuestionIndex = lbQuestions.SelectedIndex;
			this.SelectAnswerButtonBasedOnUserAnswerForQuestion();
			this.SetViewFiguresButtonVisibility();
		}

		private void QuizForm_KeyDown (object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		/// Handle plain keystrokes outside of controls that have focus and without shift control or alt held
		private void QuizForm_KeyPress (object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// KeyPreview is on, so the form sees these keys before the focused control. Setting
			// Handled keeps the character from reaching that control.
			switch (e.KeyChar)
			{
					case 'a' :
					case 'A' :
						this.btnAnswerA_Click (null, null);
						e.Handled = true;
						break;
					case 'b' :
					case 'B' :
						this.btnAnswerB_Click (null, null);
						e.Handled = true;
						break;
					case 'c' :
					case 'C' :
						this.btnAnswerC_Click (null, null);
						e.Handled = true;
						break;
					case 'm' :
					case 'M'  :
						this.btnMark_Click (null, null);
						e.Handled = true;
						break;
					case 'u' :
					case 'U'  :
						this.btnUnmark_Click (null, null);
						e.Handled = true;
						break;
					default :
						break;
			}
		}

		private void menuItemEliminateAnswerChoice_Click (Object sender,
		                                                 System.EventArgs e)
		{
			// The three answer labels share one context menu, so SourceControl tells which label
			// the menu was opened on.
			ContextMenu parent = (ContextMenu) ((MenuItem) (sender)).Parent;
			Label tmpLabel = (Label) (parent.SourceControl);
			PWQuestion currQuest = (PWQuestion) (CurrentQuiz.QuestionsUsed[CurrentQuestionIndex]);
			if (tmpLabel == lblAnswerA)
			{
				// Only the current question's flag changes. Raising the matching font event makes
				// the bound label reread its getter and switch to strikeout.
				currQuest.AnswerChoiceAHasBeenEliminated = true;
				this.OnAnswerChoiceAFontChanged ();
			}
			else if (tmpLabel == lblAnswerB)
			{
				currQuest.AnswerChoiceBHasBeenEliminated = true;
				this.OnAnswerChoiceBFontChanged ();
			}
			else if (tmpLabel == lblAnswerC)
			{
				currQuest.AnswerChoiceCHasBeenEliminated = true;
				this.OnAnswerChoiceCFontChanged ();
			}
		}

		private void menuItemRemoveStrikethrough_Click (System.Object sender,
		                                               System.EventArgs e)
		{
			ContextMenu parent = (ContextMenu) ((MenuItem) (sender)).Parent;
			Label tmpLabel = (Label) (parent.SourceControl);
			PWQuestion currQuest = (PWQuestion) (CurrentQuiz.QuestionsUsed[CurrentQuestionIndex]);
			if (tmpLabel == lblAnswerA)
			{
				// Clears the flag, and the raised event makes the label reread its font as
				// Regular.
				currQuest.AnswerChoiceAHasBeenEliminated = false;
				this.OnAnswerChoiceAFontChanged ();
			}
			else if (tmpLabel == lblAnswerB)
			{
				currQuest.AnswerChoiceBHasBeenEliminated = false;
				this.OnAnswerChoiceBFontChanged ();
			}
			else if (tmpLabel == lblAnswerC)
			{
				currQuest.AnswerChoiceCHasBeenEliminated = false;
				this.OnAnswerChoiceCFontChanged ();
			}
		}

		private void menuItemResetAllQuestions_Click (System.Object sender,
		                                             System.EventArgs e)
		{
			// Remove selection and mark status from all questions
			foreach (PWQuestion tmpQ in CurrentQuiz.QuestionsUsed)
			{
				// Every question loses its answer and returns to the undone status, which the list
				// draws as a gray bulb.
				tmpQ.UserAnswer = "";
				tmpQ.MarkedStatus = PWQuestion.CONSTQUESTIONUNDONE;
			}
			lbQuestions.Invalidate (); //update marking of questions
			
			// Only the current question's buttons need re-syncing; "" falls to the default case
			// and unchecks all three.
			SelectAnswerButtonBasedOnUserAnswerForQuestion ();
			CurrentQuiz.FireOnNumberOfQuestionsMarkedChangedEvent ();
			CurrentQuiz.FireOnNumberOfQuestionsRemainingChangedEvent ();
		}

		private void menuItemSaveMarkedAsStudySession_Click (System.Object sender,
		                                                    System.EventArgs e)
		{
			// With nothing marked, no session is built and no window opens.
			if (CurrentQuiz.NumberOfQuestionsMarked == 0)
			{
				return; // nothing to do
			}
			
			// A fresh copy is fetched by name so that trimming its question list leaves the running
			// quiz's list untouched.
			ObvalorQuiz tmpQuiz = ObvalorInfoManager.SharedInstance ().QuizWithName (this.CurrentQuiz.Name);
			// The fresh quiz gets a new GUID string so it is not matched to the running quiz by
			// UniqueID.
			tmpQuiz.UniqueID = Guid.NewGuid ().ToString (); // need a new unique id or it will be treated like a quiz in progress
			
			// Strip out unmarked questions and fiddle with the quiz' test map accordingly
			ArrayList tmpList = new ArrayList ();
			foreach (PWQuestion tmpQ in CurrentQuiz.QuestionsUsed)
			{
				// Both marked states are kept; answered-only and undone questions are dropped. The
				// session takes copies, so numbering them leaves the running quiz's questions alone.
				if (tmpQ.MarkedStatus == PWQuestion.CONSTQUESTIONMARKED)
				{
					tmpList.Add (new PWQuestion (tmpQ));
				}
				if (tmpQ.MarkedStatus == PWQuestion.CONSTQUESTIONMARKEDANSWERED)
				{
					tmpList.Add (new PWQuestion (tmpQ));
				}
			}
			tmpQuiz.QuestionsUsed = tmpList;
			// The test map is rebuilt from the kept questions so it describes only them.
			tmpQuiz.TestMap = tmpQuiz.TestMapForCustomQuizWithQuestions (tmpList);
			
			// Quiz numbering is assigned prior to XML production;  we want the resulting XML to reflect
			// the current ordering of (marked) questions in the quiz, which let us assume is not canonical
			QuestionDatabaseMiner.AssignQuizRelativeQuestionNumbering (tmpQuiz.QuestionsUsed);
			
			// Dispatch a QuizSaverForm which will save the quiz upon whatever name the user selects
			QuizSaverForm tmpSaverForm = new QuizSaverForm ();
			tmpSaverForm.SaveMode = "Study Session";
			// The suggested name always uses the quiz Name plus " marked questions", never the
			// user-defined name.
			tmpSaverForm.QuizUserDefinedName = this.CurrentQuiz.Name + " marked questions";
			tmpSaverForm.QuizDescriptorToSave = tmpQuiz.StudySessionDescriptorXML ();
			tmpSaverForm.MdiParent = AppController.SharedInstance ();
			tmpSaverForm.Show ();
		}

		private void QuizForm_Closing (object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Every close, including the Close calls in SubmitQuiz and HandleTimeExpired, passes
			// through this prompt.
			this.CloseQuizPrompt (e);
		}
		
		private void QuizForm_Activated (object sender, EventArgs e)
		{
			lbQuestions.Focus ();
		}
		
		
		// Draws the text and bulb image for each item in our list box.
		private void lbQuestions_DrawItem (System.Object sender,
		                                  System.Windows.Forms.DrawItemEventArgs e)
		{
			// The owner-drawn list paints each row itself: background, number text, bulb image,
			// then the focus rectangle.
			e.DrawBackground ();
			Font tmpFont = e.Font;
			PWQuestion tmpQuestion = (PWQuestion) lbQuestions.Items[e.Index];
			
			// Draw text
			using (Brush tmpBrush = new SolidBrush (e.ForeColor))
			{
				Rectangle tmpRect = e.Bounds;
				// The text is shifted 20 pixels right to leave room for the 14-by-14 bulb drawn at
				// the row's left edge.
				tmpRect.Offset (20, 0);
				e.Graphics.DrawString (tmpQuestion.QuestionNumberString,
				                       tmpFont,
				                       tmpBrush,
				                       tmpRect);
			}
			
			// Draw bulb image
			Image tmpImage = null;
			if (tmpQuestion.MarkedStatus == PWQuestion.CONSTQUESTIONUNDONE)
			{
				// A new Bitmap is made on every draw and disposed once drawn. Statuses outside
				// these four leave tmpImage null.
				tmpImage = new Bitmap (obvalor.Properties.Resources.gray_bulb); // unanswered image
			}
			else if (tmpQuestion.MarkedStatus == PWQuestion.CONSTQUESTIONMARKED)
			{
				tmpImage = new Bitmap (obvalor.Properties.Resources.yellow_bulb);
			}
			else if (tmpQuestion.MarkedStatus == PWQuestion.CONSTQUESTIONANSWERED)
			{
				tmpImage = new Bitmap (obvalor.Properties.Resources.blue_bulb);
			}
			else if (tmpQuestion.MarkedStatus == PWQuestion.CONSTQUESTIONMARKEDANSWERED)
			{
				// Marked-answered uses the same yellow bulb as marked, so the legend's Marked
				// entry covers both.
				tmpImage = new Bitmap (obvalor.Properties.Resources.yellow_bulb);
			}

			e.Graphics.DrawImage (tmpImage,
			                      e.Bounds.X, e.Bounds.Y, 14, 14);
			tmpImage.Dispose ();
			
			e.DrawFocusRectangle ();
		}
		
		#endregion
		
		#region Application master object
		
		/// <summary>
		/// Public entry that runs the same reset as the list's context-menu item.
		/// </summary>
		public void ResetAnswers ()
		{
			this.menuItemResetAllQuestions_Click (null, null);
		}

		private void SaveQuizAsStudySession ()
		{
			string tmpCaption = "Would you like to save this test as a study session for later review?";
			string tmpMessage = "A test-in-progress cannot be saved.";
			MessageBoxButtons tmpButtons = MessageBoxButtons.OKCancel;
			DialogResult tmpResult;

			tmpResult = MessageBox.Show(this, tmpCaption, tmpMessage,
			                            tmpButtons,
			                            MessageBoxIcon.Question,
			                            MessageBoxDefaultButton.Button1);
			if (tmpResult == DialogResult.OK)
			{
				string tmpUserDefinedName = "";
				// The same naming rule as the window title: a non-empty UserDefinedName, otherwise
				// Name.
				if ((CurrentQuiz.UserDefinedName != null) && (CurrentQuiz.UserDefinedName.Length > 0))
				{
					tmpUserDefinedName = CurrentQuiz.UserDefinedName;
				}
				else
				{
					tmpUserDefinedName = CurrentQuiz.Name;
				}

				QuizSaverForm tmpSaverForm = new QuizSaverForm ();
				tmpSaverForm.SaveMode = "Study Session";
				tmpSaverForm.QuizUserDefinedName = tmpUserDefinedName;
				// The descriptor is built from the live quiz, so the session reflects answers and
				// marks as they are when the user confirms.
				tmpSaverForm.QuizDescriptorToSave = CurrentQuiz.StudySessionDescriptorXML ();
				tmpSaverForm.MdiParent = AppController.SharedInstance ();
				tmpSaverForm.Show ();
			}
		}

		private void CloseQuizPrompt (System.ComponentModel.CancelEventArgs e)
		{
			// Completed quizzes close without asking. Otherwise Cancel stops the close, and OK
			// clears the bindings and stops the timer before the window goes. Any other result
			// lets the close go ahead without that cleanup.
			if (!this.QuizIsCompleted)
			{
				ConfirmQuizCloseDialog tmpDialog = new ConfirmQuizCloseDialog ();

				DialogResult tmpResult = tmpDialog.ShowDialog ();
				if (tmpResult == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
				if (tmpResult == DialogResult.OK)
				{
					this.ClearBindings ();
					timer.StopTimer ();
				}
			}
		}
		
		private void SaveQuizToPerformanceHistory (ObvalorQuiz quiz)
		{
			string tmpXml = quiz.GradedQuizDescriptorXML ();
			
			// A false return only shows a message. SubmitQuiz still opens the graded view and
			// closes the window.
			if (!GradedQuizzesDatabaseManager.SharedInstance().SaveQuizDescriptorToDatabase (tmpXml))
			{
				MessageBox.Show ("Error saving graded quiz.");
			}
		}

		/// <summary>
		/// Named PropertyName plus Changed so Windows Forms binding picks these up as change
		/// notifications for the matching properties.
		/// </summary>
		public event System.EventHandler CurrentQuestionLabelChanged;
		protected virtual void OnCurrentQuestionLabelChanged ()
		{
			if (CurrentQuestionLabelChanged != null)
			{
				CurrentQuestionLabelChanged (this, EventArgs.Empty);
			}
		}
		
		public event System.EventHandler CurrentQuestionIndexChanged;
		protected virtual void OnCurrentQuestionIndexChanged ()
		{
			if (CurrentQuestionIndexChanged != null)
			{
				CurrentQuestionIndexChanged (this, EventArgs.Empty);
			}
		}

		public event System.EventHandler AnswerChoiceAFontChanged;
		protected virtual void OnAnswerChoiceAFontChanged ()
		{
			if (AnswerChoiceAFontChanged != null)
			{
				AnswerChoiceAFontChanged (this, EventArgs.Empty);
			}
		}
		
		public event System.EventHandler AnswerChoiceBFontChanged;
		protected virtual void OnAnswerChoiceBFontChanged ()
		{
			if (AnswerChoiceBFontChanged != null)
			{
				AnswerChoiceBFontChanged (this, EventArgs.Empty);
			}
		}
		
		public event System.EventHandler AnswerChoiceCFontChanged;
		protected virtual void OnAnswerChoiceCFontChanged ()
		{
			if (AnswerChoiceCFontChanged != null)
			{
				AnswerChoiceCFontChanged (this, EventArgs.Empty);
			}
		}

		private void SubmitQuiz ()
		{
			// Set first so the Close at the end skips the confirmation prompt. The timer is then
			// stopped so expiry cannot fire during saving.
			QuizIsCompleted = true;
			
			timer.StopTimer ();
			
			CurrentQuiz.StopTime = DateTime.Now;
			// The bindings are cleared before the quiz is serialized and handed to the graded
			// view, so this window's controls no longer follow the quiz.
			ClearBindings ();
			SaveQuizToPerformanceHistory (CurrentQuiz);

			AppController.gNotificationCenter.GradedQuizzesChanged ();
			
			// The graded view opens in the same MDI parent at this window's location, and only
			// then does this window close.
			GradedQuizForm tmpForm = new GradedQuizForm ();
			tmpForm.MdiParent = AppController.gMdiParent;
			tmpForm.CurrentQuiz = CurrentQuiz;
			tmpForm.CurrentMode = GradedQuizForm.CONSTGRADEDQUIZFORMMODENORMAL;
			tmpForm.Location = this.Location;
			tmpForm.Show ();
			this.Close ();
		}
		
		#endregion  // Application master object

		private void QuizForm_FormClosed (object sender, FormClosedEventArgs e)
		{
			// Runs after every close path and reports the quiz's UniqueID to the notification
			// center.
			AppController.gNotificationCenter.QuizWindowClosed_uniqueID (this, CurrentQuiz.UniqueID);
		}
	}
}
