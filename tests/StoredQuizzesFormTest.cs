using System;
using System.Collections;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the stored quizzes window.
	/// </summary>
	[TestFixture]
	public class StoredQuizzesFormTest
	{
		private static object F(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Click(object o, string name)
		{
			((Button)F(o, name)).PerformClick();
		}

		private static void Select(StoredQuizzesForm form, string id)
		{
			ArrayList items = (ArrayList)F(form, "storedQuizListBoxItems");
			for (int i = 0; i < items.Count; i++)
			{
				if (((QuizInfoObject)items[i]).UniqueID == id)
				{
					((ListBox)F(form, "lbStoredQuizzes")).SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// Types the text into the focused box of the first modal dialog the action opens, then
		/// presses its Open button, or answers OK. This fills Mono's own file dialog, which
		/// DialogAnswerer cannot, and the rename dialog.
		/// </summary>
		private static ArrayList TypeAndAnswer(string text, MethodInvoker action)
		{
			ArrayList captions = new ArrayList();
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in new ArrayList(Application.OpenForms))
				{
					if (form.Modal)
					{
						captions.Add(form.Text);
						if (captions.Count == 1)
						{
							form.ActiveControl.Text = text;
						}
						Button open = null;
						foreach (Control control in form.Controls)
						{
							if (control is Button && control.Text == "Open")
							{
								open = (Button)control;
							}
						}
						if (open != null)
						{
							open.PerformClick();
						}
						else
						{
							form.DialogResult = DialogResult.OK;
						}
					}
				}
			};
			timer.Start();
			action();
			Application.DoEvents();
			timer.Stop();
			return captions;
		}

		[Test]
		public void testStoredQuizzesListOpenRenameEditRemoveAndImport()
		{
			// Mono's file dialog reopens the folder it last used, kept in ~/.mono/mwf_config; one
			// since deleted, such as an earlier run's build folder, makes it hang.
			File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono/mwf_config"));
			AppController app = AppController.SharedInstance();
			app.Show();
			string id = Guid.NewGuid().ToString();
			QuizzesDatabaseManager quizzes = QuizzesDatabaseManager.SharedInstance();
			quizzes.SaveQuizDescriptorToDatabase("<quizDescriptor name=\"Weather Basics (Custom)\" userDefinedName=\"stored test\" uniqueID=\"" + id + "\" minutesAllowed=\"25\" numberOfQuestions=\"2\" isCustomQuiz=\"True\" studentLogin=\"singleuser\" creatorLogin=\"singleuser\"><questionsUsed><q db=\"DEMO_WX\" rn=\"1\" so=\"123\" /><q db=\"DEMO_WX\" rn=\"2\" so=\"123\" /></questionsUsed></quizDescriptor>");
			StoredQuizzesForm form = new StoredQuizzesForm();
			form.MdiParent = app;
			form.Show();
			Assert.AreEqual(0, ((ListBox)F(form, "lbStoredQuizzes")).SelectedIndex);
			Select(form, id);
			Assert.AreEqual(new string[] { "stored test", "DEMO_WX", "25", "2" }, new string[] { ((Label)F(form, "lblTestName")).Text,
				((Label)F(form, "lblDatabase")).Text, ((Label)F(form, "lblTimeAllowed")).Text, ((Label)F(form, "lblNumberOfQuestions")).Text });

			TypeAndAnswer("renamed test", delegate { ((ListBox)F(form, "lbStoredQuizzes")).ContextMenu.MenuItems[0].PerformClick(); });
			Select(form, id);
			Assert.AreEqual("renamed test", ((Label)F(form, "lblTestName")).Text);

			Click(form, "btnOpenQuiz");
			QuizForm quizForm = (QuizForm)app.ActiveMdiChild;
			Assert.AreEqual(25, quizForm.CurrentQuiz.MinutesAllowed);
			quizForm.QuizIsCompleted = true;
			quizForm.Close();
			GradedQuizzesDatabaseManager.SharedInstance().SaveQuizDescriptorToDatabase(quizzes.QuizDescriptorWithUniqueID(id));
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { Click(form, "btnOpenQuiz"); });
			Assert.AreEqual("Quiz already submitted.", answerer.Captions[0]);
			Assert.AreSame(form, app.ActiveMdiChild);
			GradedQuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(id);

			Click(form, "btnEditInQuizmaker");
			Assert.AreEqual(2, ((ListBox)F(app.ActiveMdiChild, "lbQuestionsInQuiz")).Items.Count);
			app.ActiveMdiChild.Close();
			Click(form, "btnPrintQuiz");
			Assert.AreEqual("QuizPrinterForm", app.ActiveMdiChild.GetType().Name);
			app.ActiveMdiChild.Close();
			// The exporter's Save As XML asks for a path through a SaveFileDialog; the test hands
			// the path to the method that writes it.
			Click(form, "btnExportQuiz");
			QuizExporterForm exporter = (QuizExporterForm)app.ActiveMdiChild;
			string path = Path.Combine(Path.GetTempPath(), id + ".xml");
			typeof(QuizExporterForm).GetMethod("SaveQuizAsXmlFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(exporter, new object[] { exporter.QuizToExport, path });
			exporter.Close();

			DialogAnswerer.Run(DialogResult.Cancel, delegate { Click(form, "btnRemoveQuiz"); });
			Assert.IsTrue(quizzes.QuizWithUniqueIdAlreadyExists(id));
			DialogAnswerer.Run(DialogResult.OK, delegate { Click(form, "btnRemoveQuiz"); });
			Assert.IsFalse(quizzes.QuizWithUniqueIdAlreadyExists(id));

			// Imported once it is stored again, also from a file that begins with an XML
			// declaration; the second import is refused.
			File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + File.ReadAllText(path));
			TypeAndAnswer(path, delegate { Click(form, "btnImportQuiz"); });
			Assert.IsTrue(quizzes.QuizWithUniqueIdAlreadyExists(id));
			ArrayList captions = TypeAndAnswer(path, delegate { Click(form, "btnImportQuiz"); });
			Assert.AreEqual("Quiz Already Exists", captions[captions.Count - 1]);
			quizzes.DeleteQuizDescriptorWithUniqueID(id);
			// A file that is not XML imports nothing.
			File.WriteAllText(path, "<quizDescriptor name=");
			Assert.DoesNotThrow(delegate { TypeAndAnswer(path, delegate { Click(form, "btnImportQuiz"); }); });
			File.Delete(path);
			form.Close();
		}

		[Test]
		public void testStoredQuizLoadsQuestionWithIdAbove32767()
		{
			// A copy of question 1 with an id past 16 bits, under a database name no quiz uses.
			using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + PathManager.SharedInstance().PathToQuestionsDatabase + ";Version=3;"))
			{
				conn.Open();
				SQLiteCommand cmd = conn.CreateCommand();
				cmd.CommandText = "create temp table t as select * from questions where id = 1; update t set id = 40000, db_identifier = 'TEST_ID'; insert into questions select * from t";
				cmd.ExecuteNonQuery();
				try
				{
					ObvalorQuiz quiz = ObvalorQuiz.QuizFromQuizDescriptorXML("<quizDescriptor name=\"Weather Basics (Custom)\" userDefinedName=\"\" uniqueID=\"" + Guid.NewGuid() + "\" minutesAllowed=\"25\" numberOfQuestions=\"1\"><questionsUsed><q db=\"TEST_ID\" rn=\"40000\" so=\"123\" /></questionsUsed></quizDescriptor>");
					Assert.AreEqual(40000, ((PWQuestion)quiz.QuestionsUsed[0]).RecordNumber);
				}
				finally
				{
					cmd.CommandText = "delete from questions where id = 40000";
					cmd.ExecuteNonQuery();
				}
			}
		}
	}
}
