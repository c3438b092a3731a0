using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace obvalor {
	/// <summary>
	/// Singleton that creates the database files and their tables.
	/// </summary>
	public class PersistenceManager {
		#region singleton Stuff

		private static readonly PersistenceManager instance = new PersistenceManager();

		// private constructor to enforce singleton pattern
		private PersistenceManager()
		{
		}

		public static PersistenceManager SharedInstance()
		{
			return instance;
		}
		#endregion singleton Stuff

		SQLiteConnection DBConnect()
		{
			// get the path to the db
			var dbpath = PathManager.SharedInstance().PathToPersistenceDatabase;
			return DBConnectToDbWithPath(dbpath);
		}

		public SQLiteConnection DBConnection()
		{
			return DBConnect ();

		}
		public SQLiteConnection DBConnectToDbWithPath(string pathToDB)
		{

			return new SQLiteConnection ("Data Source=" + pathToDB + ";Version=3;");

		}

		/// <summary>
		/// The timestamp database and its table are made only when the file is absent; an existing
		/// file with no table is left as is.
		/// </summary>
		public void CreateActivationTimestampDatabaseIfNecessary()
		{

			var dbpath = PathManager.SharedInstance().PathToActTimestampDatabase;

			if (!System.IO.File.Exists(dbpath))
			{
				DbConnection db = new SQLiteConnection("Data Source=" + dbpath + ";Version=3;;New=True;");
				db.Open ();
				db.Close();

				// create the table(s)
				CreateActTimestampTable(dbpath);
			}

		}

		public void CreateActTimestampTable(string dbpath)
		{
			String tableName = "acttimestamp";
			String tableSchema = "[id] INTEGER PRIMARY KEY AUTOINCREMENT, \n" +
				"  [actcode] string, \n" +
				"  [acttimestamp] string";

			CreateTable (dbpath, tableName, tableSchema);
		}


		public bool DatabaseExists ()
		{
			bool bDBExists = false;

			// Check to see if the database exists
			if (System.IO.File.Exists(PathManager.SharedInstance().PathToPersistenceDatabase))
			{
				bDBExists = true;
			}
			return bDBExists;
		}

		public void CreateDatabaseIfNecessary ()
		{
			if (!DatabaseExists ()) {
				CreateDatabase ();
			}
		}

		public void CreateDatabase ()
		{
			var dbpath = PathManager.SharedInstance().PathToPersistenceDatabase;
			CreateDatabaseAtPath (dbpath);
		}

		public void CreateDatabaseAtPath (string dbpath)
		{
			// Opening with New=True creates the empty file so that the table creation below has a
			// database to work on.
			DbConnection conn = new SQLiteConnection("Data Source=" + dbpath + ";Version=3;;New=True;");
			conn.Open();
			conn.Close();

			// Runs only for a new file; CREATE TABLE has no IF NOT EXISTS, so calling this on an
			// existing database throws at the first table that is already there.
			CreateQuizzesTable (dbpath);
			CreateStudySessionsTable (dbpath);
			CreateGradedQuizzesTable (dbpath);
			CreateGradedStudySessionsTable (dbpath);
			CreateActTable (dbpath);
			CreateTestTrackerTable (dbpath);
		}

		// add 'quizzes' table
		public void CreateQuizzesTable (string dbpath)
		{
			// datatypes are not enforced by sqlite, but for human readability, we will declare
			// the correct datatypes of each field anyway.
			string tableName = "quizzes";
			// Column order is relied on by DatabaseManager's positional reads and by its INSERT
			// VALUES list; the four quiz-shaped tables must keep the same layout.
			string tableSchema = "recordNumber INTEGER PRIMARY KEY, " +
				"uniqueID TEXT, " +
				"quizName TEXT, " +
				"quizXML BLOB, " +
				"userLogin TEXT, " + 
				"creatorLogin TEXT, " +
				"isActive INTEGER";

			CreateTable (dbpath, tableName, tableSchema);
		}

		// add 'studysessions' table
		public void CreateStudySessionsTable (string dbpath)
		{
			// datatypes are not enforced by sqlite, but for human readability, we will declare
			// the correct datatypes of each field anyway.
			string tableName = "studysessions";
			string tableSchema = "recordNumber INTEGER PRIMARY KEY, " +
				"uniqueID TEXT, " +
				"quizName TEXT, " +
				"quizXML BLOB, " +
				"userLogin TEXT, " + 
				"creatorLogin TEXT, " +
				"isActive INTEGER";

			CreateTable (dbpath, tableName, tableSchema);
		}

		// add 'gradedquizzes' table
		public void CreateGradedQuizzesTable (string dbpath)
		{
			// datatypes are not enforced by sqlite, but for human readability, we will declare
			// the correct datatypes of each field anyway.
			string tableName = "gradedquizzes";
			string tableSchema = "recordNumber INTEGER PRIMARY KEY, " +
				"uniqueID TEXT, " +
				"quizName TEXT, " +
				"quizXML BLOB, " +
				"userLogin TEXT, " + 
				"creatorLogin TEXT, " +
				"isActive INTEGER";

			CreateTable (dbpath, tableName, tableSchema);
		}

		// add 'gradedstudysessions' table
		public void CreateGradedStudySessionsTable (string dbpath)
		{
			// datatypes are not enforced by sqlite, but for human readability, we will declare
			// the correct datatypes of each field anyway.
			string tableName = "gradedstudysessions";
			string tableSchema = "recordNumber INTEGER PRIMARY KEY, " +
				"uniqueID TEXT, " +
				"quizName TEXT, " +
				"quizXML BLOB, " +
				"userLogin TEXT, " + 
				"creatorLogin TEXT, " +
				"isActive INTEGER";

			CreateTable (dbpath, tableName, tableSchema);
		}

		// add 'act' table
		public void CreateActTable (string dbpath)
		{
			string tableName = "act";
			string tableSchema = "[id] INTEGER PRIMARY KEY AUTOINCREMENT, \n" +
				"  [productcode] string, \n" +
				"  [actcode] string, \n" +
				"  [acttimestamp] string, \n" +
				"  [regtimestamp] string";
			CreateTable (dbpath, tableName, tableSchema);
		}

		public void CreateTestTrackerTable (string dbpath)
		{
			string tableName = "testtracker";
			string tableSchema = "id INTEGER PRIMARY KEY AUTOINCREMENT, \n" +
				"  uniqueID TEXT, \n" +
				"  userLogin TEXT, \n" +
				"  timestamp TEXT";
			CreateTable (dbpath, tableName, tableSchema);

		}

		/// <summary>
		/// Any schema change in a later release does not reach existing files, since tables are
		/// only created once with the database.
		/// </summary>
		public void CreateTable (string dbpath, string tableName, string tableSchema)
		{

			using DbConnection conn = new SQLiteConnection("Data Source=" 
				+ dbpath + ";Version=3;");
			conn.Open();

			using DbCommand cmd = conn.CreateCommand();

			string cmdString = String.Format ("CREATE TABLE {0} ({1}) ", tableName, tableSchema);
			cmd.CommandText = cmdString;

			// execute the query
			cmd.ExecuteNonQuery();

			conn.Close();

		}
	}
}
