using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace obvalor
{
	public class StudySessionPerformanceHistoryForm : System.Windows.Forms.Form
	{
		// Notification prototypes and pointers.
		NotificationCenter.GradedStudySessionsChangedHandler	gradedStudySessionsChangedHandler = null;

		// accessor: For DataBinding to Delete button "Enable" property.
		public	bool				GradedQuizzesListboxHasItems
		{
			// True only while lbGradedQuizzes shows at least one item.
			get
			{
				// Set return variable.
				if (this.lbGradedQuizzes.Items.Count > 0) {
					return true;
				}
				return false;
			}
		}

		// Event: changed event so we can notify Delete button.
		public	event EventHandler	GradedQuizzesListboxHasItemsChanged;
		/// <summary>
		/// Raise this after the list's contents change. The data bindings on the Review and Remove
		/// buttons depend on it.
		/// </summary>
		protected virtual void OnGradedQuizzesListboxHasItemsChanged()
		{
			// If an event handler (delegate) is registered, call it.
			if (this.GradedQuizzesListboxHasItemsChanged != null) {
				GradedQuizzesListboxHasItemsChanged(this, EventArgs.Empty);
			}
		}

		// Items shown in the graded quizzes listbox.
		private ArrayList	gradedQuizListBoxItems = new ArrayList();

		private System.Windows.Forms.Panel FullLegendPanel;
		private System.Windows.Forms.Panel HighLegendPanel;
		private System.Windows.Forms.Label lblHighScore;
		private System.Windows.Forms.Panel MidLegendPanel;
		private System.Windows.Forms.Label lblMidScore;
		private System.Windows.Forms.Panel LowLegendPanel;
		private System.Windows.Forms.Label lblLowScore;
		private System.Windows.Forms.Panel PerformanceDetailPanel;
		private System.Windows.Forms.Label lblTestDate;
		private System.Windows.Forms.Label lblTotalScore;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Label lblPerformanceDetail;
		private System.Windows.Forms.Button btnReviewGradedTest;
		private System.Windows.Forms.Button btnRemoveTest;
		private System.Windows.Forms.ListBox lbGradedQuizzes;
		private System.Windows.Forms.Label staticLabelDatabase;
		private System.Windows.Forms.Label staticLabelTotalScore;
		private System.Windows.Forms.Label staticLabelTestDate;
		private System.Windows.Forms.ListBox lbPerformance;
		private System.Windows.Forms.Label slblTestUserDefinedName;
		private System.Windows.Forms.Label lblUserDefinedTestName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StudySessionPerformanceHistoryForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			NotificationCenter	nc = AppController.gNotificationCenter;
			
			// Register with breadcrumb notification center.
			gradedStudySessionsChangedHandler = new NotificationCenter.GradedStudySessionsChangedHandler(HandleGradedStudySessionsChanged);
			// The handler is kept in a field so that Dispose can remove this same delegate.
			// Without that, the notification center would keep the disposed form alive and keep
			// calling it.
			nc.OnGradedStudySessionsChanged += gradedStudySessionsChangedHandler;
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

				NotificationCenter	nc = AppController.gNotificationCenter;

				// Unregister from breadcrumb notification center.
				nc.OnGradedStudySessionsChanged		-= gradedStudySessionsChangedHandler;
			}
			base.Dispose( disposing );
		}

		#region Win Generated Code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager	resources = new System.Resources.ResourceManager(typeof(StudySessionPerformanceHistoryForm));
			this.FullLegendPanel = new System.Windows.Forms.Panel();
			this.HighLegendPanel = new System.Windows.Forms.Panel();
			this.lblHighScore = new System.Windows.Forms.Label();
			this.MidLegendPanel = new System.Windows.Forms.Panel();
			this.lblMidScore = new System.Windows.Forms.Label();
			this.LowLegendPanel = new System.Windows.Forms.Panel();
			this.lblLowScore = new System.Windows.Forms.Label();
			this.PerformanceDetailPanel = new System.Windows.Forms.Panel();
			this.lbPerformance = new System.Windows.Forms.ListBox();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.staticLabelDatabase = new System.Windows.Forms.Label();
			this.lblTotalScore = new System.Windows.Forms.Label();
			this.staticLabelTotalScore = new System.Windows.Forms.Label();
			this.lblTestDate = new System.Windows.Forms.Label();
			this.staticLabelTestDate = new System.Windows.Forms.Label();
			this.slblTestUserDefinedName = new System.Windows.Forms.Label();
			this.lblUserDefinedTestName = new System.Windows.Forms.Label();
			this.lblPerformanceDetail = new System.Windows.Forms.Label();
			this.btnReviewGradedTest = new System.Windows.Forms.Button();
			this.btnRemoveTest = new System.Windows.Forms.Button();
			this.lbGradedQuizzes = new System.Windows.Forms.ListBox();
			this.FullLegendPanel.SuspendLayout();
			this.HighLegendPanel.SuspendLayout();
			this.MidLegendPanel.SuspendLayout();
			this.LowLegendPanel.SuspendLayout();
			this.PerformanceDetailPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// FullLegendPanel
			// 
			this.FullLegendPanel.Controls.Add(this.HighLegendPanel);
			this.FullLegendPanel.Controls.Add(this.MidLegendPanel);
			this.FullLegendPanel.Controls.Add(this.LowLegendPanel);
			this.FullLegendPanel.Location = new System.Drawing.Point(160, 328);
			this.FullLegendPanel.Name = "FullLegendPanel";
			this.FullLegendPanel.Size = new System.Drawing.Size(328, 40);
			this.FullLegendPanel.TabIndex = 15;
			// 
			// HighLegendPanel
			// 
			this.HighLegendPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(0)));
			this.HighLegendPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.HighLegendPanel.Controls.Add(this.lblHighScore);
			this.HighLegendPanel.Location = new System.Drawing.Point(216, 8);
			this.HighLegendPanel.Name = "HighLegendPanel";
			this.HighLegendPanel.Size = new System.Drawing.Size(104, 24);
			this.HighLegendPanel.TabIndex = 13;
			// 
			// lblHighScore
			// 
			this.lblHighScore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.lblMidScore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.lblLowScore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLowScore.Location = new System.Drawing.Point(8, -1);
			this.lblLowScore.Name = "lblLowScore";
			this.lblLowScore.Size = new System.Drawing.Size(88, 23);
			this.lblLowScore.TabIndex = 0;
			this.lblLowScore.Text = "0% - 49.9%";
			this.lblLowScore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PerformanceDetailPanel
			// 
			this.PerformanceDetailPanel.BackColor = System.Drawing.Color.Silver;
			this.PerformanceDetailPanel.Controls.Add(this.lbPerformance);
			this.PerformanceDetailPanel.Controls.Add(this.lblDatabase);
			this.PerformanceDetailPanel.Controls.Add(this.staticLabelDatabase);
			this.PerformanceDetailPanel.Controls.Add(this.lblTotalScore);
			this.PerformanceDetailPanel.Controls.Add(this.staticLabelTotalScore);
			this.PerformanceDetailPanel.Controls.Add(this.lblTestDate);
			this.PerformanceDetailPanel.Controls.Add(this.staticLabelTestDate);
			this.PerformanceDetailPanel.Controls.Add(this.FullLegendPanel);
			this.PerformanceDetailPanel.Controls.Add(this.slblTestUserDefinedName);
			this.PerformanceDetailPanel.Controls.Add(this.lblUserDefinedTestName);
			this.PerformanceDetailPanel.Location = new System.Drawing.Point(16, 240);
			this.PerformanceDetailPanel.Name = "PerformanceDetailPanel";
			this.PerformanceDetailPanel.Size = new System.Drawing.Size(648, 376);
			this.PerformanceDetailPanel.TabIndex = 16;
			// 
			// lbPerformance
			// 
			this.lbPerformance.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbPerformance.ItemHeight = 18;
			this.lbPerformance.Location = new System.Drawing.Point(24, 72);
			this.lbPerformance.Name = "lbPerformance";
			this.lbPerformance.Size = new System.Drawing.Size(608, 238);
			this.lbPerformance.TabIndex = 29;
			this.lbPerformance.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbPerformance_DrawItem);
			// 
			// lblDatabase
			// 
			this.lblDatabase.Location = new System.Drawing.Point(120, 40);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(256, 23);
			this.lblDatabase.TabIndex = 28;
			this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// staticLabelDatabase
			// 
			this.staticLabelDatabase.Location = new System.Drawing.Point(55, 40);
			this.staticLabelDatabase.Name = "staticLabelDatabase";
			this.staticLabelDatabase.Size = new System.Drawing.Size(57, 23);
			this.staticLabelDatabase.TabIndex = 25;
			this.staticLabelDatabase.Text = "Database:";
			this.staticLabelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTotalScore
			// 
			this.lblTotalScore.Location = new System.Drawing.Point(496, 40);
			this.lblTotalScore.Name = "lblTotalScore";
			this.lblTotalScore.Size = new System.Drawing.Size(144, 23);
			this.lblTotalScore.TabIndex = 22;
			this.lblTotalScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// staticLabelTotalScore
			// 
			this.staticLabelTotalScore.Location = new System.Drawing.Point(424, 40);
			this.staticLabelTotalScore.Name = "staticLabelTotalScore";
			this.staticLabelTotalScore.Size = new System.Drawing.Size(72, 23);
			this.staticLabelTotalScore.TabIndex = 21;
			this.staticLabelTotalScore.Text = "Total Score:";
			this.staticLabelTotalScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTestDate
			// 
			this.lblTestDate.Location = new System.Drawing.Point(496, 8);
			this.lblTestDate.Name = "lblTestDate";
			this.lblTestDate.Size = new System.Drawing.Size(144, 23);
			this.lblTestDate.TabIndex = 18;
			this.lblTestDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// staticLabelTestDate
			// 
			this.staticLabelTestDate.Location = new System.Drawing.Point(432, 8);
			this.staticLabelTestDate.Name = "staticLabelTestDate";
			this.staticLabelTestDate.Size = new System.Drawing.Size(56, 23);
			this.staticLabelTestDate.TabIndex = 17;
			this.staticLabelTestDate.Text = "Test Date:";
			this.staticLabelTestDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// slblTestUserDefinedName
			// 
			this.slblTestUserDefinedName.Location = new System.Drawing.Point(48, 8);
			this.slblTestUserDefinedName.Name = "slblTestUserDefinedName";
			this.slblTestUserDefinedName.Size = new System.Drawing.Size(64, 23);
			this.slblTestUserDefinedName.TabIndex = 24;
			this.slblTestUserDefinedName.Text = "Test Name:";
			this.slblTestUserDefinedName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblUserDefinedTestName
			// 
			this.lblUserDefinedTestName.Location = new System.Drawing.Point(120, 8);
			this.lblUserDefinedTestName.Name = "lblUserDefinedTestName";
			this.lblUserDefinedTestName.Size = new System.Drawing.Size(256, 23);
			this.lblUserDefinedTestName.TabIndex = 27;
			this.lblUserDefinedTestName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPerformanceDetail
			// 
			this.lblPerformanceDetail.Location = new System.Drawing.Point(24, 216);
			this.lblPerformanceDetail.Name = "lblPerformanceDetail";
			this.lblPerformanceDetail.Size = new System.Drawing.Size(128, 23);
			this.lblPerformanceDetail.TabIndex = 18;
			this.lblPerformanceDetail.Text = "Performance Detail";
			this.lblPerformanceDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnReviewGradedTest
			// 
			this.btnReviewGradedTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReviewGradedTest.Location = new System.Drawing.Point(448, 16);
			this.btnReviewGradedTest.Name = "btnReviewGradedTest";
			this.btnReviewGradedTest.Size = new System.Drawing.Size(216, 24);
			this.btnReviewGradedTest.TabIndex = 20;
			this.btnReviewGradedTest.Text = "Review Graded Study Session";
			this.btnReviewGradedTest.Click += new System.EventHandler(this.btnReviewGradedTest_Click);
			// 
			// btnRemoveTest
			// 
			this.btnRemoveTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRemoveTest.Location = new System.Drawing.Point(448, 48);
			this.btnRemoveTest.Name = "btnRemoveTest";
			this.btnRemoveTest.Size = new System.Drawing.Size(216, 24);
			this.btnRemoveTest.TabIndex = 21;
			this.btnRemoveTest.Text = "Remove Study Session";
			this.btnRemoveTest.Click += new System.EventHandler(this.btnRemoveTest_Click);
			// 
			// lbGradedQuizzes
			// 
			this.lbGradedQuizzes.Location = new System.Drawing.Point(240, 16);
			this.lbGradedQuizzes.Name = "lbGradedQuizzes";
			this.lbGradedQuizzes.Size = new System.Drawing.Size(192, 199);
			this.lbGradedQuizzes.TabIndex = 22;
			this.lbGradedQuizzes.DoubleClick += new System.EventHandler(this.lbGradedQuizzes_DoubleClick);
			this.lbGradedQuizzes.SelectedIndexChanged += new System.EventHandler(this.lbGradedQuizzes_SelectedIndexChanged);
			// 
			// StudySessionPerformanceHistoryForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(682, 630);
			this.Controls.Add(lbGradedQuizzes);
			this.Controls.Add(btnRemoveTest);
			this.Controls.Add(this.btnReviewGradedTest);
			this.Controls.Add(this.lblPerformanceDetail);
			this.Controls.Add(this.PerformanceDetailPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "StudySessionPerformanceHistoryForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Performance History - Study Sessions";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PerformanceHistoryForm_KeyDown);
			this.Load += new System.EventHandler(this.PerformanceHistoryForm_Load);
			
			this.FullLegendPanel.ResumeLayout(false);
			this.HighLegendPanel.ResumeLayout(false);
			this.MidLegendPanel.ResumeLayout(false);
			this.LowLegendPanel.ResumeLayout(false);
			this.PerformanceDetailPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//--------------------------------------------------------------
		private void PerformanceHistoryForm_Load(object sender, System.EventArgs e)
		{
			// Force title bar on top.
			FormBorderStyle	=	FormBorderStyle.FixedSingle;

			// Get list of stored quizzes.
			InitializeStoredQuizList();

			// Bind out "Enabled" to GradedQuizzesListboxHasItems
			btnRemoveTest.DataBindings.Add("Enabled", this, "GradedQuizzesListboxHasItems");
			// Both buttons follow GradedQuizzesListboxHasItems. The binding refreshes when
			// GradedQuizzesListboxHasItemsChanged is raised, so each change to the list must be
			// followed by OnGradedQuizzesListboxHasItemsChanged.
			btnReviewGradedTest.DataBindings.Add("Enabled", this, "GradedQuizzesListboxHasItems");
		}
		//--------------------------------------------------------------
		private void lbGradedQuizzes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Get the index of the item that was selected.
			int		index		= ((System.Windows.Forms.ListBox) sender).SelectedIndex;

			// Make sure we have a valid selection.
			if (index != -1) {
				// Nothing here is cleared when the selection becomes -1, so the detail panel keeps
				// showing the last session it displayed.
				QuizInfoObject	qio;

				// gradedQuizListBoxItems is the DataSource of lbGradedQuizzes, so the listbox
				// index maps straight into it.
				qio = (QuizInfoObject) gradedQuizListBoxItems[index];

				// Set the quiz title.
				lblUserDefinedTestName.Text		= qio.DisplayName;

				// Set the test date.
				lblTestDate.Text				= qio.TestDate;

				// Set the test score.
				lblTotalScore.Text				= qio.ScoreAsPercentage;

				// Set the database name.
				lblDatabase.Text				= qio.QuestionDatabaseFileNamesString;

				// Build the performance chart.
				string	xmlString = GradedStudySessionsDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(qio.UniqueID);
				// PerformanceChartItems must be assigned before the width is measured, because
				// WidthOfLongestChapterTitleString enumerates it.
				PerformanceChartItems = PerformanceHistoryUtilities.PerformanceChartItemsForQuizDescriptor(xmlString);
				// The width is measured before DataSource is set, so the DrawItem calls that
				// follow already have the column offset.
				widthOfWidestChapterTitle = WidthOfLongestChapterTitleString();
				lbPerformance.DataSource = PerformanceChartItems;
				lbPerformance.Refresh();
			}
		}
		//--------------------------------------------------------------
		private void lbGradedQuizzes_DoubleClick(object sender, System.EventArgs e)
		{
			// Reuses the button handler. Its null sender and args are never read there.
			btnReviewGradedTest_Click(null, null);
		}
		//--------------------------------------------------------------
		public ArrayList PerformanceChartItems {
			get {
				return performanceChartItems;
			}
			set {
				performanceChartItems = value;
			}
		}
		private ArrayList	performanceChartItems;

		//--------------------------------------------------------------
		private int WidthOfLongestChapterTitleString()
		{
			int		longestWidth = 0;

			// Get graphics device context.
			System.Drawing.Graphics		dc = this.CreateGraphics();

			// Find the longest string.
			foreach (PerformanceChartItem performanceChartItem in PerformanceChartItems) {
				SizeF	sizeF = dc.MeasureString(performanceChartItem.ChapTitle, lbPerformance.Font);
				int		width = (int) sizeF.Width;
				if (width > longestWidth)
					longestWidth = width;
			}
			dc.Dispose();

			return longestWidth;
		}
		//--------------------------------------------------------------
		private int		widthOfWidestChapterTitle;
		//--------------------------------------------------------------
		private void lbPerformance_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			try
			{
				// If we have no item, then just get out.
				if (e.Index == -1)
					return;

				// Erase yourself first.
				using (Brush eraseBackgroundBrush = new SolidBrush(Color.White))
				{

					// Erase the background.
					e.Graphics.FillRectangle(eraseBackgroundBrush, e.Bounds);

					// Get the item.
					PerformanceChartItem	item	= (PerformanceChartItem) lbPerformance.Items[e.Index];

					using (Brush		brush			= new SolidBrush(Color.Black))
					{
						// Draw the title.
						e.Graphics.DrawString(item.ChapTitle, e.Font, brush, e.Bounds);			


						Rectangle	chartRect	= e.Bounds;
						int			padding		= 10;

						// Figure out where we should start moving the rectangle.
						int			offsetX		= widthOfWidestChapterTitle + padding;

						// Move the chartRect over.
						chartRect.Offset(offsetX, 0);

						// Calculate the percentage.
						double		percentage	= (((double) item.NumCorrect/ (double) item.NumPossible) * 100);
						Color		color;

						// Colour bands follow the legend: above 69.9 is green, above 49.9 is
						// yellow, the rest red. A value such as 69.95 counts as green although the
						// legend reads 70%.
						if (percentage > 69.9)
							color	= Color.Green;
						else if (percentage > 49.9)
							color	= Color.Yellow;
						else
							color	= Color.Red;

						int			maxWidth	= 200;
						// The bar is scaled so that 100% fills maxWidth. For example, 70% gives a
						// bar 140 pixels wide.
						int			width		= (int) ((percentage / 100.0) * maxWidth);
						// A score of zero still shows a 1-pixel sliver, so every chapter row has a
						// visible bar.
						if (width == 0)
							width	= 1;
						using (Brush	innerBrush	= new SolidBrush(color))
						{
							e.Graphics.FillRectangle(innerBrush, chartRect.X, chartRect.Y, 
								width, 14);
						}
						using (Pen		pen = new Pen(Color.Black))
						{
							e.Graphics.DrawRectangle(pen, chartRect.X, chartRect.Y, 
								width, 14);
						}

						// Draw the fraction count.
						string		fraction	= string.Format( "{0}/{1}", item.NumCorrect, item.NumPossible);

						// Each column starts again from e.Bounds, because chartRect has already
						// been moved for the bar.
						chartRect = e.Bounds;
						// The fraction column sits one bar width plus padding after the bar start,
						// so it lines up whatever the bar length.
						offsetX += maxWidth + padding;
						chartRect.Offset(offsetX, 0);
						using (Brush     percentageBrush = new SolidBrush(Color.Black))
						{
							e.Graphics.DrawString(fraction, e.Font, percentageBrush, chartRect);			

						}

						// Draw percentage.
						string		percentageString = string.Format( "{0} %", percentage.ToString("0.00"));

						// The percentage column is a fixed 50 pixels after the fraction column.
						offsetX += 50;
						chartRect = e.Bounds;
						chartRect.Offset(offsetX, 0);
						using (Brush     percentageBrush = new SolidBrush(Color.Black))
						{
							e.Graphics.DrawString(percentageString, e.Font, percentageBrush, chartRect);			

						}

					}

				}

			}
			catch (Exception exp)
			{
				// A failure while drawing is reported rather than thrown, so one bad row does not
				// stop the rest of the list being painted.
				Console.WriteLine ("ex=" + exp);
				MessageBox.Show(exp.ToString(), exp.Message);
			}
		}
	
		//--------------------------------------------------------------
		private void PerformanceHistoryForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		//--------------------------------------------------------------
		private void btnReviewGradedTest_Click(object sender, System.EventArgs e)
		{
			// Nothing to review
			if (this.gradedQuizListBoxItems.Count == 0)
				return;

			// Get the index of the item currently selected.
			int				index = this.lbGradedQuizzes.SelectedIndex;

			// No selection just return.
			if (index == -1)
				return;

			// Find the quiz object in the current q list.
			string			uniqueID	= ((QuizInfoObject) this.gradedQuizListBoxItems[index]).UniqueID;

			// Retrieve the xml string.
			string			xmlStr		= GradedStudySessionsDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(uniqueID);

			// Create a quiz object.
			ObvalorQuiz	quizObj		= ObvalorQuiz.QuizFromGradedQuizDescriptorXML( xmlStr );

			// Create and show a GradedQuizForm.
			GradedQuizForm	form	= new GradedQuizForm();
			// The review window opens as an MDI child of the application's main window, not as a
			// child of this form.
			form.MdiParent			= AppController.gMdiParent;
			form.CurrentQuiz		= quizObj;
			// Passes mode 1 to GradedQuizForm. Its meaning is defined by that form.
			form.CurrentMode		= 1;
			form.Show();
		}
		//--------------------------------------------------------------
		private void btnRemoveTest_Click(object sender, System.EventArgs e)
		{
			// Nothing to remove
			if (this.gradedQuizListBoxItems.Count == 0)
				return;

			// Get the index of the item currently selected.
			int						selIndex = this.lbGradedQuizzes.SelectedIndex;

			// No selection just return.
			if (selIndex == -1)
				return;

			// The dialog's result decides everything. Any result other than OK leaves the stored
			// session in place.
			ConfirmGradedQuizRemovalDialog	confirmDelDialog	= new ConfirmGradedQuizRemovalDialog();
			DialogResult					dr					= confirmDelDialog.ShowDialog(this);

			// Determine result.
			if (dr == DialogResult.OK) {
				// Find the quiz object in the current q list.
				string			uniqueID	= ((QuizInfoObject) this.gradedQuizListBoxItems[selIndex]).UniqueID;

				// Delete the quiz.
				GradedStudySessionsDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(uniqueID);

				// Clear the selected item.
				this.lbGradedQuizzes.ClearSelected();

				// Remove item from data array.
				this.gradedQuizListBoxItems.RemoveAt(selIndex);

				// Force graded quizzes listbox to refresh; its CurrencyManager first, or its position
				// may lie past the end of the shortened list.
				((CurrencyManager)this.lbGradedQuizzes.BindingContext[this.gradedQuizListBoxItems]).Refresh();
				this.lbGradedQuizzes.DataSource		= new ArrayList();
				// Rebinding through an empty list makes the listbox pick up the removal from
				// gradedQuizListBoxItems.
				this.lbGradedQuizzes.DataSource		= this.gradedQuizListBoxItems;
				this.lbGradedQuizzes.DisplayMember	= "DisplayName";

				// If we deleted the first item then select index 0
				if (selIndex == 0 && this.lbGradedQuizzes.Items.Count > 0)
					this.lbGradedQuizzes.SelectedIndex = 0;
				else
					this.lbGradedQuizzes.SelectedIndex = selIndex - 1;
			}
			else {
				// Have to close since we don't have a close control.
				confirmDelDialog.Close();
			}
			confirmDelDialog.Dispose();

			// Tell everyone who cares whether the listBox has items.
			OnGradedQuizzesListboxHasItemsChanged();
		}
		//--------------------------------------------------------------
		private void InitializeStoredQuizList()
		{
			// Create NEW arraylist to store items.
			gradedQuizListBoxItems	= new ArrayList();

			// Cycle through the list and add each item to the listbox.
			foreach (string qd in GradedStudySessionsDatabaseManager.SharedInstance().QuizDescriptors()) {
				// Create a QuizInfoObject.
				QuizInfoObject	qio = QuizDescriptorUtilities.QuizInfoObjectFromQuizDescriptor(qd);

				// Store the quizInfoObject in the quizListBox.
				gradedQuizListBoxItems.Add(qio);
			}

			// The list is first bound to an empty ArrayList. Setting DataSource to the same list a
			// second time would not rebind, so the listbox would keep showing stale items.
			lbGradedQuizzes.DataSource	= new ArrayList();
			// DisplayMember goes first: under Mono, set after the DataSource it leaves nothing selected.
			lbGradedQuizzes.DisplayMember = "DisplayName";
			lbGradedQuizzes.DataSource	= this.gradedQuizListBoxItems;
		}

		//===================================================
		// NOTIFICATION HANDLERS
		//===================================================

		public void HandleGradedStudySessionsChanged()
		{
			// Recreate the tests collection.
			InitializeStoredQuizList();

			// Tell everyone who cares whether the listBox has items.
			OnGradedQuizzesListboxHasItemsChanged();
		}

		//==========================================
	} // END OF FORM CLASS
	//
	// Standard C# comparer.
	//
	public class ComparePerformanceChartItemByChapterNumber : IComparer
	{
		/// <summary>
		/// Orders items by ascending ChapNum. Items with the same chapter number compare equal.
		/// </summary>
		public int Compare(Object obj1, Object obj2)
		{
			// If not the proper data type return an exception.
			if (!(obj1 is PerformanceChartItem) || !(obj2 is PerformanceChartItem))
				throw new ArgumentException("Both parameters must be of type PerformanceChartItem.");

			// Cast both to the proper type so we can get at the hashtable.
			PerformanceChartItem	item1	= (PerformanceChartItem) obj1;
			PerformanceChartItem	item2	= (PerformanceChartItem) obj2;

			// If different chapnums, then we have all we need to compare.
			if (item1.ChapNum == item2.ChapNum)
				return 0;		// Equal.
			else if (item1.ChapNum > item2.ChapNum)	// Numerically greater.
				return 1;
			else	// Numerically less.
				return -1;
		}
	}
	//
	// Interface for SortableStringDictionary sorting.
	//
	public class CompareChapNumKeyAsNumeric : IComparer
	{
		/// <summary>
		/// The "chapnum" value is parsed as an integer, so "10" sorts after "9". A missing or
		/// non-numeric key makes int.Parse throw.
		/// </summary>
		public int Compare(Object obj1, Object obj2)
		{
			// If not the proper data type return an exception.
			if (!(obj1 is StringDictionary) || !(obj2 is StringDictionary))
				throw new ArgumentException("Both parameters must be of type StringDictionary.");

			// Cast both to the proper type so we can get at the hashtable.
			StringDictionary	dict1	= (StringDictionary) obj1;
			StringDictionary	dict2	= (StringDictionary) obj2;

			// If different chapnums, then we have all we need to compare.
			if (int.Parse(dict1["chapnum"]) == int.Parse(dict2["chapnum"]))
				return 0;		// Equal.
			else if (int.Parse(dict1["chapnum"]) > int.Parse(dict2["chapnum"]))	// Numerically greater.
				return 1;
			else	// Numerically less.
				return -1;
		}
	}
	//
	// If your values are strings that are NUMBERS, then use this so we 
	// can compare them numerically.
	public class CompareStringAsNumeric : IComparer
	{
		/// <summary>
		/// Numeric order for numeric strings, for example "2" before "10". Any string that is not
		/// an integer makes int.Parse throw.
		/// </summary>
		public int Compare(Object obj1, Object obj2)
		{
			// If not the proper data type return an exception.
			if (!(obj1 is string) || !(obj2 is string))
				throw new ArgumentException("Both parameters must be of type string.");

			// Cast both to the proper type so we can get at the hashtable.
			string	str1	= (string) obj1;
			string	str2	= (string) obj2;

			// If different chapnums, then we have all we need to compare.
			if (int.Parse(str1) == int.Parse(str2))
				return 0;		// Equal.
			else if (int.Parse(str1) > int.Parse(str2))	// Numerically greater.
				return 1;
			else	// Numerically less.
				return -1;
		}
	}
	//
	// If your values are strings that are FIGURES, then use this so we 
	// can compare them numerically.
	public class CompareFigureInfo : IComparer
	{
		/// <summary>
		/// Sorts by Stem as a string first, then by figure number as an integer within the same
		/// stem. Different stems never compare equal.
		/// </summary>
		public int Compare(Object obj1, Object obj2)
		{
			// If not the proper data type return an exception.
			if (!(obj1 is FigureInfo) || !(obj2 is FigureInfo))
				throw new ArgumentException("Both parameters must be of type FigureInfo.");

			// Cast both to the proper type so we can get at the hashtable.
			FigureInfo	info1		= (FigureInfo) obj1;
			FigureInfo	info2		= (FigureInfo) obj2;

			// Pull out the numbers.
			string		stem1		= info1.Stem;
			string		stem2		= info2.Stem;
			int			figNum1		= int.Parse(info1.FigNumAsString);
			int			figNum2		= int.Parse(info2.FigNumAsString);

			// If different, then we have all we need to compare.
			if (stem1 == stem2) {
				if (figNum1 == figNum2)
					return 0;		// Equal.
				else if (figNum1 > figNum2)	// Numerically greater.
					return 1;
				else	// Numerically less.
					return -1;
			}
			else {
				// Uses culture-sensitive string comparison, and the result is only ever 1 or -1.
				if (stem1.CompareTo(stem2) > 0)
					return 1;
				else
					return -1;
			}
		}
	}
	//
	// Custom string compare for comparing names of DB's as dates.
	//
	public class CompareDBNamesAsDates: IComparer
	{
		/// <summary>
		/// Each name must have at least three '_'-separated parts, with the month second and the
		/// year third. Only month and year count, so two names in the same month compare equal.
		/// </summary>
		public int Compare(Object obj1, Object obj2)
		{
			// If not the proper data type return an exception.
			if (!(obj1 is string) || !(obj2 is string))
				throw new ArgumentException("Both parameters must be of type string.");

			// Cast both to the proper type.
			string		dbName1		= (string) obj1;
			string		dbName2		= (string) obj2;

			// Split the names up.
			ArrayList	comps		= new ArrayList(dbName1.Split('_'));
			string		month		= (string) comps[1];
			string		year		= (string) comps[2];

			// The month and year are rebuilt as a month/day/year string fixed to the first of the
			// month. DateTime.Parse reads this under the current culture, so a locale that puts
			// the day first can parse it differently or fail.
			DateTime	dt1			= System.DateTime.Parse(string.Format("{0}/01/{1} 00:00:00", month, year));

			// Split the names up.
			comps					= new ArrayList(dbName2.Split('_'));
			month					= (string) comps[1];
			year					= (string) comps[2];

			DateTime	dt2			= System.DateTime.Parse(string.Format("{0}/01/{1} 00:00:00", month, year));

			// If different, then we have all we need to compare.
			if (dt1 == dt2)
				return 0;		// Equal.
			else if (dt1 > dt2)	// Numerically greater.
				return 1;
			else	// Numerically less.
				return -1;
		}
	}

}
