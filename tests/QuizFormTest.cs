/*
 * Drives QuizForm through its private controls and handlers. The tests cover answering by button
 * and by key, marking, the status bulbs in the question list, answer elimination, figures, the
 * calculator, saving study sessions, the countdown timer, and the finish and close prompts.
 * TakeTest selects a database in ChooseQuizForm, presses Take a Test and returns the QuizForm that
 * becomes the active MDI child. Tick sets the timer's remaining seconds and runs a single tick, so
 * a test can jump to any moment. DialogAnswerer answers the dialogs, and its captured captions
 * show which prompts appeared.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for taking a test: answering, the tools beside the questions, and the timer.
	/// </summary>
	[TestFixture]
	public class QuizFormTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		internal static object Field(object o, string name)
		{
			// GetField with these flags does not find private fields declared on base types, so
			// each name must be declared on the object's own class.
			return o.GetType().GetField(name, Private).GetValue(o);
		}

		internal static void Click(object o, string button)
		{
			object control = Field(o, button);
			// Button and RadioButton each declare their own PerformClick, so the control is cast
			// to whichever it is; any other control type fails the cast.
			if (control is RadioButton)
			{
				((RadioButton)control).PerformClick();
			}
			else
			{
				((Button)control).PerformClick();
			}
		}

		private static string Text(object o, string label)
		{
			return ((Control)Field(o, label)).Text;
		}

		/// <summary>
		/// Takes the test of the named database from ChooseQuizForm, as the Take a Test button does.
		/// </summary>
		internal static QuizForm TakeTest(string database)
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			ChooseQuizForm chooseQuizForm = ChooseQuizForm.SharedInstance();
			((ComboBox)Field(chooseQuizForm, "comboBoxDatabase")).SelectedItem = database;
			Click(chooseQuizForm, "buttonTakeTest");
			return (QuizForm)appController.ActiveMdiChild;
		}

		/// <summary>
		/// Lets the test's timer tick once from the given number of seconds.
		/// </summary>
		internal static void Tick(QuizForm quizForm, int seconds)
		{
			object timer = Field(quizForm, "timer");
			// secondsRemaining is the count before the tick; for example, 360 is shown afterwards
			// as 00:05:59.
			timer.GetType().GetField("secondsRemaining", Private).SetValue(timer, seconds);
			timer.GetType().GetMethod("Tick", Private).Invoke(timer, new object[] { null, null });
		}

		private static void Key(QuizForm quizForm, char key)
		{
			// Sends the key straight to the form's KeyPress handler. Keys are passed in lower
			// case: 'b' answers B, 'm' marks the question and 'u' unmarks it, as the asserts below
			// show.
			typeof(QuizForm).GetMethod("QuizForm_KeyPress", Private).Invoke(quizForm, new object[] { null, new KeyPressEventArgs(key) });
		}

		private static Color Bulb(QuizForm quizForm, int index)
		{
			ListBox list = (ListBox)Field(quizForm, "lbQuestions");
			// Draws one list item into a 100 by 16 bitmap and samples pixel (7, 7), which is
			// compared with the same pixel of each bulb resource.
			Bitmap bitmap = new Bitmap(100, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				DrawItemEventArgs e = new DrawItemEventArgs(g, list.Font, new Rectangle(0, 0, 100, 16), index, DrawItemState.None);
				typeof(QuizForm).GetMethod("lbQuestions_DrawItem", Private).Invoke(quizForm, new object[] { list, e });
			}
			return bitmap.GetPixel(7, 7);
		}

		/// <summary>
		/// Saves the QuizSaverForm that the action opened under the given name, and returns the stored
		/// study session, which it then deletes.
		/// </summary>
		internal static string SaveStudySession(string name)
		{
			QuizSaverForm saver = (QuizSaverForm)AppController.SharedInstance().ActiveMdiChild;
			((TextBox)Field(saver, "txtQuizUserDefinedName")).Text = name;
			DialogAnswerer.Run(DialogResult.OK, delegate { Click(saver, "btnSaveQuiz"); });
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(saver.QuizDescriptorToSave);
			// The stored session is looked up by the uniqueID attribute of the descriptor that the
			// saver held.
			string uniqueID = doc.DocumentElement.GetAttribute("uniqueID");
			string stored = StudySessionsDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(uniqueID);
			// Deleted before returning, so nothing the tests save stays in the study sessions
			// database; callers check the returned XML instead.
			StudySessionsDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(uniqueID);
			return stored;
		}

		[Test]
		public void testAnswerMarkMoveAndEliminate()
		{
			QuizForm quizForm = TakeTest("Airspace and Systems");
			ObvalorQuiz quiz = quizForm.CurrentQuiz;
			Click(quizForm, "btnAnswerA");
			Assert.AreEqual("A", ((PWQuestion)quiz.QuestionsUsed[0]).UserAnswer);
			// The key replaces the answer given by button, so the last choice wins.
			Key(quizForm, 'b');
			Assert.AreEqual("B", ((PWQuestion)quiz.QuestionsUsed[0]).UserAnswer);
			// An answered, unmarked question draws the blue bulb.
			Assert.AreEqual(Properties.Resources.blue_bulb.GetPixel(7, 7), Bulb(quizForm, 0));
			Click(quizForm, "btnNext");
			// The Airspace and Systems test has 9 questions.
			Assert.AreEqual("Question 2 of 9", Text(quizForm, "lblCurrentQuestion"));
			Key(quizForm, 'm');
			Click(quizForm, "btnAnswerC");
			// Question 2, marked and then answered, draws yellow; question 3, untouched, draws
			// gray.
			Assert.AreEqual(Properties.Resources.yellow_bulb.GetPixel(7, 7), Bulb(quizForm, 1));
			Assert.AreEqual(Properties.Resources.gray_bulb.GetPixel(7, 7), Bulb(quizForm, 2));
			Assert.AreEqual("2", Text(quizForm, "lblQuestionsAnswered"));
			// Two answered out of nine leaves 7 remaining, and only question 2 is marked.
			Assert.AreEqual("7", Text(quizForm, "lblQuestionsRemaining"));
			Assert.AreEqual("1", Text(quizForm, "lblQuestionsMarked"));
			Key(quizForm, 'u');
			Assert.AreEqual("0", Text(quizForm, "lblQuestionsMarked"));
			Click(quizForm, "btnMark");
			Assert.AreEqual("1", Text(quizForm, "lblQuestionsMarked"));
			Click(quizForm, "btnUnmark");
			Assert.AreEqual("0", Text(quizForm, "lblQuestionsMarked"));

			// Right-click on answer A: eliminate it, and the strikethrough stays with its question.
			// Mono's ContextMenu.Show waits for a choice, so the right-clicked label is set as Show
			// would set it.
			Label answerA = (Label)Field(quizForm, "lblAnswerA");
			typeof(ContextMenu).GetField("src_control", Private).SetValue(Field(quizForm, "contextMenuAnswerElimination"), answerA);
			((MenuItem)Field(quizForm, "menuItemEliminateAnswerChoice")).PerformClick();
			Assert.IsTrue(answerA.Font.Strikeout);
			Click(quizForm, "btnPrevious");
			Assert.AreEqual("Question 1 of 9", Text(quizForm, "lblCurrentQuestion"));
			// The same label serves every question, so its strikethrough follows the question
			// shown: it is cleared on question 1 and restored on return.
			Assert.IsFalse(answerA.Font.Strikeout);
			Click(quizForm, "btnNext");
			Assert.IsTrue(answerA.Font.Strikeout);
			((MenuItem)Field(quizForm, "menuItemRemoveStrikethrough")).PerformClick();
			Assert.IsFalse(answerA.Font.Strikeout);
			quizForm.QuizIsCompleted = true;
			quizForm.Close();
		}

		[Test]
		public void testFiguresCalculatorResetAndSaves()
		{
			QuizForm quizForm = TakeTest("Airspace and Systems");
			ObvalorQuiz quiz = quizForm.CurrentQuiz;
			// The test draws its questions at random, so the first is given none and the second two.
			((PWQuestion)quiz.QuestionsUsed[0]).Faa_figure = "";
			((PWQuestion)quiz.QuestionsUsed[1]).Faa_figure = "figure2|figure3";
			Click(quizForm, "btnNext");
			// The first figure window, with no size saved yet, opens at a usable size.
			foreach (string setting in new string[] { "FigureFormSize", "FigureFormLocation" })
			{
				// Reading the setting loads the stored values, so PropertyValues has an entry
				// whose serialized value can then be cleared.
				object loaded = Properties.Settings.Default[setting];
				Properties.Settings.Default.PropertyValues[setting].SerializedValue = null;
			}
			Click(quizForm, "btnViewFigures");
			FigureForm figureForm = (FigureForm)Field(quizForm, "figureForm");
			// A height over 300 pixels counts as usable.
			Assert.Greater(figureForm.Height, 300);
			ListView figures = (ListView)Field(figureForm, "FigureListView");
			// "figure2|figure3" becomes two list items.
			Assert.AreEqual(2, figures.Items.Count);
			BrowserAddressRecorder browser = BrowserAddressRecorder.Attach((WebBrowser)Field(figureForm, "webBrowser1"));
			figures.Items[0].Selected = false;
			figures.Items[1].Selected = true;
			// Selecting the second item navigates the browser to figure3.png in the figures
			// folder.
			Assert.AreEqual(PathManager.SharedInstance().PathToFigsFolder + "figure3.png", browser.Address);
			figureForm.Close();
			Click(quizForm, "btnPrevious");
			// Question 1 was given no figure, so the button is hidden there.
			Assert.IsFalse(((Button)Field(quizForm, "btnViewFigures")).Visible);

			// Calculator: with its folder missing, it says so.
			FieldInfo cx3e = typeof(PathManager).GetField("Cx3eFolderName", Private);
			// Points the calculator's folder name at a folder that does not exist. The name is
			// restored right after the click and before the assertion, so a failing assertion
			// cannot leave the wrong name behind.
			cx3e.SetValue(PathManager.SharedInstance(), "no-cx3e");
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { Click(quizForm, "btnCalculator"); });
			cx3e.SetValue(PathManager.SharedInstance(), "cx3e");
			Assert.AreEqual("File not found", answerer.Captions[0]);

			// Two marked questions saved as a study session, the test keeps its numbering.
			Click(quizForm, "btnAnswerA");
			// Question 1 is answered, and questions 2 and 3 are each marked, which gives the two
			// marked questions.
			Click(quizForm, "btnNext");
			Click(quizForm, "btnMark");
			Click(quizForm, "btnNext");
			Click(quizForm, "btnMark");
			ContextMenu questionsMenu = ((ListBox)Field(quizForm, "lbQuestions")).ContextMenu;
			// The question list's second menu item saves the marked questions; the saved session
			// must hold exactly those 2.
			questionsMenu.MenuItems[1].PerformClick();
			StringAssert.Contains("numberOfQuestions=\"2\"", SaveStudySession("i9 marked"));
			Assert.AreEqual("Question 2", ((PWQuestion)quiz.QuestionsUsed[1]).QuestionNumberString);

			// Save: asked first, then the whole test as a study session.
			DialogAnswerer.Run(DialogResult.OK, delegate { Click(quizForm, "btnSaveQuizAsStudySession"); });
			// This time all 9 questions are saved.
			StringAssert.Contains("numberOfQuestions=\"9\"", SaveStudySession("i9 whole test"));

			// The first menu item resets the test: it clears answers and marks, so the counters
			// return to 0, 9 and 0.
			questionsMenu.MenuItems[0].PerformClick();
			Assert.AreEqual("", ((PWQuestion)quiz.QuestionsUsed[0]).UserAnswer);
			Assert.AreEqual("0", Text(quizForm, "lblQuestionsAnswered"));
			Assert.AreEqual("9", Text(quizForm, "lblQuestionsRemaining"));
			Assert.AreEqual("0", Text(quizForm, "lblQuestionsMarked"));
			quizForm.QuizIsCompleted = true;
			quizForm.Close();
		}

		[Test]
		public void testTimerCountsWarnsAndExpires()
		{
			QuizForm quizForm = TakeTest("Weather Basics");
			// Weather Basics allows six minutes, shown as hh:mm:ss.
			Assert.AreEqual("00:06:00", Text(quizForm, "lblTimeRemaining"));
			Tick(quizForm, 360);
			Assert.AreEqual("00:05:59", Text(quizForm, "lblTimeRemaining"));
			// A tick from 301 to 300 raises one dialog, a tick from 200 raises none, and a tick
			// from 61 raises one, so warnings come at five minutes and at one minute left.
			Assert.AreEqual(1, DialogAnswerer.Run(DialogResult.OK, delegate { Tick(quizForm, 301); }).Captions.Count);
			Assert.AreEqual(0, DialogAnswerer.Run(DialogResult.OK, delegate { Tick(quizForm, 200); }).Captions.Count);
			Assert.AreEqual(1, DialogAnswerer.Run(DialogResult.OK, delegate { Tick(quizForm, 61); }).Captions.Count);

			// At 0, Discard closes the test ungraded.
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.Cancel, delegate { Tick(quizForm, 1); });
			Assert.AreEqual("Time Expired", answerer.Captions[0]);
			Assert.IsTrue(quizForm.IsDisposed);
			Assert.IsFalse(GradedQuizzesDatabaseManager.SharedInstance().QuizHasBeenSubmittedForGrading(quizForm.CurrentQuiz));

			// At 0, Grade Test grades it.
			quizForm = TakeTest("Weather Basics");
			DialogAnswerer.Run(DialogResult.OK, delegate { Tick(quizForm, 1); });
			Assert.IsTrue(quizForm.IsDisposed);
			Assert.IsInstanceOf(typeof(GradedQuizForm), AppController.SharedInstance().ActiveMdiChild);
			AppController.SharedInstance().ActiveMdiChild.Close();
			// Only the graded run leaves a submitted record, which is deleted next.
			Assert.IsTrue(GradedQuizzesDatabaseManager.SharedInstance().QuizHasBeenSubmittedForGrading(quizForm.CurrentQuiz));
			GradedQuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(quizForm.CurrentQuiz.UniqueID);

			// The timer itself raises the one-minute warning and goes on counting while it is open:
			// the test expires with the warning still open, and Grade Test, pressed while the
			// warning stands, grades and closes it.
			quizForm = TakeTest("Weather Basics");
			CountDownTimer timer = (CountDownTimer)Field(quizForm, "timer");
			FieldInfo seconds = typeof(CountDownTimer).GetField("secondsRemaining", Private);
			// Delegates run in the order they were added. The first one drops the count to 1
			// before the form's own HandleOneMinute shows the warning, and the last one records
			// the remaining seconds once that handler returns.
			seconds.SetValue(timer, 61);
			timer.OnOneRemaining -= quizForm.HandleOneMinute;
			timer.OnOneRemaining += delegate { seconds.SetValue(timer, 1); };
			timer.OnOneRemaining += quizForm.HandleOneMinute;
			int secondsWhenAnswered = -1;
			timer.OnOneRemaining += delegate { secondsWhenAnswered = timer.SecondsRemaining; };
			Timer gradeTest = new Timer();
			gradeTest.Interval = 200;
			// Setting DialogResult on the modal TimeExpiredDialog closes it with OK, which grades
			// the test.
			gradeTest.Tick += delegate
			{
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (form is TimeExpiredDialog)
					{
						form.DialogResult = DialogResult.OK;
					}
				}
			};
			gradeTest.Start();
			DialogAnswerer.Run(DialogResult.OK, 4000, delegate
			{
				System.DateTime giveUp = System.DateTime.Now.AddSeconds(10);
				// Pumps messages so the timer keeps ticking, until the last OnOneRemaining
				// delegate has run or 10 seconds have passed.
				while (secondsWhenAnswered == -1 && System.DateTime.Now < giveUp)
				{
					Application.DoEvents();
				}
			});
			gradeTest.Stop();
			// A value of 0 means the warning returned only after the countdown had reached zero.
			Assert.AreEqual(0, secondsWhenAnswered);
			Assert.IsTrue(quizForm.IsDisposed);
			AppController.SharedInstance().ActiveMdiChild.Close();
			GradedQuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(quizForm.CurrentQuiz.UniqueID);
		}

		[Test]
		public void testFinishConfirmsOnceAndClosingAsks()
		{
			QuizForm quizForm = TakeTest("Weather Basics");
			ObvalorQuiz quiz = quizForm.CurrentQuiz;
			// Cancel at Submit Test keeps the test open.
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.Cancel, delegate { Click(quizForm, "btnFinish"); });
			Assert.AreEqual("Submit Test", answerer.Captions[0]);
			Assert.IsFalse(quizForm.IsDisposed);

			// Closing asks Close Test, and Cancel keeps the window open.
			answerer = DialogAnswerer.Run(DialogResult.Cancel, delegate { quizForm.Close(); });
			Assert.AreEqual("Close Test", answerer.Captions[0]);
			Assert.IsFalse(quizForm.IsDisposed);

			// In the last minute Finish grades at once.
			Tick(quizForm, 60);
			answerer = DialogAnswerer.Run(DialogResult.Cancel, delegate { Click(quizForm, "btnFinish"); });
			// No dialog appeared at all, even though a Cancel answer was ready for one.
			Assert.AreEqual(0, answerer.Captions.Count);
			Assert.IsTrue(quizForm.IsDisposed);
			AppController.SharedInstance().ActiveMdiChild.Close();

			// The same test in another window cannot be submitted again.
			quizForm = new QuizForm();
			quizForm.CurrentQuiz = quiz;
			quizForm.MdiParent = AppController.gMdiParent;
			quizForm.Show();
			// Thirty seconds left puts this window in the last minute too, yet the earlier
			// submission still stops Finish.
			Tick(quizForm, 30);
			answerer = DialogAnswerer.Run(DialogResult.OK, delegate { Click(quizForm, "btnFinish"); });
			Assert.AreEqual("Quiz already submitted", answerer.Captions[0]);
			Assert.IsFalse(quizForm.IsDisposed);
			// Closing an already submitted test shows a dialog; once it is answered OK, the window
			// closes.
			DialogAnswerer.Run(DialogResult.OK, delegate { quizForm.Close(); });
			Assert.IsTrue(quizForm.IsDisposed);
			GradedQuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(quiz.UniqueID);
		}
	}
}
