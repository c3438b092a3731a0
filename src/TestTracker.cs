/*
 * Logs and counts pairs of user login and quiz unique ID in the testtracker table of the
 * persistence database, opening one connection per call. A write adds one row stamped with the
 * current UTC time, and a count returns how many rows match both values, so each write raises that
 * pair's count by one.
 */
namespace obvalor
{
	using System;
	using System.Data;
	using System.Data.SQLite;

	class TestTracker
	{
		public void WriteTestTrackerRecordForUserLogin_quizUniqueID(string userLogin, string quizUniqueID)
		{
			using SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", PathManager.SharedInstance().PathToPersistenceDatabase));
			conn.Open();
			using SQLiteCommand command = conn.CreateCommand();
			// With no column list, values fill the table's columns in order (null first, then
			// unique ID, login and timestamp), so this order must match the table's.
			string commandText = "insert into testtracker values (null,@uniqueid,@userLogin,@timestamp)";
			command.CommandText = commandText;
			
			SQLiteParameter p1 = new SQLiteParameter("@uniqueid", DbType.String);
			p1.Value = quizUniqueID;
			command.Parameters.Add(p1);
			
			SQLiteParameter p2 = new SQLiteParameter("@userLogin", DbType.String);
			p2.Value = userLogin;
			command.Parameters.Add(p2);
			
			SQLiteParameter p3 = new SQLiteParameter("@timestamp", DbType.String);
			DateTime now = DateTime.UtcNow;
			// The "r" format gives RFC1123 text, such as "Mon, 01 Jan 2024 09:30:00 GMT", so the
			// time is taken in UTC to match its GMT label.
			p3.Value = now.ToString("r");
			command.Parameters.Add(p3);
			
			command.ExecuteNonQuery();
			conn.Close();			
						
		}
		
		public int NumberOfTestTrackerRecordsForUserLogin_quizUniqueID(string userLogin, string quizUniqueID)
		{
			int numRecs = 0;
			using SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", PathManager.SharedInstance().PathToPersistenceDatabase));
			conn.Open();
			SQLiteCommand command = conn.CreateCommand();
			string commandText = "select count(*) from testtracker where uniqueid=@uniqueid and userLogin=@userLogin";
			command.CommandText = commandText;
			
			SQLiteParameter p1 = new SQLiteParameter("@uniqueid", DbType.String);
			p1.Value = quizUniqueID;
			command.Parameters.Add(p1);
			
			SQLiteParameter p2 = new SQLiteParameter("@userLogin", DbType.String);
			p2.Value = userLogin;
			command.Parameters.Add(p2);
			
			using SQLiteDataReader reader = command.ExecuteReader();
			while (reader.Read())
			{
				// Count(*) yields exactly one row, and its value is read as Int16, so counts are
				// expected to stay within that range.
				numRecs = reader.GetInt16(0);
			}
			
			conn.Close();

			return numRecs;
		}
	}
}
