/*
 * Checks that the preferences window reads and writes seven boolean settings, and that study
 * sessions and the figure window act on them. The boxes table pairs each check-box field name with
 * its setting name. SetUp copies the seven current values into saved, and TearDown writes them
 * back and saves, so each test may change Settings.Default freely. The first test flips every box,
 * saves through the window, reloads from storage and expects each value inverted. The other two
 * tests set settings directly and then drive a study session and a figure window through their
 * private controls.
 */
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

using obvalor.Properties;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the preferences window and the windows that read its settings.
	/// </summary>
	[TestFixture]
	public class PreferencesFormTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		// Each check box and the setting it stands for.
		private static readonly string[,] boxes = {
			{ "cbDisplayFeedbackPane", "ShouldAutoDisplayFeedbackForStudyQuestion" },
			{ "cbJumpToNextQuestion", "ShouldAutoJumpToNextStudyQuestion" },
			{ "cbAlwaysShowExplanation", "ShouldAlwaysShowExplanationPanel" },
			{ "cbShowCorrectAnswerOnly", "ShouldShowCorrectAnswerOnly" },
			{ "cbHighlightCorrectAnswer", "ShouldHighlightCorrectAnswer" },
			{ "cbOpenFigsExternalViewer", "ShouldDisplayFiguresUsingExternalViewer" },
			{ "cbPromptBeforeClosing", "ShouldPromptBeforeClosingObvalor" } };
		/// <summary>
		/// Indexed like the rows of boxes; the loops use a fixed count of 7, which must match the
		/// number of rows in boxes.
		/// </summary>
		private bool[] saved = new bool[7];

		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, Private).GetValue(o);
		}

		[SetUp]
		public void RememberSettings()
		{
			for (int i = 0; i < 7; i++)
			{
				// Settings.Default is indexed by setting name and returns object, hence the cast
				// to bool.
				saved[i] = (bool)Settings.Default[boxes[i, 1]];
			}
		}

		[TearDown]
		public void RestoreSettings()
		{
			for (int i = 0; i < 7; i++)
			{
				Settings.Default[boxes[i, 1]] = saved[i];
			}
			// Save persists the restored values, undoing what the first test saved through the
			// window.
			Settings.Default.Save();
		}

		[Test]
		public void testEachCheckBoxIsSavedAndSurvivesARestart()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			((MenuItem)Field(appController, "miPreferences")).PerformClick();
			PreferencesForm preferences = (PreferencesForm)appController.ActiveMdiChild;
			for (int i = 0; i < 7; i++)
			{
				CheckBox box = (CheckBox)Field(preferences, boxes[i, 0]);
				// Before a box is flipped, the window must show the stored value; the box name
				// serves as the failure message.
				Assert.AreEqual(saved[i], box.Checked, boxes[i, 0]);
				box.Checked = !box.Checked;
			}
			((Button)Field(preferences, "btnSave")).PerformClick();
			// Reload rereads the stored values and discards the in-memory ones, so the loop below
			// checks what btnSave actually persisted.
			Settings.Default.Reload();
			for (int i = 0; i < 7; i++)
			{
				Assert.AreEqual(!saved[i], (bool)Settings.Default[boxes[i, 1]], boxes[i, 1]);
			}
		}

		private static void Click(object form, string button)
		{
			object control = Field(form, button);
			// Finds the public PerformClick method by reflection, so the helper works for any
			// control type that declares one.
			control.GetType().GetMethod("PerformClick").Invoke(control, null);
		}

		[Test]
		public void testStudySessionFollowsThePreferences()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			// Feedback is on and auto-jump is on, while explanation and correct-only are off, so
			// the first question shows just these two study behaviours.
			Settings.Default.ShouldAutoDisplayFeedbackForStudyQuestion = true;
			Settings.Default.ShouldAutoJumpToNextStudyQuestion = true;
			Settings.Default.ShouldAlwaysShowExplanationPanel = false;
			Settings.Default.ShouldShowCorrectAnswerOnly = false;
			typeof(ChooseQuizForm).GetMethod("buttonCreateStudy_Click", Private).Invoke(ChooseQuizForm.SharedInstance(), new object[] { null, null });
			Form define = appController.ActiveMdiChild;
			Click(define, "btnAllQuestions");
			Click(define, "btnCreate");
			StudySessionForm study = (StudySessionForm)appController.ActiveMdiChild;
			define.Close();

			// A wrong answer opens the feedback pane; a right one jumps to the next question.
			string correct = ((PWQuestion)study.CurrentQuiz.QuestionsUsed[0]).CorrectChoice;
			// Picks a wrong answer: B when A is correct, otherwise A.
			Click(study, correct == "A" ? "btnAnswerB" : "btnAnswerA");
			Assert.IsTrue(study.ShouldShowFeedbackPane);
			Assert.AreEqual(0, study.CurrentQuestionIndex);
			Click(study, "btnAnswer" + correct);
			Assert.AreEqual(1, study.CurrentQuestionIndex);
			Assert.IsFalse(study.ShouldShowFeedbackPane);

			// The next question shows the explanation and only the correct answer. (The highlight
			// can't be seen here: Mono's RichTextBox drops background colours from its RTF.)
			Settings.Default.ShouldAlwaysShowExplanationPanel = true;
			Settings.Default.ShouldShowCorrectAnswerOnly = true;
			// The changed settings apply to the question that btnNext shows. That is index 2,
			// because the right answer already moved the session to index 1.
			Click(study, "btnNext");
			Assert.IsTrue(study.ShouldShowFeedbackPane);
			correct = ((PWQuestion)study.CurrentQuiz.QuestionsUsed[2]).CorrectChoice;
			foreach (string choice in new string[] { "A", "B", "C" })
			{
				// Only the correct choice's answer box may be visible; for example, with B
				// correct, A and C are hidden.
				Assert.AreEqual(choice == correct, ((Control)Field(study, "rtbAnswer" + choice)).Visible, choice);
			}
			study.StudySessionIsCompleted = true;
			study.Close();
		}

		[Test]
		public void testFigureWindowFollowsTheExternalViewerPreference()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			// Runs the same steps once with the setting off and once with it on.
			foreach (bool external in new bool[] { false, true })
			{
				Settings.Default.ShouldDisplayFiguresUsingExternalViewer = external;
				FigureForm figures = new FigureForm();
				figures.MdiParent = appController;
				// Two figure names joined by "|"; figure2, the first, is the one shown on opening.
				figures.FigNamesString = "figure2|figure3";
				figures.TestName = "Weather Basics Test";
				// The recorder is attached before Show so that it captures the address the window
				// navigates to on opening.
				BrowserAddressRecorder browser = BrowserAddressRecorder.Attach((WebBrowser)Field(figures, "webBrowser1"));
				figures.Show();
				figures.Activate();
				// Unless figures go to the external viewer, the window's own browser shows the first.
				Assert.AreEqual(external ? null : PathManager.SharedInstance().PathToFigsFolder + "figure2.png", browser.Address);
				if (!external)
				{
					// Coming back to the window keeps the figure the user chose.
					ListView list = (ListView)Field(figures, "FigureListView");
					list.Items[0].Selected = false;
					list.Items[1].Selected = true;
					// ChooseQuizForm is activated only to take activation away from the figure
					// window, so the next line activates it again.
					ChooseQuizForm.SharedInstance().Activate();
					figures.Activate();
					Assert.AreEqual(PathManager.SharedInstance().PathToFigsFolder + "figure3.png", browser.Address);
					// Reselection on return must leave exactly one item selected.
					Assert.AreEqual(1, list.SelectedIndices.Count);
				}
				figures.Close();
			}
		}
	}
}
