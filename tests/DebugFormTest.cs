/*
 * Checks the debug window's dump and delete buttons against the shared persistence database. Rows
 * of five tables are first copied into a temporary database attached as b. A known quiz is then
 * saved as graded and stored, and tracked. The window is opened from its menu item and its private
 * buttons are pressed by reflection, and the finally block puts the copied rows back whatever the
 * outcome.
 */
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the debug window. Its delete buttons empty tables that other test runs
	/// share, so the rows there are copied aside first and put back afterwards.
	/// </summary>
	[TestFixture]
	public class DebugFormTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private string backup;

		/// <summary>
		/// Each call opens a new connection, so the attach of the backup as b is repeated in front
		/// of every batch of statements.
		/// </summary>
		private object Sql(string text)
		{
			using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;"))
			{
				conn.Open();
				SQLiteCommand cmd = conn.CreateCommand();
				cmd.CommandText = "attach '" + backup + "' as b; " + text;
				return cmd.ExecuteScalar();
			}
		}

		private static void Click(Form form, string button)
		{
			((Button)form.GetType().GetField(button, Private).GetValue(form)).PerformClick();
		}

		[Test]
		public void testDumpsShowDescriptorsAndDeletesEmptyTheirTables()
		{
			// GetTempFileName leaves an empty file, which SQLite opens as an empty database when
			// it is attached.
			backup = Path.GetTempFileName();
			string quizColumns = "uniqueID, quizName, quizXML, userLogin, creatorLogin, isActive";
			string[] quizTables = { "quizzes", "gradedquizzes", "studysessions", "gradedstudysessions" };
			// Copies testtracker and the four quiz tables into b so that the deletes below can be
			// undone.
			Sql("create table b.testtracker as select * from testtracker; create table b.quizzes as select * from quizzes; create table b.gradedquizzes as select * from gradedquizzes; create table b.studysessions as select * from studysessions; create table b.gradedstudysessions as select * from gradedstudysessions");
			try
			{
				ObvalorQuiz quiz = ObvalorInfoManager.SharedInstance().QuizWithName("Weather Basics Test");
				quiz.InitializeForQuizSession();
				GradedQuizzesDatabaseManager.SharedInstance().SaveQuizDescriptorToDatabase(quiz.GradedQuizDescriptorXML());
				QuizzesDatabaseManager.SharedInstance().SaveQuizDescriptorToDatabase(quiz.QuizDescriptorXML());
				// Saving the quiz to both databases and writing a tracker record makes sure each
				// dump shows the quiz and each delete has rows to remove.
				new TestTracker().WriteTestTrackerRecordForUserLogin_quizUniqueID("singleuser", quiz.UniqueID);

				AppController appController = AppController.SharedInstance();
				appController.Show();
				((MenuItem)typeof(AppController).GetField("miDebug", Private).GetValue(appController)).PerformClick();
				Form debug = appController.ActiveMdiChild;
				RichTextBox text = (RichTextBox)debug.GetType().GetField("richTextBox1", Private).GetValue(debug);
				Click(debug, "btnDumpGradedQuizzes");
				StringAssert.Contains("uniqueID=\"" + quiz.UniqueID + "\"", text.Text);
				Click(debug, "btnDumpStoredQuizzes");
				StringAssert.Contains("uniqueID=\"" + quiz.UniqueID + "\"", text.Text);

				Click(debug, "btnDeleteGraded");
				// Delete Graded empties both graded tables but leaves stored quizzes in place, so
				// each button is checked against its own tables.
				Assert.AreEqual(0, (long)Sql("select (select count(*) from gradedquizzes) + (select count(*) from gradedstudysessions)"));
				Assert.AreNotEqual(0, (long)Sql("select count(*) from quizzes"));
				Click(debug, "btnDeleteTestTrackers");
				Assert.AreEqual(0, (long)Sql("select count(*) from testtracker"));
				Click(debug, "btnDeleteAllQuizzes");
				Assert.AreEqual(0, (long)Sql("select (select count(*) from quizzes) + (select count(*) from studysessions)"));
				debug.Close();
			}
			finally
			{
				foreach (string table in quizTables)
				{
					// Backed-up rows are deleted by uniqueID before being inserted again, so the
					// restore works whether or not the deletes ran and leaves no duplicates of
					// them.
					Sql(string.Format("delete from {0} where uniqueID in (select uniqueID from b.{0}); insert into {0} ({1}) select {1} from b.{0}", table, quizColumns));
				}
				Sql("delete from testtracker where uniqueID in (select uniqueID from b.testtracker); insert into testtracker (uniqueID, userLogin, timestamp) select uniqueID, userLogin, timestamp from b.testtracker");
				File.Delete(backup);
			}
		}
	}
}
