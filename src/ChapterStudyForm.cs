namespace obvalor
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Supports displaying a Obvalor Quiz's "study" HTML file.
	/// </summary>
	public class ChapterStudyForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblChapterText;
		private System.Windows.Forms.Panel panelChapterStudy;
		private System.Windows.Forms.ComboBox comboboxChapterTitles;
		private System.Windows.Forms.WebBrowser webBrowser1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ObvalorQuiz currentQuiz;

		/// <summary>
		/// Default ctor for the chapter study window.
		/// </summary>
		public ChapterStudyForm()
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
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		public ObvalorQuiz CurrentQuiz
		{
			get
			{
				return currentQuiz;
			}
			set
			{
				currentQuiz = value;
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChapterStudyForm));
			this.comboboxChapterTitles = new System.Windows.Forms.ComboBox();
			this.lblChapterText = new System.Windows.Forms.Label();
			this.panelChapterStudy = new System.Windows.Forms.Panel();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.panelChapterStudy.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboboxChapterTitles
			// 
			this.comboboxChapterTitles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxChapterTitles.Location = new System.Drawing.Point(72, 8);
			this.comboboxChapterTitles.Name = "comboboxChapterTitles";
			this.comboboxChapterTitles.Size = new System.Drawing.Size(254, 21);
			this.comboboxChapterTitles.TabIndex = 0;
			this.comboboxChapterTitles.SelectedIndexChanged += new System.EventHandler(this.comboboxChapterTitles_SelectedIndexChanged);
			// 
			// lblChapterText
			// 
			this.lblChapterText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblChapterText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblChapterText.Location = new System.Drawing.Point(1, 8);
			this.lblChapterText.Name = "lblChapterText";
			this.lblChapterText.Size = new System.Drawing.Size(64, 23);
			this.lblChapterText.TabIndex = 1;
			this.lblChapterText.Text = "Chapter:";
			this.lblChapterText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// panelChapterStudy
			// 
			this.panelChapterStudy.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.panelChapterStudy.Controls.Add(this.comboboxChapterTitles);
			this.panelChapterStudy.Controls.Add(this.lblChapterText);
			this.panelChapterStudy.Location = new System.Drawing.Point(13, 16);
			this.panelChapterStudy.Name = "panelChapterStudy";
			this.panelChapterStudy.Size = new System.Drawing.Size(371, 40);
			this.panelChapterStudy.TabIndex = 3;
			// 
			// webBrowser1
			// 
			this.webBrowser1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.webBrowser1.Location = new System.Drawing.Point(12, 62);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(432, 476);
			this.webBrowser1.TabIndex = 4;
			// 
			// ChapterStudyForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(456, 550);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.panelChapterStudy);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ChapterStudyForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Obvalor Study Chapter";
			this.Load += new System.EventHandler(this.ChapterStudyForm_Load);
			this.Activated += new System.EventHandler(this.ChapterStudyForm_Activated);
			this.panelChapterStudy.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Loads additional content.
		/// </summary>
		/// <param name="sender">Self.</param>
		/// <param name="e">The (empty) event parameters for a form load event.</param>
		private void ChapterStudyForm_Load(object sender, System.EventArgs e) {}

		/// <summary>
		/// Supports additional responses to form activation.
		/// </summary>
		/// <param name="sender">Self.</param>
		/// <param name="e">The (empty) event parameters for a form load event.</param>
		private void ChapterStudyForm_Activated(object sender, System.EventArgs e) {}

		/// <summary>
		/// Handles user changes of the selected chapter study file for display.
		/// </summary>
		/// <param name="sender">The management UI control, whose selected index
		/// value directly corresponds to the desired chapter number (modulo zero- versus one-origin)</param>
		/// <param name="e">The (empty) event parameters for an index change event.</param>
		private void comboboxChapterTitles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is zero-based while chapter files are numbered from one, so index 0
			// opens chapter 01. A cleared selection gives index -1, which becomes chapter 0 here.
			int chapterNumber = comboboxChapterTitles.SelectedIndex + 1;
			DisplayChapterNumber(chapterNumber);
			webBrowser1.Focus();
		}
	
		/// <summary>
		/// Configures the window's current quiz, chapter number, and title.
		/// </summary>
		/// <param name="quiz">The current quiz.</param>
		/// <param name="chapterNumber">The chapter number to display.</param>
		public void ConfigureHelpWindowForQuiz_DisplayChapterNumber(ObvalorQuiz quiz, int chapterNumber)
		{
			CurrentQuiz = quiz;
			SetChaptersMenuForQuiz();
			// Setting SelectedIndex raises SelectedIndexChanged, and that handler is what
			// navigates the browser, so the menu must already be filled by SetChaptersMenuForQuiz.
			// The index is the chapter number minus one, so a chapter number outside 1..item count
			// throws.
			comboboxChapterTitles.SelectedIndex = chapterNumber - 1;

			this.Text = CurrentQuiz.Name + " Study Guide";
		}

		/// <summary>
		/// Loads the current quiz's study file's table of contents into the management menu.
		/// </summary>
		public void SetChaptersMenuForQuiz()
		{
			ArrayList chapterTitlesSortedByChapterNumber = new ArrayList();

			// Each key in SubjectsMap is a chapter number string, and each value is that chapter's
			// title.
			DRARONIAStringDictionary chaptersAndTitles = CurrentQuiz.SubjectsMap;
			ICollection chapterNumbersForStudy =  chaptersAndTitles.Keys;

			foreach (string chapterNumberString in chapterNumbersForStudy)
			{
				StringDictionary chapterNumberAndTitleRecord = new StringDictionary();

				chapterNumberAndTitleRecord["chapnum"] = chapterNumberString;
				chapterNumberAndTitleRecord["chaptitle"] = chaptersAndTitles[chapterNumberString];

				chapterTitlesSortedByChapterNumber.Add(chapterNumberAndTitleRecord);
			}
			// The keys are strings, so they are sorted through CompareChapNumKeyAsNumeric, which
			// keeps "10" from landing before "2". The combobox position of each title then matches
			// its chapter number minus one.
			chapterTitlesSortedByChapterNumber.Sort(new CompareChapNumKeyAsNumeric());
			foreach (StringDictionary dict in chapterTitlesSortedByChapterNumber)
			{
				Console.WriteLine(dict["chapnum"]);
			}

			// The comboboxChapterTitles control is the easiest way to interact
			// with the user as far as displaying, selecting and communicating which
			// chapter to display/redisplay. comboboxChapterTitles's SelectedIndexChange
			// method calls DisplayChapterNumber(). 
			comboboxChapterTitles.Items.Clear();
			ArrayList chapterTitles = new ArrayList();
			foreach (StringDictionary chapNumAndTitle in chapterTitlesSortedByChapterNumber)
			{
				chapterTitles.Add(chapNumAndTitle["chaptitle"]);
			}
			foreach (object obj in chapterTitles)
			{
				Console.WriteLine(obj);
			}
			foreach(String title in chapterTitles)
			{
				comboboxChapterTitles.Items.Add(title);
			}

			// The drop-down is sized to list every chapter without scrolling.
			int maximumDropDownItems = chapterTitles.Count;

			this.comboboxChapterTitles.MaxDropDownItems = maximumDropDownItems;

		}
		/// <summary>
		/// Displays the study file for manually-specified chapter number.
		/// </summary>
		/// <param name="chapterNumber">The requested chapter number, >0.</param>
		public void DisplayChapterNumber(int chapterNumber)
		{
			string pathToChapterNumberedHTMLFilesDirectory = PathToHTMLHelpDirectory();

			string dbIDPath = ObvalorInfoManager.SharedInstance().DatabaseIdentifierForQuizName(CurrentQuiz.Name) + System.IO.Path.DirectorySeparatorChar;

			// The "00" format pads to two digits, so chapter 3 becomes "03.html" and chapter 12
			// stays "12.html". The HTML files must be named to match.
			string  chapterNumberHTMLFileName = String.Format("{0}.html", chapterNumber.ToString("00"));

			// The help folder path is joined with no separator, so it has to end with one. The
			// database identifier always gets a trailing separator above. Example: folder + id
			// + "/" + "03.html".
			string chapterNumberedHTMLFilePath = String.Format("{0}{1}{2}", pathToChapterNumberedHTMLFilesDirectory, dbIDPath, chapterNumberHTMLFileName);

			webBrowser1.Navigate(chapterNumberedHTMLFilePath);

		}

		private string PathToHTMLHelpDirectory()
		{
			string directoryPath = PathManager.SharedInstance().PathToHtmlHelpFolder;
			return directoryPath;
		}
	}
}
