/*
 * Reads quiz questions from a SQLite question table and turns the results into PWQuestion objects,
 * search hits and per-chapter counts; it also reads quiz descriptor XML into QuizInfoObject
 * summaries. Each query method opens its own connection to the database path from PathManager,
 * builds its SQL by string formatting with the table name from ObvalorDatabaseManager, reads rows,
 * and closes the connection, so no connection is shared between calls. Quiz building runs in a
 * fixed order: test map entries from ObvalorInfoManager pick random question ids, QuestionsWithIDs
 * loads those rows in random order, and AssignQuizRelativeQuestionNumbering numbers them from 1.
 * Row mapping depends on the column ordinals in QuestionTableColumns, and the search methods share
 * the SQL fragment builders CategoryComponentOfSearchStringWithCategories and
 * SearchConditionStringUsingQueryTerms.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data.SQLite;
using System.Text;
using System.Xml;

namespace obvalor
{
    /// <summary>
    /// Holds no instance state; all of its work is done through static methods that each manage
    /// their own connection.
    /// </summary>
    internal class QuestionDatabaseMiner
    {
        /// <summary>
        /// Zero-based ordinals of the question table's columns in the order SELECT * returns them.
        /// QuestionFromQuestionDatabaseRow reads every field by these numbers, so they must match
        /// the table's column order exactly; for example, the question text is read from ordinal 9
        /// and the deprecated flag would sit at 20.
        /// </summary>
        private enum QuestionTableColumns : int
        {
            idIndex = 0,
            db_identifierIndex = 1,
            uuidIndex = 2,
            asaqnumIndex = 3,
            lscIndex = 4,
            asachapterIndex = 5,
            topicnumberIndex = 6,
            categoryIndex = 7,
            faa_figureIndex = 8,
            questionIndex = 9,
            answerAIndex = 10,
            answerBIndex = 11,
            answerCIndex = 12,
            correctChoiceIndex = 13,
            referenceIndex = 14,
            explanationCommonToAllAnswerStemsIndex = 15,
            explanationAIndex = 16,
            explanationBIndex = 17,
            explanationCIndex = 18,
            explanationFigureIndex = 19,
            deprecatedIndex = 20,
        }

        public QuestionDatabaseMiner()
        {
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside one quoted SQL literal, e.g. it's
        /// becomes it''s. A null value is returned as null, which string.Format then renders as
        /// empty text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds, but does not open, a connection to the quiz database file that PathManager
        /// resolves for this name. The caller must call Open before use and is responsible for
        /// closing it.
        /// </summary>
        public static SQLiteConnection ConnectionToDatabaseWithName(string databasename)
        {
            string theQuizDatabasePath = PathManager.SharedInstance().PathForQuizDatabaseWithName(databasename);
            return new SQLiteConnection(string.Format("Data Source={0};Version=3;", theQuizDatabasePath));
        }

        /// <summary>
        /// Gives back a command bound to dbCnxn with its text already set; the connection must be
        /// open before the command is executed.
        /// </summary>
        public static SQLiteCommand SQLiteCommandWithSQLString_databaseConnection(string sqlstring, SQLiteConnection dbCnxn)
        {
            SQLiteCommand command = dbCnxn.CreateCommand();
            command.CommandText = sqlstring;
            return command;
        }

        /// <summary>
        /// Turns a list of category strings into one parenthesised OR group of substring matches.
        /// For example, ["Weather","Navigation"] becomes (category LIKE '%Weather%' OR category
        /// LIKE '%Navigation%'). An empty list yields (). Items are not trimmed, so " Navigation"
        /// keeps its leading space inside the pattern.
        /// </summary>
        public static string CategoryComponentOfSearchStringWithCategories(ArrayList categories)
        {
            ArrayList propertiesArrayList = new ArrayList();
            foreach (string category in categories)
            {
                propertiesArrayList.Add(string.Format("category LIKE '%{0}%'", EscapeSqlLiteral(category)));
            }

            // string.Join needs a typed array, so the ArrayList is copied into one first.
            string[] properties = new string[propertiesArrayList.Count];
            propertiesArrayList.CopyTo(properties, 0);

            string propertiesJoinedString = string.Join(" OR ", properties);

            return string.Format("({0})", propertiesJoinedString);
        }

        /// <summary>
        /// Writes 1, 2, 3, … into Quizqnum in the list's current order, so three questions get 1, 2
        /// and 3. Because QuestionsWithIDs returns rows in random order, the numbering follows that
        /// random order rather than the id order.
        /// </summary>
        public static void AssignQuizRelativeQuestionNumbering(ArrayList questions)
        {
            int quizqnum = 1;

            foreach (PWQuestion question in questions)
            {
                question.Quizqnum = quizqnum;
                quizqnum++;
            }
        }

        /// <summary>
        /// Builds a PWQuestion from the reader's current row, reading each column by its ordinal in
        /// QuestionTableColumns, so the query must select every column (SELECT *) in table order.
        /// </summary>
        public static PWQuestion QuestionFromQuestionDatabaseRow(SQLiteDataReader dr)
        {
            PWQuestion q = new PWQuestion();

            // asaqnum is stored as a number and read as a decimal, then turned into a string with
            // the current culture; a value of 12.5 becomes "12.5" under a culture that uses a
            // point as its decimal separator.
            q.Asaqnum = Convert.ToString(dr.GetDecimal((int)QuestionTableColumns.asaqnumIndex));

            q.RecordNumber = dr.GetInt32((int)QuestionTableColumns.idIndex);

            q.Smkc = dr.GetString((int)QuestionTableColumns.lscIndex);
            // Chapter and topic are read with GetValue and converted, so any stored type (integer
            // or text) ends up as its string form.
            q.Asachapter = Convert.ToString(dr.GetValue((int)QuestionTableColumns.asachapterIndex));
            q.Topicnumber = Convert.ToString(dr.GetValue((int)QuestionTableColumns.topicnumberIndex));
            q.Category = dr.GetString((int)QuestionTableColumns.categoryIndex);

            q.Faa_figure = dr.GetString((int)QuestionTableColumns.faa_figureIndex);
            // Only the displayed text fields (question, answers and explanations) pass through
            // placeholder replacement; figure names, reference and correct choice are kept exactly
            // as stored.
            q.Question = stringByReplacingFunkyCharactersInString(dr.GetString((int)QuestionTableColumns.questionIndex));
            q.AnswerA = stringByReplacingFunkyCharactersInString(dr.GetString((int)QuestionTableColumns.answerAIndex));
            q.AnswerB = stringByReplacingFunkyCharactersInString(dr.GetString((int)QuestionTableColumns.answerBIndex));
            q.AnswerC = stringByReplacingFunkyCharactersInString(dr.GetString((int)QuestionTableColumns.answerCIndex));
            q.CorrectChoice = dr.GetString((int)QuestionTableColumns.correctChoiceIndex);

            q.Reference = dr.GetString((int)QuestionTableColumns.referenceIndex);
            q.ExplanationCommonToAllAnswerStems = stringByReplacingFunkyCharactersInString(dr.GetString((int)QuestionTableColumns.explanationCommonToAllAnswerStemsIndex));
            q.ExplanationA = stringByReplacingFunkyCharactersInString(dr.GetString((int)QuestionTableColumns.explanationAIndex));
            q.ExplanationB = stringByReplacingFunkyCharactersInString(dr.GetString((int)QuestionTableColumns.explanationBIndex));
            q.ExplanationC = stringByReplacingFunkyCharactersInString(dr.GetString((int)QuestionTableColumns.explanationCIndex));
            q.ExplanationFigure = dr.GetString((int)QuestionTableColumns.explanationFigureIndex);

            // Per-user fields start blank so a freshly loaded question appears unmarked and
            // unanswered.
            q.MarkedStatus = 0;
            q.UserAnswer = "";
            q.UserAnnotation = "";

            // The row's db_identifier is what later identifies the question's source database on
            // the question and on search hits.
            q.SourceDatabaseFileName = dr.GetString((int)QuestionTableColumns.db_identifierIndex);
            q.ShuffleOrder = "123";
            return q;
        }

        // used by quizstart to present a chapter list of the qs available for this quiz
        // returns string dict w chapternum key, qs avail string val
        public static StringDictionary AvailableQuestionsPerChapterForQuiz(ObvalorQuiz quiz)
        {
            // Only quiz.Name is used; everything else comes from the test map looked up by that
            // name.
            return AvailableQuestionsPerChapterForQuizWithName(quiz.Name);
        }

        // used by quizstart to present a chapter list of the qs available for this quiz
        // returns string dict w chapternum key, qs avail string val
        public static StringDictionary AvailableQuestionsPerChapterForQuizWithName(string quizName)
        {
            // Keys are quiz chapter numbers as strings, and values are question counts as strings.
            StringDictionary chapter2numdict = new StringDictionary();

            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            using SQLiteConnection dbCnxn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", theQuestionDatabasePath));
            dbCnxn.Open();
            // Each test map entry describes one quiz chapter: which source database, source
            // chapter and categories it pulls from.
            ArrayList testMapEntries = ObvalorInfoManager.SharedInstance().TestMapEntriesForQuizWithName(quizName);

            foreach (TestMapEntry testMapEntry in testMapEntries)
            {
                string db_identifier = testMapEntry.PullsFromDbIdentifer;
                int chapternum = testMapEntry.ChapterNumber;
                int pullsFromChapterNumber = testMapEntry.PullsFromChapterNumber;
                // The comma-separated Category field becomes the OR group of category matches,
                // e.g. "A,B" gives (category LIKE '%A%' OR category LIKE '%B%').
                ArrayList catArrayList = new ArrayList(testMapEntry.Category.Split(','));
                string categoryComponentStatement = CategoryComponentOfSearchStringWithCategories(catArrayList);

                // The filter uses PullsFromChapterNumber, while the result is keyed by the quiz's
                // own ChapterNumber, so quiz chapter 3 can report the count of source chapter 7.
                // Deprecated rows are never counted.
                string sqlstatement = string.Format(
                    "SELECT COUNT(*) FROM {0} WHERE asachapter='{1}' AND db_identifier='{2}' AND {3} AND deprecated=0",
                    theQuestionsTableName, pullsFromChapterNumber, db_identifier, categoryComponentStatement);
                using SQLiteCommand dbCommand = dbCnxn.CreateCommand();
                dbCommand.CommandText = sqlstatement;

                using SQLiteDataReader dr = dbCommand.ExecuteReader();
                dr.Read();
                // COUNT(*) returns a single row, so one Read positions the reader on the count.
                int numItemsInChapter = dr.GetInt16(0);

                string chapterKey = Convert.ToString(chapternum);

                // If two entries share a ChapterNumber, the later entry's count replaces the
                // earlier one.
                chapter2numdict[chapterKey] = numItemsInChapter.ToString();
            }

            dbCnxn.Close();
            return chapter2numdict;
        }

        /// <summary>
        /// Counts non-deprecated questions in one source chapter and topic, filtered by the quiz's
        /// own category list rather than by any test map entry's categories. The source database
        /// identifier is looked up by quiz name.
        /// </summary>
        public static int NumberOfQuestionsAvailableForChapterNumber_TopicNumber_Quiz(int pullsFromChapterNumber, int topicNumber, ObvalorQuiz quiz)
        {
            ObvalorInfoManager infoInstance = ObvalorInfoManager.SharedInstance();

            string pullsFromdb_identifier = infoInstance.PullsFromDatabaseIdentifierForQuizName(quiz.Name);
            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            SQLiteConnection dbCnxn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", theQuestionDatabasePath));
            dbCnxn.Open();
            ArrayList catsForQuiz = quiz.QuestionCategories;
            string sqlcategorycomponentstatement = CategoryComponentOfSearchStringWithCategories(catsForQuiz);
            string sqlstatement = string.Format(
                "SELECT COUNT(*) FROM {0} WHERE db_identifier='{1}' AND  asachapter='{2}' AND topicnumber='{3}' AND {4} AND deprecated=0",
                theQuestionsTableName, pullsFromdb_identifier, pullsFromChapterNumber, topicNumber, sqlcategorycomponentstatement);
            SQLiteCommand dbCommand = dbCnxn.CreateCommand();
            dbCommand.CommandText = sqlstatement;

            SQLiteDataReader dr = dbCommand.ExecuteReader();
            dr.Read();
            int numItemsInChapter = dr.GetInt32(0);

            dbCnxn.Close();
            return numItemsInChapter;
        }

        /// <summary>
        /// Expands the placeholder tokens stored in question text into display characters. A pipe
        /// becomes a CRLF line break and each __name__ token becomes the character held in the
        /// matching local, e.g. "5__degrees__|x" becomes 5, that character, a line break, then x. A
        /// null input gives an empty string, because the StringBuilder starts empty.
        /// </summary>
        public static string stringByReplacingFunkyCharactersInString(string stringWithFunkyChars)
        {
            string __degrees__ = "\u00b0";
            string __bullet__ = "\u2022";
            string __plusminus__ = "\u00b1";
            string __division__ = "\u00f7";
            string __sect__ = "\u00a7";
            string __onehalf__ = "\u00bd";
            string __delta__ = "\u2206";

            StringBuilder stringToReturnWithPlaceholdersForFunkyChars = new StringBuilder(stringWithFunkyChars);

            // The pipe is replaced before the named tokens; none of the tokens contain a pipe, so
            // the order of these replacements does not change the result.
            stringToReturnWithPlaceholdersForFunkyChars.Replace("|", "\r\n");
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__degrees__", __degrees__);
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__bullet__", __bullet__);
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__ampersand__", "&");
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__plusminus__", __plusminus__);
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__division__", __division__);
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__sect__", __sect__);
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__onehalf__", __onehalf__);
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__quote__", "'");
            stringToReturnWithPlaceholdersForFunkyChars.Replace("__delta__", __delta__);

            return stringToReturnWithPlaceholdersForFunkyChars.ToString();
        }

        /// <summary>
        /// Builds a full quiz from its stored test map. Each entry contributes up to its
        /// NumQuestions random ids, the rows are then loaded in random order, and the questions are
        /// numbered from 1.
        /// </summary>
        public static ArrayList QuestionsForQuizWithName(string quizName)
        {
            ArrayList questionIds = QuestionIDsForQuizWithTestMapEntries(ObvalorInfoManager.SharedInstance().TestMapEntriesForQuizWithName(quizName));

            // Writes each chosen id to the console; the id list itself is not changed.
            foreach (int id in questionIds)
            {
                Console.WriteLine(string.Format("id={0}", id));
            }

            ArrayList questionsArrayList = QuestionsWithIDs(questionIds);

            AssignQuizRelativeQuestionNumbering(questionsArrayList);

            return questionsArrayList;
        }

        /// <summary>
        /// Same pipeline as QuestionsForQuizWithName, except that per-chapter question counts come
        /// from testMap and optional topic filters come from topicsMap instead of from each entry's
        /// NumQuestions.
        /// </summary>
        public static ArrayList QuestionsForQuizWithNameUsingCustomTestMap_TopicsMap(string quizName, DRARONIAStringDictionary testMap, DRARONIAStringDictionary topicsMap)
        {
            ObvalorInfoManager infoManager = ObvalorInfoManager.SharedInstance();

            ArrayList questionIds = QuestionIDsForQuizWithTestMapEntries_testMap_topicsMap(infoManager.TestMapEntriesForQuizWithName(quizName), testMap, topicsMap);
            ArrayList questionsArrayList = QuestionsWithIDs(questionIds);
            AssignQuizRelativeQuestionNumbering(questionsArrayList);

            return questionsArrayList;
        }

        /// <summary>
        /// Loads full question rows for the given ids with a single IN query. The list must contain
        /// only boxed ints, because it is copied into an int array.
        /// </summary>
        public static ArrayList QuestionsWithIDs(ArrayList questionIDs)
        {
            ArrayList questionsArrayList = new ArrayList();
            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            string cnxn = string.Format("Data Source={0};Version=3;", theQuestionDatabasePath);
            int[] idsArray = new int[questionIDs.Count];
            questionIDs.CopyTo(idsArray, 0);
            // Ids 4, 9 and 15 become the text (4, 9, 15) for the IN clause; an empty list becomes
            // ().
            string theWHEREINstatementFriendlyIndexString = string.Format("({0})", string.Join<int>(", ", idsArray));

            SQLiteConnection dbCnxn = new SQLiteConnection(cnxn);
            dbCnxn.Open();

            // ORDER BY RANDOM() means the result order is unrelated to the order of questionIDs,
            // and an id listed twice still matches its row only once, so the result can be shorter
            // than the id list.
            SQLiteDataReader dr = SQLiteCommandWithSQLString_databaseConnection(
                string.Format("SELECT * FROM {0} WHERE id IN {1} order by RANDOM()", theQuestionsTableName, theWHEREINstatementFriendlyIndexString), dbCnxn).ExecuteReader();

            while (dr.Read())
            {
                PWQuestion q = QuestionFromQuestionDatabaseRow(dr);
                questionsArrayList.Add(q);
            }

            dbCnxn.Close();

            return questionsArrayList;
        }

        /// <summary>
        /// Returns null when no row has this id.
        /// </summary>
        public static PWQuestion QuestionWithID(int id)
        {
            PWQuestion q = null;
            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            string cnxn = string.Format("Data Source={0};Version=3;", theQuestionDatabasePath);
            SQLiteConnection dbCnxn = new SQLiteConnection(cnxn);
            dbCnxn.Open();

            SQLiteDataReader r = SQLiteCommandWithSQLString_databaseConnection(
                string.Format("SELECT * FROM {0} WHERE id='{1}'", theQuestionsTableName, id), dbCnxn).ExecuteReader();

            // If more than one row matched, the question from the last row read is returned.
            while (r.Read())
            {
                q = QuestionFromQuestionDatabaseRow(r);
            }

            dbCnxn.Close();

            return q;
        }

        // INPUT:  dict with query terms (chapter number, category, etc)
        // RETURNS: an arraylist of QuestionSearchHit objects
        public static ArrayList SearchHitsForDatabaseIdentifier_MatchingSearchTerms(string db_identifier, StringDictionary queryTerms)
        {
            // Returns one hit per non-deprecated row in this source database that meets every
            // supplied query term; with no usable terms it returns every non-deprecated row in
            // that database.
            ArrayList searchHitsArrayList = new ArrayList();

            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            string connectionString = string.Format("Data Source={0};Version=3;", theQuestionDatabasePath);
            SQLiteConnection dbCnxn = new SQLiteConnection(connectionString);
            dbCnxn.Open();

            string sqlstatement = string.Format("SELECT asaqnum,id FROM {0} WHERE db_identifier='{1}' AND deprecated=0", theQuestionsTableName, db_identifier);
            string searchConditionString = SearchConditionStringUsingQueryTerms(queryTerms);
            // The condition string is empty or begins with " AND ", so it can be appended after
            // the fixed WHERE clause without further joining.
            if (searchConditionString.Length > 0)
            {
                sqlstatement += string.Format(" {0}", searchConditionString);
            }
            SQLiteDataReader dr = SQLiteCommandWithSQLString_databaseConnection(sqlstatement, dbCnxn).ExecuteReader();

            while (dr.Read())
            {
                // Column 1 is id and column 0 is asaqnum; the constructor takes the record number
                // first, then asaqnum.
                QuestionSearchHit hit = new QuestionSearchHit(Convert.ToString(dr.GetValue(1)), Convert.ToString(dr.GetDecimal(0)), db_identifier);
                searchHitsArrayList.Add(hit);
            }

            dbCnxn.Close();
            return searchHitsArrayList;
        }

        /// <summary>
        /// Returns hits for one source chapter whose category matches any item in the list. When
        /// shouldExcludeFigs is set, a row qualifies only if both its faa_figure and
        /// explanationFigure columns are empty strings.
        /// </summary>
        public static ArrayList SearchHitsForDatabaseIdentifier_ChapterNumber_Categories_ShouldExcludeFigs(string db_identifier, int chapterNumber, ArrayList categories, bool shouldExcludeFigs)
        {
            ArrayList searchHitsArrayList = new ArrayList();

            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            string connectionString = string.Format("Data Source={0};Version=3;", theQuestionDatabasePath);
            SQLiteConnection dbCnxn = new SQLiteConnection(connectionString);
            dbCnxn.Open();

            string categoryComponentStatement = CategoryComponentOfSearchStringWithCategories(categories);

            string sqlstatement = string.Format("SELECT asaqnum,id FROM {0} WHERE db_identifier='{1}' AND asachapter='{2}' AND {3} AND deprecated=0", theQuestionsTableName, db_identifier, chapterNumber, categoryComponentStatement);
            if (shouldExcludeFigs)
            {
                sqlstatement += " AND faa_figure = '' AND explanationFigure = ''";
            }
            SQLiteDataReader dr = SQLiteCommandWithSQLString_databaseConnection(sqlstatement, dbCnxn).ExecuteReader();

            while (dr.Read())
            {
                QuestionSearchHit hit = new QuestionSearchHit(Convert.ToString(dr.GetValue(1)), Convert.ToString(dr.GetDecimal(0)), db_identifier);

                searchHitsArrayList.Add(hit);
            }

            dbCnxn.Close();
            return searchHitsArrayList;
        }

        /// <summary>
        /// Filters by asaqnum in C# after reading every non-deprecated row of the database, using
        /// inclusive bounds. With start 10 and end 12, rows numbered 10, 11.5 and 12 are kept and
        /// 12.1 is skipped.
        /// </summary>
        public static ArrayList SearchHitsWithQuestionNumbersRangingFromStartNumber_toEndNumber_forDatabaseIdentifier(float startQuestionNumber, float endQuestionNumber, string db_identifier)
        {
            ArrayList searchHitsArrayList = new ArrayList();

            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            string connectionString = string.Format("Data Source={0};Version=3;", theQuestionDatabasePath);
            SQLiteConnection dbCnxn = new SQLiteConnection(connectionString);
            dbCnxn.Open();

            SQLiteCommand dbCommand = SQLiteCommandWithSQLString_databaseConnection(
                string.Format(
                    "SELECT asaqnum, id FROM {0} WHERE db_identifier='{1}' AND deprecated=0",
                    theQuestionsTableName,
                    db_identifier), dbCnxn);

            SQLiteDataReader dr = dbCommand.ExecuteReader();

            while (dr.Read())
            {
                string asaqnumString = Convert.ToString(dr.GetDecimal(0));
                string id = Convert.ToString(dr.GetValue(1));

                // The string was produced by Convert.ToString under the current culture, and
                // float.Parse reads it back with the same culture.
                float asaqnum = float.Parse(asaqnumString);

                if (asaqnum >= startQuestionNumber && asaqnum <= endQuestionNumber)
                {
                    QuestionSearchHit hit = new QuestionSearchHit(id, asaqnumString, db_identifier);
                    searchHitsArrayList.Add(hit);
                }
            }

            dbCnxn.Close();
            return searchHitsArrayList;
        }

        /// <summary>
        /// Concatenates the per-database results in the order the identifiers are given; an
        /// identifier listed twice contributes its hits twice.
        /// </summary>
        public static ArrayList SearchHitsFromDatabasesMatchingSearchTerms(ArrayList databaseIdentifiers, StringDictionary queryTerms)
        {
            ArrayList searchHitsArrayList = new ArrayList();
            foreach (string databaseIdentifier in databaseIdentifiers)
            {
                ArrayList searchHitsFromCurrentDatabase = SearchHitsForDatabaseIdentifier_MatchingSearchTerms(databaseIdentifier, queryTerms);
                searchHitsArrayList.AddRange(searchHitsFromCurrentDatabase);
            }
            return searchHitsArrayList;
        }

        /// <summary>
        /// Collects random question ids for each test map entry using one shared connection. The
        /// ids stay grouped by entry in entry order; randomising their final order is left to
        /// QuestionsWithIDs.
        /// </summary>
        public static ArrayList QuestionIDsForQuizWithTestMapEntries(ArrayList testMapEntries)
        {
            ArrayList ids = new ArrayList();
            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            string cnxn = string.Format("Data Source={0};Version=3;", theQuestionDatabasePath);
            SQLiteConnection theDBCnxn = new SQLiteConnection(cnxn);
            theDBCnxn.Open();

            foreach (TestMapEntry testMapEntry in testMapEntries)
            {
                string db_identifier = testMapEntry.PullsFromDbIdentifer;
                int pullsFromChapterNumber = testMapEntry.PullsFromChapterNumber;
                string testmapcategory = testMapEntry.Category;
                ArrayList catArrayList = new ArrayList(testmapcategory.Split(','));

                string categoryComponentStatement = CategoryComponentOfSearchStringWithCategories(catArrayList);

                // Serves as the LIMIT, so a chapter with fewer matching rows simply contributes
                // fewer ids.
                int numQuestionsNeededForThisChapter = testMapEntry.NumQuestions;

                SQLiteCommand dbCommand = SQLiteCommandWithSQLString_databaseConnection(
                    string.Format(
                        "SELECT id FROM {0} WHERE asachapter='{1}' AND db_identifier='{2}' AND {3} AND deprecated=0 order by RANDOM() limit {4}",
                        theQuestionsTableName,
                        pullsFromChapterNumber,
                        db_identifier,
                        categoryComponentStatement,
                        numQuestionsNeededForThisChapter), theDBCnxn);

                SQLiteDataReader dr = dbCommand.ExecuteReader();

                // Each row holds only the id column, which is read as a 32-bit integer so it can
                // later be copied into QuestionsWithIDs' int array.
                while (dr.Read())
                {
                    int insertObject = dr.GetInt32(0);

                    ids.Add(insertObject);
                }
            }

            theDBCnxn.Close();
            return ids;
        }

        /// <summary>
        /// Works like QuestionIDsForQuizWithTestMapEntries, but takes each entry's question count
        /// from testMap and an optional topic from topicsMap, both keyed by the quiz chapter number
        /// as a string. The combined id list is passed through ArrayListAdditions.Shuffle before it
        /// is returned.
        /// </summary>
        public static ArrayList QuestionIDsForQuizWithTestMapEntries_testMap_topicsMap(
            ArrayList testMapEntries,
            DRARONIAStringDictionary testMap,
            DRARONIAStringDictionary topicsMap)
        {
            ArrayList ids = new ArrayList();
            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            SQLiteConnection theDBCnxn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", theQuestionDatabasePath));
            theDBCnxn.Open();

            foreach (TestMapEntry testMapEntry in testMapEntries)
            {
                string db_identifier = testMapEntry.PullsFromDbIdentifer;
                int chapternum = testMapEntry.ChapterNumber;
                int pullsFromChapterNumber = testMapEntry.PullsFromChapterNumber;
                string chapter_num_str = Convert.ToString(chapternum);
                ArrayList catArrayList = new ArrayList(testMapEntry.Category.Split(','));
                string catComponentOfStatement = CategoryComponentOfSearchStringWithCategories(catArrayList);

                // A missing or null count converts to 0, which produces LIMIT 0 and so adds no ids
                // for that chapter. For example, a testMap entry of "3" → "5" asks for up to 5
                // questions from the source chapter behind quiz chapter 3.
                int numQuestionsNeededForThisChapter = Convert.ToInt32(testMap[chapter_num_str]);

                int topicNumberForChapterNumber = 0;
                // Without a topics map every chapter is pulled across all its topics.
                if (topicsMap != null)
                {
                    topicNumberForChapterNumber = Convert.ToInt32(topicsMap[chapter_num_str]);
                }

                string sqlstatementstring = "";
                // Topic 0 means no topic filter; any other value adds a topicnumber match to the
                // same query.
                if (topicNumberForChapterNumber == 0)
                {
                    sqlstatementstring = string.Format(
                        "SELECT id FROM {0} WHERE asachapter='{1}' AND db_identifier='{2}' AND {3} AND deprecated=0 order by RANDOM() limit {4}",
                        theQuestionsTableName,
                        pullsFromChapterNumber,
                        db_identifier,
                        catComponentOfStatement,
                        numQuestionsNeededForThisChapter);
                }
                else
                {
                    sqlstatementstring = string.Format(
                        "SELECT id FROM {0} WHERE asachapter='{1}' AND topicnumber='{2}' AND db_identifier='{3}' AND {4} AND deprecated=0 order by RANDOM() limit {5}",
                        theQuestionsTableName,
                        pullsFromChapterNumber,
                        topicNumberForChapterNumber,
                        db_identifier,
                        catComponentOfStatement,
                        numQuestionsNeededForThisChapter);
                }

                SQLiteDataReader dr = SQLiteCommandWithSQLString_databaseConnection(sqlstatementstring, theDBCnxn).ExecuteReader();

                while (dr.Read())
                {
                    int insertObject = dr.GetInt32(0);
                    ids.Add(insertObject);
                }
            }

            theDBCnxn.Close();

            ArrayListAdditions.Shuffle(ref ids);
            return ids;
        }

        /// <summary>
        /// Looks up a question's asaqnum by record id within one source database and returns it in
        /// the same string form that QuestionFromQuestionDatabaseRow produces.
        /// </summary>
        public static string AsaqnumWithRecordNumber_ForDatabaseIdentifier(string recordNumber, string db_identifier)
        {
            string theQuestionDatabasePath = PathManager.SharedInstance().PathToQuestionsDatabase;
            string theQuestionsTableName = ObvalorDatabaseManager.QuestionsTableName();
            SQLiteConnection theDBCnxn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", theQuestionDatabasePath));
            theDBCnxn.Open();

            SQLiteDataReader dr = SQLiteCommandWithSQLString_databaseConnection(
                string.Format(
                    "SELECT asaqnum FROM {0} WHERE id='{1}' AND db_identifier='{2}'", theQuestionsTableName, recordNumber, db_identifier), theDBCnxn).ExecuteReader();
            // The id and db_identifier pair is expected to match a row, so the reader is read once
            // and its first row is used.
            dr.Read();
            string asaqnumAsString = Convert.ToString(dr.GetDecimal(0));
            theDBCnxn.Close();
            return asaqnumAsString;
        }

        /// <summary>
        /// Builds a chain of " AND condition" fragments from the recognised keys, in a fixed order
        /// and skipping keys that are missing or empty. For example, {category: "Weather",
        /// asachapter: "4"} gives " AND category LIKE '%Weather%' AND asachapter = '4'".
        /// StringDictionary keys are case-insensitive, and a missing key reads as null.
        /// </summary>
        public static string SearchConditionStringUsingQueryTerms(StringDictionary queryTerms)
        {
            string searchConditionString = "";

            // WELVALIXQnum
            string asaqnum = queryTerms["asaqnum"];
            if (asaqnum != null && asaqnum.Length > 0)
            {
                searchConditionString += " AND ";
                searchConditionString += string.Format("asaqnum LIKE '%{0}%'", EscapeSqlLiteral(asaqnum));
            }

            // Category
            string category = queryTerms["category"];
            if (category != null && category.Length > 0)
            {
                searchConditionString += " AND ";
                searchConditionString += string.Format("category LIKE '%{0}%'", EscapeSqlLiteral(category));
            }

            // chapter
            string chapter = queryTerms["asachapter"];
            // Chapter is matched exactly, while the other text terms are matched as substrings.
            if (chapter != null && chapter.Length > 0)
            {
                searchConditionString += " AND ";
                searchConditionString += string.Format("asachapter = '{0}'", EscapeSqlLiteral(chapter));
            }

            // question
            string question = queryTerms["question"];
            if (question != null && question.Length > 0)
            {
                searchConditionString += " AND ";
                searchConditionString += string.Format("question LIKE '%{0}%'", EscapeSqlLiteral(question));
            }

            // figure
            string figureString = queryTerms["faa_figure"];
            if (figureString != null && figureString.Length > 0)
            {
                searchConditionString += " AND ";
                searchConditionString += string.Format("faa_figure LIKE '%{0}%'", EscapeSqlLiteral(figureString));
            }

            // answer choice
            string answerChoiceString = queryTerms["answerchoice"];
            // The three answer matches are wrapped in parentheses so their ORs stay grouped and do
            // not loosen the preceding ANDs.
            if (answerChoiceString != null && answerChoiceString.Length > 0)
            {
                answerChoiceString = EscapeSqlLiteral(answerChoiceString);
                searchConditionString += " AND ";
                searchConditionString += string.Format("(answerA LIKE '%{0}%'", answerChoiceString);
                searchConditionString += " OR ";
                searchConditionString += string.Format("answerB LIKE '%{0}%'", answerChoiceString);
                searchConditionString += " OR ";
                searchConditionString += string.Format("answerC LIKE '%{0}%')", answerChoiceString);
            }

            // explanation
            string explanation = queryTerms["explanation"];
            // Likewise grouped, so a hit in any one of the four explanation columns satisfies this
            // term.
            if (explanation != null && explanation.Length > 0)
            {
                explanation = EscapeSqlLiteral(explanation);
                searchConditionString += " AND ";
                searchConditionString += string.Format("(explanationCommonToAllAnswerStems LIKE '%{0}%'", explanation);
                searchConditionString += " OR ";
                searchConditionString += string.Format("explanationA LIKE '%{0}%'", explanation);
                searchConditionString += " OR ";
                searchConditionString += string.Format("explanationB LIKE '%{0}%'", explanation);
                searchConditionString += " OR ";
                searchConditionString += string.Format("explanationC LIKE '%{0}%')", explanation);
            }

            // smkc sc lsc
            string smkc = queryTerms["smkc"];
            // The smkc term searches the lsc column, the same column that
            // QuestionFromQuestionDatabaseRow stores into Smkc.
            if (smkc != null && smkc.Length > 0)
            {
                searchConditionString += " AND ";
                searchConditionString += string.Format("lsc LIKE '%{0}%'", EscapeSqlLiteral(smkc));
            }

            // exclude questions with figures
            bool shouldExcludedQuestionsWithFigures = Convert.ToBoolean(queryTerms["exclude_questions_with_figures"]);
            // Convert.ToBoolean turns a missing (null) value into false and accepts "true" or
            // "false" in any letter case; any other text throws a FormatException.
            if (shouldExcludedQuestionsWithFigures)
            {
                searchConditionString += " AND ";
                searchConditionString += "faa_figure = '' AND explanationFigure = ''";
            }

            return searchConditionString;
        }
    }

    /// <summary>
    /// A lightweight reference to one question row, holding its id, asaqnum and source database
    /// identifier as strings rather than loading the full question.
    /// </summary>
    public class QuestionSearchHit
    {
        private string asaqnum;
        private string recordNumberAsString;
        private string sourceDatabaseFileName;

        public QuestionSearchHit()
        {
        }

        /// <summary>
        /// Parameter order is record number, then asaqnum, then source database, which is the order
        /// the search methods pass them in.
        /// </summary>
        public QuestionSearchHit(string recordNumberAsString, string asaqnum, string sourceDatabaseFileName)
        {
            RecordNumberAsString = recordNumberAsString;
            Asaqnum = asaqnum;
            SourceDatabaseFileName = sourceDatabaseFileName;
        }

        public string Asaqnum
        {
            get { return asaqnum; }
            set { asaqnum = value; }
        }

        public string RecordNumberAsString
        {
            get { return recordNumberAsString; }
            set { recordNumberAsString = value; }
        }

        public string SourceDatabaseFileName
        {
            get { return sourceDatabaseFileName; }
            set { sourceDatabaseFileName = value; }
        }

        /// <summary>
        /// Formats a hit such as "rn = 42, asaqnum = 12.5, db = core".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "rn = {0}, asaqnum = {1}, db = {2}",
                RecordNumberAsString,
                Asaqnum,
                SourceDatabaseFileName);
        }
    }

    /// <summary>
    /// Reads quiz descriptor XML, whose root carries quiz attributes and whose questionsUsed/q
    /// children name the databases questions came from.
    /// </summary>
    public class QuizDescriptorUtilities
    {
        public QuizDescriptorUtilities()
        {
        }

        /// <summary>
        /// Returns each distinct db attribute found on questionsUsed/q elements under the root.
        /// Every such q element must carry a db attribute, or reading its Value throws a
        /// NullReferenceException.
        /// </summary>
        public static ArrayList DatabaseNamesFromQuizDescriptor(string quizDescriptorXML)
        {
            ArrayList storedDatabaseNamesArrayList = new ArrayList();
            XmlDocument x = new XmlDocument();
            x.InnerXml = quizDescriptorXML;
            XmlElement root = x.DocumentElement;

            XmlNodeList questionsNodes = root.SelectNodes("questionsUsed/q");

            Hashtable databaseNamesHashtable = new Hashtable();

            foreach (XmlNode questionNode in questionsNodes)
            {
                string this_databaseName = questionNode.Attributes["db"].Value;
                // Using the names as Hashtable keys removes duplicates, so ten questions from two
                // databases yield two names.
                databaseNamesHashtable[this_databaseName] = 1;
            }

            // Hashtable key order is not defined, so the order of the names may vary.
            storedDatabaseNamesArrayList.AddRange(databaseNamesHashtable.Keys);
            return storedDatabaseNamesArrayList;
        }

        /// <summary>
        /// Joins the distinct database names with ", ", e.g. "core, extra"; it parses the XML again
        /// on each call.
        /// </summary>
        public static string DatabaseNamesStringFromQuizDescriptor(string quizDescriptorXML)
        {
            ArrayList databaseNamesArrayList = DatabaseNamesFromQuizDescriptor(quizDescriptorXML);
            string[] databaseNamesArray = new string[databaseNamesArrayList.Count];
            databaseNamesArrayList.CopyTo(databaseNamesArray, 0);
            return string.Join(", ", databaseNamesArray);
        }

        /// <summary>
        /// Builds a QuizInfoObject from the descriptor root's attributes. The name, userDefinedName
        /// and uniqueID attributes must be present, while every other attribute is optional and
        /// defaults to an empty string (or false for isCustomQuiz).
        /// </summary>
        public static QuizInfoObject QuizInfoObjectFromQuizDescriptor(string quizDescriptorXML)
        {
            XmlDocument x = new XmlDocument();
            x.InnerXml = quizDescriptorXML;
            XmlNode root = x.DocumentElement;

            string name = root.Attributes["name"].Value;
            string userDefinedName = root.Attributes["userDefinedName"].Value;
            // A non-empty userDefinedName takes priority; otherwise the built-in name is shown.
            string displayName = userDefinedName.Length > 0 ? userDefinedName : name;
            string uniqueID = root.Attributes["uniqueID"].Value;

            string minutesAllowed = "";
            if (root.Attributes["minutesAllowed"] != null)
            {
                minutesAllowed = root.Attributes["minutesAllowed"].Value;
            }

            string numberOfQuestions = "";
            if (root.Attributes["numberOfQuestions"] != null)
            {
                numberOfQuestions = root.Attributes["numberOfQuestions"].Value;
            }

            string testDate = "";
            if (root.Attributes["testDate"] != null)
            {
                testDate = root.Attributes["testDate"].Value;
            }

            string scoreAsPercentage = "";
            if (root.Attributes["scoreAsPercentage"] != null)
            {
                scoreAsPercentage = root.Attributes["scoreAsPercentage"].Value;
            }

            string timeTakenAsHMS = "";
            if (root.Attributes["timeTakenAsHMS"] != null)
            {
                timeTakenAsHMS = root.Attributes["timeTakenAsHMS"].Value;
            }

            bool isCustomQuiz = false;
            if (root.Attributes["isCustomQuiz"] != null)
            {
                // bool.Parse accepts only "true" or "false" in any letter case; any other text
                // throws a FormatException.
                isCustomQuiz = bool.Parse(root.Attributes["isCustomQuiz"].Value);
            }

            string studentLogin = "";
            if (root.Attributes["studentLogin"] != null)
            {
                studentLogin = root.Attributes["studentLogin"].Value;
            }

            string creatorLogin = "";
            if (root.Attributes["creatorLogin"] != null)
            {
                creatorLogin = root.Attributes["creatorLogin"].Value;
            }

            // QuizWasOpenedMoreThanOnce and PerformanceChartItems are not set here, so they stay
            // false and null.
            QuizInfoObject quizInfoObject = new QuizInfoObject();
            quizInfoObject.DisplayName = displayName;
            quizInfoObject.UniqueID = uniqueID;
            quizInfoObject.MinutesAllowed = minutesAllowed;
            quizInfoObject.NumberOfQuestions = numberOfQuestions;
            quizInfoObject.ScoreAsPercentage = scoreAsPercentage;
            quizInfoObject.TestDate = testDate;
            // The database list is produced by a second parse of the same XML.
            quizInfoObject.QuestionDatabaseFileNamesString = DatabaseNamesStringFromQuizDescriptor(quizDescriptorXML);
            quizInfoObject.TimeTakenAsHMS = timeTakenAsHMS;
            quizInfoObject.IsCustomQuiz = isCustomQuiz;
            quizInfoObject.StudentLogin = studentLogin;
            quizInfoObject.CreatorLogin = creatorLogin;

            return quizInfoObject;
        }
    }

    /// <summary>
    /// A plain data holder for one quiz's summary; its only logic is in the property accessors,
    /// which simply store and return values.
    /// </summary>
    public class QuizInfoObject
    {
        // from quiz descriptor to dict
        private string displayName;
        private string uniqueID;
        private string testDate;
        private string scoreAsPercentage;
        private string questionDatabaseFileNamesString;
        private string timeTakenAsHMS;
        private string minutesAllowed;
        private string numberOfQuestions;
        private bool isCustomQuiz;
        private string studentLogin;
        private string creatorLogin;
        /// <summary>
        /// No method in this file sets this flag; it stays false until a caller assigns it.
        /// </summary>
        private bool quizWasOpenedMoreThanOnce;
        /// <summary>
        /// Stays null until a caller assigns a list; QuizInfoObjectFromQuizDescriptor does not fill
        /// it.
        /// </summary>
        private ArrayList performanceChartItems;

        public QuizInfoObject()
        {
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public string UniqueID
        {
            get { return uniqueID; }
            set { uniqueID = value; }
        }

        public string TestDate
        {
            get { return testDate; }
            set { testDate = value; }
        }

        public string ScoreAsPercentage
        {
            get { return scoreAsPercentage; }
            set { scoreAsPercentage = value; }
        }

        public string QuestionDatabaseFileNamesString
        {
            get { return questionDatabaseFileNamesString; }
            set { questionDatabaseFileNamesString = value; }
        }

        public string TimeTakenAsHMS
        {
            get { return timeTakenAsHMS; }
            set { timeTakenAsHMS = value; }
        }

        public string MinutesAllowed
        {
            get { return minutesAllowed; }
            set { minutesAllowed = value; }
        }

        public string NumberOfQuestions
        {
            get { return numberOfQuestions; }
            set { numberOfQuestions = value; }
        }

        public bool IsCustomQuiz
        {
            get { return isCustomQuiz; }
            set { isCustomQuiz = value; }
        }

        public string StudentLogin
        {
            get { return studentLogin; }
            set { studentLogin = value; }
        }

        public string CreatorLogin
        {
            get { return creatorLogin; }
            set { creatorLogin = value; }
        }

        public bool QuizWasOpenedMoreThanOnce
        {
            get { return quizWasOpenedMoreThanOnce; }
            set { quizWasOpenedMoreThanOnce = value; }
        }

        public ArrayList PerformanceChartItems
        {
            get { return performanceChartItems; }
            set { performanceChartItems = value; }
        }
    }
}
