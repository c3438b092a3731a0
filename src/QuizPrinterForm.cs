/*
 * Shows a quiz's name and minutes, then previews or prints four documents built from that quiz:
 * the quiz, its answer sheet and two answer keys. The caller must set QuizToPrint before the form
 * loads, because Load and every button handler read it. Each button click builds a fresh printer
 * object and fills it with the quiz's questions and the title typed in the name box. Only the quiz
 * and answer-sheet printers also get the question-number checkbox. Preview hands the printer's
 * document to a preview dialog; Print asks for a printer first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Dialog for printing a quiz, its answer sheet and its keys.
	/// </summary>
	public class QuizPrinterForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.GroupBox gbQuizInfo;
        private System.Windows.Forms.GroupBox gbQuizAndAnswerSheet;
        private System.Windows.Forms.GroupBox gbMasterKey;
        private System.Windows.Forms.Label lblQuizUserDefinedName;
        private System.Windows.Forms.Label lblMinutesAllowed;
        private System.Windows.Forms.TextBox txtQuizUserDefinedName;
        private System.Windows.Forms.TextBox txtMinutesAllowed;
        private System.Windows.Forms.Button btnPrintQuiz;
        private System.Windows.Forms.Button btnPrintAnswerSheet;
        /// <summary>
        /// Its state is read at click time by the quiz and answer-sheet handlers only; neither key
        /// printer is given this setting.
        /// </summary>
        private System.Windows.Forms.CheckBox cbPrintFAAQuestionNumber;
        private System.Windows.Forms.Button btnPrintInstructorMasterKey;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnPrintPreviewQuiz;
        private System.Windows.Forms.Button btnPrintPreviewAnswerSheet;
        private System.Windows.Forms.Button btnPrintPreviewInstructorMasterKey;
        private System.Windows.Forms.Button btnPreviewInstructorKey;
        private System.Windows.Forms.Button btnPrintInstructorKey;
        private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
        /// <summary>
        /// Source of the questions for every printout and of the initial name and minutes; it stays
        /// null until the caller sets QuizToPrint.
        /// </summary>
        private ObvalorQuiz quizToPrint;
		
		/// <summary>
		/// Only builds the controls; QuizToPrint is still null here, so it must be assigned between
		/// construction and showing the form.
		/// </summary>
		public QuizPrinterForm()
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
			// Components are released only on an explicit Dispose; on the finalizer path managed
			// objects are left alone.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuizPrinterForm));
            this.gbQuizInfo = new System.Windows.Forms.GroupBox();
            this.txtMinutesAllowed = new System.Windows.Forms.TextBox();
            this.txtQuizUserDefinedName = new System.Windows.Forms.TextBox();
            this.lblMinutesAllowed = new System.Windows.Forms.Label();
            this.lblQuizUserDefinedName = new System.Windows.Forms.Label();
            this.gbQuizAndAnswerSheet = new System.Windows.Forms.GroupBox();
            this.btnPrintPreviewAnswerSheet = new System.Windows.Forms.Button();
            this.btnPrintPreviewQuiz = new System.Windows.Forms.Button();
            this.cbPrintFAAQuestionNumber = new System.Windows.Forms.CheckBox();
            this.btnPrintAnswerSheet = new System.Windows.Forms.Button();
            this.btnPrintQuiz = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gbMasterKey = new System.Windows.Forms.GroupBox();
            this.btnPrintPreviewInstructorMasterKey = new System.Windows.Forms.Button();
            this.btnPrintInstructorMasterKey = new System.Windows.Forms.Button();
            this.btnPreviewInstructorKey = new System.Windows.Forms.Button();
            this.btnPrintInstructorKey = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbQuizInfo.SuspendLayout();
            this.gbQuizAndAnswerSheet.SuspendLayout();
            this.gbMasterKey.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbQuizInfo
            // 
            this.gbQuizInfo.Controls.Add(this.txtMinutesAllowed);
            this.gbQuizInfo.Controls.Add(this.txtQuizUserDefinedName);
            this.gbQuizInfo.Controls.Add(this.lblMinutesAllowed);
            this.gbQuizInfo.Controls.Add(this.lblQuizUserDefinedName);
            this.gbQuizInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbQuizInfo.Location = new System.Drawing.Point(16, 16);
            this.gbQuizInfo.Name = "gbQuizInfo";
            this.gbQuizInfo.Size = new System.Drawing.Size(512, 112);
            this.gbQuizInfo.TabIndex = 0;
            this.gbQuizInfo.TabStop = false;
            this.gbQuizInfo.Text = "Quiz Info";
            // 
            // txtMinutesAllowed
            // 
            this.txtMinutesAllowed.Location = new System.Drawing.Point(144, 64);
            this.txtMinutesAllowed.Name = "txtMinutesAllowed";
            this.txtMinutesAllowed.Size = new System.Drawing.Size(296, 20);
            this.txtMinutesAllowed.TabIndex = 3;
            // 
            // txtQuizUserDefinedName
            // 
            this.txtQuizUserDefinedName.Location = new System.Drawing.Point(144, 32);
            this.txtQuizUserDefinedName.Name = "txtQuizUserDefinedName";
            this.txtQuizUserDefinedName.Size = new System.Drawing.Size(296, 20);
            this.txtQuizUserDefinedName.TabIndex = 2;
            // 
            // lblMinutesAllowed
            // 
            this.lblMinutesAllowed.Location = new System.Drawing.Point(32, 64);
            this.lblMinutesAllowed.Name = "lblMinutesAllowed";
            this.lblMinutesAllowed.Size = new System.Drawing.Size(100, 23);
            this.lblMinutesAllowed.TabIndex = 1;
            this.lblMinutesAllowed.Text = "Minutes Allowed:";
            this.lblMinutesAllowed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblQuizUserDefinedName
            // 
            this.lblQuizUserDefinedName.Location = new System.Drawing.Point(32, 32);
            this.lblQuizUserDefinedName.Name = "lblQuizUserDefinedName";
            this.lblQuizUserDefinedName.Size = new System.Drawing.Size(100, 23);
            this.lblQuizUserDefinedName.TabIndex = 0;
            this.lblQuizUserDefinedName.Text = "Test Name:";
            this.lblQuizUserDefinedName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbQuizAndAnswerSheet
            // 
            this.gbQuizAndAnswerSheet.Controls.Add(this.btnPrintPreviewAnswerSheet);
            this.gbQuizAndAnswerSheet.Controls.Add(this.btnPrintPreviewQuiz);
            this.gbQuizAndAnswerSheet.Controls.Add(this.cbPrintFAAQuestionNumber);
            this.gbQuizAndAnswerSheet.Controls.Add(this.btnPrintAnswerSheet);
            this.gbQuizAndAnswerSheet.Controls.Add(this.btnPrintQuiz);
            this.gbQuizAndAnswerSheet.Controls.Add(this.label2);
            this.gbQuizAndAnswerSheet.Controls.Add(this.label1);
            this.gbQuizAndAnswerSheet.Location = new System.Drawing.Point(16, 144);
            this.gbQuizAndAnswerSheet.Name = "gbQuizAndAnswerSheet";
            this.gbQuizAndAnswerSheet.Size = new System.Drawing.Size(272, 131);
            this.gbQuizAndAnswerSheet.TabIndex = 1;
            this.gbQuizAndAnswerSheet.TabStop = false;
            this.gbQuizAndAnswerSheet.Text = "Quiz and Answer Sheet";
            // 
            // btnPrintPreviewAnswerSheet
            // 
            this.btnPrintPreviewAnswerSheet.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrintPreviewAnswerSheet.Location = new System.Drawing.Point(104, 56);
            this.btnPrintPreviewAnswerSheet.Name = "btnPrintPreviewAnswerSheet";
            this.btnPrintPreviewAnswerSheet.Size = new System.Drawing.Size(72, 23);
            this.btnPrintPreviewAnswerSheet.TabIndex = 6;
            this.btnPrintPreviewAnswerSheet.Text = "Preview";
            this.btnPrintPreviewAnswerSheet.Click += new System.EventHandler(this.btnPrintPreviewAnswerSheet_Click);
            // 
            // btnPrintPreviewQuiz
            // 
            this.btnPrintPreviewQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrintPreviewQuiz.Location = new System.Drawing.Point(104, 24);
            this.btnPrintPreviewQuiz.Name = "btnPrintPreviewQuiz";
            this.btnPrintPreviewQuiz.Size = new System.Drawing.Size(72, 23);
            this.btnPrintPreviewQuiz.TabIndex = 3;
            this.btnPrintPreviewQuiz.Text = "Preview";
            this.btnPrintPreviewQuiz.Click += new System.EventHandler(this.btnPrintPreviewQuiz_Click);
            // 
            // cbPrintFAAQuestionNumber
            // 
            this.cbPrintFAAQuestionNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbPrintFAAQuestionNumber.Location = new System.Drawing.Point(16, 93);
            this.cbPrintFAAQuestionNumber.Name = "cbPrintFAAQuestionNumber";
            this.cbPrintFAAQuestionNumber.Size = new System.Drawing.Size(224, 24);
            this.cbPrintFAAQuestionNumber.TabIndex = 2;
            this.cbPrintFAAQuestionNumber.Text = "Print WELVALIX Question  Number";
            this.cbPrintFAAQuestionNumber.CheckedChanged += new System.EventHandler(this.cbPrintFAAQuestionNumber_CheckedChanged);
            // 
            // btnPrintAnswerSheet
            // 
            this.btnPrintAnswerSheet.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrintAnswerSheet.Location = new System.Drawing.Point(184, 56);
            this.btnPrintAnswerSheet.Name = "btnPrintAnswerSheet";
            this.btnPrintAnswerSheet.Size = new System.Drawing.Size(72, 23);
            this.btnPrintAnswerSheet.TabIndex = 1;
            this.btnPrintAnswerSheet.Text = "Print";
            this.btnPrintAnswerSheet.Click += new System.EventHandler(this.btnPrintAnswerSheet_Click);
            // 
            // btnPrintQuiz
            // 
            this.btnPrintQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrintQuiz.Location = new System.Drawing.Point(184, 24);
            this.btnPrintQuiz.Name = "btnPrintQuiz";
            this.btnPrintQuiz.Size = new System.Drawing.Size(72, 23);
            this.btnPrintQuiz.TabIndex = 0;
            this.btnPrintQuiz.Text = "Print";
            this.btnPrintQuiz.Click += new System.EventHandler(this.btnPrintQuiz_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 5;
            this.label2.Text = "Quiz:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 4;
            this.label1.Text = "Answer Sheet:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbMasterKey
            // 
            this.gbMasterKey.Controls.Add(this.btnPrintPreviewInstructorMasterKey);
            this.gbMasterKey.Controls.Add(this.btnPrintInstructorMasterKey);
            this.gbMasterKey.Location = new System.Drawing.Point(304, 144);
            this.gbMasterKey.Name = "gbMasterKey";
            this.gbMasterKey.Size = new System.Drawing.Size(224, 59);
            this.gbMasterKey.TabIndex = 2;
            this.gbMasterKey.TabStop = false;
            this.gbMasterKey.Text = "Answer Key";
            // 
            // btnPrintPreviewInstructorMasterKey
            // 
            this.btnPrintPreviewInstructorMasterKey.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrintPreviewInstructorMasterKey.Location = new System.Drawing.Point(40, 26);
            this.btnPrintPreviewInstructorMasterKey.Name = "btnPrintPreviewInstructorMasterKey";
            this.btnPrintPreviewInstructorMasterKey.Size = new System.Drawing.Size(72, 23);
            this.btnPrintPreviewInstructorMasterKey.TabIndex = 3;
            this.btnPrintPreviewInstructorMasterKey.Text = "Preview";
            this.btnPrintPreviewInstructorMasterKey.Click += new System.EventHandler(this.btnPrintPreviewInstructorMasterKey_Click);
            // 
            // btnPrintInstructorMasterKey
            // 
            this.btnPrintInstructorMasterKey.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrintInstructorMasterKey.Location = new System.Drawing.Point(120, 26);
            this.btnPrintInstructorMasterKey.Name = "btnPrintInstructorMasterKey";
            this.btnPrintInstructorMasterKey.Size = new System.Drawing.Size(72, 23);
            this.btnPrintInstructorMasterKey.TabIndex = 2;
            this.btnPrintInstructorMasterKey.Text = "Print";
            this.btnPrintInstructorMasterKey.Click += new System.EventHandler(this.btnPrintInstructorMasterKey_Click);
            // 
            // btnPreviewInstructorKey
            // 
            this.btnPreviewInstructorKey.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPreviewInstructorKey.Location = new System.Drawing.Point(40, 26);
            this.btnPreviewInstructorKey.Name = "btnPreviewInstructorKey";
            this.btnPreviewInstructorKey.Size = new System.Drawing.Size(72, 23);
            this.btnPreviewInstructorKey.TabIndex = 3;
            this.btnPreviewInstructorKey.Text = "Preview";
            this.btnPreviewInstructorKey.Click += new System.EventHandler(this.btnPreviewInstructorKey_Click);
            // 
            // btnPrintInstructorKey
            // 
            this.btnPrintInstructorKey.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrintInstructorKey.Location = new System.Drawing.Point(120, 26);
            this.btnPrintInstructorKey.Name = "btnPrintInstructorKey";
            this.btnPrintInstructorKey.Size = new System.Drawing.Size(72, 23);
            this.btnPrintInstructorKey.TabIndex = 2;
            this.btnPrintInstructorKey.Text = "Print";
            this.btnPrintInstructorKey.Click += new System.EventHandler(this.btnPrintInstructorKey_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnPreviewInstructorKey);
            this.groupBox1.Controls.Add(this.btnPrintInstructorKey);
            this.groupBox1.Location = new System.Drawing.Point(304, 216);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(224, 59);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Master Key";
            // 
            // QuizPrinterForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(545, 293);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbQuizAndAnswerSheet);
            this.Controls.Add(this.gbQuizInfo);
            this.Controls.Add(this.gbMasterKey);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "QuizPrinterForm";
            this.Text = "Quiz Printer";
            this.Load += new System.EventHandler(this.QuizPrinterForm_Load);
            this.gbQuizInfo.ResumeLayout(false);
            this.gbQuizInfo.PerformLayout();
            this.gbQuizAndAnswerSheet.ResumeLayout(false);
            this.gbMasterKey.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// There is no null check here; a null quiz makes Load throw NullReferenceException before
        /// the form appears.
        /// </summary>
        public ObvalorQuiz QuizToPrint
        {
            get { return quizToPrint; }
            set { quizToPrint = value; }
        }

        /// <summary>
        /// The border is fixed at load so the window cannot be resized. The name box is prefilled
        /// from the quiz, but every printout takes its title from the box, so an edit changes the
        /// printed title without changing the quiz.
        /// </summary>
        private void QuizPrinterForm_Load(object sender, System.EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            // A quiz with 30 minutes shows "30" here.
            txtMinutesAllowed.Text = QuizToPrint.MinutesAllowed.ToString();
            txtQuizUserDefinedName.Text = QuizToPrint.UserDefinedName;
        }

        /// <summary>
        /// Nothing runs on change, because the print and preview handlers read the checkbox's
        /// Checked value directly when they are clicked.
        /// </summary>
        private void cbPrintFAAQuestionNumber_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// A new QuizPrinter is built on each click, so the questions, the title and the checkbox
        /// state are taken as they are at the moment of the click.
        /// </summary>
        private void btnPrintPreviewQuiz_Click(object sender, System.EventArgs e)
        {
             QuizPrinter q = new QuizPrinter();
            q.QuestionsInQuiz = QuizToPrint.QuestionsUsed;
            q.QuizTitle = this.txtQuizUserDefinedName.Text;
            q.ShouldPrintFaaNum = this.cbPrintFAAQuestionNumber.Checked;

            // This is where we preview.
            PrintPreviewDialog previewDlg = new PrintPreviewDialog();
            // ShowDialog blocks until the preview window closes. Only after that are the dialog
            // and the printer's document disposed, because the preview still renders from the
            // document while it is open.
            previewDlg.Document = q.pd;
            previewDlg.ShowDialog();
            previewDlg.Dispose();
            q.pd.Dispose();
        }

        /// <summary>
        /// Builds the printer the same way as the preview. Assigning the document to the
        /// PrintDialog lets the user's printer choice go into that document's settings.
        /// </summary>
        private void btnPrintQuiz_Click(object sender, System.EventArgs e)
        {
            QuizPrinter q = new QuizPrinter();
            q.QuestionsInQuiz = QuizToPrint.QuestionsUsed;
            q.QuizTitle = this.txtQuizUserDefinedName.Text;
            q.ShouldPrintFaaNum = this.cbPrintFAAQuestionNumber.Checked;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = q.pd;
            DialogResult result = dlg.ShowDialog();
            // Cancel or closing the dialog prints nothing.
            if (result == DialogResult.OK)
            {
                try
                {
                    q.pd.Print();
                }
                catch (System.Exception ex)
                {
                    // A printing failure, such as having no printer installed, is reported in a
                    // message box and the form stays open.
                    MessageBox.Show("Print error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same preview steps as for the quiz, using the answer-sheet printer with the same
        /// questions, title and checkbox state.
        /// </summary>
        private void btnPrintPreviewAnswerSheet_Click(object sender, System.EventArgs e)
        {
            AnswerSheetPrinter p = new AnswerSheetPrinter();
            p.QuestionsInQuiz = QuizToPrint.QuestionsUsed;
            p.QuizTitle = this.txtQuizUserDefinedName.Text;
            p.ShouldPrintFaaNum = this.cbPrintFAAQuestionNumber.Checked;

            // This is where we preview.
            PrintPreviewDialog previewDlg = new PrintPreviewDialog();
            previewDlg.Document = p.pd;
            previewDlg.ShowDialog();
            previewDlg.Dispose();
            p.pd.Dispose();
        }

        /// <summary>
        /// Same print steps as for the quiz, using the answer-sheet printer.
        /// </summary>
        private void btnPrintAnswerSheet_Click(object sender, System.EventArgs e)
        {
            AnswerSheetPrinter p = new AnswerSheetPrinter();
            p.QuestionsInQuiz = QuizToPrint.QuestionsUsed;
            p.QuizTitle = this.txtQuizUserDefinedName.Text;
            p.ShouldPrintFaaNum = this.cbPrintFAAQuestionNumber.Checked;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = p.pd;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    p.pd.Print();
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Print error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Previews the key for the "Answer Key" group; the printer receives only the questions and
        /// the typed title.
        /// </summary>
        private void btnPrintPreviewInstructorMasterKey_Click(object sender, System.EventArgs e)
        {
            MasterKeyPrinter p = new MasterKeyPrinter();
            p.QuestionsInQuiz = QuizToPrint.QuestionsUsed;
            p.QuizTitle = this.txtQuizUserDefinedName.Text;

            // This is where we preview.
            PrintPreviewDialog previewDlg = new PrintPreviewDialog();
            previewDlg.Document = p.pd;
            previewDlg.ShowDialog();
            previewDlg.Dispose();
            p.pd.Dispose();
        }

        /// <summary>
        /// Prints the same key as the preview above, after the printer dialog returns OK.
        /// </summary>
        private void btnPrintInstructorMasterKey_Click(object sender, System.EventArgs e)
        {
            MasterKeyPrinter p = new MasterKeyPrinter();
            p.QuestionsInQuiz = QuizToPrint.QuestionsUsed;
            p.QuizTitle = this.txtQuizUserDefinedName.Text;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = p.pd;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    p.pd.Print();
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Print error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The master key group uses the instructor key printer, the reverse of what the printer
        /// names suggest. It also takes only questions and title.
        /// </summary>
        private void btnPreviewInstructorKey_Click(object sender, System.EventArgs e)
        {
            InstructorKeyPrinter p = new InstructorKeyPrinter();
            p.QuestionsInQuiz = QuizToPrint.QuestionsUsed;
            p.QuizTitle = this.txtQuizUserDefinedName.Text;

            // This is where we preview.
            PrintPreviewDialog previewDlg = new PrintPreviewDialog();
            previewDlg.Document = p.pd;
            previewDlg.ShowDialog();
            previewDlg.Dispose();
            p.pd.Dispose();
        }

        /// <summary>
        /// Print counterpart of the preview above, building the same printer with questions and
        /// title only.
        /// </summary>
        private void btnPrintInstructorKey_Click(object sender, System.EventArgs e)
        {
            InstructorKeyPrinter p = new InstructorKeyPrinter();
            p.QuestionsInQuiz = QuizToPrint.QuestionsUsed;
            p.QuizTitle = this.txtQuizUserDefinedName.Text;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = p.pd;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    p.pd.Print();
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Print error: " + ex.Message);
                }
            }
        }

	}
}
