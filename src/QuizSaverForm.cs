/*
 * Saves an XML quiz descriptor, given by the caller, either as a stored quiz or as a study
 * session, after letting the user rename it. The caller sets SaveMode, the prefill name and
 * minutes, and the descriptor before showing the form. Load adapts the captions and hides the
 * minutes for study sessions. Save parses the descriptor, writes the edited name into its root
 * attributes (and the minutes for a quiz), stores it through the matching shared database manager,
 * and announces the change. A successful save closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace obvalor
{
	/// <summary>
	/// Dialog for saving a quiz or a study session under a chosen name.
	/// </summary>
	public class QuizSaverForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbQuizInfo;
		private System.Windows.Forms.TextBox txtMinutesAllowed;
		private System.Windows.Forms.Label lblMinutesAllowed;
        private System.Windows.Forms.TextBox txtQuizUserDefinedName;
		private System.Windows.Forms.Label lblTestName;
        private System.Windows.Forms.Button btnSaveQuiz;

		private System.ComponentModel.Container components = null;
		
        /// <summary>
        /// Used only to prefill the name box; saving reads the box and never writes back here.
        /// </summary>
        private string quizUserDefinedName;
        /// <summary>
        /// Prefill value shown only in Quiz mode; saving reads the box instead.
        /// </summary>
        private Int32 minutesAllowed;

        /// <summary>
        /// Compared by exact, case-sensitive match against "Quiz" and "Study Session".
        /// </summary>
        private string saveMode;

        /// <summary>
        /// A Pepware quiz descriptor (minus studentresponse blocks)
        /// ready for saving to the appropriate database, Quiz or StudySession
        /// </summary>
        private string quizDescriptorToSave;
		
		public QuizSaverForm()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(QuizSaverForm));
            this.gbQuizInfo = new System.Windows.Forms.GroupBox();
            this.txtMinutesAllowed = new System.Windows.Forms.TextBox();
            this.lblMinutesAllowed = new System.Windows.Forms.Label();
            this.txtQuizUserDefinedName = new System.Windows.Forms.TextBox();
            this.lblTestName = new System.Windows.Forms.Label();
            this.btnSaveQuiz = new System.Windows.Forms.Button();
            this.gbQuizInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbQuizInfo
            // 
            this.gbQuizInfo.Controls.Add(this.txtMinutesAllowed);
            this.gbQuizInfo.Controls.Add(this.lblMinutesAllowed);
            this.gbQuizInfo.Controls.Add(this.txtQuizUserDefinedName);
            this.gbQuizInfo.Controls.Add(this.lblTestName);
            this.gbQuizInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbQuizInfo.Location = new System.Drawing.Point(8, 8);
            this.gbQuizInfo.Name = "gbQuizInfo";
            this.gbQuizInfo.Size = new System.Drawing.Size(384, 80);
            this.gbQuizInfo.TabIndex = 3;
            this.gbQuizInfo.TabStop = false;
            this.gbQuizInfo.Text = "Quiz Info";
            // 
            // txtMinutesAllowed
            // 
            this.txtMinutesAllowed.Location = new System.Drawing.Point(120, 48);
            this.txtMinutesAllowed.Name = "txtMinutesAllowed";
            this.txtMinutesAllowed.Size = new System.Drawing.Size(248, 20);
            this.txtMinutesAllowed.TabIndex = 2;
            this.txtMinutesAllowed.Text = "";
            // 
            // lblMinutesAllowed
            // 
            this.lblMinutesAllowed.Location = new System.Drawing.Point(16, 48);
            this.lblMinutesAllowed.Name = "lblMinutesAllowed";
            this.lblMinutesAllowed.Size = new System.Drawing.Size(104, 23);
            this.lblMinutesAllowed.TabIndex = 3;
            this.lblMinutesAllowed.Text = "Minutes Allowed:";
            this.lblMinutesAllowed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtQuizUserDefinedName
            // 
            this.txtQuizUserDefinedName.Location = new System.Drawing.Point(120, 21);
            this.txtQuizUserDefinedName.Name = "txtQuizUserDefinedName";
            this.txtQuizUserDefinedName.Size = new System.Drawing.Size(248, 20);
            this.txtQuizUserDefinedName.TabIndex = 0;
            this.txtQuizUserDefinedName.Text = "";
            // 
            // lblTestName
            // 
            this.lblTestName.Location = new System.Drawing.Point(32, 21);
            this.lblTestName.Name = "lblTestName";
            this.lblTestName.Size = new System.Drawing.Size(88, 23);
            this.lblTestName.TabIndex = 1;
            this.lblTestName.Text = "Test Name:";
            this.lblTestName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSaveQuiz
            // 
            this.btnSaveQuiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSaveQuiz.Location = new System.Drawing.Point(256, 96);
            this.btnSaveQuiz.Name = "btnSaveQuiz";
            this.btnSaveQuiz.Size = new System.Drawing.Size(136, 23);
            this.btnSaveQuiz.TabIndex = 4;
            this.btnSaveQuiz.Text = "Save Quiz";
            this.btnSaveQuiz.Click += new System.EventHandler(this.btnSaveQuiz_Click);
            // 
            // QuizSaverForm
            // 
            this.AcceptButton = this.btnSaveQuiz;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(400, 126);
            this.Controls.Add(this.btnSaveQuiz);
            this.Controls.Add(this.gbQuizInfo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "QuizSaverForm";
            this.Text = "Save Quiz";
            this.Load += new System.EventHandler(this.QuizSaverForm_Load);
            this.gbQuizInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        public string QuizUserDefinedName
        {
            get { return quizUserDefinedName; }
            set { quizUserDefinedName = value; }
        }

        public Int32 MinutesAllowed
        {
            get { return minutesAllowed; }
            set { minutesAllowed = value; }
        }

        public string SaveMode
        {
            get { return saveMode; }
            set { saveMode = value; }
        }

        /// <summary>
        /// The root element must already carry a userDefinedName attribute, plus minutesAllowed in
        /// Quiz mode; otherwise the attribute lookup returns null and setting its Value throws.
        /// </summary>
        public string QuizDescriptorToSave
        {
            get { return quizDescriptorToSave; }
            set { quizDescriptorToSave = value; }
        }


        /// <summary>
        /// With any SaveMode other than the two checked, the designer captions stay and both boxes
        /// start empty.
        /// </summary>
        private void QuizSaverForm_Load(object sender, System.EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            if (this.SaveMode == "Quiz")
            {
                this.Text = "Save Quiz";
                gbQuizInfo.Text = "Quiz Info";
                btnSaveQuiz.Text = "Save Quiz";
                this.txtQuizUserDefinedName.Text = QuizUserDefinedName;
                this.txtMinutesAllowed.Text = MinutesAllowed.ToString();
            }
            else if (this.SaveMode == "Study Session")
            {
                this.Text = "Save Study Session";
                gbQuizInfo.Text = "Study Session Info";
                btnSaveQuiz.Text = "Save Study Session";
                this.txtQuizUserDefinedName.Text = QuizUserDefinedName;
                this.txtMinutesAllowed.Text = "";
                // The minutes are hidden because the study-session save writes only the name.
                this.txtMinutesAllowed.Visible = false;
                this.lblMinutesAllowed.Visible = false;
            }

        }

        /// <summary>
        /// A failed check or a failed save returns early and leaves the form open for another try.
        /// </summary>
        private void btnSaveQuiz_Click(object sender, System.EventArgs e)
        {
            if (this.SaveMode == "Quiz")
            {
                // The name is checked as it will be stored, without ampersands.
                string tempStr = this.txtQuizUserDefinedName.Text.Replace("&", "");

                //
                // Make sure the quiz name is not already in use
                //
                if (QuizzesDatabaseManager.SharedInstance().QuizWithNameAlreadyExists(tempStr))
                {
                    string title = "Quiz Name Already Exists.";
                    string errstr2 = "A quiz with this name already eixists in the stored quizzes database. Please choose a new quiz name before saving this quiz.";
                    MessageBox.Show(this, errstr2, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // A quiz is read back with int.Parse of its minutes, so they must be a whole number.
                int minutesAllowed;
                // Text such as "45" passes, but "45.5", "" or "forty" fail. TryParse also accepts
                // surrounding spaces and a sign, so "-5" passes.
                if (!int.TryParse(txtMinutesAllowed.Text, out minutesAllowed))
                {
                    MessageBox.Show(this, "Please enter the minutes allowed as a whole number.", "Minutes Allowed Not Valid.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //
                // Save the quiz
                //
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading never fetches an external DTD or entity.
                doc.XmlResolver = null;
                // A malformed descriptor throws XmlException out of this handler.
                doc.InnerXml = this.QuizDescriptorToSave;
                XmlElement el = doc.DocumentElement;

                el.Attributes["userDefinedName"].Value = tempStr;
                // Minutes are stored as the box text, which was checked above to be a whole number.
                el.Attributes["minutesAllowed"].Value = txtMinutesAllowed.Text;
                string quizDescriptor = doc.OuterXml;

                if (QuizzesDatabaseManager.SharedInstance().SaveQuizDescriptorToDatabase(quizDescriptor))
                {
                    MessageBox.Show(AppController.SharedInstance(),
                        "Quiz saved successfully. You may access this quiz using the Test menu.");
                    // Raised only after a successful store, so listeners on the shared
                    // notification center see the new quiz.
                    AppController.gNotificationCenter.StoredQuizzesChanged();
                }
                else
                {
                    MessageBox.Show(AppController.SharedInstance(),
                        "Error saving quiz.");
                    return;
                }

            } // Save Quiz

            // This is a separate check rather than an else branch. Study sessions get no
            // duplicate-name check and no minutes check.
            if (this.SaveMode == "Study Session")
            {
                StudySessionsDatabaseManager dbManager = StudySessionsDatabaseManager.SharedInstance();

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.InnerXml = this.QuizDescriptorToSave;
                XmlElement el = doc.DocumentElement;

                string tempStr = this.txtQuizUserDefinedName.Text;
                // remove any ampersands from the user defined name
                tempStr = tempStr.Replace("&", "");
                el.Attributes["userDefinedName"].Value = tempStr;

                string quizDescriptor = doc.OuterXml;
                if (dbManager.SaveQuizDescriptorToDatabase(quizDescriptor))
                {
                    MessageBox.Show(AppController.SharedInstance(),
                        "Study session saved successfully. You may access this study session using the Study menu.");
                    // Notifies listeners of stored study sessions after a successful save.
                    AppController.gNotificationCenter.StoredStudySessionsChanged();

                }
                else
                {
                    MessageBox.Show(AppController.SharedInstance(),
                        "Error saving study session.");
                    return;
                }
            }  // Save Study Session
            // Runs after a successful save in either branch; a failed save returns above and keeps
            // the window open for another try. The button is disabled before closing so a second
            // click cannot save twice.
            this.btnSaveQuiz.Enabled = false;
            // With a SaveMode that matches neither branch, nothing is saved and the form still
            // closes here.
            this.Close();
        }

    }
}
