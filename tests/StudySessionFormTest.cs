/*
 * Drives study session windows opened through ChooseQuizForm and DefineStudySessionForm, reading
 * private controls and calling private handlers through Field and Invoke, which
 * StoredStudySessionsFormTest also uses. Tests change shared Settings preferences and restore them
 * in finally blocks. Each session is marked completed before Close so no confirmation appears,
 * except in the last test, which checks that confirmation and the Finish path storing a graded
 * session. The tests cover answering, explanations, marks, eliminated choices, figures, the study
 * guide, saving and resetting.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the study session window: answering, the tools beside the questions, and
	/// finishing.
	/// </summary>
	[TestFixture]
	public class StudySessionFormTest
	{
		/// <summary>
		/// Opens a session of every question of the database's test, as a user does: Study in
		/// ChooseQuizForm, then All Questions and Create Study Session.
		/// </summary>
		internal static StudySessionForm OpenSession(string database)
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			ChooseQuizForm chooseQuizForm = ChooseQuizForm.SharedInstance();
			((ComboBox)Field(chooseQuizForm, "comboBoxDatabase")).Text = database;
			// The Study handler gets null sender and arguments; the definition window it opens is
			// the active MDI child, and closing it after Create leaves the session active.
			Invoke(chooseQuizForm, "buttonCreateStudy_Click", null, null);
			DefineStudySessionForm define = (DefineStudySessionForm)appController.ActiveMdiChild;
			((Button)Field(define, "btnAllQuestions")).PerformClick();
			((Button)Field(define, "btnCreate")).PerformClick();
			StudySessionForm session = (StudySessionForm)appController.ActiveMdiChild;
			define.Close();
			return session;
		}

		internal static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		internal static void Invoke(object owner, string name, params object[] arguments)
		{
			// Finds a private instance method by name alone, so an overloaded name makes GetMethod
			// throw AmbiguousMatchException; the params array becomes the call's arguments, such
			// as two nulls for a handler.
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
		}

		private static PWQuestion Current(StudySessionForm session)
		{
			return (PWQuestion)session.CurrentQuiz.QuestionsUsed[session.CurrentQuestionIndex];
		}

		/// <summary>
		/// Returns a choice other than the correct one: B when the answer is A, otherwise A, so a
		/// correct C gives A.
		/// </summary>
		private static string Wrong(PWQuestion question)
		{
			return question.CorrectChoice == "A" ? "B" : "A";
		}

		[Test]
		public void testAnsweringFollowsThePreferences()
		{
			Properties.Settings settings = Properties.Settings.Default;
			// Settings.Default is shared by every test, so the three preferences are saved here
			// and restored in the finally block.
			bool feedback = settings.ShouldAutoDisplayFeedbackForStudyQuestion, jump = settings.ShouldAutoJumpToNextStudyQuestion, always = settings.ShouldAlwaysShowExplanationPanel;
			settings.ShouldAutoDisplayFeedbackForStudyQuestion = true;
			settings.ShouldAutoJumpToNextStudyQuestion = true;
			settings.ShouldAlwaysShowExplanationPanel = false;
			StudySessionForm session = OpenSession("Weather Basics");
			try
			{
				// By button, a wrong answer shows the feedback and stays; by key, a right one moves on.
				PWQuestion first = Current(session);
				((RadioButton)Field(session, "btnAnswer" + Wrong(first))).PerformClick();
				// A wrong answer marks the question 5, shows feedback and stays at index 0 even
				// with auto-jump on; the right letter, typed as a lowercase key, then marks it 4
				// and moves on.
				Assert.AreEqual(5, first.MarkedStatus);
				Assert.IsTrue(session.ShouldShowFeedbackPane);
				Assert.AreEqual(0, session.CurrentQuestionIndex);
				Invoke(session, "lbQuestions_KeyPress", null, new KeyPressEventArgs(first.CorrectChoice.ToLower()[0]));
				Assert.AreEqual(4, first.MarkedStatus);
				Assert.AreEqual(1, session.CurrentQuestionIndex);
				// One of the 15 questions answered: Question 2 of 15 shown, 14 remaining.
				Assert.AreEqual("Question 2 of 15", ((Label)Field(session, "lblCurrentQuestion")).Text);
				Assert.AreEqual("14", ((Label)Field(session, "lblQuestionsRemaining")).Text);

				// With both preferences off, neither happens.
				settings.ShouldAutoDisplayFeedbackForStudyQuestion = false;
				settings.ShouldAutoJumpToNextStudyQuestion = false;
				PWQuestion second = Current(session);
				Invoke(session, "lbQuestions_KeyPress", null, new KeyPressEventArgs(Wrong(second).ToLower()[0]));
				Assert.IsFalse(session.ShouldShowFeedbackPane);
				((RadioButton)Field(session, "btnAnswer" + second.CorrectChoice)).PerformClick();
				// With auto-jump off, a right answer still marks 4 but the index stays at 1.
				Assert.AreEqual(4, second.MarkedStatus);
				Assert.AreEqual(1, session.CurrentQuestionIndex);
			}
			finally
			{
				settings.ShouldAutoDisplayFeedbackForStudyQuestion = feedback;
				settings.ShouldAutoJumpToNextStudyQuestion = jump;
				settings.ShouldAlwaysShowExplanationPanel = always;
				// Marked completed so Close ends the window without the confirmation the last test
				// checks.
				session.StudySessionIsCompleted = true;
				session.Close();
			}
		}

		[Test]
		public void testExplanationMarksAndElimination()
		{
			StudySessionForm session = OpenSession("Weather Basics");
			PWQuestion question = Current(session);
			Button show = (Button)Field(session, "btnShowExplanation");
			show.PerformClick();
			Assert.IsTrue(((TextBox)Field(session, "txtExplanation")).Visible);
			show.PerformClick();
			Assert.IsFalse(((TextBox)Field(session, "txtExplanation")).Visible);

			((Button)Field(session, "btnMark")).PerformClick();
			Assert.AreEqual(1, question.MarkedStatus);
			Assert.AreEqual("1", ((Label)Field(session, "lblQuestionsMarked")).Text);
			((Button)Field(session, "btnUnmark")).PerformClick();
			Assert.AreEqual(0, question.MarkedStatus);
			Assert.AreEqual("0", ((Label)Field(session, "lblQuestionsMarked")).Text);

			// The shared menu acts on the answer box it was opened on.
			RichTextBox answerB = (RichTextBox)Field(session, "rtbAnswerB");
			// ContextMenu.SourceControl has no setter and is filled only when the menu is shown,
			// so every private Control field is set to answer B, letting the shared menu's items
			// act on it.
			foreach (FieldInfo field in typeof(ContextMenu).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (field.FieldType == typeof(Control))
				{
					field.SetValue(answerB.ContextMenu, answerB);
				}
			}
			answerB.ContextMenu.MenuItems[0].PerformClick();
			// Item 0 eliminates the choice and strikes it through; item 1 below restores it.
			Assert.IsTrue(question.AnswerChoiceBHasBeenEliminated);
			Assert.IsTrue(answerB.Font.Strikeout);

			// The strikeout stays with its question; an empty choice on the next one is shown empty.
			((PWQuestion)session.CurrentQuiz.QuestionsUsed[1]).AnswerC = "";
			session.CurrentQuestionIndex = 1;
			Assert.IsFalse(answerB.Font.Strikeout);
			Assert.AreEqual("", ((RichTextBox)Field(session, "rtbAnswerC")).Text.Trim());
			session.CurrentQuestionIndex = 0;
			Assert.IsTrue(answerB.Font.Strikeout);
			answerB.ContextMenu.MenuItems[1].PerformClick();
			Assert.IsFalse(answerB.Font.Strikeout);
			session.StudySessionIsCompleted = true;
			session.Close();
		}

		[Test]
		public void testFiguresStudyGuideSavesAndReset()
		{
			AppController appController = AppController.SharedInstance();
			bool feedback = Properties.Settings.Default.ShouldAutoDisplayFeedbackForStudyQuestion;
			Properties.Settings.Default.ShouldAutoDisplayFeedbackForStudyQuestion = true;
			StudySessionForm session = OpenSession("Airspace and Systems");
			string id = session.CurrentQuiz.UniqueID;
			try
			{
				// Question 19 has a figure, and its explanation, shown by a wrong answer, has one.
				for (int i = 0; ((PWQuestion)session.CurrentQuiz.QuestionsUsed[i]).Faa_figure != "figure1"; i++)
				{
					// Steps forward until the current question's figure is figure1; if no question
					// has it, the index runs past the list and the indexer throws.
					session.CurrentQuestionIndex = i + 1;
				}
				((Button)Field(session, "btnViewFigures")).PerformClick();
				Assert.AreEqual("figure1", ((FigureForm)Field(session, "figureForm")).FigNamesString);
				((RadioButton)Field(session, "btnAnswer" + Wrong(Current(session)))).PerformClick();
				((Button)Field(session, "btnViewExplanationFigures")).PerformClick();
				// After a wrong answer, the explanation figure button shows figure2 in the same
				// FigureForm field.
				Assert.AreEqual("figure2", ((FigureForm)Field(session, "figureForm")).FigNamesString);
				((Form)Field(session, "figureForm")).Close();

				// The guide opens at the question's chapter; choosing a chapter there navigates to its page.
				((Button)Field(session, "btnStudyGuide")).PerformClick();
				ChapterStudyForm guide = (ChapterStudyForm)Field(session, "chapterStudyForm");
				ComboBox chapters = (ComboBox)Field(guide, "comboboxChapterTitles");
				Assert.AreEqual(0, chapters.SelectedIndex);
				BrowserAddressRecorder page = BrowserAddressRecorder.Attach((WebBrowser)Field(guide, "webBrowser1"));
				chapters.SelectedIndex = 1;
				// Index 1 is the second chapter, so the page is 02.html in the DEMO_AS folder
				// under the help folder, and the file must exist.
				Assert.AreEqual(Path.Combine(PathManager.SharedInstance().PathToHtmlHelpFolder, Path.Combine("DEMO_AS", "02.html")), page.Address);
				Assert.IsTrue(File.Exists(page.Address));
				guide.Close();

				// Save, then Save Marked with one question marked.
				((Button)Field(session, "btnSaveStudySession")).PerformClick();
				QuizSaverForm saver = (QuizSaverForm)appController.ActiveMdiChild;
				DialogAnswerer.Run(DialogResult.OK, delegate { ((Button)Field(saver, "btnSaveQuiz")).PerformClick(); });
				// The saved descriptor counts all 11 questions; Save Marked with one question
				// marked builds a descriptor of 1, left unsaved when its saver is closed.
				StringAssert.Contains("numberOfQuestions=\"11\"", StudySessionsDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(id));
				((Button)Field(session, "btnMark")).PerformClick();
				Invoke(session, "menuItemSaveMarkedAsStudySession_Click", null, null);
				saver = (QuizSaverForm)appController.ActiveMdiChild;
				StringAssert.Contains("numberOfQuestions=\"1\"", (string)saver.QuizDescriptorToSave);
				saver.Close();
				// The running session keeps its own numbering.
				Assert.AreEqual("Question " + (session.CurrentQuestionIndex + 1), Current(session).QuestionNumberString);

				((RadioButton)Field(session, "btnAnswerA")).PerformClick();
				Invoke(session, "menuItemResetAllQuestions_Click", null, null);
				Assert.AreEqual(0, session.CurrentQuiz.NumberOfQuestionsMarked);
				// After the reset, all 11 are remaining again even though answer A was chosen.
				Assert.AreEqual("11", ((Label)Field(session, "lblQuestionsRemaining")).Text);
			}
			finally
			{
				Properties.Settings.Default.ShouldAutoDisplayFeedbackForStudyQuestion = feedback;
				// The saved session is deleted even if an assertion fails.
				StudySessionsDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(id);
				session.StudySessionIsCompleted = true;
				session.Close();
			}
		}

		[Test]
		public void testFinishStoresTheSessionAndClosingAsksFirst()
		{
			AppController appController = AppController.SharedInstance();
			StudySessionForm session = OpenSession("Weather Basics");
			Button finish = (Button)Field(session, "btnFinish");
			// Closing unsubmitted asks; Cancel keeps the window, and so does Cancel on Finish.
			Assert.AreEqual(1, DialogAnswerer.Run(DialogResult.Cancel, delegate { session.Close(); }).Captions.Count);
			DialogAnswerer.Run(DialogResult.Cancel, delegate { finish.PerformClick(); });
			Assert.IsFalse(session.IsDisposed);
			Assert.IsFalse(GradedStudySessionsDatabaseManager.SharedInstance().QuizHasBeenSubmittedForGrading(session.CurrentQuiz));

			// OK on Finish stores the graded session and closes without asking again.
			Assert.AreEqual(1, DialogAnswerer.Run(DialogResult.OK, delegate { finish.PerformClick(); }).Captions.Count);
			Assert.IsTrue(session.IsDisposed);
			Assert.IsTrue(GradedStudySessionsDatabaseManager.SharedInstance().QuizHasBeenSubmittedForGrading(session.CurrentQuiz));
			GradedQuizForm graded = (GradedQuizForm)appController.ActiveMdiChild;
			Assert.AreEqual(1, graded.CurrentMode);
			Assert.AreEqual("n/a", ((Label)Field(graded, "lblPerfChartTimeTaken")).Text);
			graded.Close();
			// CurrentQuiz is still read after disposal to delete the stored grade.
			GradedStudySessionsDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(session.CurrentQuiz.UniqueID);
		}
	}
}
