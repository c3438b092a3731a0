/*
 * Submits the Airspace and Systems test and checks the graded window that follows. It covers
 * answer marks and figure buttons, the missed-only filter, the per-chapter performance chart, and
 * saving and retesting missed questions. SubmitTest answers in a fixed pattern of right and wrong
 * choices. Each test ends by closing the graded window and deleting its record from the graded
 * quizzes database.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the graded test window shown after a submit.
	/// </summary>
	[TestFixture]
	public class GradedQuizFormTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		private static object Field(object o, string name)
		{
			return QuizFormTest.Field(o, name);
		}

		private static string WrongChoice(PWQuestion question)
		{
			// Any choice but the correct one is wrong: a correct A gives B, and anything else
			// gives A.
			return question.CorrectChoice == "A" ? "B" : "A";
		}

		/// <summary>
		/// Takes the Airspace and Systems test and submits it in its last minute. Aircraft Systems
		/// (chapter 2) is answered right; of Airspace only the first question is, unless all are to be
		/// right. The last Airspace question, missed, has a figure and an explanation figure.
		/// </summary>
		private static GradedQuizForm SubmitTest(bool allRight)
		{
			QuizForm quizForm = QuizFormTest.TakeTest("Airspace and Systems");
			bool firstOfAirspace = true;
			foreach (PWQuestion question in quizForm.CurrentQuiz.QuestionsUsed)
			{
				// Figures are cleared first, so only the deliberately missed questions have any.
				question.Faa_figure = "";
				question.ExplanationFigure = "";
				string answer = question.CorrectChoice;
				// The first Airspace question stays right, so with allRight false chapter 1 scores
				// 1 of 5 and the whole test 5 of 9.
				if (!allRight && question.Asachapter == "1" && !firstOfAirspace)
				{
					answer = WrongChoice(question);
					question.Faa_figure = "figure1";
					question.ExplanationFigure = "figure2";
				}
				if (question.Asachapter == "1")
				{
					firstOfAirspace = false;
				}
				QuizFormTest.Click(quizForm, "btnAnswer" + answer);
				QuizFormTest.Click(quizForm, "btnNext");
			}
			QuizFormTest.Tick(quizForm, 30);
			QuizFormTest.Click(quizForm, "btnFinish");
			// Finishing makes the graded window the active child.
			return (GradedQuizForm)AppController.SharedInstance().ActiveMdiChild;
		}

		private static void Close(GradedQuizForm gradedQuizForm)
		{
			gradedQuizForm.Close();
			// Deleting the graded record by uniqueID after closing keeps test runs from piling up
			// rows.
			GradedQuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(gradedQuizForm.CurrentQuiz.UniqueID);
		}

		[Test]
		public void testQuestionDetailShowsMarksAndFigures()
		{
			GradedQuizForm gradedQuizForm = SubmitTest(false);
			ListBox questions = (ListBox)Field(gradedQuizForm, "lbQuestions");
			int missed = -1;
			int right = -1;
			// The scan keeps the last missed index and the last right index; the answer pattern
			// guarantees both exist.
			for (int i = 0; i < questions.Items.Count; i++)
			{
				if (((PWQuestion)questions.Items[i]).userAnswerIsCorrect())
				{
					right = i;
				}
				else
				{
					missed = i;
				}
			}
			questions.SelectedIndex = missed;
			PWQuestion question = (PWQuestion)questions.Items[missed];
			string user = question.UserAnswer;
			foreach (string letter in new string[] { "A", "B", "C" })
			{
				// On a missed question, both the user's answer and the correct answer get a mark
				// image, but only the user's radio button is checked.
				bool marked = letter == user || letter == question.CorrectChoice;
				Assert.AreEqual(marked, ((PictureBox)Field(gradedQuizForm, "pbAnswer" + letter)).Image != null, letter);
				Assert.AreEqual(letter == user, ((RadioButton)Field(gradedQuizForm, "btnAnswer" + letter)).Checked, letter);
			}
			QuizFormTest.Click(gradedQuizForm, "btnViewFigures");
			// Each figure button fills the figure window with the names set on the question above.
			Assert.AreEqual("figure1", ((FigureForm)Field(gradedQuizForm, "figureForm")).FigNamesString);
			QuizFormTest.Click(gradedQuizForm, "btnViewExplanationFigures");
			FigureForm figureForm = (FigureForm)Field(gradedQuizForm, "figureForm");
			Assert.AreEqual("figure2", figureForm.FigNamesString);
			figureForm.Close();

			questions.SelectedIndex = right;
			question = (PWQuestion)questions.Items[right];
			foreach (string letter in new string[] { "A", "B", "C" })
			{
				// On a right question only the chosen answer is marked, and both figure buttons
				// are hidden because its figures were cleared.
				Assert.AreEqual(letter == question.UserAnswer, ((PictureBox)Field(gradedQuizForm, "pbAnswer" + letter)).Image != null, letter);
			}
			Assert.IsFalse(((Button)Field(gradedQuizForm, "btnViewFigures")).Visible);
			Assert.IsFalse(((Button)Field(gradedQuizForm, "btnViewExplanationFigures")).Visible);
			Close(gradedQuizForm);
		}

		[Test]
		public void testMissedOnlyAndPerformanceChart()
		{
			GradedQuizForm gradedQuizForm = SubmitTest(false);
			((CheckBox)Field(gradedQuizForm, "cbMissedOnly")).Checked = true;
			ListBox questions = (ListBox)Field(gradedQuizForm, "lbQuestions");
			// Missed-only leaves the 4 wrong Airspace questions, and Next moves to the second of
			// them, which is also a missed one.
			Assert.AreEqual(4, questions.Items.Count);
			Assert.AreEqual("4 Questions.", ((Label)Field(gradedQuizForm, "lblNumberOfQuestions")).Text);
			QuizFormTest.Click(gradedQuizForm, "btnNext");
			Assert.AreEqual(1, questions.SelectedIndex);
			Assert.IsFalse(((PWQuestion)questions.Items[1]).userAnswerIsCorrect());

			Assert.AreEqual("5", ((Label)Field(gradedQuizForm, "lblPerfChartNumberCorrect")).Text);
			// 5 right out of 9 gives 5 / 9 = 55.56% to two places.
			Assert.AreEqual("55.56%", ((Label)Field(gradedQuizForm, "lblPerfChartOverallScore")).Text);
			StringAssert.StartsWith("00:0", ((Label)Field(gradedQuizForm, "lblPerfChartTimeTaken")).Text);
			// One bar per chapter: Airspace 1/5 in red, Aircraft Systems 4/4 in green.
			ListBox chart = (ListBox)Field(gradedQuizForm, "lbPerformanceChart");
			Assert.AreEqual(2, chart.Items.Count);
			// Bars start 10 pixels past the widest chapter title, so a pixel 5 further in and near
			// the middle of the 16-pixel row lies inside the bar.
			int barStart = (int)Field(gradedQuizForm, "widthOfWidestChapterTitle") + 10;
			for (int i = 0; i < 2; i++)
			{
				PerformanceChartItem item = (PerformanceChartItem)chart.Items[i];
				Bitmap bitmap = new Bitmap(500, 16);
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					// The owner-draw handler is invoked on an off-screen bitmap so the bar's
					// colour can be read.
					DrawItemEventArgs e = new DrawItemEventArgs(g, chart.Font, new Rectangle(0, 0, 500, 16), i, DrawItemState.None);
					typeof(GradedQuizForm).GetMethod("lbPerformanceChart_DrawItem", Private).Invoke(gradedQuizForm, new object[] { chart, e });
				}
				// Airspace, with 1 of 5 right, is drawn red; Aircraft Systems, with 4 of 4, is
				// drawn green.
				Color bar = item.ChapTitle == "Airspace" ? Color.Red : Color.Green;
				Assert.AreEqual(item.ChapTitle == "Airspace" ? 1 : 4, item.NumCorrect);
				Assert.AreEqual(bar.ToArgb(), bitmap.GetPixel(barStart + 5, 7).ToArgb(), item.ChapTitle);
			}
			Close(gradedQuizForm);
		}

		[Test]
		public void testSaveMissedAndRetestMissed()
		{
			GradedQuizForm allRight = SubmitTest(true);
			int windows = AppController.SharedInstance().MdiChildren.Length;
			// With nothing missed, Save Missed only shows one message and opens no window.
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { QuizFormTest.Click(allRight, "btnSaveMissedQuestions"); });
			Assert.AreEqual(1, answerer.Captions.Count);
			Assert.AreEqual(windows, AppController.SharedInstance().MdiChildren.Length);
			Close(allRight);

			GradedQuizForm gradedQuizForm = SubmitTest(false);
			QuizFormTest.Click(gradedQuizForm, "btnSaveMissedQuestions");
			string saved = QuizFormTest.SaveStudySession("i9 missed");
			// The saved session's text must record the 4 missed questions and the single user's
			// login as its creator.
			StringAssert.Contains("numberOfQuestions=\"4\"", saved);
			StringAssert.Contains("creatorLogin=\"singleuser\"", saved);

			PWQuestion missed = (PWQuestion)gradedQuizForm.MissedQuestions[0];
			string number = missed.QuestionNumberString;
			string answer = missed.UserAnswer;
			// The time is captured before the click so the retest's start time can be checked
			// against it.
			System.DateTime clicked = System.DateTime.Now;
			QuizFormTest.Click(gradedQuizForm, "btnRetestMissed");
			QuizForm retest = (QuizForm)AppController.SharedInstance().ActiveMdiChild;
			// The retest takes copies: the graded test keeps its numbers and answers, the copies
			// their explanations and shuffle order.
			Assert.AreEqual(number, missed.QuestionNumberString);
			Assert.AreEqual(answer, missed.UserAnswer);
			PWQuestion copy = (PWQuestion)retest.CurrentQuiz.QuestionsUsed[0];
			Assert.AreEqual(missed.Explanation, copy.Explanation);
			Assert.AreEqual(missed.ShuffleOrder, copy.ShuffleOrder);
			Assert.AreEqual(4, retest.CurrentQuiz.NumberOfQuestions);
			Assert.AreEqual(4, retest.CurrentQuiz.NumberOfQuestionsRemaining);
			// Its time counts from the click, and the program is locked down while it runs.
			Assert.GreaterOrEqual(retest.CurrentQuiz.StartTime, clicked);
			// The expiry is the start time plus the minutes allowed.
			Assert.AreEqual(retest.CurrentQuiz.StartTime.AddMinutes(retest.CurrentQuiz.MinutesAllowed), retest.CurrentQuiz.ExpireTime);
			Button study = (Button)Field(ChooseQuizForm.SharedInstance(), "buttonCreateStudy");
			// As with any running test, Study stays locked until the retest is completed and
			// closed.
			Assert.IsFalse(study.Enabled);
			retest.QuizIsCompleted = true;
			retest.Close();
			Assert.IsTrue(study.Enabled);
			Close(gradedQuizForm);
		}
	}
}
