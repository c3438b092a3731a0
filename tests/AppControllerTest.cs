/*
 * Exercises the main MDI window through its shared instance and through fresh instances. It checks
 * that starting creates the data files, that each menu item opens the expected child window, that
 * taking a test from ChooseQuizForm disables Study until the test closes, and that closing follows
 * the prompt-before-closing setting. Private fields and handlers are reached by reflection, and
 * DialogAnswerer answers modal dialogs while a close runs. The shared AppController and
 * ChooseQuizForm carry state from test to test, so each test closes the windows it opens.
 */
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the main window.
	/// </summary>
	[TestFixture]
	public class AppControllerTest
	{
		[Test]
		public void testStartCreatesPersistenceDatabases()
		{
			AppController.SharedInstance();
			// On an account that has no LocalApplicationData folder yet, the start makes it.
			string home = System.Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			// A new GUID-named folder under the temp path cannot already exist, so the check below
			// passes only if start-up creates it.
			System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString()));
			try
			{
				// A fresh controller, not the shared one, is built so that its start-up runs under
				// the redirected folder; it is disposed at once because only the files it leaves
				// behind are checked.
				new AppController().Dispose();
				Assert.IsTrue(File.Exists(PathManager.SharedInstance().PathToActTimestampDatabase));
			}
			finally
			{
				// The temporary tree is removed and the variable restored even when the assertion
				// fails, so later tests see the account's own folder.
				Directory.Delete(Path.GetDirectoryName(PathManager.SharedInstance().PathToActTimestampDatabase), true);
				System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
			}
			string dbpath = PathManager.SharedInstance().PathToPersistenceDatabase;
			using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbpath + ";Version=3;"))
			{
				conn.Open();
				SQLiteCommand cmd = conn.CreateCommand();
				// The count is 6 only when every one of the six named tables exists; other tables
				// in the file do not affect it.
				cmd.CommandText = "select count(*) from sqlite_master where type = 'table' and name in ('quizzes','studysessions','gradedquizzes','gradedstudysessions','act','testtracker')";
				Assert.AreEqual(6, System.Convert.ToInt32(cmd.ExecuteScalar()));
			}
			Assert.IsTrue(File.Exists(PathManager.SharedInstance().PathToActTimestampDatabase));
		}

		[Test]
		public void testMenuItemsOpenTheirWindows()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			// Each row pairs a menu item's text, ampersand mnemonic included, with the type name
			// of the child window it should open.
			string[,] windows = {
				{ "Pre&ferences", "PreferencesForm" }, { "&Activation", "RegistrationGridForm" },
				{ "&Choose a Test", "ChooseQuizForm" }, { "&Stored Quizzes", "StoredQuizzesForm" },
				{ "&Quiz Maker", "QuizMakerForm" }, { "Test &Performance History", "PerformanceHistoryForm" },
				{ "&Stored Study Sessions", "StoredStudySessionsForm" }, { "Study Session &Performance History", "StudySessionPerformanceHistoryForm" },
				{ "&Test Instructions", "HelpForm" }, { "L&egends", "LegendsForm" },
				{ "Learning Statement &Codes", "SMKCForm" }, { "Testing Ce&nters", "FAATestingCentersForm" }, { "&Debug", "DebugForm" } };
			for (int i = 0; i < windows.GetLength(0); i++)
			{
				// Only items one level below the top menus are searched, and if two share a text
				// the last one wins; a text with no match leaves found null, so the test fails at
				// the click.
				MenuItem found = null;
				foreach (MenuItem menu in appController.Menu.MenuItems)
				{
					foreach (MenuItem item in menu.MenuItems)
					{
						if (item.Text == windows[i, 0])
						{
							found = item;
						}
					}
				}
				found.PerformClick();
				Form window = appController.ActiveMdiChild;
				// The menu text is passed as the assertion message, so a failure names the menu
				// entry.
				Assert.AreEqual(windows[i, 1], window.GetType().Name, windows[i, 0]);
				if (window is HelpForm)
				{
					// HelpTabControl is private, so it is read by reflection to confirm that Test
					// Instructions opens the help window on that tab.
					TabControl tabs = (TabControl)typeof(HelpForm).GetField("HelpTabControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
					Assert.AreEqual((int)HelpForm.HelpPageIndices.TestInstructions, tabs.SelectedIndex);
				}
				// The choosing window is left open; the other tests use it through its shared
				// instance.
				if (!(window is ChooseQuizForm))
				{
					window.Close();
				}
			}
		}

		[Test]
		public void testOpenTestWindowLocksDownStudy()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			ChooseQuizForm chooseQuizForm = ChooseQuizForm.SharedInstance();
			Button study = (Button)typeof(ChooseQuizForm).GetField("buttonCreateStudy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chooseQuizForm);
			Assert.IsTrue(study.Enabled);
			// Invoking the private click handler with null sender and arguments opens a QuizForm
			// as the active MDI child.
			typeof(ChooseQuizForm).GetMethod("buttonTakeTest_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chooseQuizForm, new object[] { null, null });
			QuizForm quizForm = (QuizForm)appController.ActiveMdiChild;
			Assert.IsFalse(study.Enabled);
			// The quiz is marked completed before it is closed, as in the other tests; once the
			// test window is gone, Study is enabled again.
			quizForm.QuizIsCompleted = true;
			quizForm.Close();
			Assert.IsTrue(study.Enabled);
		}

		[Test]
		public void testClosingAsksWhenThePreferenceSaysSo()
		{
			// A main window of its own that holds no child window, so closing it disposes nothing
			// that other tests use.
			AppController appController = new AppController();
			// Reading Handle creates the window handle without showing the form, so Close has a
			// window to act on.
			System.IntPtr handle = appController.Handle;
			Properties.Settings.Default.ShouldPromptBeforeClosingObvalor = true;
			// The value is set but not saved here and is expected after Reload, so closing must
			// save the settings.
			Properties.Settings.Default.NameOfLastSelectedTest = "saved on closing";
			// With the prompt on, the close raises exactly one dialog, which is answered No, and
			// the window survives; with the prompt off, the second Close disposes it.
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.No, delegate { appController.Close(); });
			Assert.AreEqual(1, answerer.Captions.Count);
			Assert.IsFalse(appController.IsDisposed);
			Properties.Settings.Default.ShouldPromptBeforeClosingObvalor = false;
			appController.Close();
			Assert.IsTrue(appController.IsDisposed);
			Properties.Settings.Default.Reload();
			Assert.AreEqual("saved on closing", Properties.Settings.Default.NameOfLastSelectedTest);
		}

		[Test]
		public void testClosingKeptByARunningTestAsksNoMore()
		{
			// A main window of its own, not shown, so that its Load does not take ChooseQuizForm.
			AppController appController = new AppController();
			System.IntPtr handle = appController.Handle;
			ObvalorQuiz quiz = ObvalorInfoManager.SharedInstance().QuizWithName("Weather Basics Test");
			// A running test is shown as a child of this controller, so closing the controller
			// meets an unfinished test.
			quiz.InitializeForQuizSession();
			QuizForm quizForm = new QuizForm();
			quizForm.CurrentQuiz = quiz;
			quizForm.MdiParent = appController;
			quizForm.Show();
			Properties.Settings.Default.ShouldPromptBeforeClosingObvalor = true;
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.Cancel, delegate { appController.Close(); });
			// When the answer is Cancel, only the test window's "Close Test" dialog appears and
			// the main window raises no prompt of its own. The test window also stays alive.
			Assert.AreEqual(new object[] { "Close Test" }, answerer.Captions.ToArray());
			Assert.IsFalse(quizForm.IsDisposed);
			Properties.Settings.Default.ShouldPromptBeforeClosingObvalor = false;
			quizForm.QuizIsCompleted = true;
			appController.Close();
			Assert.IsTrue(appController.IsDisposed);
		}
	}
}
