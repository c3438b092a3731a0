using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the quiz exporter. Its buttons ask for a path through a SaveFileDialog, so
	/// the test calls the methods they hand the chosen path to.
	/// </summary>
	[TestFixture]
	public class QuizExporterFormTest
	{
		private static string[] Export(QuizExporterForm exporter, string method, bool printNumber)
		{
			string path = Path.GetTempFileName();
			((CheckBox)typeof(QuizExporterForm).GetField("cbPrintFAAQuestionNumber", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(exporter)).Checked = printNumber;
			typeof(QuizExporterForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(exporter, new object[] { exporter.QuizToExport, path });
			string[] lines = File.ReadAllLines(path);
			File.Delete(path);
			return lines;
		}

		[Test]
		public void testExportWritesTextRespondusAndXml()
		{
			// Airspace questions 4 and 1; the explanation of 4 has a line per answer choice.
			string id = Guid.NewGuid().ToString();
			QuizExporterForm exporter = new QuizExporterForm();
			exporter.QuizToExport = ObvalorQuiz.QuizFromQuizDescriptorXML("<quizDescriptor name=\"Airspace and Systems (Custom)\" userDefinedName=\"export test\" uniqueID=\"" + id + "\" minutesAllowed=\"90\" numberOfQuestions=\"2\" isCustomQuiz=\"True\" studentLogin=\"singleuser\" creatorLogin=\"singleuser\"><questionsUsed><q db=\"DEMO_AS\" rn=\"19\" so=\"123\" /><q db=\"DEMO_AS\" rn=\"16\" so=\"123\" /></questionsUsed></quizDescriptor>");

			string[] text = Export(exporter, "SaveQuizAsTextFile", true);
			StringAssert.StartsWith("1 (4) - Refer to Figure 1.", text[0]);
			Assert.AreEqual("A- solid blue lines.", text[1]);
			StringAssert.StartsWith("2 (1) - ", text[6]);
			StringAssert.StartsWith("1- Refer to Figure 1.", Export(exporter, "SaveQuizAsTextFile", false)[0]);

			// Each explanation stays on one line, under "~" and again under "@", and "*" marks
			// the correct choice.
			string[] respondus = Export(exporter, "SaveQuizAsRespondusTextFile", true);
			StringAssert.StartsWith("1. (4) Refer to Figure 1.", respondus[0]);
			StringAssert.StartsWith("~ Class B is drawn", respondus[1]);
			StringAssert.Contains("Answer (B)", respondus[1]);
			StringAssert.StartsWith("@ Class B is drawn", respondus[2]);
			Assert.AreEqual("*a. solid blue lines.", respondus[3]);
			Assert.AreEqual("", respondus[6]);
			StringAssert.StartsWith("2. (1) ", respondus[7]);
			StringAssert.StartsWith("2. Class A", Export(exporter, "SaveQuizAsRespondusTextFile", false)[7]);

			XmlDocument xml = new XmlDocument();
			xml.LoadXml(string.Join("", Export(exporter, "SaveQuizAsXmlFile", false)));
			Assert.AreEqual(id, xml.DocumentElement.GetAttribute("uniqueID"));
			Assert.AreEqual(2, xml.DocumentElement.SelectNodes("questionsUsed/q").Count);
		}
	}
}
