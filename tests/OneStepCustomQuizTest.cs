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
			DialogAnswerer.Run(DialogResult.OK, delegate { Click(saver, "btnSaveQuiz"); });
			string id = QuizMakerFormTest.UniqueIDOfDescriptorNamed(QuizzesDatabaseManager.SharedInstance(), name);
			Assert.IsNotNull(id);
			QuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(id);

			Click(oneStep, "btnSaveStudySession");
			Assert.AreEqual("Study Session", ((QuizSaverForm)app.ActiveMdiChild).SaveMode);
			app.ActiveMdiChild.Close();
			Click(oneStep, "btnPrint");
			Assert.AreEqual("QuizPrinterForm", app.ActiveMdiChild.GetType().Name);
			app.ActiveMdiChild.Close();
			oneStep.Close();
			maker.Close();
		}
	}
}
