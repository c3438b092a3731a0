/*
 * Modal form that lets a student check previously graded quizzes and enter contact and mailing
 * details, then validates them before the caller sends the scores by email. On Load it pulls quiz
 * descriptors from the shared graded-quiz manager, turns each into a QuizInfoObject and shows one
 * list row per object, so row positions match positions in QuizInfoObjects. Name, email and
 * address boxes are bound to Settings.Default so their values carry between uses. Send Email runs
 * the checks and records the selected quiz IDs, and the Closing handler reads DialogShouldClose to
 * keep the form open when a check fails.
 */
using obvalor.Properties;
using System.Collections;

namespace obvalor {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text;

	/// <summary>
	/// Summary description for EmailScoreDialog.
	/// </summary>
	public class EmailScoreDialog : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TextBox txtStudentEmail;
        private System.Windows.Forms.TextBox txtStudentName;
        private System.Windows.Forms.Label lblStudentEmail;
        private System.Windows.Forms.Label lblStudentName;
        private System.Windows.Forms.TextBox txtRecipientEmail;
        private System.Windows.Forms.Label lblRecipientEmail;
        private System.Windows.Forms.Label lblMailingAddress;
        private System.Windows.Forms.Label lblMemo;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gbEmailInformation;
        private System.Windows.Forms.GroupBox gbQuizSelection;
        private System.Windows.Forms.ColumnHeader colQuizName;
        private System.Windows.Forms.ListView lvQuizzes;
        private System.Windows.Forms.ColumnHeader colScore;
        private System.Windows.Forms.Button btnSendEmail;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		// --------------------------------
		// Instance variables and constants
		// --------------------------------
		private ArrayList QuizInfoObjects = new ArrayList();
		/// <summary>
		/// Holds one QuizInfoObject per list row in the same order as lvQuizzes, so a checked row
		/// index is also an index into this list.
		/// </summary>
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtMailCountry;
        private System.Windows.Forms.TextBox txtMailZip;
        private System.Windows.Forms.TextBox txtMailState;
        private System.Windows.Forms.TextBox txtMailCity;
        private System.Windows.Forms.TextBox txtMailStreetAddress;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Read by the Closing handler: false cancels the close that the Send Email button's
        /// DialogResult would otherwise cause.
        /// </summary>
        private bool dialogShouldClose;
		
		// ----------
		// Properties  
		// ----------
        public string StudentName
        {
            // These read-only properties return the boxes' raw text, untrimmed, for the caller to
            // read after the dialog returns; validation only tests Length == 0, so whitespace-only
            // text counts as filled in.
            get { return txtStudentName.Text; }
        }
        
        public string StudentEmail
        {
            get { return txtStudentEmail.Text; }
        }

        public string RecipientEmail
        {
            get { return txtRecipientEmail.Text; }
        }

        public string MailStreetAddress
        {
            get { return txtMailStreetAddress.Text; }
        }

        public string MailCity
        {
            get { return txtMailCity.Text; }
        }

        public string MailState
        {
            get { return txtMailState.Text; }
        }

        public string MailZip
        {
            get { return txtMailZip.Text; }
        }

        public string MailCountry
        {
            get { return txtMailCountry.Text; }
        }

        public string Memo
        {
            get { return txtMemo.Text; }
        }
		
		public ArrayList UniqueIDsForSelectedQuizzes
		{
			// Stays null until Send Email gets past the required-field check; after an OK result
			// it holds the UniqueID of each checked quiz.
			get {return uniqueIDsForSelectedQuizzes;}
			set {uniqueIDsForSelectedQuizzes = value;}
		}
		private ArrayList uniqueIDsForSelectedQuizzes;
		
		public bool DialogShouldClose
		{
			get {return dialogShouldClose;}
			set {dialogShouldClose = value;}
		}



		// --------------
		// Initialization
		// --------------
		public EmailScoreDialog()
		{
			// Only builds the controls; quiz data and settings bindings are attached later, in the
			// Load handler.
			InitializeComponent();
		}

		// -----------------
		// Public methods
		// -----------------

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
		
		// -------------------
		// Visual Components
		// -------------------
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailScoreDialog));
            this.txtStudentEmail = new System.Windows.Forms.TextBox();
            this.txtStudentName = new System.Windows.Forms.TextBox();
            this.lblStudentEmail = new System.Windows.Forms.Label();
            this.lblStudentName = new System.Windows.Forms.Label();
            this.txtRecipientEmail = new System.Windows.Forms.TextBox();
            this.lblRecipientEmail = new System.Windows.Forms.Label();
            this.lblMailingAddress = new System.Windows.Forms.Label();
            this.lblMemo = new System.Windows.Forms.Label();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.btnSendEmail = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gbEmailInformation = new System.Windows.Forms.GroupBox();
            this.txtMailCountry = new System.Windows.Forms.TextBox();
            this.txtMailZip = new System.Windows.Forms.TextBox();
            this.txtMailState = new System.Windows.Forms.TextBox();
            this.txtMailCity = new System.Windows.Forms.TextBox();
            this.txtMailStreetAddress = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.gbQuizSelection = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lvQuizzes = new System.Windows.Forms.ListView();
            this.colQuizName = new System.Windows.Forms.ColumnHeader();
            this.colScore = new System.Windows.Forms.ColumnHeader();
            this.gbEmailInformation.SuspendLayout();
            this.gbQuizSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtStudentEmail
            // 
            this.txtStudentEmail.Location = new System.Drawing.Point(104, 48);
            this.txtStudentEmail.Name = "txtStudentEmail";
            this.txtStudentEmail.Size = new System.Drawing.Size(296, 20);
            this.txtStudentEmail.TabIndex = 8;
            // 
            // txtStudentName
            // 
            this.txtStudentName.Location = new System.Drawing.Point(104, 24);
            this.txtStudentName.Name = "txtStudentName";
            this.txtStudentName.Size = new System.Drawing.Size(296, 20);
            this.txtStudentName.TabIndex = 6;
            // 
            // lblStudentEmail
            // 
            this.lblStudentEmail.Location = new System.Drawing.Point(8, 48);
            this.lblStudentEmail.Name = "lblStudentEmail";
            this.lblStudentEmail.Size = new System.Drawing.Size(96, 24);
            this.lblStudentEmail.TabIndex = 7;
            this.lblStudentEmail.Text = "Student Email:";
            this.lblStudentEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStudentName
            // 
            this.lblStudentName.Location = new System.Drawing.Point(8, 28);
            this.lblStudentName.Name = "lblStudentName";
            this.lblStudentName.Size = new System.Drawing.Size(96, 16);
            this.lblStudentName.TabIndex = 5;
            this.lblStudentName.Text = "Student Name:";
            this.lblStudentName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRecipientEmail
            // 
            this.txtRecipientEmail.Location = new System.Drawing.Point(104, 72);
            this.txtRecipientEmail.Name = "txtRecipientEmail";
            this.txtRecipientEmail.Size = new System.Drawing.Size(296, 20);
            this.txtRecipientEmail.TabIndex = 10;
            this.txtRecipientEmail.Text = "cfi@flightschool.example";
            // 
            // lblRecipientEmail
            // 
            this.lblRecipientEmail.Location = new System.Drawing.Point(8, 76);
            this.lblRecipientEmail.Name = "lblRecipientEmail";
            this.lblRecipientEmail.Size = new System.Drawing.Size(96, 16);
            this.lblRecipientEmail.TabIndex = 9;
            this.lblRecipientEmail.Text = "Recipient Email:";
            this.lblRecipientEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMailingAddress
            // 
            this.lblMailingAddress.Location = new System.Drawing.Point(8, 110);
            this.lblMailingAddress.Name = "lblMailingAddress";
            this.lblMailingAddress.Size = new System.Drawing.Size(408, 16);
            this.lblMailingAddress.TabIndex = 12;
            this.lblMailingAddress.Text = "Mailing Address (Required to receive the FAA Knowledge Exam endorsement)";
            this.lblMailingAddress.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblMemo
            // 
            this.lblMemo.Location = new System.Drawing.Point(8, 265);
            this.lblMemo.Name = "lblMemo";
            this.lblMemo.Size = new System.Drawing.Size(112, 16);
            this.lblMemo.TabIndex = 14;
            this.lblMemo.Text = "Memo:";
            this.lblMemo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtMemo
            // 
            this.txtMemo.AcceptsReturn = true;
            this.txtMemo.Location = new System.Drawing.Point(8, 283);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(472, 85);
            this.txtMemo.TabIndex = 21;
            this.txtMemo.Text = "Please send my endorsement to take the FAA Knowledge Exam.";
            // 
            // btnSendEmail
            // 
            this.btnSendEmail.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSendEmail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSendEmail.Location = new System.Drawing.Point(416, 600);
            this.btnSendEmail.Name = "btnSendEmail";
            this.btnSendEmail.Size = new System.Drawing.Size(80, 23);
            this.btnSendEmail.TabIndex = 16;
            this.btnSendEmail.Text = "Send Email";
            this.btnSendEmail.Click += new System.EventHandler(this.btnSendEmail_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(336, 600);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(408, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 16);
            this.label1.TabIndex = 17;
            this.label1.Text = "(required)";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(408, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 16);
            this.label2.TabIndex = 17;
            this.label2.Text = "(required)";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(408, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 16);
            this.label3.TabIndex = 17;
            this.label3.Text = "(required)";
            // 
            // gbEmailInformation
            // 
            this.gbEmailInformation.Controls.Add(this.txtRecipientEmail);
            this.gbEmailInformation.Controls.Add(this.txtMailCountry);
            this.gbEmailInformation.Controls.Add(this.txtMailZip);
            this.gbEmailInformation.Controls.Add(this.txtMailState);
            this.gbEmailInformation.Controls.Add(this.txtMailCity);
            this.gbEmailInformation.Controls.Add(this.txtMailStreetAddress);
            this.gbEmailInformation.Controls.Add(this.txtStudentName);
            this.gbEmailInformation.Controls.Add(this.label14);
            this.gbEmailInformation.Controls.Add(this.txtStudentEmail);
            this.gbEmailInformation.Controls.Add(this.label12);
            this.gbEmailInformation.Controls.Add(this.label2);
            this.gbEmailInformation.Controls.Add(this.label10);
            this.gbEmailInformation.Controls.Add(this.label8);
            this.gbEmailInformation.Controls.Add(this.label6);
            this.gbEmailInformation.Controls.Add(this.label1);
            this.gbEmailInformation.Controls.Add(this.label3);
            this.gbEmailInformation.Controls.Add(this.label13);
            this.gbEmailInformation.Controls.Add(this.lblRecipientEmail);
            this.gbEmailInformation.Controls.Add(this.label11);
            this.gbEmailInformation.Controls.Add(this.lblStudentEmail);
            this.gbEmailInformation.Controls.Add(this.label9);
            this.gbEmailInformation.Controls.Add(this.label7);
            this.gbEmailInformation.Controls.Add(this.label5);
            this.gbEmailInformation.Controls.Add(this.lblStudentName);
            this.gbEmailInformation.Controls.Add(this.lblMailingAddress);
            this.gbEmailInformation.Controls.Add(this.lblMemo);
            this.gbEmailInformation.Controls.Add(this.txtMemo);
            this.gbEmailInformation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbEmailInformation.Location = new System.Drawing.Point(8, 216);
            this.gbEmailInformation.Name = "gbEmailInformation";
            this.gbEmailInformation.Size = new System.Drawing.Size(488, 376);
            this.gbEmailInformation.TabIndex = 18;
            this.gbEmailInformation.TabStop = false;
            this.gbEmailInformation.Text = "Email Information";
            // 
            // txtMailCountry
            // 
            this.txtMailCountry.Location = new System.Drawing.Point(104, 237);
            this.txtMailCountry.Name = "txtMailCountry";
            this.txtMailCountry.Size = new System.Drawing.Size(296, 20);
            this.txtMailCountry.TabIndex = 20;
            // 
            // txtMailZip
            // 
            this.txtMailZip.Location = new System.Drawing.Point(104, 212);
            this.txtMailZip.Name = "txtMailZip";
            this.txtMailZip.Size = new System.Drawing.Size(296, 20);
            this.txtMailZip.TabIndex = 18;
            // 
            // txtMailState
            // 
            this.txtMailState.Location = new System.Drawing.Point(104, 187);
            this.txtMailState.Name = "txtMailState";
            this.txtMailState.Size = new System.Drawing.Size(296, 20);
            this.txtMailState.TabIndex = 16;
            // 
            // txtMailCity
            // 
            this.txtMailCity.Location = new System.Drawing.Point(104, 162);
            this.txtMailCity.Name = "txtMailCity";
            this.txtMailCity.Size = new System.Drawing.Size(296, 20);
            this.txtMailCity.TabIndex = 14;
            // 
            // txtMailStreetAddress
            // 
            this.txtMailStreetAddress.Location = new System.Drawing.Point(104, 137);
            this.txtMailStreetAddress.Name = "txtMailStreetAddress";
            this.txtMailStreetAddress.Size = new System.Drawing.Size(296, 20);
            this.txtMailStreetAddress.TabIndex = 12;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(408, 242);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(59, 16);
            this.label14.TabIndex = 17;
            this.label14.Text = "(required)";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(408, 217);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 16);
            this.label12.TabIndex = 17;
            this.label12.Text = "(required)";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(408, 192);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 16);
            this.label10.TabIndex = 17;
            this.label10.Text = "(required)";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(408, 167);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 16);
            this.label8.TabIndex = 17;
            this.label8.Text = "(required)";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(408, 142);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 16);
            this.label6.TabIndex = 17;
            this.label6.Text = "(required)";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 241);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 16);
            this.label13.TabIndex = 19;
            this.label13.Text = "Country:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 216);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(96, 16);
            this.label11.TabIndex = 17;
            this.label11.Text = "Zip:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 191);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 16);
            this.label9.TabIndex = 15;
            this.label9.Text = "State:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 166);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 16);
            this.label7.TabIndex = 13;
            this.label7.Text = "City:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 141);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 16);
            this.label5.TabIndex = 11;
            this.label5.Text = "Street:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbQuizSelection
            // 
            this.gbQuizSelection.Controls.Add(this.label4);
            this.gbQuizSelection.Controls.Add(this.lvQuizzes);
            this.gbQuizSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbQuizSelection.Location = new System.Drawing.Point(8, 8);
            this.gbQuizSelection.Name = "gbQuizSelection";
            this.gbQuizSelection.Size = new System.Drawing.Size(488, 200);
            this.gbQuizSelection.TabIndex = 19;
            this.gbQuizSelection.TabStop = false;
            this.gbQuizSelection.Text = "Quiz Selection";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(472, 52);
            this.label4.TabIndex = 1;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // lvQuizzes
            // 
            this.lvQuizzes.CheckBoxes = true;
            this.lvQuizzes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colQuizName,
            this.colScore});
            this.lvQuizzes.FullRowSelect = true;
            this.lvQuizzes.Location = new System.Drawing.Point(8, 74);
            this.lvQuizzes.MultiSelect = false;
            this.lvQuizzes.Name = "lvQuizzes";
            this.lvQuizzes.Size = new System.Drawing.Size(472, 118);
            this.lvQuizzes.TabIndex = 0;
            this.lvQuizzes.UseCompatibleStateImageBehavior = false;
            this.lvQuizzes.View = System.Windows.Forms.View.Details;
            // 
            // colQuizName
            // 
            this.colQuizName.Text = "Quiz Name";
            this.colQuizName.Width = 343;
            // 
            // colScore
            // 
            this.colScore.Text = "Score";
            this.colScore.Width = 125;
            // 
            // EmailScoreDialog
            // 
            this.AcceptButton = this.btnSendEmail;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(504, 629);
            this.ControlBox = false;
            this.Controls.Add(this.gbQuizSelection);
            this.Controls.Add(this.gbEmailInformation);
            this.Controls.Add(this.btnSendEmail);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailScoreDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Email Score";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.EmailScoreDialog_Closing);
            this.Load += new System.EventHandler(this.EmailScoreDialog_Load);
            this.gbEmailInformation.ResumeLayout(false);
            this.gbEmailInformation.PerformLayout();
            this.gbQuizSelection.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        // ================
        // Event Processors 
        // ================

		/// <summary>
		/// When the form loads, do initialization stuff
		/// </summary>
		private void EmailScoreDialog_Load(object sender, System.EventArgs e)
		{
			// Fixed single border so the designer layout cannot be resized.
			FormBorderStyle = FormBorderStyle.FixedSingle;
			// Must run before PopulateListViewWithQuizzes, which only reads QuizInfoObjects and
			// adds one row per entry in the same order.
			GetArrayListOfQuizInfoObjects();
			PopulateListViewWithQuizzes();
			// Starts true so Cancel or Escape closes the form even before Send Email is tried.
			DialogShouldClose = true;
            
            // Binding to the settings fills these boxes from the stored values and writes edits
            // back to Settings.Default; the recipient box is not bound and keeps its designer
            // default.
            txtStudentName.DataBindings.Add("Text", Settings.Default, "StudentName");
            txtStudentEmail.DataBindings.Add("Text", Settings.Default, "StudentEmail");
            txtMailStreetAddress.DataBindings.Add("Text", Settings.Default, "MailStreetAddress");
            txtMailCity.DataBindings.Add("Text", Settings.Default, "MailCity");
            txtMailState.DataBindings.Add("Text", Settings.Default, "MailState");
            txtMailZip.DataBindings.Add("Text", Settings.Default, "MailZip");
            txtMailCountry.DataBindings.Add("Text", Settings.Default, "MailCountry");
		}
		
		/// <summary>
		/// Event sent as part of the form closing.
		/// </summary>  
		private void EmailScoreDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs after a button click has set DialogResult; cancelling here keeps the modal form
			// open so the user can correct the input shown in the warning.
			if (!DialogShouldClose)
			{
				e.Cancel = true;
			}
		}
		
		/// <summary>
		/// Processes clicks of the Send Email button.
		/// </summary>  
		private void btnSendEmail_Click(object sender, System.EventArgs e)
		{			
			// Required fields must be present
			if (!ValidateRequiredFields())
			{
				// The validator has already shown its warning and focused the empty box.
				DialogShouldClose = false;
				return;
			}
			
			// A test must be selected
			UniqueIDsForSelectedQuizzes = GetUniqueIDsOfSelectedQuizItems();
			// Checked boxes, not the highlighted row, decide the selection; with none checked the
			// dialog stays open.
			if (UniqueIDsForSelectedQuizzes.Count == 0)
			{
				MessageBox.Show(this, "Please select the scores you wish to email before clicking the Send Email button.", "No Test Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				DialogShouldClose = false;
				return;
			}
			
			// Validation for endorsement submission
			if (txtRecipientEmail.Text == "cfi@flightschool.example")
			{
				// Make sure that two quizzes have passed for non-custom quizzes
				if (!ValidateScoresForEndorsementSubmission())
				{
					// Reached only when the recipient text equals the pre-filled default exactly
					// (case-sensitive); any other recipient skips both endorsement checks.
					DialogShouldClose = false;
					return;
				}
				
				//  Make sure the user isn't trying to submit an endorsement for one of the types that don't
				// allow endorsements.
				if (!ValidateQuizTypesForEndorsementSubmission())
				{
					DialogShouldClose = false;
					return;
				}
			}

			// Validation is complete
			DialogShouldClose = true;
		}
		
		/// <summary>
		/// Set the right flags so the dialog closes properly.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Resets the flag, because a failed Send Email may have left it false and the Closing
			// handler would otherwise block Cancel.
			DialogShouldClose = true;	
		}

		// --------------
		// Helper Methods 
		// --------------

		/// <summary>
		/// Adds a quiz to the list view.
		/// </summary>
		private void AddQuizToList(string quizName, string score)
		{    	
			// The first column shows the quiz name and the sub-item fills the Score column.
			ListViewItem item = new ListViewItem(quizName);
			item.SubItems.Add(score);
			lvQuizzes.Items.Add(item);
		}
		
		/// <summary>
		/// Takes the quiz descriptors from the GradedQuizzesDatabaseManager instance
		/// and converts them to an array of QuizInfoObjects.
		/// </summary>
		private void GetArrayListOfQuizInfoObjects()
		{
			// The manager's descriptor order fixes the row order, which
			// GetUniqueIDsOfSelectedQuizItems relies on when it maps indices back.
			foreach (String quizDescriptor in GradedQuizzesDatabaseManager.SharedInstance().QuizDescriptors())
			{
				QuizInfoObject qio = QuizDescriptorUtilities.QuizInfoObjectFromQuizDescriptor(quizDescriptor);
				QuizInfoObjects.Add(qio);
			}
		}
		
		/// <summary>
		/// Adds the quiz names and scores to the summary stored in the list view.
		/// </summary>
		private void PopulateListViewWithQuizzes()
		{
			foreach (QuizInfoObject qio in QuizInfoObjects)
			{
				AddQuizToList(qio.DisplayName, qio.ScoreAsPercentage);
			}
		}
		
		/// <summary>
		/// Copies the list view's checked row indices into an ArrayList.
		/// </summary>
		private ArrayList GetArrayListOfCheckedIndices()
		{
			ArrayList arrayList = new ArrayList();
			foreach (int i in lvQuizzes.CheckedIndices)
			{
				arrayList.Add(i);
			}			
			return arrayList;
		}
		
		private ArrayList GetUniqueIDsOfSelectedQuizItems()
		{
			ArrayList arrayList = new ArrayList();
			foreach (int i in GetArrayListOfCheckedIndices())
			{
				// Uses the row index directly because rows and QuizInfoObjects were built in the
				// same order; sorting or reordering the list view would break this mapping.
				QuizInfoObject qio = (QuizInfoObject) QuizInfoObjects[i];
				arrayList.Add(qio.UniqueID);
			}			
			return arrayList;
		}
		
		/// <summary>
		/// Checks fields top to bottom and stops at the first empty one, so each click shows at
		/// most one warning and focuses that box.
		/// </summary>
		private bool ValidateRequiredFields()
		{
			// Name is required
			if (txtStudentName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter a student name in the appropriate text field.", "Student name is a required field.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtStudentName.Focus();
				return false;
			}
			
			// Student email is required
			if (txtStudentEmail.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter a student email address in the appropriate text field.", "Student email address is a required field.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtStudentEmail.Focus();
				return false;
			}
			
			// Recipient email is required
			if (txtRecipientEmail.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter a recipient email address in the appropriate text field.", "Recipient email address is a required field.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtRecipientEmail.Focus();
				return false;
			}
			
			// The mailing address fields are required too, each checked the same way
			TextBox[] addressFields = { txtMailStreetAddress, txtMailCity, txtMailState, txtMailZip, txtMailCountry };
			string[] addressFieldNames = { "Street address", "City", "State", "Zip code", "Country" };
			// The two arrays are parallel by position: for an empty city box, i = 1 gives the
			// message "Please enter a city in the appropriate text field." with the title "City is
			// a required field.".
			for (int i = 0; i < addressFields.Length; i++)
			{
				if (addressFields[i].Text.Length == 0)
				{
					MessageBox.Show(this, "Please enter a " + addressFieldNames[i].ToLower() + " in the appropriate text field.", addressFieldNames[i] + " is a required field.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					addressFields[i].Focus();
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Makes sure that at least two quizzes that aren't custom quizzes have an 80% or greater score.
		/// </summary>
		private bool ValidateScoresForEndorsementSubmission()
		{
			// Stays true unless the pass count below falls short.
			bool scoresAreValid = true;  // Let's be optimistic
			
			if (txtRecipientEmail.Text == "cfi@flightschool.example")
			{
				// For example, "85%" has its percent sign removed, parses as 85.0 and passes;
				// "79.5%" gives 79.5 and does not count.
				float minimumPassingScore = 80.0f;
				// Incremented for every QuizInfoObject whose UniqueID matches a selected ID,
				// scores at least 80 and is not a custom quiz.
				int numberPassingQuizzes = 0;

				// Loop through all of the unique IDs and see if the selection represents at least two
				// non-custom quizzes that passed with an 80% or greater score.
				foreach (string uniqueID in UniqueIDsForSelectedQuizzes)
				{
					foreach (QuizInfoObject qio in QuizInfoObjects)
					{
						if (qio.UniqueID == uniqueID)
						{
							if (
								(float.Parse(qio.ScoreAsPercentage.Replace("%", "")) >= minimumPassingScore) && 
								(qio.IsCustomQuiz == false)
								)
							{
								numberPassingQuizzes++;								
							}								
						}
					}
				}
			
				// See if the required number of passing quizzes is met
				if (numberPassingQuizzes < 2)
				{
					// The float 80.0f formats as "80", so the message reads "Two scores of 80% or
					// greater…".
					MessageBox.Show(this, "Two scores of " + minimumPassingScore + "% or greater for non-custom quizzes are required for an endorsement.", "Two Passing Scores for Non-Custom Quizzes Required.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					scoresAreValid = false;
				}
			}
			
			return scoresAreValid;
		}
		
		/// <summary>
		/// Makes sure that the user can't submit an endorsement for Airframe, General and Powerplant quizzes (or for Inspection Authorization).
		/// </summary>
		private bool ValidateQuizTypesForEndorsementSubmission()
		{
			// Set when any selected quiz's display name is on the excluded list.
			bool ineligibleTypeSelected = false;
			
			// Loop through all of the unique IDs and see if the selection represents a type that's not eligible for endorsement
			foreach (string uniqueID in UniqueIDsForSelectedQuizzes)
			{
				foreach (QuizInfoObject qio in QuizInfoObjects)
				{
					if (qio.UniqueID == uniqueID)
					{
						// Only exact, case-sensitive display-name matches are excluded, so a name
						// like "General Review" passes this check.
						string quizName = qio.DisplayName;
						if (
							quizName == "Airframe" || 
							quizName == "General" || 
							quizName == "Powerplant" || 
							quizName == "Inspection Authorization"
							)
						{
							ineligibleTypeSelected = true;							
						}							
					}
				}
			}
			
			// A match on an ineligible name shows the warning and returns false.
			if (ineligibleTypeSelected)
			{
				MessageBox.Show(this, "Endorsements are not allowed for General, Airframe, Powerplant and IA test submissions.", "Endorsement Not Allowed for this Test Type.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			
			// Returns true when no excluded name was found, letting btnSendEmail_Click go on to
			// accept the dialog.
			return !ineligibleTypeSelected;
		}					 
	}
}
