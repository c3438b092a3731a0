using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;

namespace obvalor {
	/// <summary>
	/// Shared query logic for the four quiz-shaped tables; subclasses choose the table by
	/// overriding TableName, which is pasted into the SQL text rather than bound as a parameter.
	/// </summary>
	public class DatabaseManager {
		#region Enums
		// column names are hard-coded in various queries below.
		public enum QuizzesTableColumnIndices {
			recordNumberColumnIndex,
			uniqueIDColumnIndex,
			quizNameColumnIndex,
			quizXMLColumnIndex,
			userLoginIndex, // used to be studentLoginIndex
			creatorLoginColumnIndex,
			isActiveColumnIndex
		}

		#endregion Enums

		/// <summary>
		/// The base returns an empty name, so calling these queries on a plain DatabaseManager
		/// produces SQL with no table and fails.
		/// </summary>
		virtual public string TableName{

			get {
				return "";
			}
		}

		// this method unpacks the xml from this table and returns it
		public ArrayList QuizDescriptors ()
		{
			ArrayList quizDescriptors = new ArrayList();

			using var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			using SQLiteCommand cmd = conn.CreateCommand();

			// Each row's quizXML column is returned as a string; an empty table gives an empty
			// list, not null.
			String cmdString = String.Format ("SELECT * FROM {0}", TableName);
			cmd.CommandText = cmdString;

			using var reader = cmd.ExecuteReader();

			while (reader.Read())
			{
				string quizDescriptor = reader.GetString((int)QuizzesTableColumnIndices.quizXMLColumnIndex);
				quizDescriptors.Add (quizDescriptor);
			}

			conn.Close();
		  return quizDescriptors;
		}

		// this method unpacks all the quiz descriptors with the given studentLogin
		public ArrayList QuizDescriptorsForLogin (string login)
		{
			ArrayList quizDescriptors = new ArrayList();

			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			var cmdString = String.Format ("SELECT * FROM {0} where userLogin=@userLogin", TableName);
			cmd.CommandText = cmdString;
			var loginParameter = new SQLiteParameter("@userLogin" , DbType.String);
			loginParameter.Value = login;
			cmd.Parameters.Add (loginParameter);

			var reader = cmd.ExecuteReader();

			while (reader.Read())
			{

				string quizDescriptor = reader.GetString((int)QuizzesTableColumnIndices.quizXMLColumnIndex);
				quizDescriptors.Add (quizDescriptor);
			}

			conn.Close();
			return quizDescriptors;
		}

		// this method unpacks all the quiz descriptors with the given creatorLogin
		public ArrayList QuizDescriptorsForCreatorLogin (string login)
		{
			ArrayList quizDescriptors = new ArrayList();

			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			var cmdString = String.Format ("SELECT * FROM {0} where creatorLogin=@creatorLogin", TableName);
			cmd.CommandText = cmdString;
			var loginParameter = new SQLiteParameter("@creatorLogin" , DbType.String);
			loginParameter.Value = login;
			cmd.Parameters.Add (loginParameter);

			var reader = cmd.ExecuteReader();

			while (reader.Read())
			{
				string quizDescriptor = reader.GetString((int)QuizzesTableColumnIndices.quizXMLColumnIndex);
				quizDescriptors.Add (quizDescriptor);
			}

			conn.Close();
			return quizDescriptors;
		}

		// this method unpacks all the quiz descriptors with the given creatorLogin and uniqueID columns
		public ArrayList QuizDescriptorsForCreatorLoginQuizUniqueID (string login, string uniqueID)
		{
			ArrayList quizDescriptors = new ArrayList();

			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			var cmdString = String.Format ("SELECT * FROM {0} where creatorLogin=@creatorLogin and uniqueID=@uniqueID", TableName);
			cmd.CommandText = cmdString;
			var loginParameter = new SQLiteParameter("@creatorLogin" , DbType.String);
			loginParameter.Value = login;
			cmd.Parameters.Add (loginParameter);
			var uniqueIDParameter = new SQLiteParameter("@uniqueID" , DbType.String);
			uniqueIDParameter.Value = uniqueID;
			cmd.Parameters.Add (uniqueIDParameter);


			var reader = cmd.ExecuteReader();

			while (reader.Read())
			{
				string quizDescriptor = reader.GetString((int)QuizzesTableColumnIndices.quizXMLColumnIndex);
				quizDescriptors.Add (quizDescriptor);
			}

			conn.Close();
			return quizDescriptors;
		}

		public ArrayList QuizDescriptorsForActiveQuizzes ()
		{
			ArrayList quizDescriptors = new ArrayList();

			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			String cmdString = String.Format ("SELECT * FROM {0} where isActive = 1", TableName);
			cmd.CommandText = cmdString;

			var reader = cmd.ExecuteReader();

			while (reader.Read())
			{
				string quizDescriptor = reader.GetString((int)QuizzesTableColumnIndices.quizXMLColumnIndex);
				quizDescriptors.Add (quizDescriptor);
			}

			conn.Close();
			return quizDescriptors;
		}

		/// <summary>
		/// Returns an empty string when no row matches; if several rows share the ID, the last one
		/// read wins.
		/// </summary>
		public string QuizDescriptorWithUniqueID (string uniqueID)
		{
			string quizDescriptor = "";

			using var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			// query this table to retrieve a descriptor that matches the unique id parmameter
			String cmdString = String.Format ("select * from {0} where uniqueID=@uniqueID", TableName);
			cmd.CommandText = cmdString;
			var uniqueIDParameter = new SQLiteParameter("@uniqueID" , DbType.String);
			uniqueIDParameter.Value = uniqueID;
			cmd.Parameters.Add (uniqueIDParameter);

			using var reader = cmd.ExecuteReader();

			while (reader.Read())
			{
				quizDescriptor = reader.GetString((int)QuizzesTableColumnIndices.quizXMLColumnIndex);
			}

			conn.Close();

			return quizDescriptor;

		}

		// this is redundant with the above method, but is required for the presenter to differentiate between a
		// student showing up to take a quiz that does already exist vs. a user failing to make a distinction
		// between their previously created test and an already existing quiz for their student login
		public string QuizDescriptorWithUniqueID_StudentLogin (string uniqueID, string studentLogin)
		{
			string quizDescriptor = "";

			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			String cmdString = String.Format ("select * from {0} where uniqueID=@uniqueID and userLogin=@userLogin", TableName);
			cmd.CommandText = cmdString;
			var uniqueIDParameter = new SQLiteParameter("@uniqueID" , DbType.String);
			uniqueIDParameter.Value = uniqueID;
			cmd.Parameters.Add (uniqueIDParameter);
			var loginParameter = new SQLiteParameter("@userLogin" , DbType.String);
			loginParameter.Value = studentLogin;
			cmd.Parameters.Add (loginParameter);

			var reader = cmd.ExecuteReader();

			while (reader.Read())
			{
				quizDescriptor = reader.GetString((int)QuizzesTableColumnIndices.quizXMLColumnIndex);
			}

			conn.Close();

			return quizDescriptor;

		}

		public bool QuizDescriptorWithUniqueIDAlreadyExists(string uniqueID)
		{
			bool quizDescriptorAlreadyExists = false;

			using var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			string cmdString = String.Format ("SELECT COUNT(uniqueID) from {0} WHERE uniqueID=@uniqueID", TableName);
			cmd.CommandText = cmdString;
			var uniqueIDParameter = new SQLiteParameter("@uniqueID" , DbType.String);
			uniqueIDParameter.Value = uniqueID;
			cmd.Parameters.Add (uniqueIDParameter);

			using var reader = cmd.ExecuteReader();
			reader.Read();

			// COUNT is read as a boolean, so any count of one or more means true and zero means
			// false.
			bool bRecordExists = reader.GetBoolean(0);
			if(bRecordExists)
			{
				quizDescriptorAlreadyExists = true;
			}

			reader.Close();
			conn.Close();


			return quizDescriptorAlreadyExists;

		}

		/// <summary>
		/// Matches on both uniqueID and userLogin, so the same ID stored under another login counts
		/// as absent.
		/// </summary>
		public bool QuizDescriptorWithUniqueIDAlreadyExistsForLogin(string uniqueID, string login)
		{
			bool quizDescriptorAlreadyExists = false;

			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			string cmdString = String.Format ("SELECT COUNT(uniqueID) from {0} WHERE uniqueID=@uniqueID and userLogin=@userLogin", TableName);
			cmd.CommandText = cmdString;
			var uniqueIDParameter = new SQLiteParameter("@uniqueID" , DbType.String);
			uniqueIDParameter.Value = uniqueID;
			cmd.Parameters.Add (uniqueIDParameter);
			var loginParameter = new SQLiteParameter("@userLogin" , DbType.String);
			loginParameter.Value = login;
			cmd.Parameters.Add (loginParameter);

			var reader = cmd.ExecuteReader();
			reader.Read();

			// Non-zero count reads as true, as in the method above.
			bool bRecordExists = reader.GetBoolean(0);
			if(bRecordExists)
			{
				quizDescriptorAlreadyExists = true;
			}

			reader.Close();
			conn.Close();


			return quizDescriptorAlreadyExists;

		}



		// this method deconstructs the quiz descriptor and puts all the data into a database.
		// returns true in success, else false
		public bool SaveQuizDescriptorToDatabase(string quizDescriptorXML)
		{
			bool bSuccess = false;

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.InnerXml = quizDescriptorXML;
			XmlElement root = xmlDoc.DocumentElement;

			string quizDescriptorUniqueID = root.Attributes["uniqueID"].Value;
			// since this is an optional attribute, it can be null
			XmlAttribute att;
			string studentLogin = "";
			att = root.Attributes["studentLogin"];
			if (att != null) {
				studentLogin = att.Value;
			}
			string creatorLogin = "";
			att = root.Attributes["creatorLogin"];
			if (att != null) {
				creatorLogin = att.Value;
			}

			string quizNameInDescriptor = root.Attributes["name"].Value; // field used to be quizName, now changed to "name"
			// For example, userDefinedName="" with name="Quiz 3" stores "Quiz 3" as quizName.
			string userDefinedName = root.Attributes["userDefinedName"].Value;

			// use the userDefinedName if its available, else fall back to using quizName
			string quizNameForDatabase = ((userDefinedName.Length > 0) ? userDefinedName : quizNameInDescriptor);

			// The update path rewrites only quizXML, so quizName, logins and isActive keep their
			// first-saved values, and this path returns true without reporting failure through
			// bSuccess.
			if (QuizDescriptorWithUniqueIDAlreadyExists (quizDescriptorUniqueID)) {
				UpdateQuizDescriptorWithUniqueID (quizDescriptorXML, quizDescriptorUniqueID);
				return true;
			}

			// INSERT INTO <table> (`recordNumber`, `uniqueID`, `quizName`, `quizXML`, `userLogin`, `creatorLogin`, `isActive`)
			// col[0] = row index value (not set explicitly here)
			// col[1] = quizDescriptorUniqueID
			// col[2] = quizName
			// col[3] = blob containing xml
			// col[4] = studentlogin. use empty string if null
			// col[5] = creatorlogin. use empty string if null
			// col[6] = is active -- assume active on insert

			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			// Failures during insert are shown to the user and turned into a false return instead
			// of propagating.
			try {
				SQLiteCommand cmd = conn.CreateCommand();

				// The values are positional, so this list must follow the schema's column order:
				// recordNumber, uniqueID, quizName, quizXML, userLogin, creatorLogin, isActive.
				String insertCmdString = String.Format ("INSERT INTO {0} VALUES (NULL,"   // record number will automincrement
					+ "@uniqueid," 
					+ "@quizName," 
					+ "@xml," 
					+ "@userLogin," 
					+ "@creatorLogin," 
					+ "@isActive)", TableName);
				cmd.CommandText = insertCmdString;
				SQLiteParameter uniqueidParam = new SQLiteParameter("@uniqueid", DbType.String);
				uniqueidParam.Value = quizDescriptorUniqueID;
				cmd.Parameters.Add(uniqueidParam);

				SQLiteParameter quizNameParam = new SQLiteParameter("@quizName", DbType.String);
				quizNameParam.Value = quizNameForDatabase;
				cmd.Parameters.Add(quizNameParam);

				SQLiteParameter xmlParam = new SQLiteParameter("@xml", DbType.String);
				xmlParam.Value = quizDescriptorXML;
				cmd.Parameters.Add(xmlParam);

				SQLiteParameter studentLoginParam = new SQLiteParameter("@userLogin", DbType.String);
				studentLoginParam.Value = studentLogin;
				cmd.Parameters.Add(studentLoginParam);

				SQLiteParameter creatorLoginParam = new SQLiteParameter("@creatorLogin", DbType.String);
				creatorLoginParam.Value = creatorLogin;
				cmd.Parameters.Add(creatorLoginParam);

				SQLiteParameter isActiveParam = new SQLiteParameter("@isActive", DbType.String);
				isActiveParam.Value = 1;
				cmd.Parameters.Add(isActiveParam);

				// execute the query
				cmd.ExecuteNonQuery();

				bSuccess = true;
			}
			catch (System.Data.SQLite.SQLiteException ex) {
				// give feedback
				Console.WriteLine ("SQLiteException={0}", ex.Message);
				MessageBox.Show (ex.Message, "SQLiteException");
			}
			catch (Exception ex) {
				// give feedback on any other kinds of exceptions
				Console.WriteLine ("Unknown exception caught={0}", ex.Message);
				MessageBox.Show (ex.Message, "SQLiteException");
			}
			finally {
				conn.Close();
			}

			return bSuccess;
		}



		/// <summary>
		/// Removes every row with this uniqueID in this table only; a missing ID deletes nothing
		/// and raises no error.
		/// </summary>
		public void DeleteQuizDescriptorWithUniqueID(string uniqueID)
		{

			// remove the record from the table by uniqueid

			using var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			using DbCommand cmd = conn.CreateCommand();

			string cmdString = String.Format ("DELETE FROM {0} WHERE uniqueID=@uniqueID", TableName);
			cmd.CommandText = cmdString;
			var uniqueIDParameter = new SQLiteParameter("@uniqueID" , DbType.String);
			uniqueIDParameter.Value = uniqueID;
			cmd.Parameters.Add (uniqueIDParameter);

			// execute the deletion
			cmd.ExecuteNonQuery();

			conn.Close();
		}

		/// <summary>
		/// Changes only the userDefinedName attribute inside the stored XML; the quizName column is
		/// left as it was. An unknown ID does nothing.
		/// </summary>
		public void RenameQuizWithUniqueID(string uniqueID, string newQuizName)
		{
		  // first, get the xml corresponding to the unique quiz id
		  string quizDescriptorXMLString = QuizDescriptorWithUniqueID(uniqueID);

		  if (!string.IsNullOrEmpty(quizDescriptorXMLString)) {
		      XmlDocument xmlDoc = new XmlDocument();
		      xmlDoc.InnerXml = quizDescriptorXMLString;
		      XmlElement root = xmlDoc.DocumentElement;

		  	  // to avoid xml parsing issues, remove ampersands from userDefinedName here
		  	  newQuizName = newQuizName.Replace("&", "");

		      // put away the name
		      root.Attributes["userDefinedName"].Value = newQuizName;

		      // create a new string that contains the modified xml                                                                                  
		      string newXMLString = xmlDoc.OuterXml;

		      // The rewrite goes through the update path, so quizName stays unchanged.
		      UpdateQuizDescriptorWithUniqueID(newXMLString, uniqueID);

		  }

		}

		// this method updates an existing quiz descriptor corresponding to the uniqueID
		public void UpdateQuizDescriptorWithUniqueID(string quizDescriptorXML, string uniqueID)
		{

			using var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			SQLiteCommand cmd = conn.CreateCommand();

			// Every row with this uniqueID is rewritten, and zero matching rows is not an error.
			String updateCmdString = String.Format ("UPDATE {0} SET quizXML=@xml WHERE uniqueID=@uniqueid", TableName);
			cmd.CommandText = updateCmdString;

			SQLiteParameter uniqueidParam = new SQLiteParameter("@uniqueid", DbType.String);
			uniqueidParam.Value = uniqueID;
			cmd.Parameters.Add(uniqueidParam);

			SQLiteParameter xmlParam = new SQLiteParameter("@xml", DbType.String);
			xmlParam.Value = quizDescriptorXML;
			cmd.Parameters.Add(xmlParam);

			// execute the query
			cmd.ExecuteNonQuery();

			conn.Close();
		}

		// deletes ALL the contents in the database. This method can't be undone.
		public void DeleteAllQuizDescriptors()
		{
			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			DbCommand cmd = conn.CreateCommand();

			// clear the quizzes table
			cmd.CommandText = "delete from quizzes";
			cmd.ExecuteNonQuery();

			// clear the gradedquizzes table
			cmd.CommandText = "delete from gradedquizzes";
			cmd.ExecuteNonQuery();

			// clear the studysessions table
			cmd.CommandText = "delete from studysessions";
			cmd.ExecuteNonQuery();

			// clear the gradedstudysessions table
			cmd.CommandText = "delete from gradedstudysessions";
			cmd.ExecuteNonQuery();

			conn.Close();
		}

		// clears the graded quizzes and graded study sessions
		public void DeleteAllGradedQuizDescriptors ()
		{
			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			DbCommand cmd = conn.CreateCommand();

			// clear the gradedquizzes table
			cmd.CommandText = "delete from gradedquizzes";
			cmd.ExecuteNonQuery();

			// clear the gradedstudysessions table
			cmd.CommandText = "delete from gradedstudysessions";
			cmd.ExecuteNonQuery();

			conn.Close();
		}

		/// <summary>
		/// Clears testtracker regardless of which subclass's TableName is set.
		/// </summary>
		public void DeleteAllTestTrackerRecords ()
		{
			var conn = new SQLiteConnection ("Data Source=" + PathManager.SharedInstance().PathToPersistenceDatabase + ";Version=3;");
			conn.Open();

			DbCommand cmd = conn.CreateCommand();

			// clear the testtracker table
			cmd.CommandText = "delete from testtracker";
			cmd.ExecuteNonQuery();

			conn.Close();
		}
	}
}
