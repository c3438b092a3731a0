/*
 * Lists the graded tests held by GradedQuizzesDatabaseManager and, for the selected one, fills
 * detail labels and draws a per-chapter bar chart in an owner-drawn list box. Selecting an entry
 * loads its stored descriptor, turns it into PerformanceChartItems and measures the widest chapter
 * title, which the draw handler then uses to place each bar; print and preview reuse those same
 * items. Removing a test deletes it from the store and rebinds the list, while emailing rebuilds
 * the scores of each chosen quiz into XML-RPC structs and sends them to a remote service.
 * gradedQuizListBoxItems has to keep the same order as the list box, because every handler indexes
 * it with the list box's SelectedIndex. When the notification center reports a change, the list
 * reloads and GradedQuizzesListboxHasItemsChanged is raised so the data-bound buttons re-read
 * whether any items exist.
 */
namespace obvalor
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using CookComputing.XmlRpc;

	public class PerformanceHistoryForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept in a field so Dispose can detach the same handler from the notification center.
		/// </summary>
		NotificationCenter.GradedQuizzesChangedHandler gradedQuizzesChangedHandler;
		/// <summary>
		/// QuizInfoObjects in list-box order; InitializeStoredQuizList replaces this initial empty
		/// list with a freshly built one.
		/// </summary>
		System.Collections.ArrayList gradedQuizListBoxItems = new ArrayList();
		private System.Windows.Forms.Panel FullLegendPanel;
		private System.Windows.Forms.Panel HighLegendPanel;
		private System.Windows.Forms.Label lblHighScore;
		private System.Windows.Forms.Panel MidLegendPanel;
		private System.Windows.Forms.Label lblMidScore;
		private System.Windows.Forms.Panel LowLegendPanel;
		private System.Windows.Forms.Label lblLowScore;
		private System.Windows.Forms.Panel PerformanceDetailPanel;
		private System.Windows.Forms.Label lblTimeTaken;
		private System.Windows.Forms.Label lblTestDate;
		private System.Windows.Forms.Label lblTotalScore;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Label lblPerformanceDetail;
		private System.Windows.Forms.Button btnPrintPerformanceChart;
		private System.Windows.Forms.Button btnReviewGradedTest;
		private System.Windows.Forms.Button btnRemoveTest;
		private System.Windows.Forms.ListBox lbGradedQuizzes;
		private System.Windows.Forms.Label staticLabelDatabase;
		private System.Windows.Forms.Label staticLabelTotalScore;
		private System.Windows.Forms.Label staticLabelTimeTaken;
		private System.Windows.Forms.Label staticLabelTestDate;
		private System.Windows.Forms.ListBox lbPerformance;
		private System.Windows.Forms.Button btnPreview;

		private System.Windows.Forms.Button btnEmailScore;
		private System.Windows.Forms.Label slblTestUserDefinedName;
		private System.Windows.Forms.Label lblUserDefinedTestName;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label slblStudentName;
        private System.Windows.Forms.TextBox txtStudentName;
        private Label lblIsCustomTest;
        private Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Pixel width of the longest chapter title in the current chart. It is set before the
		/// chart list is bound, so each drawn row can start its bar just past the title column.
		/// </summary>
		private int widthOfWidestChapterTitle;
		/// <summary>
		/// Chart rows for whichever quiz the selection last loaded; both the printing and drawing
		/// paths read this list.
		/// </summary>
		private System.Collections.ArrayList performanceChartItems;

		public PerformanceHistoryForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The form subscribes at construction and unsubscribes in Dispose, so the shared
			// notification center does not keep a reference to a disposed form.
			NotificationCenter nc = AppController.gNotificationCenter;
			gradedQuizzesChangedHandler = new NotificationCenter.GradedQuizzesChangedHandler(HandleGradedQuizzesChanged);
			nc.OnGradedQuizzesChanged += gradedQuizzesChangedHandler;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Without this removal the notification center would still hold the handler and
				// call into this form after it is gone.
				AppController.gNotificationCenter.OnGradedQuizzesChanged -= gradedQuizzesChangedHandler;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformanceHistoryForm));
            FullLegendPanel = new Panel();
            HighLegendPanel = new Panel();
            lblHighScore = new Label();
            MidLegendPanel = new Panel();
            lblMidScore = new Label();
            LowLegendPanel = new Panel();
            lblLowScore = new Label();
            PerformanceDetailPanel = new Panel();
            lblIsCustomTest = new Label();
            label1 = new Label();
            lbPerformance = new ListBox();
            lblDatabase = new Label();
            staticLabelDatabase = new Label();
            lblTotalScore = new Label();
            staticLabelTotalScore = new Label();
            lblTimeTaken = new Label();
            staticLabelTimeTaken = new Label();
            lblTestDate = new Label();
            staticLabelTestDate = new Label();
            slblTestUserDefinedName = new Label();
            lblUserDefinedTestName = new Label();
            btnPrintPerformanceChart = new Button();
            lblPerformanceDetail = new Label();
            btnReviewGradedTest = new Button();
            btnRemoveTest = new Button();
            lbGradedQuizzes = new ListBox();
            btnPreview = new Button();
            btnEmailScore = new Button();
            groupBox1 = new GroupBox();
            txtStudentName = new TextBox();
            slblStudentName = new Label();
            FullLegendPanel.SuspendLayout();
            HighLegendPanel.SuspendLayout();
            MidLegendPanel.SuspendLayout();
            LowLegendPanel.SuspendLayout();
            PerformanceDetailPanel.SuspendLayout();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // FullLegendPanel
            // 
            FullLegendPanel.Controls.Add(HighLegendPanel);
            FullLegendPanel.Controls.Add(MidLegendPanel);
            FullLegendPanel.Controls.Add(LowLegendPanel);
            FullLegendPanel.Location = new Point(160, 328);
            FullLegendPanel.Name = "FullLegendPanel";
            FullLegendPanel.Size = new Size(328, 40);
            FullLegendPanel.TabIndex = 15;
            // 
            // HighLegendPanel
            // 
            HighLegendPanel.BackColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            HighLegendPanel.BorderStyle = BorderStyle.FixedSingle;
            HighLegendPanel.Controls.Add(lblHighScore);
            HighLegendPanel.Location = new Point(216, 8);
            HighLegendPanel.Name = "HighLegendPanel";
            HighLegendPanel.Size = new Size(104, 24);
            HighLegendPanel.TabIndex = 13;
            // 
            // lblHighScore
            // 
            lblHighScore.Font = new Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblHighScore.Location = new Point(8, -1);
            lblHighScore.Name = "lblHighScore";
            lblHighScore.Size = new Size(88, 23);
            lblHighScore.TabIndex = 0;
            lblHighScore.Text = "70% -100%";
            lblHighScore.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // MidLegendPanel
            // 
            MidLegendPanel.BackColor = Color.Yellow;
            MidLegendPanel.BorderStyle = BorderStyle.FixedSingle;
            MidLegendPanel.Controls.Add(lblMidScore);
            MidLegendPanel.Location = new Point(112, 8);
            MidLegendPanel.Name = "MidLegendPanel";
            MidLegendPanel.Size = new Size(104, 24);
            MidLegendPanel.TabIndex = 12;
            // 
            // lblMidScore
            // 
            lblMidScore.BackColor = Color.Yellow;
            lblMidScore.Font = new Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblMidScore.Location = new Point(8, -1);
            lblMidScore.Name = "lblMidScore";
            lblMidScore.Size = new Size(88, 23);
            lblMidScore.TabIndex = 0;
            lblMidScore.Text = "50% - 69.9%";
            lblMidScore.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LowLegendPanel
            // 
            LowLegendPanel.BackColor = Color.Red;
            LowLegendPanel.BorderStyle = BorderStyle.FixedSingle;
            LowLegendPanel.Controls.Add(lblLowScore);
            LowLegendPanel.Location = new Point(8, 8);
            LowLegendPanel.Name = "LowLegendPanel";
            LowLegendPanel.Size = new Size(104, 24);
            LowLegendPanel.TabIndex = 11;
            // 
            // lblLowScore
            // 
            lblLowScore.Font = new Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblLowScore.Location = new Point(8, -1);
            lblLowScore.Name = "lblLowScore";
            lblLowScore.Size = new Size(88, 23);
            lblLowScore.TabIndex = 0;
            lblLowScore.Text = "0% - 49.9%";
            lblLowScore.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PerformanceDetailPanel
            // 
            PerformanceDetailPanel.BackColor = Color.Silver;
            PerformanceDetailPanel.Controls.Add(lblIsCustomTest);
            PerformanceDetailPanel.Controls.Add(label1);
            PerformanceDetailPanel.Controls.Add(lbPerformance);
            PerformanceDetailPanel.Controls.Add(lblDatabase);
            PerformanceDetailPanel.Controls.Add(staticLabelDatabase);
            PerformanceDetailPanel.Controls.Add(lblTotalScore);
            PerformanceDetailPanel.Controls.Add(staticLabelTotalScore);
            PerformanceDetailPanel.Controls.Add(lblTimeTaken);
            PerformanceDetailPanel.Controls.Add(staticLabelTimeTaken);
            PerformanceDetailPanel.Controls.Add(lblTestDate);
            PerformanceDetailPanel.Controls.Add(staticLabelTestDate);
            PerformanceDetailPanel.Controls.Add(FullLegendPanel);
            PerformanceDetailPanel.Controls.Add(slblTestUserDefinedName);
            PerformanceDetailPanel.Controls.Add(lblUserDefinedTestName);
            PerformanceDetailPanel.Location = new Point(16, 240);
            PerformanceDetailPanel.Name = "PerformanceDetailPanel";
            PerformanceDetailPanel.Size = new Size(648, 376);
            PerformanceDetailPanel.TabIndex = 16;
            // 
            // lblIsCustomTest
            // 
            lblIsCustomTest.AutoSize = true;
            lblIsCustomTest.Location = new Point(120, 77);
            lblIsCustomTest.Name = "lblIsCustomTest";
            lblIsCustomTest.Size = new Size(71, 13);
            lblIsCustomTest.TabIndex = 31;
            lblIsCustomTest.Text = "is custom test";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(42, 77);
            label1.Name = "label1";
            label1.Size = new Size(69, 13);
            label1.TabIndex = 30;
            label1.Text = "Custom Test:";
            // 
            // lbPerformance
            // 
            lbPerformance.DrawMode = DrawMode.OwnerDrawFixed;
            lbPerformance.ItemHeight = 18;
            lbPerformance.Location = new Point(24, 96);
            lbPerformance.Name = "lbPerformance";
            lbPerformance.Size = new Size(608, 220);
            lbPerformance.TabIndex = 29;
            lbPerformance.DrawItem += new DrawItemEventHandler(this.lbPerformance_DrawItem);
            // 
            // lblDatabase
            // 
            lblDatabase.Location = new Point(120, 40);
            lblDatabase.Name = "lblDatabase";
            lblDatabase.Size = new Size(256, 23);
            lblDatabase.TabIndex = 28;
            lblDatabase.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // staticLabelDatabase
            // 
            staticLabelDatabase.Location = new Point(55, 40);
            staticLabelDatabase.Name = "staticLabelDatabase";
            staticLabelDatabase.Size = new Size(57, 23);
            staticLabelDatabase.TabIndex = 25;
            staticLabelDatabase.Text = "Database:";
            staticLabelDatabase.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalScore
            // 
            lblTotalScore.Location = new Point(496, 72);
            lblTotalScore.Name = "lblTotalScore";
            lblTotalScore.Size = new Size(144, 23);
            lblTotalScore.TabIndex = 22;
            lblTotalScore.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // staticLabelTotalScore
            // 
            staticLabelTotalScore.Location = new Point(424, 72);
            staticLabelTotalScore.Name = "staticLabelTotalScore";
            staticLabelTotalScore.Size = new Size(72, 23);
            staticLabelTotalScore.TabIndex = 21;
            staticLabelTotalScore.Text = "Total Score:";
            staticLabelTotalScore.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTimeTaken
            // 
            lblTimeTaken.Location = new Point(496, 40);
            lblTimeTaken.Name = "lblTimeTaken";
            lblTimeTaken.Size = new Size(144, 23);
            lblTimeTaken.TabIndex = 20;
            lblTimeTaken.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // staticLabelTimeTaken
            // 
            staticLabelTimeTaken.Location = new Point(422, 40);
            staticLabelTimeTaken.Name = "staticLabelTimeTaken";
            staticLabelTimeTaken.Size = new Size(72, 23);
            staticLabelTimeTaken.TabIndex = 19;
            staticLabelTimeTaken.Text = "Time Taken:";
            staticLabelTimeTaken.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTestDate
            // 
            lblTestDate.Location = new Point(496, 8);
            lblTestDate.Name = "lblTestDate";
            lblTestDate.Size = new Size(144, 23);
            lblTestDate.TabIndex = 18;
            lblTestDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // staticLabelTestDate
            // 
            staticLabelTestDate.Location = new Point(432, 8);
            staticLabelTestDate.Name = "staticLabelTestDate";
            staticLabelTestDate.Size = new Size(56, 23);
            staticLabelTestDate.TabIndex = 17;
            staticLabelTestDate.Text = "Test Date:";
            staticLabelTestDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // slblTestUserDefinedName
            // 
            slblTestUserDefinedName.Location = new Point(48, 8);
            slblTestUserDefinedName.Name = "slblTestUserDefinedName";
            slblTestUserDefinedName.Size = new Size(64, 23);
            slblTestUserDefinedName.TabIndex = 24;
            slblTestUserDefinedName.Text = "Test Name:";
            slblTestUserDefinedName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUserDefinedTestName
            // 
            lblUserDefinedTestName.Location = new Point(120, 8);
            lblUserDefinedTestName.Name = "lblUserDefinedTestName";
            lblUserDefinedTestName.Size = new Size(256, 23);
            lblUserDefinedTestName.TabIndex = 27;
            lblUserDefinedTestName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnPrintPerformanceChart
            // 
            btnPrintPerformanceChart.FlatStyle = FlatStyle.System;
            btnPrintPerformanceChart.Location = new Point(16, 48);
            btnPrintPerformanceChart.Name = "btnPrintPerformanceChart";
            btnPrintPerformanceChart.Size = new Size(152, 24);
            btnPrintPerformanceChart.TabIndex = 17;
            btnPrintPerformanceChart.Text = "Print Performance Chart";
            btnPrintPerformanceChart.Click += new EventHandler(this.btnPrintPerformanceChart_Click);
            // 
            // lblPerformanceDetail
            // 
            lblPerformanceDetail.Location = new Point(24, 216);
            lblPerformanceDetail.Name = "lblPerformanceDetail";
            lblPerformanceDetail.Size = new Size(128, 23);
            lblPerformanceDetail.TabIndex = 18;
            lblPerformanceDetail.Text = "Performance Detail";
            lblPerformanceDetail.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnReviewGradedTest
            // 
            btnReviewGradedTest.FlatStyle = FlatStyle.System;
            btnReviewGradedTest.Location = new Point(352, 16);
            btnReviewGradedTest.Name = "btnReviewGradedTest";
            btnReviewGradedTest.Size = new Size(152, 24);
            btnReviewGradedTest.TabIndex = 20;
            btnReviewGradedTest.Text = "Review Graded Test";
            btnReviewGradedTest.Click += new EventHandler(this.btnReviewGradedTest_Click);
            // 
            // btnRemoveTest
            // 
            btnRemoveTest.FlatStyle = FlatStyle.System;
            btnRemoveTest.Location = new Point(352, 48);
            btnRemoveTest.Name = "btnRemoveTest";
            btnRemoveTest.Size = new Size(152, 24);
            btnRemoveTest.TabIndex = 21;
            btnRemoveTest.Text = "Remove Test";
            btnRemoveTest.Click += new EventHandler(this.btnRemoveTest_Click);
            // 
            // lbGradedQuizzes
            // 
            lbGradedQuizzes.Location = new Point(144, 16);
            lbGradedQuizzes.Name = "lbGradedQuizzes";
            lbGradedQuizzes.Size = new Size(192, 199);
            lbGradedQuizzes.TabIndex = 22;
            lbGradedQuizzes.SelectedIndexChanged += new EventHandler(this.lbGradedQuizzes_SelectedIndexChanged);
            lbGradedQuizzes.DoubleClick += new EventHandler(this.lbGradedQuizzes_DoubleClick);
            // 
            // btnPreview
            // 
            btnPreview.FlatStyle = FlatStyle.System;
            btnPreview.Location = new Point(176, 48);
            btnPreview.Name = "btnPreview";
            btnPreview.Size = new Size(64, 24);
            btnPreview.TabIndex = 17;
            btnPreview.Text = "Preview";
            btnPreview.Click += new EventHandler(this.btnPreview_Click);
            // 
            // btnEmailScore
            // 
            btnEmailScore.FlatStyle = FlatStyle.System;
            btnEmailScore.Location = new Point(520, 16);
            btnEmailScore.Name = "btnEmailScore";
            btnEmailScore.Size = new Size(152, 24);
            btnEmailScore.TabIndex = 17;
            btnEmailScore.Text = "Email Score(s)";
            btnEmailScore.Click += new EventHandler(this.btnEmailScore_Click);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(txtStudentName);
            groupBox1.Controls.Add(btnPreview);
            groupBox1.Controls.Add(btnPrintPerformanceChart);
            groupBox1.Controls.Add(slblStudentName);
            groupBox1.Location = new Point(376, 128);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(256, 88);
            groupBox1.TabIndex = 23;
            groupBox1.TabStop = false;
            groupBox1.Text = "Print Performance Chart";
            //
            // txtStudentName
            //
            txtStudentName.Location = new Point(96, 20);
            txtStudentName.Name = "txtStudentName";
            txtStudentName.Size = new Size(144, 20);
            txtStudentName.TabIndex = 22;
            //
            // slblStudentName
            //
            slblStudentName.Location = new Point(16, 24);
            slblStudentName.Name = "slblStudentName";
            slblStudentName.Size = new Size(80, 23);
            slblStudentName.TabIndex = 21;
            slblStudentName.Text = "Student Name:";
            //
            // PerformanceHistoryForm
            //
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(682, 630);
            Controls.Add(groupBox1);
            Controls.Add(lbGradedQuizzes);
            Controls.Add(btnRemoveTest);
            Controls.Add(btnReviewGradedTest);
            Controls.Add(lblPerformanceDetail);
            Controls.Add(PerformanceDetailPanel);
            Controls.Add(btnEmailScore);
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Name = "PerformanceHistoryForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Performance History - Tests";
            Load += new EventHandler(this.PerformanceHistoryForm_Load);
            KeyDown += new KeyEventHandler(this.PerformanceHistoryForm_KeyDown);
            FullLegendPanel.ResumeLayout(false);
            HighLegendPanel.ResumeLayout(false);
            MidLegendPanel.ResumeLayout(false);
            LowLegendPanel.ResumeLayout(false);
            PerformanceDetailPanel.ResumeLayout(false);
            PerformanceDetailPanel.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

		#endregion

		/// <summary>
		/// Reads the list box's own item count rather than gradedQuizListBoxItems. The Enabled
		/// bindings set up in the Load handler point at this property.
		/// </summary>
		public bool GradedQuizzesListboxHasItems 
		{
			get  
			{
				if (lbGradedQuizzes.Items.Count > 0)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Named after the property plus "Changed", the pattern WinForms data binding watches.
		/// Raising it makes every bound button re-read GradedQuizzesListboxHasItems.
		/// </summary>
		public event EventHandler GradedQuizzesListboxHasItemsChanged;

		protected virtual void OnGradedQuizzesListboxHasItemsChanged() 
		{
			// With no subscribers the event is null, so the check prevents a
			// NullReferenceException.
			if (GradedQuizzesListboxHasItemsChanged != null)
			{
				GradedQuizzesListboxHasItemsChanged(this, EventArgs.Empty);
			}
		}

		private void PerformanceHistoryForm_Load(object sender, System.EventArgs e)
		{
			// A fixed single border stops the user from resizing the form, whose layout uses
			// absolute positions.
			this.FormBorderStyle = FormBorderStyle.FixedSingle;

			// The list is loaded before the bindings are added, so the first read of
			// GradedQuizzesListboxHasItems already sees the stored tests.
			InitializeStoredQuizList();

			// Each of these controls is enabled only while the list holds at least one graded
			// test. They are updated again whenever GradedQuizzesListboxHasItemsChanged fires.
			btnRemoveTest.DataBindings.Add("Enabled", this, "GradedQuizzesListboxHasItems");
			btnReviewGradedTest.DataBindings.Add("Enabled", this, "GradedQuizzesListboxHasItems");
			btnEmailScore.DataBindings.Add("Enabled", this, "GradedQuizzesListboxHasItems");
			btnPreview.DataBindings.Add("Enabled", this, "GradedQuizzesListboxHasItems");
			btnPrintPerformanceChart.DataBindings.Add("Enabled", this, "GradedQuizzesListboxHasItems");
            txtStudentName.DataBindings.Add("Enabled", this, "GradedQuizzesListboxHasItems");
		}

		private void lbGradedQuizzes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListBox lb = (ListBox)sender;

			int selectedIndex = lb.SelectedIndex;
			// A value of -1 means nothing is selected, for example while the data source is being
			// swapped, so the detail area is left as it was.
			if (selectedIndex != -1)
			{
				if (lb.SelectedIndices.Count > 0)
				{
					// The cast relies on gradedQuizListBoxItems being the list box's data source,
					// so that the same index points to the same quiz in both.
					QuizInfoObject qio = (QuizInfoObject)gradedQuizListBoxItems[selectedIndex];

					this.lblUserDefinedTestName.Text = qio.DisplayName;
					this.lblTestDate.Text = qio.TestDate;
					this.lblTotalScore.Text = qio.ScoreAsPercentage;
					this.lblDatabase.Text = qio.QuestionDatabaseFileNamesString;
					this.lblTimeTaken.Text = qio.TimeTakenAsHMS;
					this.lblIsCustomTest.Text = qio.IsCustomQuiz ? "Yes" : "No";

					GradedQuizzesDatabaseManager gqdm = GradedQuizzesDatabaseManager.SharedInstance();
					// The summary object holds only display fields, so the full stored descriptor
					// is fetched by unique ID to build the per-chapter rows.
					string gradedQuizDescriptor = gqdm.QuizDescriptorWithUniqueID(qio.UniqueID);

					PerformanceChartItems = PerformanceHistoryUtilities.PerformanceChartItemsForQuizDescriptor(gradedQuizDescriptor);

					// This has to run before the DataSource is assigned, because binding can
					// trigger DrawItem, and the draw handler needs the new title width.
					widthOfWidestChapterTitle = WidthOfLongestChapterTitleString();
					this.lbPerformance.DataSource = PerformanceChartItems;
					this.lbPerformance.Refresh();

				}
			}
		}

		private void lbGradedQuizzes_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking behaves like pressing Review Graded Test. The handler ignores its
			// sender and arguments, so null is passed for both.
			this.btnReviewGradedTest_Click(null, null);
		}

		public System.Collections.ArrayList PerformanceChartItems
		{
			set  
			{
				performanceChartItems = value;
			}
			get  
			{
				return performanceChartItems;
			}
		}

		private int WidthOfLongestChapterTitleString()
		{
			int longestTitleWidth = 0;
			// The Graphics object is created only to measure text and is disposed once the loop
			// ends.
			Graphics graphics = this.CreateGraphics();

			// Find the longest chapter title
			foreach (PerformanceChartItem pci in this.PerformanceChartItems)
			{
				// Measured with the list box font. The float width is truncated, so a title
				// measuring 120.8 pixels counts as 120. An empty chart returns 0.
				SizeF sizeF = graphics.MeasureString(pci.ChapTitle, this.lbPerformance.Font);
				int width = (int) sizeF.Width;
				if (width > longestTitleWidth)
				{
					longestTitleWidth = width;
				}
			}
			graphics.Dispose();

			return longestTitleWidth;
		}
			
		private void lbPerformance_DrawItem(object sender, DrawItemEventArgs e)
		{
			try
			{
				// An index of -1 has no item behind it, so there is nothing to paint.
				if (e.Index == -1)
				{
					return;
				}

				using (Brush whiteBrush = new SolidBrush(Color.White))
				{
					// Filling the whole row white also paints over the standard selection
					// highlight, so selected rows look the same as the others.
					e.Graphics.FillRectangle(whiteBrush, e.Bounds);
				}

				PerformanceChartItem item = (PerformanceChartItem) lbPerformance.Items[e.Index];

				// Draw the item's text
				using (Brush textBrush = new SolidBrush(Color.Black))
				{
					e.Graphics.DrawString(item.ChapTitle, e.Font, textBrush, e.Bounds);
				}

				// Draw the item's horizontal bar graph
				Rectangle rectangle = e.Bounds;

				int manualOffsetX = 10;
				// The bar starts 10 pixels after the widest title. With a widest title of 120,
				// every bar starts at bounds.X + 130, so all bars line up in one column.
				int offsetX = this.widthOfWidestChapterTitle + manualOffsetX;
				rectangle.Offset(offsetX, 0);

				// Both operands are doubles, so NumPossible of 0 gives NaN or infinity instead of
				// throwing. For 7 of 10 correct the result is 70.0.
				double percentage = (((double)item.NumCorrect / (double)item.NumPossible) * 100.0);

				Color color;
				// The cut-offs are strictly greater than 69.9 and 49.9. A score of 70.0 is green,
				// exactly 69.9 is yellow and exactly 49.9 is red. NaN fails both tests and is
				// drawn red.
				if (percentage > 69.9)
					color = Color.Green;
				else if (percentage > 49.9)
					color = Color.Yellow;
				else 
					color = Color.Red;

				// 100% == 200 pixels.
				int widthOfRectangle = 200;

				// The full bar is 200 pixels wide. At 70.0 the bar is 0.70 × 200 = 140 pixels, and
				// at 33.3 it is 66 pixels after truncation.
				int width = (int)((percentage  / 100.0) * widthOfRectangle);
				// A score of 0 would give an invisible bar, so one pixel is drawn to keep the
				// outline visible.
				if (width == 0) width = 1;
				using (Brush barBrush = new SolidBrush(color))
				{
					// The bar is 14 pixels tall inside an 18-pixel row, which leaves a gap between
					// adjacent bars.
					e.Graphics.FillRectangle(barBrush, rectangle.X, rectangle.Y, width, 14);
				}

				using (Pen pen = new Pen(Color.Black))
				{
					e.Graphics.DrawRectangle(pen, rectangle.X, rectangle.Y, width, 14);
				}

				// Draw the item's numbers percentage text
				string slashGraphicalRepresentation = String.Format("{0}/{1}", item.NumCorrect, item.NumPossible);

				// Each text column starts again from the row bounds, with the offset growing
				// across the row. With a 130 offset, the "7/10" text starts at 130 + 200 + 10 =
				// 340.
				rectangle = e.Bounds;
				offsetX += (widthOfRectangle + manualOffsetX);
				rectangle.Offset(offsetX, 0);

				using (Brush textBrush = new SolidBrush(Color.Black))
				{
					e.Graphics.DrawString(slashGraphicalRepresentation, e.Font, textBrush, rectangle);
				}

				// "0.00" always shows two decimals, so 2 of 3 correct is written "66.67 %".
				string percentageRepresentation = String.Format("{0} %", percentage.ToString("0.00"));

				// The fraction column gets a fixed 50 pixels, which places the percentage at 390
				// in the example above.
				offsetX += 50;
				rectangle = e.Bounds;
				rectangle.Offset(offsetX, 0);

				using (Brush textBrush = new SolidBrush(Color.Black))
				{
					e.Graphics.DrawString(percentageRepresentation, e.Font, textBrush, rectangle);
				}
			}
			catch (Exception ex)
			{
				// Drawing errors are written to the console and shown in a message box instead of
				// propagating out of the paint handler.
				Console.WriteLine("ex={0}", ex);
				MessageBox.Show(ex.ToString(), ex.Message);
			}
		}

		private void btnTest_Click(object sender, System.EventArgs e)
		{
			foreach(PerformanceChartItem pci in this.PerformanceChartItems)
			{
				Console.WriteLine(pci.ChapTitle);
			}
		}

		private void PerformanceHistoryForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void btnReviewGradedTest_Click(object sender, System.EventArgs e)
		{
			// Both guards stop the indexed lookup below when the list is empty or nothing is
			// selected.
			if (gradedQuizListBoxItems.Count == 0)
			{
				return;
			}

			if (this.lbGradedQuizzes.SelectedIndex == -1)
			{
				return;
			}

			GradedQuizzesDatabaseManager gqdm = GradedQuizzesDatabaseManager.SharedInstance();

			int selectedIndex = this.lbGradedQuizzes.SelectedIndex;
			QuizInfoObject qio = (QuizInfoObject) gradedQuizListBoxItems[selectedIndex];
			string uniqueID = qio.UniqueID;

			string gradedQuizDescriptorXML = gqdm.QuizDescriptorWithUniqueID(uniqueID);
			// The stored XML is rebuilt into a quiz object, which is then shown read-only in
			// review mode.
			ObvalorQuiz pq = ObvalorQuiz.QuizFromGradedQuizDescriptorXML(gradedQuizDescriptorXML);
	
			GradedQuizForm form = new GradedQuizForm();
			// The review form opens as a non-modal MDI child, so this handler returns while that
			// form stays open.
			form.MdiParent = AppController.gMdiParent;
			form.CurrentQuiz = pq;
			form.CurrentMode = GradedQuizForm.ActivityMode.REVIEW;
			form.Show();
		}

		private void btnRemoveTest_Click(object sender, System.EventArgs e)
		{
			if (gradedQuizListBoxItems.Count == 0)
			{
				return;
			}

			if (this.lbGradedQuizzes.SelectedIndex == -1)
			{
				return;
			}

			// Show a warning dialog: are you really sure you want to remove the graded quiz?
			ConfirmGradedQuizRemovalDialog cgqrd = new ConfirmGradedQuizRemovalDialog();
			DialogResult result = cgqrd.ShowDialog(this);
			// Nothing is deleted unless the confirmation dialog returns OK.
			if (result == DialogResult.OK)
			{
				// Get matching Graded quiz
				//
				int selectedIndex = this.lbGradedQuizzes.SelectedIndex;
				// The index is read before ClearSelected, because after that call SelectedIndex is
				// -1.
				string uniqueID = ((QuizInfoObject) gradedQuizListBoxItems[selectedIndex]).UniqueID;

				GradedQuizzesDatabaseManager gqdm = GradedQuizzesDatabaseManager.SharedInstance();
				// The quiz is removed from the store first. The in-memory list below is then
				// shortened to match, without reloading every descriptor.
				gqdm.DeleteQuizDescriptorWithUniqueID(uniqueID);

				this.lbGradedQuizzes.ClearSelected();

				// Refresh the ListBox
				//
				gradedQuizListBoxItems.RemoveAt(selectedIndex);

				// Need to refresh the listbox; its CurrencyManager first, or its position may lie
				// past the end of the shortened list.
				((CurrencyManager)this.lbGradedQuizzes.BindingContext[gradedQuizListBoxItems]).Refresh();
				// Assigning a temporary empty list first forces the list box to rebind. Assigning
				// the same reference it already holds may not make it re-read the shortened items.
				this.lbGradedQuizzes.DataSource = new ArrayList();
				this.lbGradedQuizzes.DataSource = gradedQuizListBoxItems;
				this.lbGradedQuizzes.DisplayMember = "DisplayName";

				// If the item we delete is the first one, we select the next one
				// and scroll to the top.
				if (selectedIndex == 0 && this.lbGradedQuizzes.Items.Count > 0)
				{
					this.lbGradedQuizzes.SelectedIndex = 0;
				}
				// Else, we select the one above.
				else
				{
					this.lbGradedQuizzes.SelectedIndex = selectedIndex - 1;
				}			
			}
			else
			{
				cgqrd.Close();
			}
			cgqrd.Dispose();
			// Raised whether or not the test was removed, so the bound buttons are re-evaluated
			// and turn disabled once the list becomes empty.
			this.OnGradedQuizzesListboxHasItemsChanged();
		}

		/// <summary>
		/// Prints the chart from PerformanceChartItems, which holds whatever the list selection last
		/// loaded. This works only while that data matches the selected quiz.
		/// </summary>
		private void btnPrintPerformanceChart_Click(object sender, System.EventArgs e)
		{
			if (gradedQuizListBoxItems.Count == 0)
			{
				return;
			}

			if (this.lbGradedQuizzes.SelectedIndex == -1)
			{
				return;
			}

			int selectedIndex = this.lbGradedQuizzes.SelectedIndex;
			// The header fields come from the selected summary, while the chart rows come from
			// PerformanceChartItems.
			QuizInfoObject qio = (QuizInfoObject) gradedQuizListBoxItems[selectedIndex];

			PerformanceChartPrinter printer = new PerformanceChartPrinter();

			printer.QuizTitle = qio.DisplayName;
			printer.Score = qio.ScoreAsPercentage;
			printer.QuizDateString = qio.TestDate;
			printer.TimeTakenString = qio.TimeTakenAsHMS;
			printer.DatabaseName = qio.QuestionDatabaseFileNamesString;
			printer.PerformanceChartItems = this.PerformanceChartItems;
            // The typed student name is passed to the printer as is, and an empty box passes an
            // empty string.
            printer.StudentName = this.txtStudentName.Text;
			
			PrintDialog printDialog = new PrintDialog();
			printDialog.Document = printer.pd;

			DialogResult result = printDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				try
				{
					// Printing errors are reported in a message box so they do not escape the
					// click handler.
					printer.pd.Print();
				}
				catch (Exception ex)
				{
					MessageBox.Show("Print error: " + ex.Message);
				}
			}
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			if (gradedQuizListBoxItems.Count == 0)
			{
				return;
			}

			if (this.lbGradedQuizzes.SelectedIndex == -1)
			{
				return;
			}

			int selectedIndex = this.lbGradedQuizzes.SelectedIndex;
			QuizInfoObject qio = (QuizInfoObject) gradedQuizListBoxItems[selectedIndex];

			// Builds the printer exactly as the Print button does, so the preview matches what
			// would be printed.
			PerformanceChartPrinter printer = new PerformanceChartPrinter();

			printer.QuizTitle = qio.DisplayName;
			printer.Score = qio.ScoreAsPercentage;
			printer.QuizDateString = qio.TestDate;
			printer.TimeTakenString = qio.TimeTakenAsHMS;
			printer.DatabaseName = qio.QuestionDatabaseFileNamesString;
			printer.PerformanceChartItems = this.PerformanceChartItems;
            printer.StudentName = this.txtStudentName.Text;

			PrintPreviewDialog previewDialog = new PrintPreviewDialog();
			previewDialog.Document = printer.pd;

			// Display it.
			previewDialog.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			previewDialog.Dispose();
		}

		public void btnEmailScore_Click(object sender, System.EventArgs e)
		{
			if (this.lbGradedQuizzes.SelectedIndex == -1)
			{
				return;
			}

			// No dice in Demo mode.
			IObvalorProduct demoProduct = ProductFactory.CreateProduct(ProductFactory.ProductType.DEMO);
			// The demo check compares product names, so any active product with the demo product's
			// name is refused.
			if (AppController.SharedInstance().ActiveObvalorProduct.ProductName == demoProduct.ProductName)
			{
				string caption = "Demo Mode";
				string text = "Scores cannot be emailed while Obvalor is running in Demo mode.";
				MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Instantiate EmailScoreDialog.
			EmailScoreDialog esd = new EmailScoreDialog();

			// If "OK", go ahead. Email the graded quizzes.
			// If "Cancel", do nothing but dismiss the dialog window.
			if (esd.ShowDialog(this) == DialogResult.OK)
			{
				string studentName = esd.StudentName;
				string studentEmail = esd.StudentEmail;
				string recipientEmail = esd.RecipientEmail;
				string memo = esd.Memo;
				string mailStreetAddress = esd.MailStreetAddress;
				string mailCity = esd.MailCity;
				string mailState = esd.MailState;
				string mailZip = esd.MailZip;
				string mailCountry = esd.MailCountry;

				// The dialog returns the unique IDs of the quizzes the user chose to send.
				ArrayList uniqueIDs = esd.UniqueIDsForSelectedQuizzes;

				// Filter out the quiz infos we actually want.
				ArrayList quizInfos = new ArrayList();
				// The outer loop runs over the list, so the chosen quizzes keep the list's order.
				// An ID that appears twice in uniqueIDs would add the same quiz twice.
				foreach(QuizInfoObject qio in this.gradedQuizListBoxItems)
				{
					foreach(string uid in uniqueIDs)
					{
						if (uid == qio.UniqueID)
						{
							quizInfos.Add(qio);
						}
					}
				}

                ArrayList quizDescriptorsArray = new ArrayList();
                foreach (QuizInfoObject quizInfo in quizInfos)
                {
                    // We're a dictionary now!
                    XmlRpcStruct quizDescriptor = new XmlRpcStruct();
                    quizDescriptor["quizUniqueID"] = quizInfo.UniqueID;
                    quizDescriptor["testName"] = quizInfo.DisplayName;
                    quizDescriptor["testDate"] = quizInfo.TestDate;
                    quizDescriptor["databaseName"] = quizInfo.QuestionDatabaseFileNamesString;
                    quizDescriptor["timeTakenAsHMS"] = quizInfo.TimeTakenAsHMS;
                    quizDescriptor["scoreAsPercentage"] = quizInfo.ScoreAsPercentage;
                    quizDescriptor["isCustomQuiz"] = quizInfo.IsCustomQuiz;
                    // The per-chapter scores are rebuilt from the stored descriptor rather than
                    // taken from PerformanceChartItems, because PerformanceChartItems holds only the
                    // currently displayed quiz.
                    System.Array scoreDescriptorDictionaries = ArrayOfScoreDescriptorDictionariesForQuizWithUniqueId(quizInfo.UniqueID).ToArray();
                    quizDescriptor["scoreDescriptorDictionaries"] = scoreDescriptorDictionaries;

                    quizDescriptorsArray.Add(quizDescriptor);
                }

				// Construct the caller proxy based on the IObvalorSchoolXMLRPC interface.
				IObvalorSchoolXMLRPC emailScoreCaller = (IObvalorSchoolXMLRPC) XmlRpcProxyGen.Create(typeof(IObvalorSchoolXMLRPC));
				((XmlRpcClientProtocol)emailScoreCaller).Url = PathManager.SharedInstance().UrlForSchoolRemoteProcedureCalls;
				this.Cursor = Cursors.WaitCursor;
				try
				{
                    Hashtable result = (Hashtable)emailScoreCaller.EmailScore(
                        quizDescriptorsArray.ToArray(), 
                        studentName,
                        studentEmail,
                        recipientEmail,
                        memo,
                        mailStreetAddress,
                        mailCity,
                        mailState,
                        mailZip,
                        mailCountry);

                    bool errorOccurred = System.Convert.ToBoolean(result["errorOccurred"]);
                    // A missing "message" or "informativeText" key makes ToString throw, and that
                    // exception goes to the same XML-RPC exception handler as a failed call.
                    string message = result["message"].ToString();
                    string informativeText = result["informativeText"].ToString();
                    MessageBox.Show(this, informativeText, message, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (System.Exception ex)
				{
					XMLRPCUtilities.HandleException(ex);
				}
				// Runs after both success and a handled exception, so the cursor is always
				// restored.
				this.Cursor = Cursors.Default;
			}
			else
			{
				esd.Close();
			}
			// The dialog is disposed on both paths, since ShowDialog leaves it undisposed.
			esd.Dispose();
		}

		public ArrayList ArrayOfScoreDescriptorDictionariesForQuizWithUniqueId(string uniqueId)
		{
			ArrayList answer = new ArrayList();

			GradedQuizzesDatabaseManager gqdm = GradedQuizzesDatabaseManager.SharedInstance();
			string gradedQuizDescriptor = gqdm.QuizDescriptorWithUniqueID(uniqueId);

			// This builds a local list, separate from the field of the same name, so emailing
			// never changes the chart on screen.
			ArrayList performanceChartItems = PerformanceHistoryUtilities.PerformanceChartItemsForQuizDescriptor(gradedQuizDescriptor);

			foreach (PerformanceChartItem pci in performanceChartItems)
			{
                XmlRpcStruct scoreDescriptorDictionary = new XmlRpcStruct();
                scoreDescriptorDictionary["chapnum"] = pci.ChapNum;                    // chapnum (e.g. 10)
                scoreDescriptorDictionary["chaptertitle"] = pci.ChapTitle;             // chaptertitle (e.g. Area, Perimeter & Circumference)
                scoreDescriptorDictionary["numcorrectforchapter"] = pci.NumCorrect;    // numcorrectforchapter (e.g. 9)
                scoreDescriptorDictionary["numpossibleforchapter"] = pci.NumPossible;  // numpossibleforchapter (e.g. 9)
                string percentageOfChapter = "";
                // A chapter with no possible points gets an empty percentage instead of a division
                // result. Otherwise "#0.00" turns 2 of 3 into "66.67%".
                if (pci.NumPossible > 0)
                {
                    percentageOfChapter = ((double)pci.NumCorrect / (double)pci.NumPossible * 100.0).ToString("#0.00")
                                          + "%"; // percentageforchapter (e.g. 100%)
                }
                scoreDescriptorDictionary["percentageforchapter"] = percentageOfChapter;

				answer.Add(scoreDescriptorDictionary);
			}

			return answer;
		}

		private void InitializeStoredQuizList()
		{
			GradedQuizzesDatabaseManager gqdm = GradedQuizzesDatabaseManager.SharedInstance();

			// Clear (delete) the array from last time through
			this.gradedQuizListBoxItems = new ArrayList();

			// Grab everything possible from the current GradedQuizzesDatabaseManager
			ArrayList quizDescriptorsArray = new ArrayList();

			// The descriptors are copied into a local list first and only then parsed, one
			// QuizInfoObject for each stored descriptor, in the store's order.
			foreach(string quizDescriptor in gqdm.QuizDescriptors())
			{
				quizDescriptorsArray.Add(quizDescriptor);
			}

		
			// Get an array of QuizInfoObjects to use as the source of the ListBox
			foreach(string quizDescriptor in quizDescriptorsArray)
			{
				QuizInfoObject qio = QuizDescriptorUtilities.QuizInfoObjectFromQuizDescriptor(quizDescriptor);
				gradedQuizListBoxItems.Add(qio);
			}

			// Reset the data source first so the list box picks up the new items.
			this.lbGradedQuizzes.DataSource = new ArrayList();

			// DisplayMember refers to the QuizInfoObject's public string property DisplayName; it
			// goes first, since under Mono, set after the DataSource, it leaves nothing selected.
			this.lbGradedQuizzes.DisplayMember = "DisplayName";
			// From here on, gradedQuizListBoxItems is the list box's data source, and list-box
			// indices map directly onto it.
			this.lbGradedQuizzes.DataSource = this.gradedQuizListBoxItems;
		}

		public void PrintSelectedPerformanceChart()
		{
			// Lets other code print the chart through the same path as the button. The handler
			// does not read its arguments.
			this.btnPrintPerformanceChart_Click(this.btnPrintPerformanceChart, null);
		}

		public void HandleGradedQuizzesChanged()
		{		
			Console.WriteLine("HandleGradedQuizzesChanged");
			// The list is reloaded first, so the event raised next reports the new item count to
			// the bound buttons.
			InitializeStoredQuizList();
			OnGradedQuizzesListboxHasItemsChanged();
		}
	}
}
