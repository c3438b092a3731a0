/*
 * Drives the quiz maker window as an MDI child of the shared AppController, reaching its private
 * controls by reflection. OpenQuizMaker uses the helpers to open a maker that already holds its
 * first chapter's hits. One test checks the chapter, text and range searches and the figure
 * button. The other moves questions between the hit and quiz lists, then saves, updates and
 * deletes a quiz and a study session while counting notifications. Windows the maker opens are
 * found as the app's ActiveMdiChild, so each is closed before the next is looked up.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the quiz maker: searching, and building and saving a custom quiz.
	/// </summary>
	[TestFixture]
	public class QuizMakerFormTest
	{
		/// <summary>
		/// Reads a private instance field by name from the object's runtime type; a misspelled or
		/// renamed field makes GetField return null, so the test fails here with a
		/// NullReferenceException.
		/// </summary>
		private static object F(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Click(object o, string name)
		{
			((Button)F(o, name)).PerformClick();
		}

		private static void DoubleClick(object o, string name)
		{
			// Control.OnDoubleClick is protected, so it is invoked by reflection; it raises the
			// named control's DoubleClick event, and the form's own handler runs as for a real
			// double-click.
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F(o, name), new object[] { EventArgs.Empty });
		}

		private static int Count(object o, string name)
		{
			return ((ListBox)F(o, name)).Items.Count;
		}

		/// <summary>
		/// A quiz maker on the given database, with its first chapter searched.
		/// </summary>
		public static QuizMakerForm OpenQuizMaker(string databaseName)
		{
			// The main window is shown first because the maker becomes its MDI child.
			AppController.SharedInstance().Show();
			QuizMakerForm maker = new QuizMakerForm();
			maker.MdiParent = AppController.SharedInstance();
			maker.Show();
			((ComboBox)F(maker, "comboBoxDatabase")).SelectedItem = databaseName;
			Click(maker, "btnGetChapterQuestions");
			return maker;
		}

		public static string UniqueIDOfDescriptorNamed(DatabaseManager manager, string name)
		{
			// Parses every stored descriptor and returns the UniqueID of the first whose
			// user-defined name matches exactly, or null when none does; the tests put a fresh
			// Guid in names so only this run's entry matches.
			foreach (string descriptor in manager.QuizDescriptors())
			{
				ObvalorQuiz quiz = ObvalorQuiz.QuizFromQuizDescriptorXML(descriptor);
				if (quiz.UserDefinedName == name)
				{
					return quiz.UniqueID;
				}
			}
			return null;
		}

		[Test]
		public void testSearchingFindsAndShowsQuestions()
		{
			QuizMakerForm maker = OpenQuizMaker("Weather Basics");
			Assert.AreEqual(5, Count(maker, "lbQuestionsFromSearch"));
			Assert.IsTrue(((Button)F(maker, "btnAddAllToQuiz")).Enabled);

			((TabControl)F(maker, "QuizSearchTabControl")).SelectedIndex = 1;
			((TextBox)F(maker, "tbAdvSearchQuestion")).Text = "wind";
			Click(maker, "btnAdvSearchSearch");
			Assert.AreEqual(3, Count(maker, "lbQuestionsFromSearch"));
			Click(maker, "btnAdvSearchClearSearchFields");
			Assert.AreEqual("", ((TextBox)F(maker, "tbAdvSearchQuestion")).Text);
			Click(maker, "btnAdvSearchShowAllRecordForDB");
			Assert.AreEqual(15, Count(maker, "lbQuestionsFromSearch"));
			((TextBox)F(maker, "txtStartQuestionNum")).Text = "2";
			((TextBox)F(maker, "txtEndQuestionNum")).Text = "4";
			// The range is inclusive: start 2 and end 4 give 4 - 2 + 1 = 3 questions.
			Click(maker, "btnRetrieveQuestionsInRange");
			Assert.AreEqual(3, Count(maker, "lbQuestionsFromSearch"));
			((TextBox)F(maker, "txtStartQuestionNum")).Text = "two";
			// A start that does not parse is reported in a message box; DialogAnswerer answers it
			// with OK so the click returns, and its first recorded caption is the error text.
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { Click(maker, "btnRetrieveQuestionsInRange"); });
			Assert.AreEqual("Error parsing the start/end of the questions range.", answerer.Captions[0]);

			// Question 4 of the airspace chapter has a figure, question 1 has none.
			((TabControl)F(maker, "QuizSearchTabControl")).SelectedIndex = 0;
			((ComboBox)F(maker, "comboBoxDatabase")).SelectedItem = "Airspace and Systems";
			Click(maker, "btnGetChapterQuestions");
			ListBox hits = (ListBox)F(maker, "lbQuestionsFromSearch");
			hits.SelectedIndex = 3;
			StringAssert.StartsWith("Refer to Figure 1.", ((TextBox)F(maker, "lblQuestion")).Text);
			Click(maker, "btnViewFigs");
			// View Figures opens a FigureForm as the active MDI child; it is closed so later
			// ActiveMdiChild lookups find the right window.
			Form figures = AppController.SharedInstance().ActiveMdiChild;
			Assert.AreEqual("FigureForm", figures.GetType().Name);
			figures.Close();
			hits.SelectedIndex = 0;
			Assert.IsFalse(((Button)F(maker, "btnViewFigs")).Visible);
			maker.Close();
		}

		[Test]
		public void testBuildingAndSavingAQuiz()
		{
			QuizMakerForm maker = OpenQuizMaker("Weather Basics");
			// Add the last hit by button and the first by double-click, then take back the last
			// and the only question of the quiz the same two ways.
			((ListBox)F(maker, "lbQuestionsFromSearch")).SelectedIndex = 4;
			// Index 4 is the last of the five hits; index 0 is added next by double-click, giving
			// two quiz questions.
			Click(maker, "btnAddToQuiz");
			((ListBox)F(maker, "lbQuestionsFromSearch")).SelectedIndex = 0;
			DoubleClick(maker, "lbQuestionsFromSearch");
			Assert.AreEqual(2, Count(maker, "lbQuestionsInQuiz"));
			((ListBox)F(maker, "lbQuestionsInQuiz")).SelectedIndex = 1;
			Click(maker, "btnRemoveFromQuiz");
			DoubleClick(maker, "lbQuestionsInQuiz");
			Assert.AreEqual(0, Count(maker, "lbQuestionsInQuiz"));
			Assert.AreEqual(5, Count(maker, "lbQuestionsFromSearch"));
			Click(maker, "btnAddAllToQuiz");
			Click(maker, "btnRemoveAllFromQuiz");
			Assert.AreEqual(0, Count(maker, "lbQuestionsInQuiz"));
			Click(maker, "btnAddAllToQuiz");
			Assert.AreEqual(5, Count(maker, "lbQuestionsInQuiz"));
			// A loaded quiz replaces these questions; adding the whole chapter then lists each once.
			maker.InitWithQuizDescriptor("<quizDescriptor><questionsUsed><q db=\"DEMO_WX\" rn=\"1\" /><q db=\"DEMO_WX\" rn=\"2\" /></questionsUsed></quizDescriptor>");
			Click(maker, "btnGetChapterQuestions");
			Click(maker, "btnAddAllToQuiz");
			Assert.AreEqual(5, Count(maker, "lbQuestionsInQuiz"));
			Assert.IsTrue(((Button)F(maker, "btnSaveQuiz")).Enabled);

			AppController app = AppController.SharedInstance();
			int quizzesChanged = 0;
			int sessionsChanged = 0;
			// The handlers are kept in variables so the same delegates can be removed below; left
			// subscribed, they would keep counting in later tests.
			NotificationCenter.StoredQuizzesChangedHandler onQuizzes = delegate { quizzesChanged++; };
			NotificationCenter.StoredStudySessionsChangedHandler onSessions = delegate { sessionsChanged++; };
			AppController.gNotificationCenter.OnStoredQuizzesChanged += onQuizzes;
			AppController.gNotificationCenter.OnStoredStudySessionsChanged += onSessions;
			string name = "quiz maker test " + Guid.NewGuid().ToString();
			DialogAnswerer answerer = null;
			// Two passes save under one name: the first is stored, the second refused, and
			// answerer keeps the last pass's captions.
			for (int i = 0; i < 2; i++)
			{
				Click(maker, "btnSaveQuiz");
				QuizSaverForm saver = (QuizSaverForm)app.ActiveMdiChild;
				((TextBox)F(saver, "txtQuizUserDefinedName")).Text = name;
				answerer = DialogAnswerer.Run(DialogResult.OK, delegate { Click(saver, "btnSaveQuiz"); });
			}
			// The second save under the same name is refused and leaves its window open.
			Assert.AreEqual("Quiz Name Already Exists.", answerer.Captions[0]);
			((Form)app.ActiveMdiChild).Close();
			Assert.AreEqual(1, quizzesChanged);

			// Saved again, the quiz is updated in place (this found persistence.db locked while
			// the exists check left its reader open).
			QuizzesDatabaseManager quizzes = QuizzesDatabaseManager.SharedInstance();
			string id = UniqueIDOfDescriptorNamed(quizzes, name);
			// Rewrites minutesAllowed from 90 to 45; if the stored text lacks exactly that
			// attribute, Replace changes nothing and the check below fails.
			string updated = quizzes.QuizDescriptorWithUniqueID(id).Replace("minutesAllowed=\"90\"", "minutesAllowed=\"45\"");
			Assert.IsTrue(quizzes.SaveQuizDescriptorToDatabase(updated));
			Assert.AreEqual(45, ObvalorQuiz.QuizFromQuizDescriptorXML(quizzes.QuizDescriptorWithUniqueID(id)).MinutesAllowed);
			quizzes.DeleteQuizDescriptorWithUniqueID(id);

			Click(maker, "btnSaveStudySession");
			QuizSaverForm sessionSaver = (QuizSaverForm)app.ActiveMdiChild;
			((TextBox)F(sessionSaver, "txtQuizUserDefinedName")).Text = name;
			DialogAnswerer.Run(DialogResult.OK, delegate { Click(sessionSaver, "btnSaveQuiz"); });
			Assert.AreEqual(1, sessionsChanged);
			StudySessionsDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(UniqueIDOfDescriptorNamed(StudySessionsDatabaseManager.SharedInstance(), name));
			AppController.gNotificationCenter.OnStoredQuizzesChanged -= onQuizzes;
			AppController.gNotificationCenter.OnStoredStudySessionsChanged -= onSessions;

			Click(maker, "btnPrintQuiz");
			Assert.AreEqual("QuizPrinterForm", app.ActiveMdiChild.GetType().Name);
			app.ActiveMdiChild.Close();
			Click(maker, "btnExportQuiz");
			Assert.AreEqual("QuizExporterForm", app.ActiveMdiChild.GetType().Name);
			app.ActiveMdiChild.Close();
			maker.Close();
		}
	}
}
