/*
 * Each test submits a graded test through the same windows a user would, then works on it in the
 * performance history window. SubmitTestAndOpenHistory takes the test chosen in ChooseQuizForm and
 * answers only its first question, with the correct choice. It then finishes the test, closes the
 * window that submission leaves active, opens the history and selects the row whose UniqueID
 * matches. The chart test checks the per-chapter totals and then opens the review. The removal
 * test cancels the prompt and then confirms it, and both tests end with the submitted test no
 * longer stored.
 */
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the test performance history window.
	/// </summary>
	[TestFixture]
	public class PerformanceHistoryFormTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		private static object Field(object o, string name)
		{
			// GetField returns null for a name that is not a private instance field of the runtime
			// type, so a misspelt name fails here with a NullReferenceException.
			return o.GetType().GetField(name, Private).GetValue(o);
		}

		/// <summary>
		/// Takes the chosen test with only its first question answered, right, submits it, and
		/// opens the performance history with that test selected.
		/// </summary>
		private static PerformanceHistoryForm SubmitTestAndOpenHistory(out ObvalorQuiz quiz)
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			// Calls the Take a Test handler directly with a null sender and null arguments, so the
			// test comes from whichever database ChooseQuizForm currently has selected.
			typeof(ChooseQuizForm).GetMethod("buttonTakeTest_Click", Private).Invoke(ChooseQuizForm.SharedInstance(), new object[] { null, null });
			QuizForm quizForm = (QuizForm)appController.ActiveMdiChild;
			quiz = quizForm.CurrentQuiz;
			PWQuestion first = (PWQuestion)quiz.QuestionsUsed[0];
			// Only the first question gets an answer, so the graded test has exactly one correct
			// answer, which the chart test relies on.
			first.UserAnswer = first.CorrectChoice;
			// Any dialog that finishing raises is answered OK, so the test is submitted.
			DialogAnswerer.Run(DialogResult.OK, delegate { ((Button)Field(quizForm, "btnFinish")).PerformClick(); });
			appController.ActiveMdiChild.Close();

			typeof(AppController).GetMethod("miPerformanceHistory_Click", Private).Invoke(appController, new object[] { null, null });
			PerformanceHistoryForm history = (PerformanceHistoryForm)appController.ActiveMdiChild;
			// The history opens on row 0, and the loop below then moves the selection to the
			// submitted test, so the test's position in the list is not assumed.
			Assert.AreEqual(0, ((ListBox)Field(history, "lbGradedQuizzes")).SelectedIndex);
			ArrayList items = (ArrayList)Field(history, "gradedQuizListBoxItems");
			for (int i = 0; i < items.Count; i++)
			{
				// Rows are matched by UniqueID; if no row matches, the selection stays on row 0.
				if (((QuizInfoObject)items[i]).UniqueID == quiz.UniqueID)
				{
					((ListBox)Field(history, "lbGradedQuizzes")).SelectedIndex = i;
				}
			}
			return history;
		}

		[Test]
		public void testSelectedTestShowsChapterChartAndTimeAndReviews()
		{
			ObvalorQuiz quiz;
			PerformanceHistoryForm history = SubmitTestAndOpenHistory(out quiz);
			PWQuestion first = (PWQuestion)quiz.QuestionsUsed[0];
			int possible = 0;
			int correct = 0;
			// Adds up every chapter's possible and correct counts: the possible total must equal
			// the test's question count, and the correct total must be 1.
			foreach (PerformanceChartItem item in history.PerformanceChartItems)
			{
				possible += item.NumPossible;
				correct += item.NumCorrect;
				// ChapNum is compared as text because Asachapter holds the chapter as a string.
				if (item.ChapNum.ToString() == first.Asachapter)
				{
					Assert.AreEqual(1, item.NumCorrect, item.ChapTitle);
				}
			}
			Assert.AreEqual(quiz.QuestionsUsed.Count, possible);
			Assert.AreEqual(1, correct);
			// Time taken is shown as two-digit hours, minutes and seconds, for example 00:00:03.
			StringAssert.IsMatch(@"^\d\d:\d\d:\d\d$", ((Label)Field(history, "lblTimeTaken")).Text);

			((Button)Field(history, "btnReviewGradedTest")).PerformClick();
			GradedQuizForm review = (GradedQuizForm)AppController.SharedInstance().ActiveMdiChild;
			Assert.AreEqual(quiz.UniqueID, review.CurrentQuiz.UniqueID);
			// The review shows the stored test, so the first answer must come back as the correct
			// choice.
			Assert.AreEqual(first.CorrectChoice, ((PWQuestion)review.CurrentQuiz.QuestionsUsed[0]).UserAnswer);
			review.Close();
			history.Close();
			// Deletes the graded record so that repeated runs do not pile up tests in the history.
			GradedQuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(quiz.UniqueID);
		}

		[Test]
		public void testRemoveTestAsksFirst()
		{
			ObvalorQuiz quiz;
			PerformanceHistoryForm history = SubmitTestAndOpenHistory(out quiz);
			Button remove = (Button)Field(history, "btnRemoveTest");
			int listed = ((ArrayList)Field(history, "gradedQuizListBoxItems")).Count;
			// Cancel at the Confirm Removal prompt must leave the test stored.
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.Cancel, delegate { remove.PerformClick(); });
			Assert.AreEqual("Confirm Removal", answerer.Captions[0]);
			Assert.IsTrue(GradedQuizzesDatabaseManager.SharedInstance().QuizHasBeenSubmittedForGrading(quiz));
			// OK removes the test from the database and drops exactly one row from the list.
			DialogAnswerer.Run(DialogResult.OK, delegate { remove.PerformClick(); });
			Assert.IsFalse(GradedQuizzesDatabaseManager.SharedInstance().QuizHasBeenSubmittedForGrading(quiz));
			Assert.AreEqual(listed - 1, ((ArrayList)Field(history, "gradedQuizListBoxItems")).Count);
			history.Close();
		}
	}
}
