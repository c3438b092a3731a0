using System.Drawing;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for choosing a test.
	/// </summary>
	[TestFixture]
	public class ChooseQuizFormTest
	{
		[Test]
		public void testChooseShowReleaseRestoreAndTakeTest()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			ChooseQuizForm chooseQuizForm = ChooseQuizForm.SharedInstance();
			ComboBox databases = (ComboBox)QuizFormTest.Field(chooseQuizForm, "comboBoxDatabase");
			ComboBox tests = (ComboBox)QuizFormTest.Field(chooseQuizForm, "comboBoxTestName");
			databases.SelectedItem = "Airspace and Systems";
			Assert.AreEqual("Airspace and Systems Test", tests.SelectedItem);

			// The release date is drawn, in the label's white, over the dark background.
			Label release = (Label)QuizFormTest.Field(chooseQuizForm, "lblDatabaseReleaseInfo");
			Assert.AreEqual("DB release: 2025-06-01", release.Text);
			Bitmap bitmap = new Bitmap(release.Width, release.Height);
			release.DrawToBitmap(bitmap, new Rectangle(0, 0, release.Width, release.Height));
			int white = 0;
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					if (bitmap.GetPixel(x, y).GetBrightness() > 0.9)
					{
						white++;
					}
				}
			}
			Assert.Greater(white, 20);

			// After a restart the last choices come back, not the first database.
			Properties.Settings.Default.Save();
			Properties.Settings.Default.Reload();
			chooseQuizForm.PopulateDatabaseComboBox();
			Assert.AreEqual("Airspace and Systems", databases.SelectedItem);
			Assert.AreEqual("Airspace and Systems Test", tests.SelectedItem);

			// With no test chosen, Take a Test opens nothing.
			int windows = appController.MdiChildren.Length;
			tests.SelectedIndex = -1;
			QuizFormTest.Click(chooseQuizForm, "buttonTakeTest");
			Assert.AreEqual(windows, appController.MdiChildren.Length);
			tests.SelectedIndex = 0;
			QuizFormTest.Click(chooseQuizForm, "buttonTakeTest");
			QuizForm quizForm = (QuizForm)appController.ActiveMdiChild;
			Assert.AreEqual("Airspace and Systems Test", quizForm.CurrentQuiz.Name);
			Assert.AreEqual(9, quizForm.CurrentQuiz.NumberOfQuestions);

			// While the test runs, choosing another database keeps Study locked; after it, Study is free.
			Button study = (Button)QuizFormTest.Field(chooseQuizForm, "buttonCreateStudy");
			databases.SelectedItem = "Weather Basics";
			Assert.IsFalse(study.Enabled);
			quizForm.QuizIsCompleted = true;
			quizForm.Close();
			databases.SelectedItem = "Airspace and Systems";
			Assert.IsTrue(study.Enabled);
		}
	}
}
