namespace obvalor
{
	partial class DebugForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.btnDumpGradedQuizzes = new System.Windows.Forms.Button();
			this.btnDumpStoredQuizzes = new System.Windows.Forms.Button();
			this.btnDeleteGraded = new System.Windows.Forms.Button();
			this.btnDeleteAllQuizzes = new System.Windows.Forms.Button();
			this.btnDeleteTestTrackers = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox1.Location = new System.Drawing.Point(12, 12);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(644, 602);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			// 
			// btnDumpGradedQuizzes
			// 
			this.btnDumpGradedQuizzes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDumpGradedQuizzes.Location = new System.Drawing.Point(515, 620);
			this.btnDumpGradedQuizzes.Name = "btnDumpGradedQuizzes";
			this.btnDumpGradedQuizzes.Size = new System.Drawing.Size(141, 23);
			this.btnDumpGradedQuizzes.TabIndex = 1;
			this.btnDumpGradedQuizzes.Text = "Dump Graded Quizzes";
			this.btnDumpGradedQuizzes.UseVisualStyleBackColor = true;
			this.btnDumpGradedQuizzes.Click += new System.EventHandler(this.btnDumpGradedQuizzes_Click);
			// 
			// btnDumpStoredQuizzes
			// 
			this.btnDumpStoredQuizzes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDumpStoredQuizzes.Location = new System.Drawing.Point(379, 620);
			this.btnDumpStoredQuizzes.Name = "btnDumpStoredQuizzes";
			this.btnDumpStoredQuizzes.Size = new System.Drawing.Size(130, 23);
			this.btnDumpStoredQuizzes.TabIndex = 2;
			this.btnDumpStoredQuizzes.Text = "Dump Stored Quizzes";
			this.btnDumpStoredQuizzes.UseVisualStyleBackColor = true;
			this.btnDumpStoredQuizzes.Click += new System.EventHandler(this.btnDumpStoredQuizzes_Click);
			// 
			// btnDeleteGraded
			// 
			this.btnDeleteGraded.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeleteGraded.Location = new System.Drawing.Point(12, 620);
			this.btnDeleteGraded.Name = "btnDeleteGraded";
			this.btnDeleteGraded.Size = new System.Drawing.Size(110, 23);
			this.btnDeleteGraded.TabIndex = 3;
			this.btnDeleteGraded.Text = "Delete Graded";
			this.btnDeleteGraded.UseVisualStyleBackColor = true;
			this.btnDeleteGraded.Click += new System.EventHandler(this.btnDeleteGraded_Click);
			// 
			// btnDeleteAllQuizzes
			// 
			this.btnDeleteAllQuizzes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeleteAllQuizzes.Location = new System.Drawing.Point(128, 620);
			this.btnDeleteAllQuizzes.Name = "btnDeleteAllQuizzes";
			this.btnDeleteAllQuizzes.Size = new System.Drawing.Size(110, 23);
			this.btnDeleteAllQuizzes.TabIndex = 3;
			this.btnDeleteAllQuizzes.Text = "Delete All Quizzes";
			this.btnDeleteAllQuizzes.UseVisualStyleBackColor = true;
			this.btnDeleteAllQuizzes.Click += new System.EventHandler(this.btnDeleteAllQuizzes_Click);
			// 
			// btnDeleteTestTrackers
			// 
			this.btnDeleteTestTrackers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeleteTestTrackers.Location = new System.Drawing.Point(245, 621);
			this.btnDeleteTestTrackers.Name = "btnDeleteTestTrackers";
			this.btnDeleteTestTrackers.Size = new System.Drawing.Size(128, 23);
			this.btnDeleteTestTrackers.TabIndex = 4;
			this.btnDeleteTestTrackers.Text = "Delete TestTrackers";
			this.btnDeleteTestTrackers.UseVisualStyleBackColor = true;
			this.btnDeleteTestTrackers.Click += new System.EventHandler(this.btnDeleteTestTrackers_Click);
			// 
			// DebugForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(668, 655);
			this.Controls.Add(this.btnDeleteTestTrackers);
			this.Controls.Add(this.btnDeleteAllQuizzes);
			this.Controls.Add(this.btnDeleteGraded);
			this.Controls.Add(this.btnDumpStoredQuizzes);
			this.Controls.Add(this.btnDumpGradedQuizzes);
			this.Controls.Add(this.richTextBox1);
			this.Name = "DebugForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "DebugForm";
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Button btnDumpGradedQuizzes;
		private System.Windows.Forms.Button btnDumpStoredQuizzes;
		private System.Windows.Forms.Button btnDeleteGraded;
		private System.Windows.Forms.Button btnDeleteAllQuizzes;
		private System.Windows.Forms.Button btnDeleteTestTrackers;
	}
}
