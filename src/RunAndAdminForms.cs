/*
 * Two settings and export dialogs for the quiz program. PreferencesForm binds each checkbox to a
 * boolean in Properties.Settings.Default when it loads, and saves the settings right after each
 * toggle. QuizExporterForm writes the questions of the quiz held in QuizToExport to a file the
 * user picks, as plain text, as Respondus-style text or as XML. The caller must set QuizToExport
 * before a save button is clicked, because all three export paths read it.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using CookComputing.XmlRpc;
using System.Data.SQLite;

namespace obvalor {
	/// <summary>
	/// Summary description for PreferencesForm.
	/// </summary>
	public class PreferencesForm : System.Windows.Forms.Form {
		/// <summary>
		/// Each checkbox mirrors one boolean setting. PreferencesForm_Load reads the values in
		/// through data bindings, and the CheckedChanged handlers write them back.
		/// </summary>
		private System.Windows.Forms.TabControl PreferencesTabControl;
		private System.Windows.Forms.TabPage StudySessionTab;
		private System.Windows.Forms.CheckBox cbJumpToNextQuestion;
		private System.Windows.Forms.CheckBox cbDisplayFeedbackPane;
		private System.Windows.Forms.CheckBox cbAlwaysShowExplanation;
		private System.Windows.Forms.TabPage GeneralTab;
		private System.Windows.Forms.CheckBox cbPromptBeforeClosing;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.CheckBox cbShowCorrectAnswerOnly;
		private System.Windows.Forms.CheckBox cbHighlightCorrectAnswer;
		private System.Windows.Forms.CheckBox cbOpenFigsExternalViewer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PreferencesForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesForm));
			this.PreferencesTabControl = new System.Windows.Forms.TabControl();
			this.GeneralTab = new System.Windows.Forms.TabPage();
			this.cbPromptBeforeClosing = new System.Windows.Forms.CheckBox();
			this.StudySessionTab = new System.Windows.Forms.TabPage();
			this.cbHighlightCorrectAnswer = new System.Windows.Forms.CheckBox();
			this.cbShowCorrectAnswerOnly = new System.Windows.Forms.CheckBox();
			this.cbAlwaysShowExplanation = new System.Windows.Forms.CheckBox();
			this.cbJumpToNextQuestion = new System.Windows.Forms.CheckBox();
			this.cbDisplayFeedbackPane = new System.Windows.Forms.CheckBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.cbOpenFigsExternalViewer = new System.Windows.Forms.CheckBox();
			this.PreferencesTabControl.SuspendLayout();
			this.GeneralTab.SuspendLayout();
			this.StudySessionTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// PreferencesTabControl
			// 
			this.PreferencesTabControl.Controls.Add(this.GeneralTab);
			this.PreferencesTabControl.Controls.Add(this.StudySessionTab);
			this.PreferencesTabControl.Location = new System.Drawing.Point(5, 8);
			this.PreferencesTabControl.Name = "PreferencesTabControl";
			this.PreferencesTabControl.SelectedIndex = 0;
			this.PreferencesTabControl.Size = new System.Drawing.Size(387, 176);
			this.PreferencesTabControl.TabIndex = 0;
			// 
			// GeneralTab
			// 
			this.GeneralTab.Controls.Add(this.cbOpenFigsExternalViewer);
			this.GeneralTab.Controls.Add(this.cbPromptBeforeClosing);
			this.GeneralTab.Location = new System.Drawing.Point(4, 22);
			this.GeneralTab.Name = "GeneralTab";
			this.GeneralTab.Size = new System.Drawing.Size(379, 150);
			this.GeneralTab.TabIndex = 3;
			this.GeneralTab.Text = "General";
			this.GeneralTab.UseVisualStyleBackColor = true;
			// 
			// cbPromptBeforeClosing
			// 
			this.cbPromptBeforeClosing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbPromptBeforeClosing.Location = new System.Drawing.Point(27, 28);
			this.cbPromptBeforeClosing.Name = "cbPromptBeforeClosing";
			this.cbPromptBeforeClosing.Size = new System.Drawing.Size(320, 21);
			this.cbPromptBeforeClosing.TabIndex = 3;
			this.cbPromptBeforeClosing.Text = "Prompt before closing Obvalor";
			this.cbPromptBeforeClosing.CheckedChanged += new System.EventHandler(this.cbPromptBeforeClosing_CheckedChanged);
			// 
			// StudySessionTab
			// 
			this.StudySessionTab.Controls.Add(this.cbHighlightCorrectAnswer);
			this.StudySessionTab.Controls.Add(this.cbShowCorrectAnswerOnly);
			this.StudySessionTab.Controls.Add(this.cbAlwaysShowExplanation);
			this.StudySessionTab.Controls.Add(this.cbJumpToNextQuestion);
			this.StudySessionTab.Controls.Add(this.cbDisplayFeedbackPane);
			this.StudySessionTab.Location = new System.Drawing.Point(4, 22);
			this.StudySessionTab.Name = "StudySessionTab";
			this.StudySessionTab.Size = new System.Drawing.Size(379, 150);
			this.StudySessionTab.TabIndex = 1;
			this.StudySessionTab.Text = "Study Session";
			this.StudySessionTab.UseVisualStyleBackColor = true;
			// 
			// cbHighlightCorrectAnswer
			// 
			this.cbHighlightCorrectAnswer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbHighlightCorrectAnswer.Location = new System.Drawing.Point(27, 116);
			this.cbHighlightCorrectAnswer.Name = "cbHighlightCorrectAnswer";
			this.cbHighlightCorrectAnswer.Size = new System.Drawing.Size(320, 20);
			this.cbHighlightCorrectAnswer.TabIndex = 5;
			this.cbHighlightCorrectAnswer.Text = "Highlight correct answer";
			this.cbHighlightCorrectAnswer.CheckedChanged += new System.EventHandler(this.cbHighlightCorrectAnswer_CheckedChanged);
			// 
			// cbShowCorrectAnswerOnly
			// 
			this.cbShowCorrectAnswerOnly.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbShowCorrectAnswerOnly.Location = new System.Drawing.Point(27, 94);
			this.cbShowCorrectAnswerOnly.Name = "cbShowCorrectAnswerOnly";
			this.cbShowCorrectAnswerOnly.Size = new System.Drawing.Size(320, 20);
			this.cbShowCorrectAnswerOnly.TabIndex = 4;
			this.cbShowCorrectAnswerOnly.Text = "Show correct answer only";
			this.cbShowCorrectAnswerOnly.CheckedChanged += new System.EventHandler(this.cbShowCorrectAnswerOnly_CheckedChanged);
			// 
			// cbAlwaysShowExplanation
			// 
			this.cbAlwaysShowExplanation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbAlwaysShowExplanation.Location = new System.Drawing.Point(27, 72);
			this.cbAlwaysShowExplanation.Name = "cbAlwaysShowExplanation";
			this.cbAlwaysShowExplanation.Size = new System.Drawing.Size(320, 20);
			this.cbAlwaysShowExplanation.TabIndex = 4;
			this.cbAlwaysShowExplanation.Text = "Always show explanation panel ";
			this.cbAlwaysShowExplanation.CheckedChanged += new System.EventHandler(this.cbAlwaysShowExplanation_CheckedChanged);
			// 
			// cbJumpToNextQuestion
			// 
			this.cbJumpToNextQuestion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbJumpToNextQuestion.Location = new System.Drawing.Point(27, 50);
			this.cbJumpToNextQuestion.Name = "cbJumpToNextQuestion";
			this.cbJumpToNextQuestion.Size = new System.Drawing.Size(320, 20);
			this.cbJumpToNextQuestion.TabIndex = 3;
			this.cbJumpToNextQuestion.Text = "Jump to next question if correct answer is chosen";
			this.cbJumpToNextQuestion.CheckedChanged += new System.EventHandler(this.cbJumpToNextQuestion_CheckedChanged);
			// 
			// cbDisplayFeedbackPane
			// 
			this.cbDisplayFeedbackPane.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbDisplayFeedbackPane.Location = new System.Drawing.Point(27, 28);
			this.cbDisplayFeedbackPane.Name = "cbDisplayFeedbackPane";
			this.cbDisplayFeedbackPane.Size = new System.Drawing.Size(320, 21);
			this.cbDisplayFeedbackPane.TabIndex = 2;
			this.cbDisplayFeedbackPane.Text = "Display feedback pane when an incorrect answer is chosen";
			this.cbDisplayFeedbackPane.CheckedChanged += new System.EventHandler(this.cbDisplayFeedbackPane_CheckedChanged);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(279, 189);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(112, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save and Close";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// cbOpenFigsExternalViewer
			// 
			this.cbOpenFigsExternalViewer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbOpenFigsExternalViewer.Location = new System.Drawing.Point(27, 49);
			this.cbOpenFigsExternalViewer.Name = "cbOpenFigsExternalViewer";
			this.cbOpenFigsExternalViewer.Size = new System.Drawing.Size(320, 21);
			this.cbOpenFigsExternalViewer.TabIndex = 3;
			this.cbOpenFigsExternalViewer.Text = "Open figures in external viewer";
			this.cbOpenFigsExternalViewer.CheckedChanged += new System.EventHandler(this.cbOpenFigsExternalViewer_CheckedChanged);
			// 
			// PreferencesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(397, 220);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.PreferencesTabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreferencesForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Obvalor Preferences";
			this.Load += new System.EventHandler(this.PreferencesForm_Load);
			this.PreferencesTabControl.ResumeLayout(false);
			this.GeneralTab.ResumeLayout(false);
			this.StudySessionTab.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The bindings are added here rather than in the constructor, so each box shows its stored
		/// value when the form appears. When a binding turns a box from unchecked to checked,
		/// CheckedChanged fires, and the handler writes the same value back and saves it.
		/// </summary>
		private void PreferencesForm_Load(object sender, System.EventArgs e) {
			// fix form style
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

			// setup Study Session Tab databinding
			Binding studySessionCbShowFeedbackPanelBinding = new System.Windows.Forms.Binding(
				"Checked", Properties.Settings.Default, "ShouldAutoDisplayFeedbackForStudyQuestion", true);
			// The final true enables formatting on the binding. The handlers below store the value
			// as soon as the box is clicked, without waiting for the binding to push it on
			// validation.
			cbDisplayFeedbackPane.DataBindings.Add(studySessionCbShowFeedbackPanelBinding);

			Binding studySessionCbAlwaysShowExplanationBinding = new System.Windows.Forms.Binding(
				"Checked", Properties.Settings.Default, "ShouldAlwaysShowExplanationPanel", true);
			cbAlwaysShowExplanation.DataBindings.Add(studySessionCbAlwaysShowExplanationBinding);

			Binding studySessionCbAutoJumpToNextQuestionBinding = new System.Windows.Forms.Binding(
				"Checked", Properties.Settings.Default, "ShouldAutoJumpToNextStudyQuestion", true);
			cbJumpToNextQuestion.DataBindings.Add(studySessionCbAutoJumpToNextQuestionBinding);

			Binding cbPromptBeforeClosingObvalorBinding = new System.Windows.Forms.Binding(
				"Checked", Properties.Settings.Default, "ShouldPromptBeforeClosingObvalor", true);
			cbPromptBeforeClosing.DataBindings.Add(cbPromptBeforeClosingObvalorBinding);

			Binding cbShowCorrectAnswerOnlyDisplayBinding = new System.Windows.Forms.Binding(
				"Checked", Properties.Settings.Default, "ShouldShowCorrectAnswerOnly", true);
			cbShowCorrectAnswerOnly.DataBindings.Add(cbShowCorrectAnswerOnlyDisplayBinding);

			Binding cbHighlightTheCorrectAnswerBinding = new System.Windows.Forms.Binding(
				"Checked", Properties.Settings.Default, "ShouldHighlightCorrectAnswer", true);
			cbHighlightCorrectAnswer.DataBindings.Add(cbHighlightTheCorrectAnswerBinding);

			Binding cbOpenFigsExternalViewerBinding = new System.Windows.Forms.Binding(
				"Checked", Properties.Settings.Default, "ShouldDisplayFiguresUsingExternalViewer", true);
			cbOpenFigsExternalViewer.DataBindings.Add(cbOpenFigsExternalViewerBinding);
		}

		/// <summary>
		/// Every CheckedChanged handler follows this pattern: it casts sender, copies Checked into
		/// its setting and calls Save at once, so each toggle is persisted even if the form is
		/// closed some other way. The cast works only because the handler is wired to a CheckBox.
		/// </summary>
		private void cbDisplayFeedbackPane_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox cbDisplayFeedbackPane = (CheckBox)sender;
			Properties.Settings.Default.ShouldAutoDisplayFeedbackForStudyQuestion = cbDisplayFeedbackPane.Checked;
			Properties.Settings.Default.Save();
		}

		private void cbAlwaysShowExplanation_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox cbAlwaysShowExplanation = (CheckBox)sender;
			Properties.Settings.Default.ShouldAlwaysShowExplanationPanel = cbAlwaysShowExplanation.Checked;
			Properties.Settings.Default.Save();			
		}

		private void cbShowCorrectAnswerOnly_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox cbShowCorrectAnswerOnly = (CheckBox)sender;
			Properties.Settings.Default.ShouldShowCorrectAnswerOnly = cbShowCorrectAnswerOnly.Checked;
			Properties.Settings.Default.Save();			
		}

		private void cbHighlightCorrectAnswer_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox cbHighlightCorrectAnswer = (CheckBox)sender;
			Properties.Settings.Default.ShouldHighlightCorrectAnswer = cbHighlightCorrectAnswer.Checked;
			Properties.Settings.Default.Save();						
		}

		private void cbJumpToNextQuestion_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox cbAutoJumpToNextQuestion = (CheckBox)sender;
			Properties.Settings.Default.ShouldAutoJumpToNextStudyQuestion = cbAutoJumpToNextQuestion.Checked;
			Properties.Settings.Default.Save();			
		}

		private void cbPromptBeforeClosing_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox cbShouldPrompt = (CheckBox)sender;
			Properties.Settings.Default.ShouldPromptBeforeClosingObvalor = cbShouldPrompt.Checked;
			Properties.Settings.Default.Save();
		}

		private void cbOpenFigsExternalViewer_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox cbOpenFigsExternalViewer = (CheckBox)sender;
			Properties.Settings.Default.ShouldDisplayFiguresUsingExternalViewer = cbOpenFigsExternalViewer.Checked;
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// This only closes the form. The handlers have already saved every change, so closing from
		/// the title bar keeps the changes too.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e) {
			this.Close();
		}
	}
	/// <summary>
	/// Summary description for QuizExporterForm.
	/// </summary>
	public class QuizExporterForm : System.Windows.Forms.Form {
		private System.Windows.Forms.GroupBox gbExport;
		private System.Windows.Forms.CheckBox cbPrintFAAQuestionNumber;
		private System.Windows.Forms.Button btnSaveAsText;
		private System.Windows.Forms.Button btnSaveAsRespondus;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnSaveAsXml;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// This holds the quiz that every export reads. It is set from outside through QuizToExport
		/// and is never assigned inside this form.
		/// </summary>
		ObvalorQuiz quizToExport;

		/**
		 * Key methods and Properties
		 */
		public QuizExporterForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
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
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuizExporterForm));
			this.gbExport = new System.Windows.Forms.GroupBox();
			this.cbPrintFAAQuestionNumber = new System.Windows.Forms.CheckBox();
			this.btnSaveAsRespondus = new System.Windows.Forms.Button();
			this.btnSaveAsText = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnSaveAsXml = new System.Windows.Forms.Button();
			this.gbExport.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbExport
			// 
			this.gbExport.Controls.Add(this.cbPrintFAAQuestionNumber);
			this.gbExport.Controls.Add(this.btnSaveAsRespondus);
			this.gbExport.Controls.Add(this.btnSaveAsText);
			this.gbExport.Location = new System.Drawing.Point(16, 16);
			this.gbExport.Name = "gbExport";
			this.gbExport.Size = new System.Drawing.Size(299, 106);
			this.gbExport.TabIndex = 15;
			this.gbExport.TabStop = false;
			this.gbExport.Text = "Export Text";
			// 
			// cbPrintFAAQuestionNumber
			// 
			this.cbPrintFAAQuestionNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbPrintFAAQuestionNumber.Location = new System.Drawing.Point(71, 64);
			this.cbPrintFAAQuestionNumber.Name = "cbPrintFAAQuestionNumber";
			this.cbPrintFAAQuestionNumber.Size = new System.Drawing.Size(176, 16);
			this.cbPrintFAAQuestionNumber.TabIndex = 16;
			this.cbPrintFAAQuestionNumber.Text = "Print WELVALIX Question Number";
			// 
			// btnSaveAsRespondus
			// 
			this.btnSaveAsRespondus.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveAsRespondus.Location = new System.Drawing.Point(11, 19);
			this.btnSaveAsRespondus.Name = "btnSaveAsRespondus";
			this.btnSaveAsRespondus.Size = new System.Drawing.Size(158, 23);
			this.btnSaveAsRespondus.TabIndex = 15;
			this.btnSaveAsRespondus.Text = "Save As Respondus Text";
			this.btnSaveAsRespondus.Click += new System.EventHandler(this.btnSaveAsRespondus_Click);
			// 
			// btnSaveAsText
			// 
			this.btnSaveAsText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveAsText.Location = new System.Drawing.Point(175, 19);
			this.btnSaveAsText.Name = "btnSaveAsText";
			this.btnSaveAsText.Size = new System.Drawing.Size(108, 23);
			this.btnSaveAsText.TabIndex = 14;
			this.btnSaveAsText.Text = "Save As Text";
			this.btnSaveAsText.Click += new System.EventHandler(this.btnSaveAsText_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnSaveAsXml);
			this.groupBox1.Location = new System.Drawing.Point(16, 128);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(299, 62);
			this.groupBox1.TabIndex = 16;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Export XML";
			// 
			// btnSaveAsXml
			// 
			this.btnSaveAsXml.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveAsXml.Location = new System.Drawing.Point(71, 19);
			this.btnSaveAsXml.Name = "btnSaveAsXml";
			this.btnSaveAsXml.Size = new System.Drawing.Size(158, 23);
			this.btnSaveAsXml.TabIndex = 15;
			this.btnSaveAsXml.Text = "Save As XML";
			this.btnSaveAsXml.Click += new System.EventHandler(this.btnSaveAsXml_Click);
			// 
			// QuizExporterForm
			// 
			this.AcceptButton = this.btnSaveAsText;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(331, 209);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbExport);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "QuizExporterForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Quiz Exporter";
			this.Load += new System.EventHandler(this.QuizExporterForm_Load);
			this.gbExport.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public ObvalorQuiz QuizToExport {
			get {
				return quizToExport;
			}
			set {
				quizToExport = value;
			}
		}


		private void QuizExporterForm_Load(object sender, System.EventArgs e) {
			FormBorderStyle = FormBorderStyle.FixedSingle;
		}

		/// <summary>
		/// The directory is cached because the save dialog can change the process's current
		/// directory while it browses. Restoring it afterwards keeps relative paths elsewhere in
		/// the program pointing where they did before.
		/// </summary>
		private void btnSaveAsText_Click(object sender, System.EventArgs e) {
			string cachedCurrentDir = Environment.CurrentDirectory;
			// make a save dialog box
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.InitialDirectory = Environment.CurrentDirectory;
			saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*" ;
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.FileName = "quiz.txt";
			// get path to save
			if (saveFileDialog.ShowDialog() == DialogResult.OK) {
				// save to path as text
				SaveQuizAsTextFile(QuizToExport, saveFileDialog.FileName);
			}
			// chdir back to original
			Environment.CurrentDirectory = cachedCurrentDir;
		}

		private void btnSaveAsRespondus_Click(object sender, System.EventArgs e) {
			string cachedCurrentDir = Environment.CurrentDirectory;
			// make a save dialog box
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.InitialDirectory = Environment.CurrentDirectory;
			saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.FileName = "quiz_respondus.txt";
			// get path to save
			if (saveFileDialog.ShowDialog() == DialogResult.OK) {
				// save to path as text
				SaveQuizAsRespondusTextFile(QuizToExport, saveFileDialog.FileName);
			}
			// chdir back to original
			Environment.CurrentDirectory = cachedCurrentDir;
		}

		private void btnSaveAsXml_Click(object sender, System.EventArgs e) {
			string cachedCurrentDir = Environment.CurrentDirectory;
			// make a save dialog box
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.InitialDirectory = Environment.CurrentDirectory;
			saveFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*" ;
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.FileName = "quiz.xml";
			// get path to save
			if (saveFileDialog.ShowDialog() == DialogResult.OK) {
				// save to path as xml
				SaveQuizAsXmlFile(QuizToExport, saveFileDialog.FileName);
			}
			// chdir back to original
			Environment.CurrentDirectory = cachedCurrentDir;
		}

		/// <summary>
		/// Plain text layout for each question: the number and text, three answer lines and two
		/// blank lines. For example, Quizqnum 3 with Asaqnum 1234 gives "3 (1234) - text" when the
		/// checkbox is ticked, and "3- text" when it is not. The correct choice and the explanation
		/// are not written.
		/// </summary>
		private void SaveQuizAsTextFile(ObvalorQuiz selectedQuiz, string textFilePath) {
			// Can we print the FAA question number?
			bool printFaaNum = cbPrintFAAQuestionNumber.Checked;

			// make our text file including only descriptor
			TextWriter tw = new StreamWriter(textFilePath);
			// A failure while writing is shown to the user. The finally block still closes the
			// file, so whatever was written before the failure stays in it.
			try {
				foreach(PWQuestion q in selectedQuiz.QuestionsUsed) {
					// write question part
					if(printFaaNum) {
						tw.WriteLine("{0} ({1}) - {2}", q.Quizqnum, q.Asaqnum, q.Question);
					} else {
						tw.WriteLine("{0}- {1}", q.Quizqnum, q.Question);
					}
					// write answers part
					tw.WriteLine("A- {0}", q.AnswerA);
					tw.WriteLine("B- {0}", q.AnswerB);
					tw.WriteLine("C- {0}", q.AnswerC);
					// write space
					tw.WriteLine();
					tw.WriteLine();
				}
				tw.Flush();
			} catch(Exception e) {
				MessageBox.Show(e.Message);
			} finally {
				tw.Close();
			}
		}

		/// <summary>
		/// Respondus layout for each question: "3. text" (or "3. (1234) text"), then the
		/// explanation twice, under "~" and under "@", then answers lettered a to c, each followed
		/// by a single blank line. The answer whose letter equals CorrectChoice gets a "*" prefix.
		/// For example, CorrectChoice "B" yields "*b. ..." with the other two answers unmarked.
		/// </summary>
		private void SaveQuizAsRespondusTextFile(ObvalorQuiz selectedQuiz, string textFilePath) {
			// Can we print the FAA question number?
			bool printFaaNum = cbPrintFAAQuestionNumber.Checked;

			// make our text file including only descriptor
			TextWriter tw = new StreamWriter(textFilePath);
			try {
				foreach(PWQuestion q in selectedQuiz.QuestionsUsed) {
					// write question part
					if(printFaaNum) {
						tw.WriteLine("{0}. ({1}) {2}", q.Quizqnum, q.Asaqnum, q.Question);
					} else {
						tw.WriteLine("{0}. {1}", q.Quizqnum, q.Question);
					}

					// write explanation
					string explanation = q.Explanation;
					// Each line break (CRLF, a lone LF as Environment.NewLine gives on Mono, or a
					// lone CR) is replaced. Each explanation must stay on one line, because the "~"
					// and "@" prefixes apply only to the line they start.
					Regex reNewLine = new Regex("\\r?\\n|\\r");
					// For example, "line one\r\nline two" becomes "line one line two".
					string ignoreNewLine = reNewLine.Replace(explanation, " ");
					tw.WriteLine("~ {0}", ignoreNewLine);
					tw.WriteLine("@ {0}", ignoreNewLine);

					// write answers part
					tw.WriteLine("{0}a. {1}", (q.CorrectChoice == "A" ? "*" : ""), q.AnswerA);
					tw.WriteLine("{0}b. {1}", (q.CorrectChoice == "B" ? "*" : ""), q.AnswerB);
					tw.WriteLine("{0}c. {1}", (q.CorrectChoice == "C" ? "*" : ""), q.AnswerC);

					// write space
					tw.WriteLine();
				}
				tw.Flush();
			} catch(Exception e) {
				MessageBox.Show(e.Message);
			} finally {
				tw.Close();
			}
		}

		/// <summary>
		/// The quiz's descriptor XML is parsed into a document and then written to the file.
		/// Because parsing comes before the file is created, malformed XML throws here and leaves
		/// no file behind. There is no try block here, so any exception goes up to the click
		/// handler.
		/// </summary>
		private void SaveQuizAsXmlFile(ObvalorQuiz selectedQuiz, string textFilePath) {
			// get xml descriptor doc
			string xml = selectedQuiz.QuizDescriptorXML();
			// convert to doc
			XmlDocument doc = new XmlDocument();
			doc.InnerXml = xml;
			// write xml to file
			XmlTextWriter writer = new XmlTextWriter(File.CreateText(textFilePath));
			// With Formatting.None no indentation or line breaks are added, so the output keeps
			// only the whitespace the parsed document already had.
			writer.Formatting = Formatting.None;
			doc.WriteTo(writer);
			writer.Flush();
			// Closing the XmlTextWriter also closes the underlying file writer, which releases the
			// file.
			writer.Close();
		}
	}
}
