/*
 * Shows a finished quiz in two tabs: a question-by-question review and a per-chapter performance
 * chart. On Load the form copies the quiz's questions into AllQuestions and the wrongly answered
 * ones into MissedQuestions. It uses one of these lists as the question list's data source and
 * binds the detail labels to that same list, so the detail view follows the list selection. Each
 * selection change then refreshes the answer buttons, feedback images and figure buttons, which
 * are not data-bound. CurrentQuiz must be set before the form loads. Missed questions can also be
 * re-tested or saved as a study session.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;


namespace obvalor
{
	public class GradedQuizForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Pixel width of the widest chapter title, measured with the chart list's font at the end
		/// of Load; chart bars start 10 pixels to the right of it.
		/// </summary>
		private  int           widthOfWidestChapterTitle;
		private  ObvalorQuiz  currentQuiz;
		/// <summary>
		/// Load compares this with CONSTGRADEDQUIZFORMMODENORMAL (0) to show the time taken and
		/// with 1 to show "n/a"; any other value leaves the designer text in place.
		/// </summary>
		private  int           currentMode;
		public const int CONSTGRADEDQUIZFORMMODENORMAL = 0;
		public class ActivityMode
		{
			public const int REVIEW = 0;
		}
		/// <summary>
		/// Holds the figure window this form last opened; both view-figure handlers close it before
		/// opening a new one, so the form keeps at most one.
		/// </summary>
		private FigureForm figureForm;
		public  ObvalorQuiz CurrentQuiz 
		{
			get { return currentQuiz; }
			set { currentQuiz = value; }
		}
		
		
		public  int CurrentMode 
		{
			get { return currentMode; }
			set { currentMode = value; }
		}
		
		
		private int currentQuestionIndex;
		/// <summary>
		/// Index into whichever list lbQuestions currently shows. The setter does no range check,
		/// so callers such as btnNext_Click clamp it themselves.
		/// </summary>
		public int CurrentQuestionIndex
		{
			get { return currentQuestionIndex; }
			set 
			{
				currentQuestionIndex = value;
				OnCurrentQuestionIndexChanged();
			}
		}
		
		/// <summary>
		/// Named in the PropertyNameChanged pattern so that the SelectedIndex binding made in
		/// SetUpBindings is told when CurrentQuestionIndex changes and moves the list selection to
		/// match.
		/// </summary>
		public event EventHandler CurrentQuestionIndexChanged;
		protected virtual void OnCurrentQuestionIndexChanged()
		{
			if (CurrentQuestionIndexChanged != null)
			{
				CurrentQuestionIndexChanged( this, EventArgs.Empty );
			}
		}
		
		
		private ArrayList performanceChartItems;
		public ArrayList PerformanceChartItems 
		{
			get { return performanceChartItems; }
			set { performanceChartItems = value; }
		}
		
		
		private bool shouldShowQuizModeWidgets;
		public bool ShouldShowQuizModeWidgets
		{
			get { return shouldShowQuizModeWidgets; }
			set 
			{
				shouldShowQuizModeWidgets = value;
				OnShouldShowQuizModeWidgetsChanged();
			}
		}
		
		public event EventHandler ShouldShowQuizModeWidgetsChanged;
		protected virtual void OnShouldShowQuizModeWidgetsChanged()
		{
			if (ShouldShowQuizModeWidgetsChanged != null)
			{
				ShouldShowQuizModeWidgetsChanged( this, EventArgs.Empty );
			}
		}
		
		
		/// <summary>
		/// A new ArrayList filled in Load, in the quiz's order, holding the same question objects
		/// as CurrentQuiz.QuestionsUsed.
		/// </summary>
		private ArrayList allQuestions;
		public ArrayList AllQuestions 
		{
			get { return allQuestions; }
			set { allQuestions = value; }
		}
		
		
		/// <summary>
		/// Holds the questions for which userAnswerIsCorrect is false, as the same objects. It is
		/// the data source under Missed Only and becomes the question list of a saved study
		/// session.
		/// </summary>
		private ArrayList missedQuestions;
		public ArrayList MissedQuestions 
		{
			get { return missedQuestions; }
			set { missedQuestions = value; }
		}
		
		
		
		private System.Windows.Forms.TabControl GradedQuizTabControl;


		
		
		private System.Windows.Forms.TabPage QuestionDetailTab;
		private System.Windows.Forms.TabPage PerformanceChartTab;

		private System.Windows.Forms.TextBox txtQuestion;
		private System.Windows.Forms.TextBox txtExplanation;
		private System.Windows.Forms.ImageList ListViewImages;
		private System.Windows.Forms.Label lblNumberOfQuestionsText;
		private System.Windows.Forms.Label lblOverallScoreText;
		private System.Windows.Forms.Label lblNumberCorrectText;
		private System.Windows.Forms.Panel LowLegendPanel;
		private System.Windows.Forms.Label lblLowScore;
		private System.Windows.Forms.Panel MidLegendPanel;
		private System.Windows.Forms.Label lblMidScore;
		private System.Windows.Forms.Panel HighLegendPanel;
		private System.Windows.Forms.Label lblHighScore;
		private System.Windows.Forms.Panel FullLegendPanel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblAnswerC;
		private System.Windows.Forms.Label lblAnswerB;
		private System.Windows.Forms.Label lblAnswerA;
		private System.Windows.Forms.Label lblNumberOfQuestions;
		private System.Windows.Forms.Label lblPerfChartOverallScore;
		private System.Windows.Forms.Label lblPerfChartTimeTaken;
		private System.Windows.Forms.Label lblPerfChartNumberCorrect;
		private System.Windows.Forms.Label lblPerfChartTestDate;
		private System.Windows.Forms.Label lblPerfChartNumberOfQuestions;
		private System.Windows.Forms.RadioButton btnAnswerC;
		private System.Windows.Forms.RadioButton btnAnswerB;
		private System.Windows.Forms.RadioButton btnAnswerA;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.ListBox lbQuestions;
		private System.Windows.Forms.CheckBox cbMissedOnly;
		private System.Windows.Forms.PictureBox pbAnswerC;
		private System.Windows.Forms.PictureBox pbAnswerB;
		private System.Windows.Forms.PictureBox pbAnswerA;
		private System.Windows.Forms.ListBox lbPerformanceChart;
		private System.Windows.Forms.Label lblAsaqnum;

		private System.Windows.Forms.Label slblWELVALIXQuestionNumber;
		private System.Windows.Forms.Label slblTimeTaken;
		private System.Windows.Forms.Label slblTestDate;
		private System.Windows.Forms.Button btnSaveMissedQuestions;
		private System.Windows.Forms.Label slblReference;
		private System.Windows.Forms.Label lblReference;
		private System.Windows.Forms.Label slblSMKC;
		private System.Windows.Forms.Label lblSMKC;
		private System.Windows.Forms.Button btnViewFigures;
		private System.Windows.Forms.Button btnViewExplanationFigures;
		private System.Windows.Forms.Button btnRetestMissed;

		public  GradedQuizForm()
		{
			
			InitializeComponent();
		}
		
		/// <summary>
		/// Disposes the designer container, which owns the image list; base.Dispose handles the
		/// form and its child controls.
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
		
		/// <summary>
		/// Designer-built layout. The answer radio buttons have AutoCheck off, so clicking them
		/// never changes their state, and both list boxes are owner-drawn at a fixed item height.
		/// Next is the AcceptButton, so Enter advances.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GradedQuizForm));
			this.GradedQuizTabControl = new System.Windows.Forms.TabControl();
			this.QuestionDetailTab = new System.Windows.Forms.TabPage();
			this.btnViewFigures = new System.Windows.Forms.Button();
			this.slblReference = new System.Windows.Forms.Label();
			this.lblReference = new System.Windows.Forms.Label();
			this.slblSMKC = new System.Windows.Forms.Label();
			this.lblSMKC = new System.Windows.Forms.Label();
			this.slblWELVALIXQuestionNumber = new System.Windows.Forms.Label();
			this.lblAsaqnum = new System.Windows.Forms.Label();
			this.lbQuestions = new System.Windows.Forms.ListBox();
			this.btnAnswerC = new System.Windows.Forms.RadioButton();
			this.btnAnswerB = new System.Windows.Forms.RadioButton();
			this.btnAnswerA = new System.Windows.Forms.RadioButton();
			this.pbAnswerC = new System.Windows.Forms.PictureBox();
			this.pbAnswerB = new System.Windows.Forms.PictureBox();
			this.pbAnswerA = new System.Windows.Forms.PictureBox();
			this.lblAnswerC = new System.Windows.Forms.Label();
			this.lblAnswerB = new System.Windows.Forms.Label();
			this.lblAnswerA = new System.Windows.Forms.Label();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.txtExplanation = new System.Windows.Forms.TextBox();
			this.cbMissedOnly = new System.Windows.Forms.CheckBox();
			this.lblNumberOfQuestions = new System.Windows.Forms.Label();
			this.txtQuestion = new System.Windows.Forms.TextBox();
			this.btnSaveMissedQuestions = new System.Windows.Forms.Button();
			this.btnViewExplanationFigures = new System.Windows.Forms.Button();
			this.btnRetestMissed = new System.Windows.Forms.Button();
			this.PerformanceChartTab = new System.Windows.Forms.TabPage();
			this.lbPerformanceChart = new System.Windows.Forms.ListBox();
			this.FullLegendPanel = new System.Windows.Forms.Panel();
			this.HighLegendPanel = new System.Windows.Forms.Panel();
			this.lblHighScore = new System.Windows.Forms.Label();
			this.MidLegendPanel = new System.Windows.Forms.Panel();
			this.lblMidScore = new System.Windows.Forms.Label();
			this.LowLegendPanel = new System.Windows.Forms.Panel();
			this.lblLowScore = new System.Windows.Forms.Label();
			this.lblPerfChartOverallScore = new System.Windows.Forms.Label();
			this.lblPerfChartTimeTaken = new System.Windows.Forms.Label();
			this.lblPerfChartNumberCorrect = new System.Windows.Forms.Label();
			this.slblTimeTaken = new System.Windows.Forms.Label();
			this.lblNumberCorrectText = new System.Windows.Forms.Label();
			this.lblOverallScoreText = new System.Windows.Forms.Label();
			this.lblPerfChartTestDate = new System.Windows.Forms.Label();
			this.lblPerfChartNumberOfQuestions = new System.Windows.Forms.Label();
			this.slblTestDate = new System.Windows.Forms.Label();
			this.lblNumberOfQuestionsText = new System.Windows.Forms.Label();
			this.ListViewImages = new System.Windows.Forms.ImageList(this.components);
			this.GradedQuizTabControl.SuspendLayout();
			this.QuestionDetailTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbAnswerC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnswerB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnswerA)).BeginInit();
			this.PerformanceChartTab.SuspendLayout();
			this.FullLegendPanel.SuspendLayout();
			this.HighLegendPanel.SuspendLayout();
			this.MidLegendPanel.SuspendLayout();
			this.LowLegendPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// GradedQuizTabControl
			// 
			this.GradedQuizTabControl.Controls.Add(this.QuestionDetailTab);
			this.GradedQuizTabControl.Controls.Add(this.PerformanceChartTab);
			this.GradedQuizTabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GradedQuizTabControl.Location = new System.Drawing.Point(1, 13);
			this.GradedQuizTabControl.Name = "GradedQuizTabControl";
			this.GradedQuizTabControl.SelectedIndex = 0;
			this.GradedQuizTabControl.Size = new System.Drawing.Size(791, 560);
			this.GradedQuizTabControl.TabIndex = 0;
			// 
			// QuestionDetailTab
			// 
			this.QuestionDetailTab.BackColor = System.Drawing.Color.Transparent;
			this.QuestionDetailTab.Controls.Add(this.btnViewFigures);
			this.QuestionDetailTab.Controls.Add(this.slblReference);
			this.QuestionDetailTab.Controls.Add(this.lblReference);
			this.QuestionDetailTab.Controls.Add(this.slblSMKC);
			this.QuestionDetailTab.Controls.Add(this.lblSMKC);
			this.QuestionDetailTab.Controls.Add(this.slblWELVALIXQuestionNumber);
			this.QuestionDetailTab.Controls.Add(this.lblAsaqnum);
			this.QuestionDetailTab.Controls.Add(this.lbQuestions);
			this.QuestionDetailTab.Controls.Add(this.btnAnswerC);
			this.QuestionDetailTab.Controls.Add(this.btnAnswerB);
			this.QuestionDetailTab.Controls.Add(this.btnAnswerA);
			this.QuestionDetailTab.Controls.Add(this.pbAnswerC);
			this.QuestionDetailTab.Controls.Add(this.pbAnswerB);
			this.QuestionDetailTab.Controls.Add(this.pbAnswerA);
			this.QuestionDetailTab.Controls.Add(this.lblAnswerC);
			this.QuestionDetailTab.Controls.Add(this.lblAnswerB);
			this.QuestionDetailTab.Controls.Add(this.lblAnswerA);
			this.QuestionDetailTab.Controls.Add(this.btnNext);
			this.QuestionDetailTab.Controls.Add(this.btnPrevious);
			this.QuestionDetailTab.Controls.Add(this.txtExplanation);
			this.QuestionDetailTab.Controls.Add(this.cbMissedOnly);
			this.QuestionDetailTab.Controls.Add(this.lblNumberOfQuestions);
			this.QuestionDetailTab.Controls.Add(this.txtQuestion);
			this.QuestionDetailTab.Controls.Add(this.btnSaveMissedQuestions);
			this.QuestionDetailTab.Controls.Add(this.btnViewExplanationFigures);
			this.QuestionDetailTab.Controls.Add(this.btnRetestMissed);
			this.QuestionDetailTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.QuestionDetailTab.Location = new System.Drawing.Point(4, 24);
			this.QuestionDetailTab.Name = "QuestionDetailTab";
			this.QuestionDetailTab.Size = new System.Drawing.Size(783, 532);
			this.QuestionDetailTab.TabIndex = 0;
			this.QuestionDetailTab.Text = "Question Detail";
			// 
			// btnViewFigures
			// 
			this.btnViewFigures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnViewFigures.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnViewFigures.Location = new System.Drawing.Point(664, 6);
			this.btnViewFigures.Name = "btnViewFigures";
			this.btnViewFigures.Size = new System.Drawing.Size(104, 24);
			this.btnViewFigures.TabIndex = 69;
			this.btnViewFigures.Text = "View Figures";
			this.btnViewFigures.Click += new System.EventHandler(this.btnViewFigures_Click);
			// 
			// slblReference
			// 
			this.slblReference.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.slblReference.Location = new System.Drawing.Point(155, 352);
			this.slblReference.Name = "slblReference";
			this.slblReference.Size = new System.Drawing.Size(64, 16);
			this.slblReference.TabIndex = 63;
			this.slblReference.Text = "Reference:";
			this.slblReference.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblReference
			// 
			this.lblReference.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReference.Location = new System.Drawing.Point(226, 352);
			this.lblReference.Name = "lblReference";
			this.lblReference.Size = new System.Drawing.Size(181, 16);
			this.lblReference.TabIndex = 68;
			this.lblReference.Text = "reference";
			this.lblReference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// slblSMKC
			// 
			this.slblSMKC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.slblSMKC.Location = new System.Drawing.Point(427, 352);
			this.slblSMKC.Name = "slblSMKC";
			this.slblSMKC.Size = new System.Drawing.Size(84, 16);
			this.slblSMKC.TabIndex = 64;
			this.slblSMKC.Text = "AKTR Code:";
			this.slblSMKC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblSMKC
			// 
			this.lblSMKC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSMKC.Location = new System.Drawing.Point(511, 352);
			this.lblSMKC.Name = "lblSMKC";
			this.lblSMKC.Size = new System.Drawing.Size(147, 16);
			this.lblSMKC.TabIndex = 66;
			this.lblSMKC.Text = "lsc";
			this.lblSMKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// slblWELVALIXQuestionNumber
			// 
			this.slblWELVALIXQuestionNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.slblWELVALIXQuestionNumber.Location = new System.Drawing.Point(160, 12);
			this.slblWELVALIXQuestionNumber.Name = "slblWELVALIXQuestionNumber";
			this.slblWELVALIXQuestionNumber.Size = new System.Drawing.Size(128, 16);
			this.slblWELVALIXQuestionNumber.TabIndex = 51;
			this.slblWELVALIXQuestionNumber.Text = "WELVALIX Question Number:";
			this.slblWELVALIXQuestionNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblAsaqnum
			// 
			this.lblAsaqnum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAsaqnum.Location = new System.Drawing.Point(288, 12);
			this.lblAsaqnum.Name = "lblAsaqnum";
			this.lblAsaqnum.Size = new System.Drawing.Size(128, 16);
			this.lblAsaqnum.TabIndex = 50;
			this.lblAsaqnum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbQuestions
			// 
			this.lbQuestions.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbQuestions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbQuestions.ItemHeight = 16;
			this.lbQuestions.Location = new System.Drawing.Point(16, 32);
			this.lbQuestions.Name = "lbQuestions";
			this.lbQuestions.Size = new System.Drawing.Size(136, 436);
			this.lbQuestions.TabIndex = 49;
			this.lbQuestions.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbQuestions_DrawItem);
			this.lbQuestions.SelectedIndexChanged += new System.EventHandler(this.lbQuestions_SelectedIndexChanged);
			// 
			// btnAnswerC
			// 
			this.btnAnswerC.AutoCheck = false;
			this.btnAnswerC.BackColor = System.Drawing.SystemColors.Control;
			this.btnAnswerC.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerC.Location = new System.Drawing.Point(200, 274);
			this.btnAnswerC.Name = "btnAnswerC";
			this.btnAnswerC.Size = new System.Drawing.Size(40, 24);
			this.btnAnswerC.TabIndex = 48;
			this.btnAnswerC.Text = "C";
			this.btnAnswerC.UseVisualStyleBackColor = false;
			this.btnAnswerC.Click += new System.EventHandler(this.btnAnswerC_Click);
			// 
			// btnAnswerB
			// 
			this.btnAnswerB.AutoCheck = false;
			this.btnAnswerB.BackColor = System.Drawing.SystemColors.Control;
			this.btnAnswerB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerB.Location = new System.Drawing.Point(200, 219);
			this.btnAnswerB.Name = "btnAnswerB";
			this.btnAnswerB.Size = new System.Drawing.Size(40, 24);
			this.btnAnswerB.TabIndex = 47;
			this.btnAnswerB.Text = "B";
			this.btnAnswerB.UseVisualStyleBackColor = false;
			this.btnAnswerB.Click += new System.EventHandler(this.btnAnswerB_Click);
			// 
			// btnAnswerA
			// 
			this.btnAnswerA.AutoCheck = false;
			this.btnAnswerA.BackColor = System.Drawing.SystemColors.Control;
			this.btnAnswerA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnswerA.Location = new System.Drawing.Point(200, 160);
			this.btnAnswerA.Name = "btnAnswerA";
			this.btnAnswerA.Size = new System.Drawing.Size(40, 32);
			this.btnAnswerA.TabIndex = 46;
			this.btnAnswerA.Text = "A";
			this.btnAnswerA.UseVisualStyleBackColor = false;
			this.btnAnswerA.Click += new System.EventHandler(this.btnAnswerA_Click);
			// 
			// pbAnswerC
			// 
			this.pbAnswerC.Image = ((System.Drawing.Image)(resources.GetObject("pbAnswerC.Image")));
			this.pbAnswerC.Location = new System.Drawing.Point(168, 275);
			this.pbAnswerC.Name = "pbAnswerC";
			this.pbAnswerC.Size = new System.Drawing.Size(30, 30);
			this.pbAnswerC.TabIndex = 15;
			this.pbAnswerC.TabStop = false;
			// 
			// pbAnswerB
			// 
			this.pbAnswerB.Location = new System.Drawing.Point(168, 219);
			this.pbAnswerB.Name = "pbAnswerB";
			this.pbAnswerB.Size = new System.Drawing.Size(30, 30);
			this.pbAnswerB.TabIndex = 14;
			this.pbAnswerB.TabStop = false;
			// 
			// pbAnswerA
			// 
			this.pbAnswerA.Image = ((System.Drawing.Image)(resources.GetObject("pbAnswerA.Image")));
			this.pbAnswerA.Location = new System.Drawing.Point(168, 164);
			this.pbAnswerA.Name = "pbAnswerA";
			this.pbAnswerA.Size = new System.Drawing.Size(30, 30);
			this.pbAnswerA.TabIndex = 13;
			this.pbAnswerA.TabStop = false;
			// 
			// lblAnswerC
			// 
			this.lblAnswerC.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAnswerC.Location = new System.Drawing.Point(248, 274);
			this.lblAnswerC.Name = "lblAnswerC";
			this.lblAnswerC.Size = new System.Drawing.Size(488, 55);
			this.lblAnswerC.TabIndex = 9;
			this.lblAnswerC.Text = "answer c";
			// 
			// lblAnswerB
			// 
			this.lblAnswerB.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAnswerB.Location = new System.Drawing.Point(248, 219);
			this.lblAnswerB.Name = "lblAnswerB";
			this.lblAnswerB.Size = new System.Drawing.Size(488, 55);
			this.lblAnswerB.TabIndex = 8;
			this.lblAnswerB.Text = "answer b";
			// 
			// lblAnswerA
			// 
			this.lblAnswerA.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAnswerA.Location = new System.Drawing.Point(248, 168);
			this.lblAnswerA.Name = "lblAnswerA";
			this.lblAnswerA.Size = new System.Drawing.Size(488, 55);
			this.lblAnswerA.TabIndex = 7;
			this.lblAnswerA.Text = "answer a";
			// 
			// btnNext
			// 
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnNext.Location = new System.Drawing.Point(696, 488);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(72, 24);
			this.btnNext.TabIndex = 6;
			this.btnNext.Text = "Next";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnPrevious.Location = new System.Drawing.Point(616, 488);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(72, 24);
			this.btnPrevious.TabIndex = 5;
			this.btnPrevious.Text = "Previous";
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// txtExplanation
			// 
			this.txtExplanation.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtExplanation.Location = new System.Drawing.Point(160, 368);
			this.txtExplanation.Multiline = true;
			this.txtExplanation.Name = "txtExplanation";
			this.txtExplanation.ReadOnly = true;
			this.txtExplanation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtExplanation.Size = new System.Drawing.Size(608, 104);
			this.txtExplanation.TabIndex = 4;
			this.txtExplanation.Text = "explanation";
			// 
			// cbMissedOnly
			// 
			this.cbMissedOnly.BackColor = System.Drawing.SystemColors.Control;
			this.cbMissedOnly.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbMissedOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cbMissedOnly.Location = new System.Drawing.Point(16, 480);
			this.cbMissedOnly.Name = "cbMissedOnly";
			this.cbMissedOnly.Size = new System.Drawing.Size(104, 24);
			this.cbMissedOnly.TabIndex = 3;
			this.cbMissedOnly.Text = "Missed Only";
			this.cbMissedOnly.UseVisualStyleBackColor = false;
			this.cbMissedOnly.CheckedChanged += new System.EventHandler(this.cbMissedOnly_CheckedChanged);
			// 
			// lblNumberOfQuestions
			// 
			this.lblNumberOfQuestions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNumberOfQuestions.Location = new System.Drawing.Point(15, 15);
			this.lblNumberOfQuestions.Name = "lblNumberOfQuestions";
			this.lblNumberOfQuestions.Size = new System.Drawing.Size(114, 16);
			this.lblNumberOfQuestions.TabIndex = 2;
			this.lblNumberOfQuestions.Text = "000 Questions.";
			this.lblNumberOfQuestions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtQuestion
			// 
			this.txtQuestion.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtQuestion.Location = new System.Drawing.Point(160, 32);
			this.txtQuestion.Multiline = true;
			this.txtQuestion.Name = "txtQuestion";
			this.txtQuestion.ReadOnly = true;
			this.txtQuestion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtQuestion.Size = new System.Drawing.Size(608, 120);
			this.txtQuestion.TabIndex = 0;
			this.txtQuestion.Text = "question";
			// 
			// btnSaveMissedQuestions
			// 
			this.btnSaveMissedQuestions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveMissedQuestions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSaveMissedQuestions.Location = new System.Drawing.Point(280, 488);
			this.btnSaveMissedQuestions.Name = "btnSaveMissedQuestions";
			this.btnSaveMissedQuestions.Size = new System.Drawing.Size(152, 24);
			this.btnSaveMissedQuestions.TabIndex = 5;
			this.btnSaveMissedQuestions.Text = "Save Missed Questions";
			this.btnSaveMissedQuestions.Click += new System.EventHandler(this.btnSaveMissedQuestions_Click);
			// 
			// btnViewExplanationFigures
			// 
			this.btnViewExplanationFigures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnViewExplanationFigures.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnViewExplanationFigures.Location = new System.Drawing.Point(664, 343);
			this.btnViewExplanationFigures.Name = "btnViewExplanationFigures";
			this.btnViewExplanationFigures.Size = new System.Drawing.Size(104, 24);
			this.btnViewExplanationFigures.TabIndex = 69;
			this.btnViewExplanationFigures.Text = "View Figures";
			this.btnViewExplanationFigures.Click += new System.EventHandler(this.btnViewExplanationFigures_Click);
			// 
			// btnRetestMissed
			// 
			this.btnRetestMissed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRetestMissed.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRetestMissed.Location = new System.Drawing.Point(160, 488);
			this.btnRetestMissed.Name = "btnRetestMissed";
			this.btnRetestMissed.Size = new System.Drawing.Size(112, 24);
			this.btnRetestMissed.TabIndex = 5;
			this.btnRetestMissed.Text = "Re-Test Missed";
			this.btnRetestMissed.Click += new System.EventHandler(this.btnRetestMissed_Click);
			// 
			// PerformanceChartTab
			// 
			this.PerformanceChartTab.Controls.Add(this.lbPerformanceChart);
			this.PerformanceChartTab.Controls.Add(this.FullLegendPanel);
			this.PerformanceChartTab.Controls.Add(this.lblPerfChartOverallScore);
			this.PerformanceChartTab.Controls.Add(this.lblPerfChartTimeTaken);
			this.PerformanceChartTab.Controls.Add(this.lblPerfChartNumberCorrect);
			this.PerformanceChartTab.Controls.Add(this.slblTimeTaken);
			this.PerformanceChartTab.Controls.Add(this.lblNumberCorrectText);
			this.PerformanceChartTab.Controls.Add(this.lblOverallScoreText);
			this.PerformanceChartTab.Controls.Add(this.lblPerfChartTestDate);
			this.PerformanceChartTab.Controls.Add(this.lblPerfChartNumberOfQuestions);
			this.PerformanceChartTab.Controls.Add(this.slblTestDate);
			this.PerformanceChartTab.Controls.Add(this.lblNumberOfQuestionsText);
			this.PerformanceChartTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PerformanceChartTab.Location = new System.Drawing.Point(4, 24);
			this.PerformanceChartTab.Name = "PerformanceChartTab";
			this.PerformanceChartTab.Size = new System.Drawing.Size(783, 532);
			this.PerformanceChartTab.TabIndex = 1;
			this.PerformanceChartTab.Text = "Performance Chart";
			// 
			// lbPerformanceChart
			// 
			this.lbPerformanceChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbPerformanceChart.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbPerformanceChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbPerformanceChart.ItemHeight = 20;
			this.lbPerformanceChart.Location = new System.Drawing.Point(56, 120);
			this.lbPerformanceChart.Name = "lbPerformanceChart";
			this.lbPerformanceChart.Size = new System.Drawing.Size(672, 344);
			this.lbPerformanceChart.TabIndex = 15;
			this.lbPerformanceChart.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbPerformanceChart_DrawItem);
			// 
			// FullLegendPanel
			// 
			this.FullLegendPanel.Controls.Add(this.HighLegendPanel);
			this.FullLegendPanel.Controls.Add(this.MidLegendPanel);
			this.FullLegendPanel.Controls.Add(this.LowLegendPanel);
			this.FullLegendPanel.Location = new System.Drawing.Point(240, 480);
			this.FullLegendPanel.Name = "FullLegendPanel";
			this.FullLegendPanel.Size = new System.Drawing.Size(328, 40);
			this.FullLegendPanel.TabIndex = 14;
			// 
			// HighLegendPanel
			// 
			this.HighLegendPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
			this.HighLegendPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.HighLegendPanel.Controls.Add(this.lblHighScore);
			this.HighLegendPanel.Location = new System.Drawing.Point(216, 8);
			this.HighLegendPanel.Name = "HighLegendPanel";
			this.HighLegendPanel.Size = new System.Drawing.Size(104, 24);
			this.HighLegendPanel.TabIndex = 13;
			// 
			// lblHighScore
			// 
			this.lblHighScore.Location = new System.Drawing.Point(8, -1);
			this.lblHighScore.Name = "lblHighScore";
			this.lblHighScore.Size = new System.Drawing.Size(88, 23);
			this.lblHighScore.TabIndex = 0;
			this.lblHighScore.Text = "70% -100%";
			this.lblHighScore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MidLegendPanel
			// 
			this.MidLegendPanel.BackColor = System.Drawing.Color.Yellow;
			this.MidLegendPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MidLegendPanel.Controls.Add(this.lblMidScore);
			this.MidLegendPanel.Location = new System.Drawing.Point(112, 8);
			this.MidLegendPanel.Name = "MidLegendPanel";
			this.MidLegendPanel.Size = new System.Drawing.Size(104, 24);
			this.MidLegendPanel.TabIndex = 12;
			// 
			// lblMidScore
			// 
			this.lblMidScore.BackColor = System.Drawing.Color.Yellow;
			this.lblMidScore.Location = new System.Drawing.Point(8, -1);
			this.lblMidScore.Name = "lblMidScore";
			this.lblMidScore.Size = new System.Drawing.Size(88, 23);
			this.lblMidScore.TabIndex = 0;
			this.lblMidScore.Text = "50% - 69.9%";
			this.lblMidScore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LowLegendPanel
			// 
			this.LowLegendPanel.BackColor = System.Drawing.Color.Red;
			this.LowLegendPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LowLegendPanel.Controls.Add(this.lblLowScore);
			this.LowLegendPanel.Location = new System.Drawing.Point(8, 8);
			this.LowLegendPanel.Name = "LowLegendPanel";
			this.LowLegendPanel.Size = new System.Drawing.Size(104, 24);
			this.LowLegendPanel.TabIndex = 11;
			// 
			// lblLowScore
			// 
			this.lblLowScore.Location = new System.Drawing.Point(8, -1);
			this.lblLowScore.Name = "lblLowScore";
			this.lblLowScore.Size = new System.Drawing.Size(88, 23);
			this.lblLowScore.TabIndex = 0;
			this.lblLowScore.Text = "0% - 49.9%";
			this.lblLowScore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPerfChartOverallScore
			// 
			this.lblPerfChartOverallScore.Location = new System.Drawing.Point(398, 91);
			this.lblPerfChartOverallScore.Name = "lblPerfChartOverallScore";
			this.lblPerfChartOverallScore.Size = new System.Drawing.Size(100, 19);
			this.lblPerfChartOverallScore.TabIndex = 10;
			this.lblPerfChartOverallScore.Text = "100.00%";
			this.lblPerfChartOverallScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPerfChartTimeTaken
			// 
			this.lblPerfChartTimeTaken.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPerfChartTimeTaken.Location = new System.Drawing.Point(552, 56);
			this.lblPerfChartTimeTaken.Name = "lblPerfChartTimeTaken";
			this.lblPerfChartTimeTaken.Size = new System.Drawing.Size(176, 23);
			this.lblPerfChartTimeTaken.TabIndex = 9;
			this.lblPerfChartTimeTaken.Text = "00:00:00";
			this.lblPerfChartTimeTaken.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPerfChartNumberCorrect
			// 
			this.lblPerfChartNumberCorrect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPerfChartNumberCorrect.Location = new System.Drawing.Point(288, 56);
			this.lblPerfChartNumberCorrect.Name = "lblPerfChartNumberCorrect";
			this.lblPerfChartNumberCorrect.Size = new System.Drawing.Size(96, 23);
			this.lblPerfChartNumberCorrect.TabIndex = 8;
			this.lblPerfChartNumberCorrect.Text = "1000";
			this.lblPerfChartNumberCorrect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// slblTimeTaken
			// 
			this.slblTimeTaken.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.slblTimeTaken.Location = new System.Drawing.Point(460, 56);
			this.slblTimeTaken.Name = "slblTimeTaken";
			this.slblTimeTaken.Size = new System.Drawing.Size(80, 23);
			this.slblTimeTaken.TabIndex = 7;
			this.slblTimeTaken.Text = "Time Taken:";
			this.slblTimeTaken.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblNumberCorrectText
			// 
			this.lblNumberCorrectText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNumberCorrectText.Location = new System.Drawing.Point(181, 56);
			this.lblNumberCorrectText.Name = "lblNumberCorrectText";
			this.lblNumberCorrectText.Size = new System.Drawing.Size(104, 23);
			this.lblNumberCorrectText.TabIndex = 6;
			this.lblNumberCorrectText.Text = "Number Correct:";
			this.lblNumberCorrectText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOverallScoreText
			// 
			this.lblOverallScoreText.Location = new System.Drawing.Point(263, 92);
			this.lblOverallScoreText.Name = "lblOverallScoreText";
			this.lblOverallScoreText.Size = new System.Drawing.Size(129, 17);
			this.lblOverallScoreText.TabIndex = 4;
			this.lblOverallScoreText.Text = "Overall Score:";
			this.lblOverallScoreText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPerfChartTestDate
			// 
			this.lblPerfChartTestDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPerfChartTestDate.Location = new System.Drawing.Point(552, 24);
			this.lblPerfChartTestDate.Name = "lblPerfChartTestDate";
			this.lblPerfChartTestDate.Size = new System.Drawing.Size(176, 23);
			this.lblPerfChartTestDate.TabIndex = 3;
			this.lblPerfChartTestDate.Text = "05/20/05";
			this.lblPerfChartTestDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPerfChartNumberOfQuestions
			// 
			this.lblPerfChartNumberOfQuestions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPerfChartNumberOfQuestions.Location = new System.Drawing.Point(288, 24);
			this.lblPerfChartNumberOfQuestions.Name = "lblPerfChartNumberOfQuestions";
			this.lblPerfChartNumberOfQuestions.Size = new System.Drawing.Size(96, 23);
			this.lblPerfChartNumberOfQuestions.TabIndex = 2;
			this.lblPerfChartNumberOfQuestions.Text = "1000";
			this.lblPerfChartNumberOfQuestions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// slblTestDate
			// 
			this.slblTestDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.slblTestDate.Location = new System.Drawing.Point(472, 24);
			this.slblTestDate.Name = "slblTestDate";
			this.slblTestDate.Size = new System.Drawing.Size(80, 23);
			this.slblTestDate.TabIndex = 1;
			this.slblTestDate.Text = "Test Date:";
			this.slblTestDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblNumberOfQuestionsText
			// 
			this.lblNumberOfQuestionsText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNumberOfQuestionsText.Location = new System.Drawing.Point(152, 24);
			this.lblNumberOfQuestionsText.Name = "lblNumberOfQuestionsText";
			this.lblNumberOfQuestionsText.Size = new System.Drawing.Size(136, 23);
			this.lblNumberOfQuestionsText.TabIndex = 0;
			this.lblNumberOfQuestionsText.Text = "Number of Questions:";
			this.lblNumberOfQuestionsText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ListViewImages
			// 
			this.ListViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ListViewImages.ImageStream")));
			this.ListViewImages.TransparentColor = System.Drawing.Color.Transparent;
			this.ListViewImages.Images.SetKeyName(0, "");
			this.ListViewImages.Images.SetKeyName(1, "");
			// 
			// GradedQuizForm
			// 
			this.AcceptButton = this.btnNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.GradedQuizTabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "GradedQuizForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Graded Quiz";
			this.Activated += new System.EventHandler(this.GradedQuizForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GradedQuizForm_Closing);
			this.Load += new System.EventHandler(this.GradedQuizForm_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GradedQuizForm_KeyDown);
			this.GradedQuizTabControl.ResumeLayout(false);
			this.QuestionDetailTab.ResumeLayout(false);
			this.QuestionDetailTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbAnswerC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnswerB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAnswerA)).EndInit();
			this.PerformanceChartTab.ResumeLayout(false);
			this.FullLegendPanel.ResumeLayout(false);
			this.HighLegendPanel.ResumeLayout(false);
			this.MidLegendPanel.ResumeLayout(false);
			this.LowLegendPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Builds both question lists, binds the detail tab to the full list and fills the summary
		/// labels. It then loads the chart items and measures their titles, so the chart layout is
		/// known before it is drawn.
		/// </summary>
		private void GradedQuizForm_Load(object sender, EventArgs e)
		{
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			
			AllQuestions = new ArrayList();
			foreach( PWQuestion q in CurrentQuiz.QuestionsUsed )
			{
				AllQuestions.Add( q );	
			}
			
			MissedQuestions = new ArrayList();
			foreach( PWQuestion q in CurrentQuiz.QuestionsUsed )
			{
				if( q.userAnswerIsCorrect() == false )
				{
					MissedQuestions.Add( q );		
				}
			}
			
			// The data source must be set before SetUpBindings, because every detail binding takes
			// lbQuestions.DataSource as its list.
			this.lbQuestions.DataSource = AllQuestions;
			this.lbQuestions.DisplayMember = "QuestionNumberString";
			CurrentQuestionIndex = 0;
			SetUpBindings();
			
			lblNumberOfQuestions.Text =  CurrentQuiz.NumberOfQuestions.ToString() + " Questions.";
			
			
			lblPerfChartNumberOfQuestions.Text = CurrentQuiz.NumberOfQuestions.ToString();
			lblPerfChartNumberCorrect.Text = CurrentQuiz.numberOfQuestionsAnsweredCorrectly().ToString();
			lblPerfChartTestDate.Text = CurrentQuiz.StartTime.ToShortDateString();
			lblPerfChartOverallScore.Text = CurrentQuiz.scoreAsPercentage();
			
			if( CurrentMode == CONSTGRADEDQUIZFORMMODENORMAL )
			{
				lblPerfChartTimeTaken.Text = CurrentQuiz.timeTakenAsHMS();
			} 
			else if( CurrentMode == 1 ) 
			{
				lblPerfChartTimeTaken.Text = "n/a";
			}
			
			// With Missed Only unchecked here, the next call reads AllQuestions[0]; a quiz with no
			// questions would make that index throw.
			CurrentQuestionIndex = 0;
			
			SelectAnswerButtonBasedOnUserAnswerForQuestion();
			
			// The chart items come from the quiz's graded descriptor XML, not from the question
			// lists.
			PerformanceChartItems = PerformanceHistoryUtilities.PerformanceChartItemsForQuizDescriptor( CurrentQuiz.GradedQuizDescriptorXML() );
			
			lbPerformanceChart.DataSource =  PerformanceChartItems;
			lbPerformanceChart.DisplayMember = "ChapTitle";
			
			widthOfWidestChapterTitle = WidthOfLongestChapterTitleString();
		}
		
		
		/// <summary>
		/// Every detail binding uses the same list object as lbQuestions, so all of them share one
		/// CurrencyManager, and moving the list selection makes every label show that question's
		/// properties. Adding a second binding to the same control property throws, so this must
		/// follow ClearBindings whenever it is run again.
		/// </summary>
		private void SetUpBindings()
		{
			// bindings for the question detail tab
			
			// lbQuestions.SelectedIndex <=> this.CurrentQuestionIndex
			lbQuestions.DataBindings.Add( "SelectedIndex", this, "CurrentQuestionIndex" ); 
			
			lblAsaqnum.DataBindings.Add(new Binding("Text", lbQuestions.DataSource, "Asaqnum", true ));
			txtQuestion.DataBindings.Add(new Binding("Text", lbQuestions.DataSource, "Question", true ));
			lblAnswerA.DataBindings.Add(new Binding("Text", lbQuestions.DataSource, "AnswerA", true ));
			lblAnswerB.DataBindings.Add(new Binding("Text", lbQuestions.DataSource, "AnswerB", true ));
			lblAnswerC.DataBindings.Add(new Binding("Text", lbQuestions.DataSource, "AnswerC", true ));
			
			lblReference.DataBindings.Add(new Binding("Text", lbQuestions.DataSource, "Reference", true ));
			lblSMKC.DataBindings.Add(new Binding("Text", lbQuestions.DataSource, "Smkc", true ));
			
			txtExplanation.DataBindings.Add(new Binding("Text", lbQuestions.DataSource, "Explanation", true ));
			
			// don't need to bind the btnAnswer's b/c they will be set to checked via the call to SelectAnswerButtonBasedOnUserAnswerForQuestion(), and the Button Click events set focus to the lbQuestions control	
		}
		
		/// <summary>
		/// Removes every binding SetUpBindings adds, so the bindings can be rebuilt against a new
		/// data source or dropped when the form closes.
		/// </summary>
		private void ClearBindings()
		{
			this.lbQuestions.DataBindings.Clear();
			
			lblAsaqnum.DataBindings.Clear();
			txtQuestion.DataBindings.Clear();
			lblAnswerA.DataBindings.Clear();
			lblAnswerB.DataBindings.Clear();
			lblAnswerC.DataBindings.Clear();
			txtExplanation.DataBindings.Clear();
			lblReference.DataBindings.Clear();
			lblSMKC.DataBindings.Clear();
		}
		
		/// <summary>
		/// Rebuilds the chart items from the descriptor instead of using PerformanceChartItems.
		/// Takes score, date, time and database names from a QuizInfoObject parsed from the same
		/// descriptor, and the title from the quiz's Name. Printing runs only if the dialog returns
		/// OK, and print exceptions are shown in a message box rather than thrown.
		/// </summary>
		public void PrintPerformanceChart() 
		{
			// create and show the print dialog menu and then print
			
			// create the printing class
			PerformanceChartPrinter performanceChartPrinter = new PerformanceChartPrinter();
			
			ArrayList performanceChartItems = new ArrayList();
			performanceChartItems = PerformanceHistoryUtilities.PerformanceChartItemsForQuizDescriptor( this.CurrentQuiz.GradedQuizDescriptorXML() );
			
			QuizInfoObject qio = QuizDescriptorUtilities.QuizInfoObjectFromQuizDescriptor( this.CurrentQuiz.GradedQuizDescriptorXML() );
			performanceChartPrinter.QuizTitle = this.CurrentQuiz.Name;
			performanceChartPrinter.Score = qio.ScoreAsPercentage;
			performanceChartPrinter.QuizDateString = qio.TestDate;
			performanceChartPrinter.TimeTakenString = qio.TimeTakenAsHMS;
			performanceChartPrinter.DatabaseName = qio.QuestionDatabaseFileNamesString;
			performanceChartPrinter.PerformanceChartItems = performanceChartItems;
			
			// create the print window
			PrintDialog printDialog = new PrintDialog();
			printDialog.Document = performanceChartPrinter.pd;
			
			if( printDialog.ShowDialog() == DialogResult.OK ) 
			{
				try 
				{
					performanceChartPrinter.pd.Print();
				}
				catch(Exception ex) 
				{
					MessageBox.Show( "Print error: " + ex.Message );
				}
			}
		}
		
		/// <summary>
		/// Unchecks all three buttons, then checks the one matching the user's answer. Any value
		/// other than "A", "B" or "C", including null, leaves all three unchecked. Since AutoCheck
		/// is off, this is the only place their state changes.
		/// </summary>
		private void SelectAnswerButtonBasedOnUserAnswerForQuestion() 
		{
			string answer = CurrentQuestionBasedOnViewMode().UserAnswer;
			
			btnAnswerA.Checked = false;
			btnAnswerB.Checked = false;
			btnAnswerC.Checked = false;
			
			switch( answer )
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
		/// Builds a map from choice letter to embedded image name. For a correct answer only the
		/// user's letter gets the check mark. For a wrong one the correct letter gets the check and
		/// the user's letter the X. For example, with correct "C" and user "A", A shows the X, B
		/// shows nothing and C shows the check. A user answer other than A, B or C adds a key no
		/// picture box reads, so only the check appears.
		/// </summary>
		private void SetFeedbackImagesForAnswerChoices()
		{
			StringDictionary imageDict = new StringDictionary();
			imageDict[ "A" ] = "";  // empty string means no image
			imageDict[ "B" ] = "";
			imageDict[ "C" ] = "";
			
			int index = lbQuestions.SelectedIndex;
			// Reads the question from lbQuestions rather than from CurrentQuestionBasedOnViewMode;
			// both give the same item while the index and data source agree.
			PWQuestion pwq = (PWQuestion)lbQuestions.Items[ index ];
			
			if( pwq.userAnswerIsCorrect() == true ) 
			{
				imageDict[ pwq.UserAnswer ] = "EmbeddedImages.greencheckmark.png";
			}
			else
			{
				imageDict[ pwq.CorrectChoice ] = "EmbeddedImages.greencheckmark.png";
				imageDict[ pwq.UserAnswer ] = "EmbeddedImages.redxmark.png";
			}
			
			
			// Disposes the previous images, including the designer resource images on the first
			// call, because a fresh Bitmap is created below for each shown mark.
			foreach( PictureBox pb in new PictureBox[] { pbAnswerA, pbAnswerB, pbAnswerC } )
			{
				if( pb.Image != null )
				{
					pb.Image.Dispose();
				}
			}
			pbAnswerA.Image = null;
			pbAnswerB.Image = null;
			pbAnswerC.Image = null;
			
			Image image = null;
			
			string path = imageDict[ "A" ];
			
			if( path.Length > 0 ) 
			{
				// Bitmap(Type, string) loads a manifest resource whose name is prefixed with this
				// type's namespace.
				image = new Bitmap( this.GetType(), path );
				pbAnswerA.Image = image;
			} 
			
			path = imageDict[ "B" ];
			
			if( path.Length > 0 ) 
			{
				image = new Bitmap( this.GetType(), path );
				pbAnswerB.Image = image;
			} 
			
			path = imageDict[ "C" ];
			
			if( path.Length > 0 ) 
			{
				image = new Bitmap( this.GetType(), path );
				pbAnswerC.Image = image;
			} 
		}
		
		/// <summary>
		/// Shows the button only when the question's Faa_figure string is non-empty.
		/// </summary>
		private void SetViewFiguresButtonVisibility()
		{
			PWQuestion question = CurrentQuestionBasedOnViewMode();
			string figNamesString = question.Faa_figure;
			
			if( figNamesString.Length > 0 ) 
			{
				btnViewFigures.Visible = true;
			} 
			else 
			{
				btnViewFigures.Visible = false;
			}
		}
		
		/// <summary>
		/// Same rule as SetViewFiguresButtonVisibility, applied to ExplanationFigure and its own
		/// button.
		/// </summary>
		private void SetViewExplanationFiguresButtonVisibility()
		{
			PWQuestion question = CurrentQuestionBasedOnViewMode();
			string figNamesString = question.ExplanationFigure;
			
			if( figNamesString.Length > 0 ) 
			{
				btnViewExplanationFigures.Visible = true;
			} 
			else 
			{
				btnViewExplanationFigures.Visible = false;
			}
		}
		
		
		/// <summary>
		/// Chooses the list by the checkbox, not by lbQuestions, so the checkbox state and the list
		/// box data source must change together, as they do in cbMissedOnly_CheckedChanged. An
		/// index outside the chosen list throws.
		/// </summary>
		private PWQuestion CurrentQuestionBasedOnViewMode()
		{
			PWQuestion pwq;
			
			if( cbMissedOnly.Checked == true ) 
			{
				pwq = (PWQuestion)MissedQuestions[ CurrentQuestionIndex ];
			} 
			else 
			{
				pwq = (PWQuestion)AllQuestions[ CurrentQuestionIndex ];	
			}
			
			return pwq;
		}
		
		#region control event handling functions

		/// <summary>
		/// Stops at the last item without wrapping; with one item the limit is 0 and nothing moves.
		/// The index change reaches lbQuestions through the binding, and its SelectedIndexChanged
		/// handler refreshes the rest.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			int upperIndexLimit = lbQuestions.Items.Count - 1;
			
			if( CurrentQuestionIndex < upperIndexLimit ) 
			{
				CurrentQuestionIndex++;				
			}
			
			// Focus goes back to the list so keyboard navigation keeps working after a button
			// click.
			lbQuestions.Focus();
		}
		
		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			if( CurrentQuestionIndex > 0 ) 
			{
				CurrentQuestionIndex--;		
			}
			lbQuestions.Focus();
		}

		/// <summary>
		/// With AutoCheck off the click changes nothing; it only returns focus to the list.
		/// </summary>
		private void btnAnswerA_Click(object sender, System.EventArgs e)
		{
			lbQuestions.Focus();	
		}

		private void btnAnswerB_Click(object sender, System.EventArgs e)
		{
			lbQuestions.Focus();
		}

		private void btnAnswerC_Click(object sender, System.EventArgs e)
		{
			lbQuestions.Focus();
		}

		/// <summary>
		/// Returns early when every answer is correct. Checking Missed Only first runs
		/// cbMissedOnly_CheckedChanged, which switches the list to the missed questions. The new
		/// quiz gets a fresh ID and is given this form's MissedQuestions list object itself, not
		/// copies.
		/// </summary>
		private void btnSaveMissedQuestions_Click(object sender, System.EventArgs e)
		{
			// save the missed questions
			if( CurrentQuiz.numberOfQuestionsAnsweredCorrectly() == CurrentQuiz.NumberOfQuestions ) 
			{
				MessageBox.Show( "There are no missed questions." );
				return;	
			}

			this.cbMissedOnly.Checked = true;
			
			// create a new quiz from the CurrentQuiz
			ObvalorQuiz newStudySessionQuiz = new ObvalorQuiz( CurrentQuiz );
			
			newStudySessionQuiz.IsCustomQuiz = true;
			newStudySessionQuiz.UniqueID = Guid.NewGuid().ToString();
			newStudySessionQuiz.QuestionsUsed = this.MissedQuestions;
			
			string name = "";
			// For example, a user-defined name "Practice 1" becomes "Practice 1 missed questions";
			// with an empty user-defined name the quiz Name is used instead.
			if( newStudySessionQuiz.UserDefinedName.Length > 0 ) 
			{
				name = newStudySessionQuiz.UserDefinedName + " missed questions";
			} 
			else 
			{
				name = newStudySessionQuiz.Name + " missed questions";
			}

			QuizSaverForm qsForm = new QuizSaverForm();
			qsForm.SaveMode = "Study Session";
			qsForm.QuizUserDefinedName = name;
			
			qsForm.QuizDescriptorToSave = newStudySessionQuiz.StudySessionDescriptorXML();
			
			// The saver window is shown without blocking, so this method returns before anything
			// is saved.
			qsForm.MdiParent = AppController.SharedInstance();
			qsForm.Show();
		}

		private void btnRetestMissed_Click(object sender, System.EventArgs e)
		{
			if( CurrentQuiz.numberOfQuestionsAnsweredCorrectly() == CurrentQuiz.NumberOfQuestions ) 
			{
				MessageBox.Show( "There are no missed questions." );
				return;	
			}
			
			this.cbMissedOnly.Checked = true;
			
			// create a new quiz from the CurrentQuiz
			ObvalorQuiz obvalorQuiz = new ObvalorQuiz( CurrentQuiz );			// fill it in with attributes of the current quiz
			obvalorQuiz.IsCustomQuiz = true;										// set it to a custom quiz
			obvalorQuiz.UniqueID = Guid.NewGuid().ToString();						// give it a unique ID
			string strUserDefinedName = string.Format( "Missed Questions from {0}", obvalorQuiz.Name );
			obvalorQuiz.UserDefinedName = strUserDefinedName;						// report it as such on graded quiz screen
			obvalorQuiz.QuestionsUsed = new ArrayList();							// set the questions to copies of the missed questions, so that
			foreach( PWQuestion q in this.MissedQuestions )							// renumbering and resetting them leaves this graded quiz as it was
			{
				obvalorQuiz.QuestionsUsed.Add( new PWQuestion( q ) );
			}
			obvalorQuiz.StartTime = System.DateTime.Now;							// its time is counted from now, as a stored quiz's is
			// The retest's deadline is counted from now: with MinutesAllowed of 30, it expires 30
			// minutes after this line runs.
			obvalorQuiz.ExpireTime = obvalorQuiz.StartTime.AddMinutes(obvalorQuiz.MinutesAllowed);
			
			// Renumbering and the test map act only on the copies, leaving this form's questions
			// and their numbers unchanged.
			QuestionDatabaseMiner.AssignQuizRelativeQuestionNumbering( obvalorQuiz.QuestionsUsed );
			obvalorQuiz.CreateTestMapFromQuestionsUsed();
			
			QuizForm quizForm = new QuizForm();
			
			quizForm.CurrentQuiz = obvalorQuiz;
			// Answers are reset after the quiz is assigned, so the quiz form starts with none of
			// the copied answers.
			quizForm.ResetAnswers();
			quizForm.MdiParent = AppController.gMdiParent;
			quizForm.Show();
			AppController.gNotificationCenter.QuizWindowOpened_uniqueID(this, obvalorQuiz.UniqueID);
		}
		
		
		
		/// <summary>
		/// Copies the list selection into CurrentQuestionIndex, then refreshes the widgets that are
		/// not data-bound, all of which read the question chosen by that index.
		/// </summary>
		private void lbQuestions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CurrentQuestionIndex = lbQuestions.SelectedIndex;
			SelectAnswerButtonBasedOnUserAnswerForQuestion();
			SetFeedbackImagesForAnswerChoices();
			SetViewFiguresButtonVisibility();
			SetViewExplanationFiguresButtonVisibility();
		}
		
		/// <summary>
		/// Draws each question number 20 pixels in from the left, leaving room for a 14 by 14 check
		/// or X mark drawn at the item's left edge. Marked questions are drawn in blue. Each call
		/// loads the mark from resources and disposes it after drawing.
		/// </summary>
		private void lbQuestions_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// fill the background
			e.DrawBackground();
			
			// configure the appearance
			Font font = e.Font;
			PWQuestion pwq = (PWQuestion)lbQuestions.Items[e.Index];
			Color color = e.ForeColor;
			
			if( pwq.userAnswerIsMarked() == true ) 
			{
				color = Color.Blue;
			} 
			
			// draw the question number string
			using (Brush brush = new SolidBrush(color)) 
			{
				// adjust the bounds to account for image
				Rectangle bounds = e.Bounds;
				bounds.Offset( 20, 0 );
				e.Graphics.DrawString( pwq.QuestionNumberString, font, brush, bounds );
			}
			
			
			Bitmap image;
			
			image = null;
			if( pwq.userAnswerIsCorrect() == true ) 
			{
				image = new Bitmap( this.GetType(), "EmbeddedImages.greencheckmark.png" );
			} 
			else 
			{
				image = new Bitmap( this.GetType(), "EmbeddedImages.redxmark.png" );
			}
			
			e.Graphics.DrawImage( image, e.Bounds.X, e.Bounds.Y, 14, 14 );
			image.Dispose();
			
			// draw the focus rectangle
			e.DrawFocusRectangle();
		}
		
		/// <summary>
		/// Keeps keyboard focus on the question list whenever the form becomes active.
		/// </summary>
		private void GradedQuizForm_Activated(object sender, System.EventArgs e)
		{
			this.lbQuestions.Focus();
		}

		private void GradedQuizForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		
		
		/// <summary>
		/// Drops the detail bindings before the form closes.
		/// </summary>
		private void GradedQuizForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ClearBindings();
		}

		
		
		#endregion

		/// <summary>
		/// When every answer is correct, checking the box shows a message and unchecks it. That
		/// runs this handler again with Checked false, and it returns at the same guard.
		/// </summary>
		private void cbMissedOnly_CheckedChanged(object sender, System.EventArgs e)
		{
			if( CurrentQuiz.numberOfQuestionsAnsweredCorrectly() == CurrentQuiz.NumberOfQuestions ) 
			{
				if( cbMissedOnly.Checked == true ) 
				{
					MessageBox.Show( "There are no missed questions." );
					cbMissedOnly.Checked = false;
				}
				return;	
			}

			
			if( cbMissedOnly.Checked == true ) 
			{
				// The index is reset before the data source is swapped so it stays valid in the
				// new, possibly shorter list: at index 40 of 50 with 5 missed, index 40 would be
				// out of range.
				CurrentQuestionIndex = 0;
				lbQuestions.DataSource = this.MissedQuestions;
				lbQuestions.DisplayMember = "QuestionNumberString";
				lblNumberOfQuestions.Text = MissedQuestions.Count.ToString() + " Questions.";
				// The old bindings point at the previous list object, so they are cleared and
				// rebuilt against the new one.
				ClearBindings();
				SetUpBindings();
			} 
			else 
			{
				CurrentQuestionIndex = 0;
				lbQuestions.DataSource = this.AllQuestions;
				lbQuestions.DisplayMember = "QuestionNumberString";
				lblNumberOfQuestions.Text = AllQuestions.Count.ToString() + " Questions.";
				ClearBindings();
				SetUpBindings();
			}
			
			lbQuestions.Focus();
		}
		
		
		/// <summary>
		/// Measures each chapter title with the chart list's font and keeps the largest width,
		/// truncated to whole pixels. It returns 0 when there are no items.
		/// </summary>
		private int WidthOfLongestChapterTitleString()
		{
			int width = 0;
			
			Graphics g = this.CreateGraphics();
			
			// iterate through all the dictionaries looking for chapter to be the longest
			foreach( PerformanceChartItem pci in this.PerformanceChartItems ) 
			{
				SizeF sizeF = g.MeasureString( pci.ChapTitle, lbPerformanceChart.Font );

				int w = (int)sizeF.Width;

				if( w > width ) 
				{
					width = w;
				}
			}
			g.Dispose();
			
			return width;
		}
		
		/// <summary>
		/// Each row has a white background and the chapter title. A bar starts 10 pixels past the
		/// widest title and grows up to 200 pixels in proportion to the score. The fraction sits
		/// 210 pixels after the bar's start, and the percentage 50 pixels after that. With a widest
		/// title of 150, these start at 160, 370 and 420.
		/// </summary>
		private void lbPerformanceChart_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// fill the background
			using (Brush brush = new SolidBrush(Color.White)) 
			{
				e.Graphics.FillRectangle( brush, e.Bounds );
			}
			
			PerformanceChartItem performanceChartItem = (PerformanceChartItem)lbPerformanceChart.Items[e.Index];
			
			// draw the chapter name
			using (Brush brush = new SolidBrush(Color.Black)) 
			{
				e.Graphics.DrawString( performanceChartItem.ChapTitle, e.Font, brush, e.Bounds );
			}

			
			// draw a colored bar representing grade
			// coordinates of left end of bar
			Rectangle rect = e.Bounds;
			
			// move to bar starting point
			int leftAdjustment = 10;
			int offset = widthOfWidestChapterTitle + leftAdjustment;
			rect.Offset( offset, 0 );
			
			// calculate the fraction of perfection as a percentage
			double percentRight = ((double)performanceChartItem.NumCorrect / (double)performanceChartItem.NumPossible) * 100;
			
			
			Color color;
			
			// Above 69.9 percent is green and above 49.9 is yellow; everything else is red. For
			// example, 7 of 10 gives 70 percent, which is green with a 140-pixel bar.
			if( percentRight > 69.9 ) 
			{
				color = Color.Green;
			} 
			else if( percentRight > 49.9 ) 
			{
				color = Color.Yellow;
			} 
			else 
			{
				color = Color.Red;
			}

			
			int barMaxLength = 200; // 200 pixels
			
			int lengthOfBar;
			
			lengthOfBar = (int)(percentRight / 100.0 * barMaxLength);
			
			// A score of zero would give a zero-length bar; it is widened to 1 pixel so the
			// outline still shows.
			if( lengthOfBar == 0 ) {
				lengthOfBar = 1;
			}
			
			using (Brush brush = new SolidBrush(color)) 
			{
				e.Graphics.FillRectangle( brush, rect.X, rect.Y, lengthOfBar, 14 );
			}
			
			using (Pen pen = new Pen(Color.Black)) 
			{
				e.Graphics.DrawRectangle( pen, rect.X, rect.Y, lengthOfBar, 14 );
			}

			// draw the score as a fraction of the maximum
			string s1 = String.Format( "{0}/{1}", performanceChartItem.NumCorrect, performanceChartItem.NumPossible );

			rect = e.Bounds;
			offset += barMaxLength + leftAdjustment;
			rect.Offset( offset, 0 );
			
			using (Brush brush = new SolidBrush(Color.Black)) 
			{
				e.Graphics.DrawString( s1, e.Font, brush, rect );
			}
			
			// draw the percentage right

			String s2 = String.Format( "{0} %", percentRight.ToString("0.00") );
			
			offset += 50;
			
			rect = e.Bounds;
			rect.Offset( offset, 0 );
			
			using (Brush brush = new SolidBrush(Color.Black)) 
			{
				e.Graphics.DrawString( s2, e.Font, brush, rect );
			}			
		}
		
		/// <summary>
		/// Replaces any open figure window with a new one inside the MDI parent, passing the
		/// current question's Faa_figure string and the quiz name.
		/// </summary>
		private void btnViewFigures_Click(object sender, System.EventArgs e)
		{
			if( figureForm != null )
			{
				figureForm.Close();
				figureForm = null;
			}
			
			if( figureForm == null )
			{
				figureForm = new FigureForm();
				figureForm.MdiParent = AppController.gMdiParent;
			}
			
			
			PWQuestion question = CurrentQuestionBasedOnViewMode();
			string figNamesString = question.Faa_figure;
			
			figureForm.FigNamesString = figNamesString;
			figureForm.TestName = CurrentQuiz.Name;
			figureForm.Show();
		}
		
		/// <summary>
		/// Uses the same figureForm field as btnViewFigures_Click, so opening explanation figures
		/// closes any question-figure window, and the reverse.
		/// </summary>
		private void btnViewExplanationFigures_Click(object sender, System.EventArgs e)
		{
			if( figureForm != null )
			{
				figureForm.Close();
				figureForm = null;
			}
			
			if( figureForm == null )
			{
				figureForm = new FigureForm();
				figureForm.MdiParent = AppController.gMdiParent;
			}
			
			
			PWQuestion question = CurrentQuestionBasedOnViewMode();
			string figNamesString = question.ExplanationFigure;
			
			figureForm.FigNamesString = figNamesString;
			figureForm.TestName = CurrentQuiz.Name;
			
			
			figureForm.Show();
		}
	}
}
