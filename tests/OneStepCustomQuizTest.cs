using System;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the one-step custom quiz, opened from the quiz maker.
	/// </summary>
	[TestFixture]
	public class OneStepCustomQuizTest
	{
		private static object F(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Click(object o, string name)
		{
			((Button)F(o, name)).PerformClick();
		}

		[Test]
		public void testOneStepQuizOpensFromTheQuizMakerAndSaves()
		{
			AppController app = AppController.SharedInstance();
			QuizMakerForm maker = QuizMakerFormTest.OpenQuizMaker("Weather Basics");
			Click(maker, "btnOneStepCreateQuiz");
			OneStepCustomQuiz oneStep = (OneStepCustomQuiz)app.ActiveMdiChild;
			Assert.AreEqual("Weather Basics (Custom)", ((Label)F(oneStep, "lblQuizType")).Text);
			Assert.AreEqual(3, ((ListView)F(oneStep, "lvChapters")).Items.Count);

			// No chapter chosen: both the chapter and the count checks speak up.
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { Click(oneStep, "btnSaveQuiz"); });
			Assert.AreEqual(new string[] { "No chapters selected.", "Not enough questions available." }, answerer.Captions.ToArray());

			Click(oneStep, "btnSelectAll");
			((TextBox)F(oneStep, "txtNumberOfQuestions")).Text = "4";
			Click(oneStep, "btnSaveQuiz");
			QuizSaverForm saver = (QuizSaverForm)app.ActiveMdiChild;
			Assert.AreEqual(4, ObvalorQuiz.QuizFromQuizDescriptorXML(saver.QuizDescriptorToSave).QuestionsUsed.Count);
			string name = "one-step test " + Guid.NewGuid().ToString();
			((TextBox)F(saver, "txtQuizUserDefinedName")).Text = name;
			// Minutes that a stored quiz could not be read back with are refused.
			((TextBox)F(saver, "txtMinutesAllowed")).Text = "";
			Assert.AreEqual("Minutes Allowed Not Valid.", DialogAnswerer.Run(DialogResult.OK, delegate { Click(saver, "btnSaveQuiz"); }).Captions[0]);
			((TextBox)F(saver, "txtMinutesAllowed")).Text = "25";
			DialogAnswerer.Run(DialogResult.OK, delegate { Click(saver, "btnSaveQuiz"); });
			string id = QuizMakerFormTest.UniqueIDOfDescriptorNamed(QuizzesDatabaseManager.SharedInstance(), name);
			Assert.IsNotNull(id);
			QuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(id);

			// A new total makes a new draw.
			((TextBox)F(oneStep, "txtNumberOfQuestions")).Text = "2";
			Click(oneStep, "btnSaveStudySession");
			Assert.AreEqual("Study Session", ((QuizSaverForm)app.ActiveMdiChild).SaveMode);
			Assert.AreEqual(2, ObvalorQuiz.QuizFromStudySessionDescriptorXML(((QuizSaverForm)app.ActiveMdiChild).QuizDescriptorToSave).QuestionsUsed.Count);
			app.ActiveMdiChild.Close();
			Click(oneStep, "btnPrint");
			Assert.AreEqual("QuizPrinterForm", app.ActiveMdiChild.GetType().Name);
			app.ActiveMdiChild.Close();

			// Without its first row, as for a bank whose chapters start at 2, the rows left still
			// draw from their own chapters.
			((ListView)F(oneStep, "lvChapters")).Items.RemoveAt(0);
			((TextBox)F(oneStep, "txtNumberOfQuestions")).Text = "10";
			Click(oneStep, "btnPrint");
			foreach (PWQuestion question in ((QuizPrinterForm)app.ActiveMdiChild).QuizToPrint.QuestionsUsed)
			{
				Assert.AreNotEqual("1", question.Asachapter);
			}
			app.ActiveMdiChild.Close();
			oneStep.Close();
			maker.Close();
		}
	}
}
