/*
 * Drives the running app through the performance history window to check a graded session end to
 * end. A finished session is located in the history list, where its database label and three
 * performance entries are checked. It is then opened for review and removed twice: a cancelled
 * removal keeps it stored, and a confirmed one drops it.
 */
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the performance history of graded study sessions.
	/// </summary>
	[TestFixture]
	public class StudySessionPerformanceHistoryFormTest
	{
		[Test]
		public void testListChartReviewAndRemove()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			StoredStudySessionsFormTest.MenuClick("Study Session &Performance History");
			// The cast assumes the menu click leaves the history form active; this form and its
			// list are reused after other windows open and close.
			StudySessionPerformanceHistoryForm history = (StudySessionPerformanceHistoryForm)appController.ActiveMdiChild;
			ListBox list = (ListBox)StudySessionFormTest.Field(history, "lbGradedQuizzes");

			// A finished session shows up in the open list, with its chart of three chapters.
			StudySessionForm session = StudySessionFormTest.OpenSession("Weather Basics");
			string id = session.CurrentQuiz.UniqueID;
			// Finish is clicked with its dialog answered OK, which is what puts the session into
			// the graded history.
			DialogAnswerer.Run(DialogResult.OK, delegate { ((Button)StudySessionFormTest.Field(session, "btnFinish")).PerformClick(); });
			appController.ActiveMdiChild.Close();
			StoredStudySessionsFormTest.MenuClick("Study Session &Performance History");
			// The history form active after the second menu click must have its first entry
			// selected.
			Assert.AreEqual(0, ((ListBox)StudySessionFormTest.Field(appController.ActiveMdiChild, "lbGradedQuizzes")).SelectedIndex);
			appController.ActiveMdiChild.Close();
			// Selecting here relies on the first form's list also showing the session graded after
			// that form opened.
			StoredStudySessionsFormTest.Select(list, id);
			Assert.AreEqual("DEMO_WX", ((Label)StudySessionFormTest.Field(history, "lblDatabase")).Text);
			Assert.AreEqual(3, ((ListBox)StudySessionFormTest.Field(history, "lbPerformance")).Items.Count);

			((Button)StudySessionFormTest.Field(history, "btnReviewGradedTest")).PerformClick();
			GradedQuizForm review = (GradedQuizForm)appController.ActiveMdiChild;
			Assert.AreEqual(id, review.CurrentQuiz.UniqueID);
			// A review opened from history is expected in mode 1.
			Assert.AreEqual(1, review.CurrentMode);
			review.Close();

			Button remove = (Button)StudySessionFormTest.Field(history, "btnRemoveTest");
			// Answering Cancel on the removal prompt must leave the session graded and still
			// selected.
			DialogAnswerer.Run(DialogResult.Cancel, delegate { remove.PerformClick(); });
			Assert.IsTrue(GradedStudySessionsDatabaseManager.SharedInstance().QuizHasBeenSubmittedForGrading(review.CurrentQuiz));
			Assert.AreEqual(id, ((QuizInfoObject)list.SelectedItem).UniqueID);
			// Answering OK must remove it from the graded sessions store.
			DialogAnswerer.Run(DialogResult.OK, delegate { remove.PerformClick(); });
			Assert.IsFalse(GradedStudySessionsDatabaseManager.SharedInstance().QuizHasBeenSubmittedForGrading(review.CurrentQuiz));
			history.Close();
		}
	}
}
