/*
 * Runs the program as one MDI main window that every other window opens inside. Main gets the
 * window from SharedInstance, which also stores it in gMdiParent. The constructor reads
 * obvalor.ini, creates the database folders and files before anything uses them, and subscribes to
 * the quiz-window notifications. Each menu handler opens its child window through ShowChild, and
 * Load opens the test chooser at once. A list of open quiz window IDs drives the lock-down: the
 * first open starts it and the last close releases it. Closing may ask the user to confirm, and
 * saves the settings only when the close goes ahead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// The program's main window: the MDI container that every other window opens in.
	/// </summary>
	public class AppController : System.Windows.Forms.Form
	{
		/// <summary>
		/// This is a static initializer, so the center exists before the constructor subscribes to
		/// it.
		/// </summary>
		public static NotificationCenter gNotificationCenter = new NotificationCenter();
		public static Random gRand = new Random();
		/// <summary>
		/// Only SharedInstance sets this; a window built with new directly leaves it null.
		/// </summary>
		public static Form gMdiParent;
		private static AppController instance;

		public HelpForm contextSensitiveHelpForm;
		private IObvalorProduct activeObvalorProduct = ProductFactory.CreateProduct(ProductFactory.ProductType.DEMO);
		private DRARONIAStringDictionary iniFileInfoDict;
		// The unique IDs of the test windows now open; while there is one, the program is locked down.
		private ArrayList openQuizWindowIDs = new ArrayList();

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.MenuItem miPrint;
		private System.Windows.Forms.MenuItem miPreferences;
		private System.Windows.Forms.MenuItem miCheckForUpdates;
		private System.Windows.Forms.MenuItem miActivation;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miTest;
		private System.Windows.Forms.MenuItem miChooseTest;
		private System.Windows.Forms.MenuItem miStoredQuizzes;
		private System.Windows.Forms.MenuItem miQuizMaker;
		private System.Windows.Forms.MenuItem miPerformanceHistory;
		private System.Windows.Forms.MenuItem miStudy;
		private System.Windows.Forms.MenuItem miStoredStudySessions;
		private System.Windows.Forms.MenuItem miStudySessionPerformanceHistory;
		private System.Windows.Forms.MenuItem miWindow;
		private System.Windows.Forms.MenuItem miHelp;
		private System.Windows.Forms.MenuItem miUsersGuide;
		private System.Windows.Forms.MenuItem miProductSupport;
		private System.Windows.Forms.MenuItem miFAATestCentersHelp;
		private System.Windows.Forms.MenuItem miSMKCHelp;
		private System.Windows.Forms.MenuItem miTestInstructions;
		private System.Windows.Forms.MenuItem miPreparationFiles;
		private System.Windows.Forms.MenuItem miHelpSeparator;
		private System.Windows.Forms.MenuItem miLegends;
		private System.Windows.Forms.MenuItem miLearningStatementCodes;
		private System.Windows.Forms.MenuItem miTestingCenters;
		private System.Windows.Forms.MenuItem miDebug;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AppController()
		{
			InitializeComponent();
			// A missing file leaves iniFileInfoDict null, so readers of IniFileInfoDict must check
			// for null.
			iniFileInfoDict = ReadIniFile(Path.Combine(PathManager.SharedInstance().PathToApplicationFolder, "obvalor.ini"));

			// The persistence databases are made, in folders that may not exist yet, before anything opens them.
			Directory.CreateDirectory(Path.GetDirectoryName(PathManager.SharedInstance().PathToPersistenceDatabase));
			Directory.CreateDirectory(Path.GetDirectoryName(PathManager.SharedInstance().PathToActTimestampDatabase));
			// These two calls come after the directories exist, so the database files can be
			// created in them.
			PersistenceManager.SharedInstance().CreateDatabaseIfNecessary();
			PersistenceManager.SharedInstance().CreateActivationTimestampDatabaseIfNecessary();

			// Both handlers keep openQuizWindowIDs up to date; nothing else in this class changes
			// that list.
			gNotificationCenter.OnQuizWindowOpened_uniqueID += new NotificationCenter.QuizWindowOpened_uniqueIDHandler(HandleQuizWindowOpened);
			gNotificationCenter.OnQuizWindowClosed_uniqueID += new NotificationCenter.QuizWindowClosed_uniqueIDHandler(HandleQuizWindowClosed);
		}

		/// <summary>
		/// The first call builds the window and records it as gMdiParent; every later call returns
		/// that same object.
		/// </summary>
		public static AppController SharedInstance()
		{
			if (instance == null)
			{
				instance = new AppController();
				gMdiParent = instance;
			}
			return instance;
		}

		/// <summary>
		/// The product being studied; with nothing activated it is the demo product.
		/// </summary>
		public IObvalorProduct ActiveObvalorProduct
		{
			get { return activeObvalorProduct; }
			set { activeObvalorProduct = value; }
		}

		public string BuildID
		{
			// This is passed to the update check in miCheckForUpdates_Click.
			get { return Application.ProductVersion; }
		}

		/// <summary>
		/// The key=value lines of obvalor.ini beside obvalor.exe, or null when there is no such file.
		/// </summary>
		public DRARONIAStringDictionary IniFileInfoDict
		{
			get { return iniFileInfoDict; }
		}

		/// <summary>
		/// Each line splits at its first '=', and both sides are trimmed: " a = b=c " gives key "a"
		/// and value "b=c". A line with no '=' is skipped, and so is one that starts with '=' (eq
		/// is 0). A repeated key keeps its last value, and StringDictionary keys ignore case.
		/// </summary>
		private static DRARONIAStringDictionary ReadIniFile(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			DRARONIAStringDictionary dict = new DRARONIAStringDictionary();
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
			return dict;
		}

		public void OpenContextSensitiveHelpForm()
		{
			// A closed MDI child is disposed, so a new help form is made after the old one is
			// closed; otherwise the same form is shown again.
			if (contextSensitiveHelpForm == null || contextSensitiveHelpForm.IsDisposed)
			{
				contextSensitiveHelpForm = new HelpForm();
			}
			ShowChild(contextSensitiveHelpForm);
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
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miFile = new System.Windows.Forms.MenuItem();
			this.miPrint = new System.Windows.Forms.MenuItem();
			this.miPreferences = new System.Windows.Forms.MenuItem();
			this.miCheckForUpdates = new System.Windows.Forms.MenuItem();
			this.miActivation = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miTest = new System.Windows.Forms.MenuItem();
			this.miChooseTest = new System.Windows.Forms.MenuItem();
			this.miStoredQuizzes = new System.Windows.Forms.MenuItem();
			this.miQuizMaker = new System.Windows.Forms.MenuItem();
			this.miPerformanceHistory = new System.Windows.Forms.MenuItem();
			this.miStudy = new System.Windows.Forms.MenuItem();
			this.miStoredStudySessions = new System.Windows.Forms.MenuItem();
			this.miStudySessionPerformanceHistory = new System.Windows.Forms.MenuItem();
			this.miWindow = new System.Windows.Forms.MenuItem();
			this.miHelp = new System.Windows.Forms.MenuItem();
			this.miUsersGuide = new System.Windows.Forms.MenuItem();
			this.miProductSupport = new System.Windows.Forms.MenuItem();
			this.miFAATestCentersHelp = new System.Windows.Forms.MenuItem();
			this.miSMKCHelp = new System.Windows.Forms.MenuItem();
			this.miTestInstructions = new System.Windows.Forms.MenuItem();
			this.miPreparationFiles = new System.Windows.Forms.MenuItem();
			this.miHelpSeparator = new System.Windows.Forms.MenuItem();
			this.miLegends = new System.Windows.Forms.MenuItem();
			this.miLearningStatementCodes = new System.Windows.Forms.MenuItem();
			this.miTestingCenters = new System.Windows.Forms.MenuItem();
			this.miDebug = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miFile,
			this.miTest,
			this.miStudy,
			this.miWindow,
			this.miHelp});
			// 
			// miFile
			// 
			this.miFile.Index = 0;
			this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miPrint,
			this.miPreferences,
			this.miCheckForUpdates,
			this.miActivation,
			this.miExit});
			this.miFile.Text = "&File";
			// 
			// miPrint
			// 
			this.miPrint.Index = 0;
			this.miPrint.Text = "&Print Performance Chart";
			this.miPrint.Click += new System.EventHandler(this.miPrint_Click);
			// 
			// miPreferences
			// 
			this.miPreferences.Index = 1;
			this.miPreferences.Text = "Pre&ferences";
			this.miPreferences.Click += new System.EventHandler(this.miPreferences_Click);
			// 
			// miCheckForUpdates
			// 
			this.miCheckForUpdates.Index = 2;
			this.miCheckForUpdates.Text = "Check for &Updates";
			this.miCheckForUpdates.Click += new System.EventHandler(this.miCheckForUpdates_Click);
			// 
			// miActivation
			// 
			this.miActivation.Index = 3;
			this.miActivation.Text = "&Activation";
			this.miActivation.Click += new System.EventHandler(this.miActivation_Click);
			// 
			// miExit
			// 
			this.miExit.Index = 4;
			this.miExit.Text = "E&xit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miTest
			// 
			this.miTest.Index = 1;
			this.miTest.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miChooseTest,
			this.miStoredQuizzes,
			this.miQuizMaker,
			this.miPerformanceHistory});
			this.miTest.Text = "&Test";
			// 
			// miChooseTest
			// 
			this.miChooseTest.Index = 0;
			this.miChooseTest.Text = "&Choose a Test";
			this.miChooseTest.Click += new System.EventHandler(this.miChooseTest_Click);
			// 
			// miStoredQuizzes
			// 
			this.miStoredQuizzes.Index = 1;
			this.miStoredQuizzes.Text = "&Stored Quizzes";
			this.miStoredQuizzes.Click += new System.EventHandler(this.miStoredQuizzes_Click);
			// 
			// miQuizMaker
			// 
			this.miQuizMaker.Index = 2;
			this.miQuizMaker.Text = "&Quiz Maker";
			this.miQuizMaker.Click += new System.EventHandler(this.miQuizMaker_Click);
			// 
			// miPerformanceHistory
			// 
			this.miPerformanceHistory.Index = 3;
			this.miPerformanceHistory.Text = "Test &Performance History";
			this.miPerformanceHistory.Click += new System.EventHandler(this.miPerformanceHistory_Click);
			// 
			// miStudy
			// 
			this.miStudy.Index = 2;
			this.miStudy.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miStoredStudySessions,
			this.miStudySessionPerformanceHistory});
			this.miStudy.Text = "&Study";
			// 
			// miStoredStudySessions
			// 
			this.miStoredStudySessions.Index = 0;
			this.miStoredStudySessions.Text = "&Stored Study Sessions";
			this.miStoredStudySessions.Click += new System.EventHandler(this.miStoredStudySessions_Click);
			// 
			// miStudySessionPerformanceHistory
			// 
			this.miStudySessionPerformanceHistory.Index = 1;
			this.miStudySessionPerformanceHistory.Text = "Study Session &Performance History";
			this.miStudySessionPerformanceHistory.Click += new System.EventHandler(this.miStudySessionPerformanceHistory_Click);
			// 
			// miWindow
			// 
			this.miWindow.Index = 3;
			this.miWindow.MdiList = true;
			this.miWindow.Text = "&Window";
			// 
			// miHelp
			// 
			this.miHelp.Index = 4;
			this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miUsersGuide,
			this.miProductSupport,
			this.miFAATestCentersHelp,
			this.miSMKCHelp,
			this.miTestInstructions,
			this.miPreparationFiles,
			this.miHelpSeparator,
			this.miLegends,
			this.miLearningStatementCodes,
			this.miTestingCenters,
			this.miDebug});
			this.miHelp.Text = "&Help";
			// 
			// miUsersGuide
			// 
			this.miUsersGuide.Index = 0;
			this.miUsersGuide.Text = "&User's Guide";
			this.miUsersGuide.Click += new System.EventHandler(this.miHelpTopic_Click);
			// 
			// miProductSupport
			// 
			this.miProductSupport.Index = 1;
			this.miProductSupport.Text = "Product &Support";
			this.miProductSupport.Click += new System.EventHandler(this.miHelpTopic_Click);
			// 
			// miFAATestCentersHelp
			// 
			this.miFAATestCentersHelp.Index = 2;
			this.miFAATestCentersHelp.Text = "&FAA Test Centers";
			this.miFAATestCentersHelp.Click += new System.EventHandler(this.miHelpTopic_Click);
			// 
			// miSMKCHelp
			// 
			this.miSMKCHelp.Index = 3;
			this.miSMKCHelp.Text = "&Learning Statement Codes Help";
			this.miSMKCHelp.Click += new System.EventHandler(this.miHelpTopic_Click);
			// 
			// miTestInstructions
			// 
			this.miTestInstructions.Index = 4;
			this.miTestInstructions.Text = "&Test Instructions";
			this.miTestInstructions.Click += new System.EventHandler(this.miHelpTopic_Click);
			// 
			// miPreparationFiles
			// 
			this.miPreparationFiles.Index = 5;
			this.miPreparationFiles.Text = "&Preparation Files";
			this.miPreparationFiles.Click += new System.EventHandler(this.miHelpTopic_Click);
			// 
			// miHelpSeparator
			// 
			this.miHelpSeparator.Index = 6;
			this.miHelpSeparator.Text = "-";
			// 
			// miLegends
			// 
			this.miLegends.Index = 7;
			this.miLegends.Text = "L&egends";
			this.miLegends.Click += new System.EventHandler(this.miLegends_Click);
			// 
			// miLearningStatementCodes
			// 
			this.miLearningStatementCodes.Index = 8;
			this.miLearningStatementCodes.Text = "Learning Statement &Codes";
			this.miLearningStatementCodes.Click += new System.EventHandler(this.miLearningStatementCodes_Click);
			// 
			// miTestingCenters
			// 
			this.miTestingCenters.Index = 9;
			this.miTestingCenters.Text = "Testing Ce&nters";
			this.miTestingCenters.Click += new System.EventHandler(this.miTestingCenters_Click);
			// 
			// miDebug
			// 
			this.miDebug.Index = 10;
			this.miDebug.Text = "&Debug";
			this.miDebug.Click += new System.EventHandler(this.miDebug_Click);
			// 
			// AppController
			// 
			this.ClientSize = new System.Drawing.Size(1024, 740);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "AppController";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Obvalor";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AppController_Closing);
			this.Load += new System.EventHandler(this.AppController_Load);
		}
		#endregion

		private void AppController_Load(object sender, System.EventArgs e)
		{
			// Opening the chooser on Load means the user sees it as soon as the main window
			// appears.
			miChooseTest_Click(this, EventArgs.Empty);
		}

		private void AppController_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A child window, such as a running test, has already cancelled the close.
			if (e.Cancel)
			{
				return;
			}
			// The question is asked only when the setting is on, and any answer other than Yes
			// keeps the program open.
			if (Properties.Settings.Default.ShouldPromptBeforeClosingObvalor &&
				MessageBox.Show(this, "Do you want to quit Obvalor?", "Quit Obvalor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				e.Cancel = true;
				return;
			}
			// The settings are written only on a close that goes ahead.
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// The first test window that opens starts the lock-down; the last one that closes releases it.
		/// </summary>
		private void HandleQuizWindowOpened(object sender, string uniqueID)
		{
			// ArrayList allows duplicates, so an ID that opens twice needs two closes before the
			// lock-down is released.
			openQuizWindowIDs.Add(uniqueID);
			if (openQuizWindowIDs.Count == 1)
			{
				gNotificationCenter.InitLockDownState(this);
			}
		}

		private void HandleQuizWindowClosed(object sender, string uniqueID)
		{
			// A close for an ID that was never added is ignored, so it cannot release the
			// lock-down or drive the count below zero.
			if (!openQuizWindowIDs.Contains(uniqueID))
			{
				return;
			}
			openQuizWindowIDs.Remove(uniqueID);
			if (openQuizWindowIDs.Count == 0)
			{
				gNotificationCenter.ReleaseLockDownState(this);
			}
		}

		/// <summary>
		/// MdiParent is set before Show so the form opens inside this window. Activate brings a
		/// form that was already showing to the front, such as the shared chooser or the reused
		/// help form.
		/// </summary>
		private void ShowChild(Form form)
		{
			form.MdiParent = this;
			form.Show();
			form.Activate();
		}

		private void miPrint_Click(object sender, System.EventArgs e)
		{
			// Only these two child types can print; with any other active child, or none, the item
			// does nothing.
			if (this.ActiveMdiChild is PerformanceHistoryForm)
			{
				((PerformanceHistoryForm)this.ActiveMdiChild).PrintSelectedPerformanceChart();
			}
			else if (this.ActiveMdiChild is GradedQuizForm)
			{
				((GradedQuizForm)this.ActiveMdiChild).PrintPerformanceChart();
			}
		}

		private void miPreferences_Click(object sender, System.EventArgs e)
		{
			ShowChild(new PreferencesForm());
		}

		private void miCheckForUpdates_Click(object sender, System.EventArgs e)
		{
			// The answer is shown as RegistrationGridForm shows the answer to a registration; a
			// failure was already shown by UpdateInfoRetriever.
			Dictionary<string, string> updateInfo = new UpdateInfoRetriever().UpdateInfoForVersion(BuildID, ActivationManagerSqlite.SharedInstance().ValidActivationCodes());
			// Nothing is shown unless the reply has a "message" key; it is then read together with
			// "informativeText".
			if (updateInfo.ContainsKey("message"))
			{
				MessageBox.Show(this, updateInfo["informativeText"], updateInfo["message"]);
			}
		}

		private void miActivation_Click(object sender, System.EventArgs e)
		{
			// Modeless: its Activate and Finish buttons both carry DialogResult.OK.
			ShowChild(new RegistrationGridForm());
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void miChooseTest_Click(object sender, System.EventArgs e)
		{
			// The chooser is one shared instance that is shown again each time, not a new form.
			ShowChild(ChooseQuizForm.SharedInstance());
		}

		private void miStoredQuizzes_Click(object sender, System.EventArgs e)
		{
			ShowChild(new StoredQuizzesForm());
		}

		private void miQuizMaker_Click(object sender, System.EventArgs e)
		{
			ShowChild(new QuizMakerForm());
		}

		private void miPerformanceHistory_Click(object sender, System.EventArgs e)
		{
			ShowChild(new PerformanceHistoryForm());
		}

		private void miStoredStudySessions_Click(object sender, System.EventArgs e)
		{
			ShowChild(new StoredStudySessionsForm());
		}

		private void miStudySessionPerformanceHistory_Click(object sender, System.EventArgs e)
		{
			ShowChild(new StudySessionPerformanceHistoryForm());
		}

		/// <summary>
		/// The help items stand in the order of HelpForm.HelpPageIndices.
		/// </summary>
		private void miHelpTopic_Click(object sender, System.EventArgs e)
		{
			// The topic is the clicked item's Index, so Test Instructions gives 4. Only items 0 to
			// 5 use this handler, and the separator at 6 has none.
			HelpForm helpForm = new HelpForm();
			ShowChild(helpForm);
			helpForm.ConfigureHelpWindowDisplayTopic(((MenuItem)sender).Index);
		}

		private void miLegends_Click(object sender, System.EventArgs e)
		{
			ShowChild(new LegendsForm());
		}

		private void miLearningStatementCodes_Click(object sender, System.EventArgs e)
		{
			SMKCForm smkcForm = new SMKCForm();
			ShowChild(smkcForm);
			smkcForm.DisplayHTML();
		}

		private void miTestingCenters_Click(object sender, System.EventArgs e)
		{
			FAATestingCentersForm testingCentersForm = new FAATestingCentersForm();
			ShowChild(testingCentersForm);
			testingCentersForm.DisplayHTML();
		}

		private void miDebug_Click(object sender, System.EventArgs e)
		{
			ShowChild(new DebugForm());
		}

		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			// Running the form from SharedInstance makes sure gMdiParent is set for the rest of
			// the program.
			Application.Run(AppController.SharedInstance());
		}
	}
}
