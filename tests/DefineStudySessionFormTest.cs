/*
 * Drives the study-session map for the Weather Basics database. Choosing a topic and typing counts
 * change the available and total figures, and Create opens a StudySessionForm with that many
 * questions. It also covers the All Questions and Reset buttons and the help icon's page. Private
 * controls and handlers are reached through the StudySessionFormTest helpers, and the map stays
 * open throughout; each session it starts is marked completed and closed before the next step.
 */
using System.IO;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the study session map.
	/// </summary>
	[TestFixture]
	public class DefineStudySessionFormTest
	{
		[Test]
		public void testMapCountsTopicsAndCreate()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			ChooseQuizForm chooseQuizForm = ChooseQuizForm.SharedInstance();
			((ComboBox)StudySessionFormTest.Field(chooseQuizForm, "comboBoxDatabase")).Text = "Weather Basics";
			// Invoking the private handler with null arguments opens the map as the active child
			// window.
			StudySessionFormTest.Invoke(chooseQuizForm, "buttonCreateStudy_Click", null, null);
			DefineStudySessionForm define = (DefineStudySessionForm)appController.ActiveMdiChild;
			DataGridView grid = (DataGridView)StudySessionFormTest.Field(define, "dgvQuestions");
			Label total = (Label)StudySessionFormTest.Field(define, "lblQuestions");
			// The grid starts with three rows, and the third offers 5 questions.
			Assert.AreEqual(3, grid.Rows.Count);
			Assert.AreEqual("5", grid.Rows[2].Cells["AvailableInStudy"].Value.ToString());

			// Chapter 1's topic "Wind" has 2 questions; typed counts are clamped to what is available.
			grid.CurrentCell = grid.Rows[0].Cells["Topic"];
			grid.BeginEdit(false);
			((ComboBox)grid.EditingControl).SelectedIndex = 2;
			Assert.AreEqual("2", grid.Rows[0].Cells["AvailableInStudy"].Value.ToString());
			grid.Rows[1].Cells["QuestionsInStudy"].Value = "9";
			grid.Rows[2].Cells["QuestionsInStudy"].Value = "-3";
			grid.CurrentCell = grid.Rows[1].Cells["QuestionsInStudy"];
			// Moving the current cell commits the typed counts. The out-of-range 9 and -3 are
			// brought back within range, and the label shows a total of 7.
			Assert.AreEqual("7 questions", total.Text);

			((Button)StudySessionFormTest.Field(define, "btnCreate")).PerformClick();
			StudySessionForm session = (StudySessionForm)appController.ActiveMdiChild;
			int wind = 0;
			foreach (PWQuestion question in session.CurrentQuiz.QuestionsUsed)
			{
				// Counts questions from chapter "1", topic "2", which is the Wind topic chosen
				// above; both of its questions must be in the session.
				wind += (question.Asachapter == "1" && question.Topicnumber == "2") ? 1 : 0;
			}
			Assert.AreEqual(7, session.CurrentQuiz.NumberOfQuestions);
			Assert.AreEqual(2, wind);
			session.StudySessionIsCompleted = true;
			session.Close();

			// Back on the map, the topic chosen still limits chapter 1.
			((Button)StudySessionFormTest.Field(define, "btnAllQuestions")).PerformClick();
			// All Questions fills each row with what it offers, and chapter 1 is still limited to
			// its topic; Reset zeroes the counts and gives chapter 1 back its 5.
			Assert.AreEqual("12 questions", total.Text);
			((Button)StudySessionFormTest.Field(define, "btnReset")).PerformClick();
			Assert.AreEqual("0 questions", total.Text);
			Assert.AreEqual("5", grid.Rows[0].Cells["AvailableInStudy"].Value.ToString());
			// With nothing chosen, Create only asks for questions.
			Assert.AreEqual(1, DialogAnswerer.Run(DialogResult.OK, delegate { ((Button)StudySessionFormTest.Field(define, "btnCreate")).PerformClick(); }).Captions.Count);
			// No session was created, so the map is still the active child.
			Assert.AreSame(define, appController.ActiveMdiChild);

			// A count typed as text counts as 0, and the counts stay when the window is next activated.
			grid.Rows[1].Cells["QuestionsInStudy"].Value = "3";
			// The grid is focused and an edit is started so the text passes through the editing
			// control. NotifyCurrentCellDirty marks the cell as changed, so moving focus to Create
			// commits it.
			grid.Focus();
			grid.CurrentCell = grid.Rows[0].Cells["QuestionsInStudy"];
			grid.BeginEdit(true);
			grid.EditingControl.Text = "abc";
			grid.NotifyCurrentCellDirty(true);
			Button create = (Button)StudySessionFormTest.Field(define, "btnCreate");
			create.Focus();
			create.PerformClick();
			session = (StudySessionForm)appController.ActiveMdiChild;
			// Only the 3 typed in the second row count, because "abc" is taken as 0.
			Assert.AreEqual(3, session.CurrentQuiz.NumberOfQuestions);
			// Calling the Activated handler directly shows that activating the map again keeps the
			// counts and the total.
			StudySessionFormTest.Invoke(define, "DefineStudySessionForm_Activated", null, null);
			Assert.AreEqual("3 questions", total.Text);
			Assert.AreEqual("3", grid.Rows[1].Cells["QuestionsInStudy"].Value.ToString());
			session.StudySessionIsCompleted = true;
			session.Close();

			// The help icon opens the User's Guide at the page for this window.
			appController.OpenContextSensitiveHelpForm();
			// The help window's browser does not keep the address, so the recorder is attached to
			// catch it.
			BrowserAddressRecorder page = BrowserAddressRecorder.Attach((WebBrowser)StudySessionFormTest.Field(appController.contextSensitiveHelpForm, "UserGuideBrowser"));
			StudySessionFormTest.Invoke(define, "pbHelp_Click", null, null);
			Assert.AreEqual(Path.Combine(PathManager.SharedInstance().PathToCSHFolder, "DefineStudySession.html"), page.Address);
			Assert.IsTrue(File.Exists(page.Address));
			Assert.AreEqual((int)HelpForm.HelpPageIndices.UsersGuide, ((TabControl)StudySessionFormTest.Field(appController.contextSensitiveHelpForm, "HelpTabControl")).SelectedIndex);
			appController.contextSensitiveHelpForm.Close();
			define.Close();
		}
	}
}
