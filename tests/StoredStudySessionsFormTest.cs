/*
 * Walks a study session through the stored sessions window. Saved from a StudySessionForm, it
 * appears in the list, and is then opened, renamed, sent to the quiz maker and removed.
 * StudySessionFormTest supplies the session and the reflection helpers. MenuClick, RenameTo and
 * Select open windows by menu text, answer the rename dialog and pick the row with a given
 * UniqueID.
 */
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the stored study sessions window.
	/// </summary>
	[TestFixture]
	public class StoredStudySessionsFormTest
	{
		/// <summary>
		/// Clicks every item matching the text in the top-level menus and their direct items,
		/// without stopping at the first.
		/// </summary>
		internal static void MenuClick(string text)
		{
			foreach (MenuItem menu in AppController.SharedInstance().Menu.MenuItems)
			{
				foreach (MenuItem item in menu.MenuItems)
				{
					if (item.Text == text)
					{
						item.PerformClick();
					}
				}
			}
		}

		/// <summary>
		/// Timer handler: puts the name into each open RenameQuizDialog and sets OK, which ends its
		/// modal ShowDialog; the open forms are copied first so closing ones do not disturb the
		/// loop.
		/// </summary>
		private static void RenameTo(object sender, System.EventArgs e)
		{
			foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
			{
				if (form is RenameQuizDialog)
				{
					((RenameQuizDialog)form).QuizName = "renamed by test";
					form.DialogResult = DialogResult.OK;
				}
			}
		}

		/// <summary>
		/// Selects the session with the ID, as a click on it does; other rows belong to others.
		/// </summary>
		internal static void Select(ListBox list, string id)
		{
			// The last matching row wins; if none matches, the assertion below fails, or throws
			// when nothing is selected.
			for (int i = 0; i < list.Items.Count; i++)
			{
				if (((QuizInfoObject)list.Items[i]).UniqueID == id)
				{
					list.SelectedIndex = i;
				}
			}
			Assert.AreEqual(id, ((QuizInfoObject)list.SelectedItem).UniqueID);
		}

		[Test]
		public void testListOpenRenameEditAndRemove()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			MenuClick("&Stored Study Sessions");
			StoredStudySessionsForm stored = (StoredStudySessionsForm)appController.ActiveMdiChild;
			ListBox list = (ListBox)StudySessionFormTest.Field(stored, "lbStoredStudySessions");

			// A session saved from its window shows up in the open list.
			StudySessionForm session = StudySessionFormTest.OpenSession("Weather Basics");
			string id = session.CurrentQuiz.UniqueID;
			((Button)StudySessionFormTest.Field(session, "btnSaveStudySession")).PerformClick();
			QuizSaverForm saver = (QuizSaverForm)appController.ActiveMdiChild;
			DialogAnswerer.Run(DialogResult.OK, delegate { ((Button)StudySessionFormTest.Field(saver, "btnSaveQuiz")).PerformClick(); });
			// Marked completed so Close does not ask first.
			session.StudySessionIsCompleted = true;
			session.Close();
			MenuClick("&Stored Study Sessions");
			Assert.AreEqual(0, ((ListBox)StudySessionFormTest.Field(appController.ActiveMdiChild, "lbStoredStudySessions")).SelectedIndex);
			appController.ActiveMdiChild.Close();
			// The list of the window opened before the save now holds the new session.
			Select(list, id);
			Assert.AreEqual("Weather Basics Test", ((Label)StudySessionFormTest.Field(stored, "lblTestName")).Text);
			Assert.AreEqual("DEMO_WX", ((Label)StudySessionFormTest.Field(stored, "lblDatabase")).Text);
			Assert.AreEqual("15", ((Label)StudySessionFormTest.Field(stored, "lblNumberOfQuestions")).Text);

			((Button)StudySessionFormTest.Field(stored, "btnOpenStudySession")).PerformClick();
			session = (StudySessionForm)appController.ActiveMdiChild;
			Assert.AreEqual(id, session.CurrentQuiz.UniqueID);
			session.StudySessionIsCompleted = true;
			session.Close();

			// A WinForms Timer ticks on the UI thread every 200 ms, so RenameTo can answer the
			// rename dialog while the handler below runs; it is stopped afterwards so later
			// dialogs are left alone.
			Timer renamer = new Timer();
			renamer.Interval = 200;
			renamer.Tick += new System.EventHandler(RenameTo);
			renamer.Start();
			StudySessionFormTest.Invoke(stored, "menuItemRenameQuiz_Click", null, null);
			renamer.Stop();
			Select(list, id);
			Assert.AreEqual("renamed by test", ((QuizInfoObject)list.SelectedItem).DisplayName);
			StringAssert.Contains("renamed by test", StudySessionsDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(id));

			((Button)StudySessionFormTest.Field(stored, "btnEditInQuizmaker")).PerformClick();
			Assert.IsInstanceOf(typeof(QuizMakerForm), appController.ActiveMdiChild);
			appController.ActiveMdiChild.Close();

			Button remove = (Button)StudySessionFormTest.Field(stored, "btnRemoveStudySession");
			// Cancel in the confirmation keeps the stored session; OK removes it, after which the
			// lookup returns an empty descriptor and no row keeps the ID.
			DialogAnswerer.Run(DialogResult.Cancel, delegate { remove.PerformClick(); });
			Assert.IsNotEmpty(StudySessionsDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(id));
			Select(list, id);
			DialogAnswerer.Run(DialogResult.OK, delegate { remove.PerformClick(); });
			Assert.IsEmpty(StudySessionsDatabaseManager.SharedInstance().QuizDescriptorWithUniqueID(id));
			foreach (QuizInfoObject item in list.Items)
			{
				Assert.AreNotEqual(id, item.UniqueID);
			}
			stored.Close();
		}
	}
}
