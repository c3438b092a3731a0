using System.Data.SQLite;
using System.IO;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the main window's start-up duties.
	/// </summary>
	[TestFixture]
	public class AppControllerTest
	{
		[Test]
		public void testStartCreatesPersistenceDatabases()
		{
			string dbpath = PathManager.SharedInstance().PathToPersistenceDatabase;
			if (File.Exists(dbpath))
			{
				File.Delete(dbpath);
			}
			AppController appController = new AppController();
			System.Console.WriteLine(System.Windows.Forms.Application.StartupPath);
			using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbpath + ";Version=3;"))
			{
				conn.Open();
				SQLiteCommand cmd = conn.CreateCommand();
				cmd.CommandText = "select count(*) from sqlite_master where type = 'table' and name in ('quizzes','studysessions','gradedquizzes','gradedstudysessions','act','testtracker')";
				Assert.AreEqual(6, System.Convert.ToInt32(cmd.ExecuteScalar()));
			}
			Assert.IsTrue(File.Exists(PathManager.SharedInstance().PathToActTimestampDatabase));
		}
	}
}
