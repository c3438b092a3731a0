/*
 * Reads and updates the quizzes table in the SQLite persistence database found through
 * PathManager's PathToPersistenceDatabase. One shared instance is reached through SharedInstance,
 * and TableName, overriding DatabaseManager's, supplies the table name that every query here
 * formats into its SQL. Each method opens its own connection, so calls are independent. Two
 * methods return all stored quizzes or one creator's quizzes as DataTables, one sets a quiz's
 * isActive flag by uniqueID, and two report whether any row already has a given quiz name or
 * uniqueID.
 */
namespace obvalor
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.Text;

    public class QuizzesDatabaseManager : DatabaseManager
    {          
        /// <summary>
        /// Formatted into each SQL statement below in place of a table name, since SQL cannot bind
        /// a table name as a parameter.
        /// </summary>
        public override string TableName
        {
            get { return "quizzes"; }
        }
        
        public static QuizzesDatabaseManager SharedInstance()
        {
            return instance;
        }
        
        private QuizzesDatabaseManager()
        {
        }
        
        /// <summary>
        /// Initialized with the type; the private constructor leaves this as the only instance.
        /// </summary>
        private static readonly QuizzesDatabaseManager instance = new QuizzesDatabaseManager();

        /// <summary>
        /// Returns every row of the table as a DataTable with seven typed columns. Cells are read
        /// by position 0 to 6 from SELECT *, so the table's columns must come in the order
        /// recordNumber, uniqueID, quizName, quizXML, userLogin, creatorLogin, isActive.
        /// </summary>
        public DataTable StoredQuizzesDataTable()
        {
            DataTable quizTable = new DataTable();
            quizTable.Columns.Add("recordNumber", typeof(System.Int32));
            quizTable.Columns.Add("uniqueID", typeof(System.String));
            quizTable.Columns.Add("quizName", typeof(System.String));
            quizTable.Columns.Add("quizXML", typeof(System.String));
            quizTable.Columns.Add("userLogin", typeof(System.String));
            quizTable.Columns.Add("creatorLogin", typeof(System.String));
            quizTable.Columns.Add("isActive", typeof(System.Boolean));

            // Opens a new connection for each call and closes it before returning, also when an
            // exception stops it part way through.
            using SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", PathManager.SharedInstance().PathToPersistenceDatabase));
            conn.Open();
            using SQLiteCommand command = conn.CreateCommand();
            string commandText = string.Format("select * from {0}", TableName);
            command.CommandText = commandText;
            using SQLiteDataReader reader = command.ExecuteReader();
            while(reader.Read())
            {
                DataRow r1 = quizTable.NewRow();
                r1["recordNumber"] = reader.GetInt32(0);
                r1["uniqueID"] = reader.GetString(1);
                r1["quizName"] = reader.GetString(2);
                r1["quizXML"] = reader.GetString(3);
                r1["userLogin"] = reader.GetString(4);
                r1["creatorLogin"] = reader.GetString(5);
                r1["isActive"] = reader.GetBoolean(6);
                quizTable.Rows.Add(r1);
            }

            conn.Close();
            return quizTable;
        }

        /// <summary>
        /// Uses the same column layout and positional reads as StoredQuizzesDataTable, limited to
        /// rows whose creatorLogin equals the argument. An unknown login gives an empty table that
        /// still has its seven columns.
        /// </summary>
        public DataTable StoredQuizzesDataTableForCreatorLogin(string creatorLogin)
        {
            DataTable quizTable = new DataTable();
            quizTable.Columns.Add("recordNumber", typeof(System.Int32));
            quizTable.Columns.Add("uniqueID", typeof(System.String));
            quizTable.Columns.Add("quizName", typeof(System.String));
            quizTable.Columns.Add("quizXML", typeof(System.String));
            quizTable.Columns.Add("userLogin", typeof(System.String));
            quizTable.Columns.Add("creatorLogin", typeof(System.String));
            quizTable.Columns.Add("isActive", typeof(System.Boolean));

            using SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", PathManager.SharedInstance().PathToPersistenceDatabase));
            conn.Open();
            SQLiteCommand command = conn.CreateCommand();
            string commandText = string.Format("select * from {0} where creatorLogin=@creatorLogin", TableName);
            command.CommandText = commandText;
            
            SQLiteParameter p1 = new SQLiteParameter("@creatorLogin", DbType.String);
            p1.Value = creatorLogin;
            command.Parameters.Add(p1);
            
            using SQLiteDataReader reader = command.ExecuteReader();
            while(reader.Read())
            {
                DataRow r1 = quizTable.NewRow();
                r1["recordNumber"] = reader.GetInt32(0);
                r1["uniqueID"] = reader.GetString(1);
                r1["quizName"] = reader.GetString(2);
                r1["quizXML"] = reader.GetString(3);
                r1["userLogin"] = reader.GetString(4);
                r1["creatorLogin"] = reader.GetString(5);
                r1["isActive"] = reader.GetBoolean(6);
                quizTable.Rows.Add(r1);
            }

            conn.Close();
            return quizTable;
        }
        
        
        /// <summary>
        /// Sets isActive on every row with the given uniqueID, converting the bool to 1 or 0 first.
        /// If no row matches, nothing changes and no error is raised, because the affected-row
        /// count from ExecuteNonQuery is ignored.
        /// </summary>
        public void UpdateActiveStateOfQuizWithUniqueID(string uniqueID, bool isActive)
        {
            using SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", PathManager.SharedInstance().PathToPersistenceDatabase));
            conn.Open();
            SQLiteCommand command = conn.CreateCommand();
            string commandText = string.Format("UPDATE {0} SET isActive=@isActive WHERE uniqueID=@uniqueID", TableName);
            command.CommandText = commandText;
            
            SQLiteParameter p1 = new SQLiteParameter("@isActive", DbType.String);
            p1.Value = Convert.ToUInt16(isActive);
            command.Parameters.Add(p1);           
            
            SQLiteParameter p2 = new SQLiteParameter("@uniqueID", DbType.String);
            p2.Value = uniqueID;
            command.Parameters.Add(p2);
            
            command.ExecuteNonQuery();
            conn.Close();
        }
        
        /// <summary>
        /// True when count(*) finds at least one row with exactly this quizName. Count(*) without
        /// grouping always returns a single row, so the loop runs once, and the count is read as
        /// Int16.
        /// </summary>
        public bool QuizWithNameAlreadyExists(string quizName)
        {
            bool doesExist= false;
            
            int numberOfQuizzesWithName = 0;
            SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", PathManager.SharedInstance().PathToPersistenceDatabase));
            conn.Open();
            SQLiteCommand command = conn.CreateCommand();
            string commandText = string.Format("select count(*) from {0} where quizName=@quizName", TableName);
            command.CommandText = commandText;
            
            SQLiteParameter p1 = new SQLiteParameter("@quizName", DbType.String);
            p1.Value = quizName;
            command.Parameters.Add(p1);
            
            SQLiteDataReader reader = command.ExecuteReader();
            while(reader.Read())
            {
                numberOfQuizzesWithName = reader.GetInt16(0);
            }
            
            if (numberOfQuizzesWithName > 0)
            {
                doesExist = true;
            }
            conn.Close();
            
            return doesExist;
        }

        /// <summary>
        /// Same count-based check as QuizWithNameAlreadyExists, keyed on uniqueID instead of
        /// quizName.
        /// </summary>
        public bool QuizWithUniqueIdAlreadyExists(string uniqueId)
        {
            bool doesExist = false;

            int numberOfQuizzesWithUniqueId = 0;
            SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", PathManager.SharedInstance().PathToPersistenceDatabase));
            conn.Open();
            SQLiteCommand command = conn.CreateCommand();
            string commandText = string.Format("select count(*) from {0} where uniqueID=@uniqueID", TableName);
            command.CommandText = commandText;

            SQLiteParameter p1 = new SQLiteParameter("@uniqueID", DbType.String);
            p1.Value = uniqueId;
            command.Parameters.Add(p1);

            SQLiteDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                numberOfQuizzesWithUniqueId = reader.GetInt16(0);
            }

            if (numberOfQuizzesWithUniqueId > 0)
            {
                doesExist = true;
            }
            conn.Close();

            return doesExist;
        }
    }
}
