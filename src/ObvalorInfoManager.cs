/*
 * Answers lookups about products, databases, quizzes, chapters and topics by querying the SQLite
 * file at PathManager's PathToFalconDatabase; only the release-date lookup reads the questions
 * database instead. One shared instance is reached through SharedInstance, and it keeps no state
 * between calls. Each query runs on its own newly opened connection, copies the rows into a
 * string, int, ArrayList, DRARONIAStringDictionary or TestMapEntryList, and closes the connection.
 * Several lookups chain others: a quiz name is resolved to its dbnamestem before databases or
 * topics are queried, and QuizWithName assembles an ObvalorQuiz from four separate quizinfo
 * queries. Methods that read SELECT * rows locate columns by the positions in the private column
 * enums.
 */
namespace obvalor
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SQLite;
	using System.Text;


	public class ObvalorInfoManager
	{
		/// <summary>
		/// Created once when the type is initialized; with the private constructor, SharedInstance
		/// always hands out this same object.
		/// </summary>
		private static readonly ObvalorInfoManager instance = new ObvalorInfoManager();
		
		/// <summary>
		/// Read again on every query rather than cached, so each connection uses whatever path
		/// PathManager reports at that moment.
		/// </summary>
		public string pathToFalconDB()
		{			
			return PathManager.SharedInstance().PathToFalconDatabase;
		}
		
		public static ObvalorInfoManager SharedInstance()
		{
		    return instance;
		}
		
		private ObvalorInfoManager()
		{
		}
		
		/// <summary>
		/// Positions of the info table's columns as returned by SELECT *: id is 0 and release_date
		/// is 1. ReleaseDateOfQuestionDatabase indexes by these values, so their order must follow
		/// the table's column order.
		/// </summary>
		private enum InfoTableColumns
		{
			id,
			release_date
		}
		/// <summary>
		/// Zero-based positions of the quizinfo columns as returned by SELECT *; for example,
		/// chaptertitle is 4, numquestions 5 and chapternumber 6. Members are cast to int and
		/// passed to reader getters, so inserting, removing or reordering a member shifts every
		/// later index and makes the SELECT * readers fetch the wrong column.
		/// </summary>
		private enum QuizInfoTableColumns
		{
			dbnamestem,
			pulls_from_db,
			quizname,
			category,
			chaptertitle,
			numquestions,
			chapternumber,
			pulls_from_chapternumber,
			minutesallowedforquiz,
			display_order
		}
		
		/// <summary>
		/// Returns each product name once because of DISTINCT, in whatever order SQLite yields. The
		/// list is empty when productinfo has no rows.
		/// </summary>
		public ArrayList ProductNames()
		{
			ArrayList prodNames = new ArrayList();
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT DISTINCT productname FROM productinfo";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				string prodName = reader.GetString(0);
				prodNames.Add(prodName);
			}
			conn.Close();
			return prodNames;
		}
		
		/// <summary>
		/// Lists the databasename of every productinfo row for the product, keeping duplicates.
		/// When there are none, the query is repeated under an alternate name, but only for the two
		/// product names checked below, which stand in for each other; any other name with no rows
		/// gives an empty list.
		/// </summary>
		public ArrayList DatabaseNamesForProductName(string productName)
		{
			ArrayList dbNames = new ArrayList();
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT databasename FROM productinfo WHERE productname = @productname";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@productname", DbType.String);
			p1.Value = productName;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				string dbName = reader.GetString(0);
				dbNames.Add(dbName);
			}
			// The fallback runs only when the first query found nothing, so results for the two
			// paired names are never merged.
			if (dbNames.Count == 0)
			{
				string otherProductName = "";
				if (productName == "Aviation Maintenance Technician")
				{
					otherProductName = "Aviation Mechanic";
				}
				else if (productName == "Aviation Mechanic")
				{
					otherProductName = "Aviation Maintenance Technician";
				}
				// An empty alternate means the product has no paired name, so the second query is
				// skipped.
				if (otherProductName.Length > 0)
				{
					commandText = "SELECT databasename FROM productinfo WHERE productname = @productname";
					SQLiteCommand command2 = conn.CreateCommand();
					command2.CommandText = commandText;
					SQLiteParameter p2 = new SQLiteParameter("@productname", DbType.String);
					p2.Value = otherProductName;
					command2.Parameters.Add(p2);
					// Reuses the same open connection and list; rows found here are returned as if
					// they belonged to the requested product.
					reader = command2.ExecuteReader();
					while(reader.Read())
					{
						string dbName2 = reader.GetString(0);
						dbNames.Add(dbName2);
					}					
				}
			}
			conn.Close();
			return dbNames;			
		}
		
		
		/// <summary>
		/// Maps a databases.name to its namestem, reading only the first matching row. The name is
		/// expected to exist in the databases table, since a value is read straight after the first
		/// Read.
		/// </summary>
		public string DatabaseIdentifierForDatabaseName(string dbName)
		{
			using SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT namestem FROM databases WHERE name = @name";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@name", DbType.String);
			p1.Value = dbName;
			command.Parameters.Add(p1);
			using IDataReader dr = command.ExecuteReader();
			dr.Read();
			string db_identifier = dr.GetString(0);
			conn.Close();
			return db_identifier;			
		}
		
		/// <summary>
		/// Resolves in two steps, each on its own connection: quiz name to dbnamestem through
		/// quizinfo, then dbnamestem to name through databases. Both steps need a matching row.
		/// </summary>
		public string DatabaseNameForQuizName(string quizName)
		{
			string db_identifier = DatabaseIdentifierForQuizName(quizName);
			string dbName = DatabaseNameForDatabaseIdentifier(db_identifier);
			return dbName;
		}
		
		/// <summary>
		/// Inverse of DatabaseIdentifierForDatabaseName: returns the name whose namestem matches,
		/// reading the first row only.
		/// </summary>
		public string DatabaseNameForDatabaseIdentifier(string db_identifier)
		{
			using SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT name FROM databases WHERE namestem = @namestem";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@namestem", DbType.String);
			p1.Value = db_identifier;
			command.Parameters.Add(p1);
			using IDataReader dr = command.ExecuteReader();
			dr.Read();
			string db_name = dr.GetString(0);
			conn.Close();
			return db_name;
		}
		
		/// <summary>
		/// Returns the distinct quiz names for one dbnamestem, sorted by display_order and then by
		/// name. The LIKE filter drops any name containing Custom, which includes every name built
		/// by CustomQuizNameForDatabaseName, so those names never appear in this list.
		/// </summary>
		public ArrayList QuizNamesForDatabaseIdentifier(string db_identifier)
		{
			ArrayList quizNames = new ArrayList();
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT DISTINCT quizname FROM quizinfo WHERE dbnamestem = @dbnamestem AND (quizname NOT LIKE '%Custom%') ORDER BY display_order, quizname";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@dbnamestem", DbType.String);
			p1.Value = db_identifier;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				string quizName = reader.GetString(0);
				quizNames.Add(quizName);
			}
			conn.Close();
			return quizNames;			
		}
		
		/// <summary>
		/// Builds a map from chapter number to question count, one entry per quizinfo row of the
		/// quiz, with both stored as text. Convert.ToString accepts whatever type the cell holds,
		/// so a row with chapternumber 3 and numquestions 20 gives key "3" with value "20".
		/// </summary>
		public DRARONIAStringDictionary TestMapForQuizWithName(string quizName)
		
		{
			DRARONIAStringDictionary testmap = new DRARONIAStringDictionary();
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT * FROM quizinfo WHERE quizname = @quizname";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@quizname", DbType.String);
			p1.Value = quizName;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				// Both cells are taken by position from the SELECT * row, using the
				// QuizInfoTableColumns indexes.
				string chapterNumber = Convert.ToString(reader.GetValue((int)ObvalorInfoManager.QuizInfoTableColumns.chapternumber));
				string numberOfQuestions = Convert.ToString(reader.GetValue((int)ObvalorInfoManager.QuizInfoTableColumns.numquestions));
				testmap[chapterNumber] = numberOfQuestions;
			}
			conn.Close();
			return testmap;
		}
		
		/// <summary>
		/// Counts the names returned by DatabaseNamesForProductName, including any found through
		/// its alternate-name fallback. The result is true only for exactly one name; zero or
		/// several give false.
		/// </summary>
		public bool ProductIsSingleDatabaseProduct(string productName)
		{
			if (DatabaseNamesForProductName(productName).Count == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Reads only the first distinct dbnamestem for the quiz, so if the quiz's rows carried
		/// different stems, just one of them is returned. The quiz must have at least one quizinfo
		/// row for a value to be read.
		/// </summary>
		public string DatabaseIdentifierForQuizName(string quizName)
		{
			using SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT DISTINCT dbnamestem FROM quizinfo WHERE quizname = @quizname";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@quizname", DbType.String);
			p1.Value = quizName;
			command.Parameters.Add(p1);
			using IDataReader dr = command.ExecuteReader();
			dr.Read();
			string db_identifier = dr.GetString(0);
			conn.Close();
			return db_identifier;			
		}
		
		/// <summary>
		/// Same lookup as DatabaseIdentifierForQuizName, but it returns the pulls_from_db column;
		/// only the first distinct value is used.
		/// </summary>
		public string PullsFromDatabaseIdentifierForQuizName(string quizName)
		{
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT DISTINCT pulls_from_db FROM quizinfo WHERE quizname = @quizname";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@quizname", DbType.String);
			p1.Value = quizName;
			command.Parameters.Add(p1);
			IDataReader dr = command.ExecuteReader();
			dr.Read();
			string db_identifier = dr.GetString(0);
			conn.Close();
			return db_identifier;
		}
		
		/// <summary>
		/// Builds the chapter-to-title counterpart of TestMapForQuizWithName from the same SELECT *
		/// rows. Keys are converted to text as there, and titles are read as strings from position
		/// 4.
		/// </summary>
		public DRARONIAStringDictionary SubjectsMapForQuizWithName(string quizName)
		{
			DRARONIAStringDictionary subjectsMap = new DRARONIAStringDictionary();
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT * FROM quizinfo WHERE quizname = @quizname";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@quizname", DbType.String);
			p1.Value = quizName;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				string chapterNumber = Convert.ToString(reader.GetValue((int)ObvalorInfoManager.QuizInfoTableColumns.chapternumber));
				string subjectName = reader.GetString((int)ObvalorInfoManager.QuizInfoTableColumns.chaptertitle);
				subjectsMap[chapterNumber] = subjectName;
			}
			conn.Close();
			return subjectsMap;
		}
		/// <summary>
		/// Returns one title per quizinfo row of the quiz, in chapternumber order, so duplicates
		/// stay. Chapternumber is selected only for the sort and is never read.
		/// </summary>
		public ArrayList ChapterTitlesForQuizWithName(string quizName)
		{
			ArrayList chapterTitles = new ArrayList();
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT chaptertitle, chapternumber FROM quizinfo WHERE quizname = @quizname ORDER BY chapternumber";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@quizname", DbType.String);
			p1.Value = quizName;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				string chapterTitle = reader.GetString(0);
				chapterTitles.Add(chapterTitle);
			}
			conn.Close();
			return chapterTitles;
		}
		
		/// <summary>
		/// Returns the minutes of the first matching row (LIMIT 1), or 0 when the quiz has no rows.
		/// The value is read as Int16, so it must fit that range.
		/// </summary>
		public int MinutesAllowedForQuizWithName(string quizName)
		{
			int quizMinutes = 0;
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT minutesallowedforquiz FROM quizinfo WHERE quizname = @quizname LIMIT 1";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@quizname", DbType.String);
			p1.Value = quizName;
			command.Parameters.Add(p1);
			
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				quizMinutes = reader.GetInt16(0);
			}
			conn.Close();
			return quizMinutes;
		}
		
		/// <summary>
		/// Splits each distinct category value on commas and appends the pieces in order, without
		/// trimming. DISTINCT compares whole strings, so rows Oral,Written and Written yield Oral,
		/// Written, Written, and a space after a comma stays at the start of the next piece.
		/// </summary>
		public ArrayList CategoriesForQuizWithName(string quizName)
		{
			ArrayList quizCategories = new ArrayList();
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT DISTINCT category FROM quizinfo WHERE quizname = @quizname";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@quizname", DbType.String);
			p1.Value = quizName;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				string[] allQuizCategories = reader.GetString(0).Split(',');
				ArrayList allQuizCategoriesArrayList = new ArrayList(allQuizCategories);
				foreach(string quizCategory in allQuizCategoriesArrayList)
				{
					quizCategories.Add(quizCategory);
				}				
			}
			conn.Close();
			return quizCategories;
		}
		
		/// <summary>
		/// Only formats text and reads no database; a dbName of Demo gives Demo (Custom).
		/// </summary>
		public string CustomQuizNameForDatabaseName(string dbName)
		{
			string customQuizName = string.Format("{0} (Custom)", dbName);
			return customQuizName;
		}
		
		/// <summary>
		/// Assembles the quiz from four independent lookups, each opening its own connection in
		/// turn. UserDefinedName starts as an empty string.
		/// </summary>
		public ObvalorQuiz QuizWithName(string quizName)
		{
			ObvalorQuiz quiz = new ObvalorQuiz();
			quiz.Name = quizName;
			quiz.UserDefinedName = "";
			quiz.TestMap = TestMapForQuizWithName(quizName);
			quiz.SubjectsMap = SubjectsMapForQuizWithName(quizName);
			quiz.QuestionCategories = CategoriesForQuizWithName(quizName);
			quiz.MinutesAllowed = MinutesAllowedForQuizWithName(quizName);
			return quiz;
		}
		
		/// <summary>
		/// First resolves the quiz's dbnamestem on a separate connection, then lists topic titles
		/// for that stem and chapter in topicnumber order.
		/// </summary>
		public ArrayList TopicTitlesForChapterNumber_Quiz(int chapterNumber, ObvalorQuiz quiz)
		{
			ArrayList topicTitles = new ArrayList();
			
			string db_id = DatabaseIdentifierForQuizName(quiz.Name);
			
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			// Because chapterNumber is an int, formatting it into the SQL inserts only digits and
			// a possible minus sign; 7 becomes the quoted literal chapternumber = '7'.
			string commandText = string.Format("SELECT topictitle FROM topics WHERE dbnamestem = @dbnamestem and chapternumber = '{0}' ORDER BY topicnumber", chapterNumber);
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@dbnamestem", DbType.String);
			p1.Value = db_id;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				string topicTitle = reader.GetString(0);
				topicTitles.Add(topicTitle);
			}
			conn.Close();
			return topicTitles;
		}
		
		/// <summary>
		/// Turns each quizinfo row of the quiz, in chapternumber order, into a TestMapEntry with
		/// typed fields. Unlike TestMapForQuizWithName, numbers are read with GetInt32, and the
		/// quizname, minutesallowedforquiz and display_order columns are not copied.
		/// </summary>
		public TestMapEntryList TestMapEntriesForQuizWithName(string quizName)
		{
			TestMapEntryList TestMapEntries = new TestMapEntryList();
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = "SELECT * FROM quizinfo WHERE quizname = @quizname order by chapternumber";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@quizname", DbType.String);
			p1.Value = quizName;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				TestMapEntry t = new TestMapEntry();
				
				string dbIdentifier = reader.GetString((int)ObvalorInfoManager.QuizInfoTableColumns.dbnamestem);
				
				string pullsFromDbIdentifier = reader.GetString((int)ObvalorInfoManager.QuizInfoTableColumns.pulls_from_db);

				string quizCategory = reader.GetString((int)ObvalorInfoManager.QuizInfoTableColumns.category);
				
				string chapterTitle = reader.GetString((int)ObvalorInfoManager.QuizInfoTableColumns.chaptertitle);
				
				int numberOfQuestions = reader.GetInt32((int)ObvalorInfoManager.QuizInfoTableColumns.numquestions);

				int questionChapterNumber = reader.GetInt32((int)ObvalorInfoManager.QuizInfoTableColumns.chapternumber);
				
				int pullsFromChapterNumber = reader.GetInt32((int)ObvalorInfoManager.QuizInfoTableColumns.pulls_from_chapternumber);
				
				t.DbIdentifer = dbIdentifier;
				t.PullsFromDbIdentifer = pullsFromDbIdentifier;
				t.Category = quizCategory;
				t.ChapterTitle = chapterTitle;
				t.NumQuestions = numberOfQuestions;
				t.ChapterNumber = questionChapterNumber;
				t.PullsFromChapterNumber = pullsFromChapterNumber;
				
				TestMapEntries.Add(t);
			}
			conn.Close();
			return TestMapEntries;
		}
		
		/// <summary>
		/// Reads a different file from the other lookups: the info table of the database at
		/// PathToQuestionsDatabase. Every row is visited and the last one's release_date (position
		/// 1) is kept; with no rows the result is an empty string.
		/// </summary>
		public string ReleaseDateOfQuestionDatabase()
		{
			string releaseDate = "";
			string dbPath = PathManager.SharedInstance().PathToQuestionsDatabase;
			
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", dbPath));
			conn.Open();
			string commandText = "SELECT * FROM info";
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				releaseDate = reader.GetString((int)ObvalorInfoManager.InfoTableColumns.release_date);
			}			
			conn.Close();
			return releaseDate;
		}
		
		
		/// <summary>
		/// Returns the chaptertitle of the last quizinfo row matching both stem and chapter, or an
		/// empty string when none match. Chapnum is formatted into the SQL unquoted, so 4 gives
		/// chapternumber = 4, unlike the quoted form in TopicTitlesForChapterNumber_Quiz.
		/// </summary>
		public string ChapterTitleForDbid_ChapNum(string dbid, int chapnum)
		{
			string chapterTitle = "";
			SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", pathToFalconDB()));
			conn.Open();
			string commandText = string.Format("SELECT chaptertitle FROM quizinfo WHERE dbnamestem = @dbnamestem and chapternumber = {0}", chapnum);
			SQLiteCommand command = conn.CreateCommand();
			command.CommandText = commandText;
			SQLiteParameter p1 = new SQLiteParameter("@dbnamestem", DbType.String);
			p1.Value = dbid;
			command.Parameters.Add(p1);
			SQLiteDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				chapterTitle = reader.GetString(0);
			}
			conn.Close();
			return chapterTitle;
		}
	}
}
