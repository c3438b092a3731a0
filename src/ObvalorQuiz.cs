/*
 * Holds one quiz or study session: its identity, timing, chapter maps and the ordered list of
 * PWQuestion objects in use, and derives counts, elapsed time and a percentage score from those
 * questions. Three pairs of methods turn the quiz into an XML descriptor and back: plain, graded
 * (adds times and answers) and study session (adds answers and annotations). Each reader starts
 * from the quiz ObvalorInfoManager returns for the stored name, reloads every question by record
 * number through QuestionDatabaseMiner, reapplies any stored shuffle order, then renumbers the
 * questions and rebuilds TestMap. Counts are recomputed on each read, and callers raise the change
 * events themselves through the Fire methods.
 */
using System;
using System.Collections;

using System.Collections.Specialized;
using System.Xml;

using System.Globalization;

namespace obvalor
{
    [Serializable]
    public class ObvalorQuiz
    {
        /// <summary>
        /// Fresh GUID string per session, assigned by the Initialize methods.
        /// </summary>
        private string uniqueID;
        private string userDefinedName;
        private string name;
        /// <summary>
        /// Time limit used to compute ExpireTime at quiz start and written to every descriptor.
        /// </summary>
        private int minutesAllowed;

        /// <summary>
        /// StartTime, StopTime and ExpireTime feed timeTakenAsHMS; StartTime also gives TestDate.
        /// </summary>
        private DateTime startTime;
        private DateTime stopTime;
        private DateTime expireTime;
        private ArrayList questionCategories;
        /// <summary>
        /// PWQuestion objects in quiz order; every count, score and descriptor walks this list, so
        /// it must be set before any of them is read.
        /// </summary>
        private ArrayList questionsUsed;

        /// <summary>
        /// Chapter number string to question count string, as built by
        /// TestMapForCustomQuizWithQuestions; its Count also sets how many chapters that method
        /// reports.
        /// </summary>
        private DRARONIAStringDictionary testMap;
        /// <summary>
        /// Chapter number string to chapter title, read by OrderedChapterTitleInfoDicts.
        /// </summary>
        private DRARONIAStringDictionary subjectsMap;

        private bool isCustomQuiz;
        private string studentLogin;
        private string creatorLogin;

        /// <summary>
        /// The lists and maps stay null here, so NumberOfQuestions, the descriptors and ToString
        /// throw until QuestionsUsed is assigned, for example by InitializeForQuizSession.
        /// </summary>
        public ObvalorQuiz ()
        {
            IsCustomQuiz = true;
            CreatorLogin = "singleuser";
        }

        /// <summary>
        /// The ArrayList and dictionary fields copy references, not contents, so both quizzes share
        /// one question list and changing an answer through either is seen by both. Event
        /// subscribers are not copied.
        /// </summary>
        public ObvalorQuiz (ObvalorQuiz existingObvalorQuiz)
        {
            uniqueID = existingObvalorQuiz.uniqueID;
            userDefinedName = existingObvalorQuiz.userDefinedName;
            name = existingObvalorQuiz.name;
            minutesAllowed = existingObvalorQuiz.minutesAllowed;
            startTime = existingObvalorQuiz.startTime;
            stopTime = existingObvalorQuiz.stopTime;
            expireTime = existingObvalorQuiz.expireTime;
            questionCategories = existingObvalorQuiz.questionCategories;
            questionsUsed = existingObvalorQuiz.questionsUsed;
            testMap = existingObvalorQuiz.testMap;
            subjectsMap = existingObvalorQuiz.subjectsMap;

            IsCustomQuiz = existingObvalorQuiz.IsCustomQuiz;
            StudentLogin = existingObvalorQuiz.StudentLogin;
            CreatorLogin = existingObvalorQuiz.CreatorLogin;

        }

        /// <summary>
        /// Recounted on each read from QuestionsUsed.
        /// </summary>
        public int NumberOfQuestions
        {
            get
            {
                return this.QuestionsUsed.Count;
            }
        }

        /// <summary>
        /// Walks the whole question list on each read.
        /// </summary>
        public int NumberOfQuestionsAnswered
        {
            get
            {
                return this.numberOfQuestionsAnswered();
            }
        }

        /// <summary>
        /// Total minus answered, so with 10 questions and 4 answered it is 6.
        /// </summary>
        public int NumberOfQuestionsRemaining
        {
            get
            {
                return this.numberOfQuestionsRemaining();
            }
        }

        public event EventHandler NumberOfQuestionsRemainingChanged; 
        // The answered count changes with the remaining count. Mono's bindings listen only for
        // this event by its own name, so it is raised together with that one.
        public event EventHandler NumberOfQuestionsAnsweredChanged;
		
        /// <summary>
        /// Nothing raises this from inside the class; the Fire method below is the public entry
        /// point after an answer changes.
        /// </summary>
        protected virtual void OnNumberOfQuestionsRemainingChanged() 
        {
            if (NumberOfQuestionsRemainingChanged != null) 
                NumberOfQuestionsRemainingChanged( this, EventArgs.Empty );
            if (NumberOfQuestionsAnsweredChanged != null)
                NumberOfQuestionsAnsweredChanged( this, EventArgs.Empty );
        }

        /// <summary>
        /// Public wrapper so code outside the class can trigger the protected raiser after changing
        /// a question's answer.
        /// </summary>
        public void FireOnNumberOfQuestionsRemainingChangedEvent()
        {
            OnNumberOfQuestionsRemainingChanged();
        }

        /// <summary>
        /// Counts both the marked and the marked-and-answered statuses.
        /// </summary>
        public int NumberOfQuestionsMarked
        {
            get
            {
                return this.numberOfQuestionsMarked();
            }
        }
        public event EventHandler NumberOfQuestionsMarkedChanged;
		
        /// <summary>
        /// Checking for null first keeps a quiz without listeners from throwing.
        /// </summary>
        protected virtual void OnNumberOfQuestionsMarkedChanged() 
        {
            if (NumberOfQuestionsMarkedChanged != null) 
                NumberOfQuestionsMarkedChanged( this, EventArgs.Empty );
        }

        /// <summary>
        /// Public wrapper for callers that change a question's MarkedStatus.
        /// </summary>
        public void FireOnNumberOfQuestionsMarkedChangedEvent()
        {
            OnNumberOfQuestionsMarkedChanged();
        }

        public string UniqueID
        {
            set
            {
                uniqueID = value;
            }

            get
            {
                return uniqueID;
            }
        }

        public string UserDefinedName
        {
            set
            {
                userDefinedName = value;
            }

            get
            {
                return userDefinedName;
            }
        }


        public string Name
        {
            set
            {
                name = value;
            }

            get
            {
                return name;
            }
        }

        public int MinutesAllowed
        {
            set
            {
                minutesAllowed = value;
            }

            get
            {
                return minutesAllowed;
            }
        }

        public DateTime StartTime
        {
            set
            {
                startTime = value;
            }

            get
            {
                return startTime;
            }
        }

        public DateTime StopTime
        {
            set
            {
                stopTime = value;
            }

            get
            {
                return stopTime;
            }
        }

        public DateTime ExpireTime
        {
            set
            {
                expireTime = value;
            }

            get
            {
                return expireTime;
            }
        }

        public ArrayList QuestionCategories
        {
            set
            {
                questionCategories = value;
            }

            get
            {
                return questionCategories;
            }
        }

        public ArrayList QuestionsUsed
        {
            set
            {
                questionsUsed = value;
            }

            get
            {
                return questionsUsed;
            }

        }

        public DRARONIAStringDictionary TestMap
        {
            set
            {
                testMap = value;
            }

            get
            {
                return testMap;
            }
        }

        public DRARONIAStringDictionary SubjectsMap
        {
            set
            {
                subjectsMap = value;
            }

            get
            {
                return subjectsMap;
            }
        }

        public bool IsCustomQuiz
        {
            get
            {
                return isCustomQuiz;
            }
            set
            {
                isCustomQuiz = value;
            }
        }

        public string StudentLogin
        {
            get
            {
                return studentLogin;
            }
            set
            {
                studentLogin = value;
            }
        }

        public string CreatorLogin
        {
            get
            {
                return creatorLogin;
            }
            set
            {
                creatorLogin = value;
            }
        }


        /// <summary>
        /// Writes just enough to rebuild the quiz: quiz attributes plus, per question, its database
        /// file name, record number and shuffle order. No answers or times are written.
        /// numberOfQuestions is informational; the reader takes the count from the q elements.
        /// </summary>
        public string QuizDescriptorXML()
        {
            XmlDocument xd = new XmlDocument();

            // create the root node
            XmlElement rootNode = xd.CreateElement("quizDescriptor");
            rootNode.SetAttribute("name",Name);
            rootNode.SetAttribute("userDefinedName",UserDefinedName);
            rootNode.SetAttribute("uniqueID", UniqueID);
            rootNode.SetAttribute("minutesAllowed", MinutesAllowed.ToString());
            // Throws NullReferenceException if QuestionsUsed has not been set.
            rootNode.SetAttribute("numberOfQuestions",QuestionsUsed.Count.ToString());

            rootNode.SetAttribute("isCustomQuiz", IsCustomQuiz.ToString());
            rootNode.SetAttribute("studentLogin", StudentLogin);
            rootNode.SetAttribute("creatorLogin", CreatorLogin);

            xd.AppendChild(rootNode);

            XmlElement questionsUsedNode = xd.CreateElement("questionsUsed");

            // Element order follows QuestionsUsed, and the reader rebuilds the list in the same
            // order.
            foreach(PWQuestion pwq in questionsUsed) {
                XmlElement pwqNode = xd.CreateElement("q");
                pwqNode.SetAttribute("db", pwq.SourceDatabaseFileName);
                pwqNode.SetAttribute("rn",pwq.RecordNumber.ToString());
                // ShuffleOrder is stored as the string the question reports, so the reader can
                // reapply it.
                pwqNode.SetAttribute("so",pwq.ShuffleOrder);
                questionsUsedNode.AppendChild(pwqNode);
            }
            rootNode.AppendChild(questionsUsedNode);
            return xd.OuterXml;
        }

        /// <summary>
        /// Rebuilds a quiz from QuizDescriptorXML output. It starts from the template quiz that
        /// ObvalorInfoManager returns for the stored name and then overwrites its fields. Missing
        /// required attributes (name, userDefinedName, uniqueID, minutesAllowed, rn, so) throw
        /// NullReferenceException, and malformed numbers throw FormatException.
        /// </summary>
        public static ObvalorQuiz QuizFromQuizDescriptorXML(string quizDescriptorXML)
        {
            ObvalorInfoManager pim = ObvalorInfoManager.SharedInstance();
            XmlDocument xd = new XmlDocument();
            // A null resolver keeps the parser from fetching external DTDs or entities named in
            // the descriptor.
            xd.XmlResolver = null;
            xd.InnerXml = quizDescriptorXML;

            XmlNode qdNode = xd.DocumentElement;
            string name = qdNode.Attributes["name"].Value;
            // The returned quiz is the object this method edits and returns, so anything not
            // overwritten below comes from it.
            ObvalorQuiz pwQuiz = pim.QuizWithName(name);

            pwQuiz.Name = name;
            pwQuiz.UserDefinedName = qdNode.Attributes["userDefinedName"].Value;
            pwQuiz.UniqueID = qdNode.Attributes["uniqueID"].Value;
            pwQuiz.MinutesAllowed = int.Parse(qdNode.Attributes["minutesAllowed"].Value);
            // The three optional attributes keep the template's values when absent; isCustomQuiz
            // must be "True" or "False" in any case, or bool.Parse throws FormatException.
            if (qdNode.Attributes["isCustomQuiz"] != null)
            {
                pwQuiz.IsCustomQuiz = bool.Parse(qdNode.Attributes["isCustomQuiz"].Value);
            }
            if (qdNode.Attributes["studentLogin"] != null)
            {
                pwQuiz.StudentLogin = qdNode.Attributes["studentLogin"].Value;
            }
            if (qdNode.Attributes["creatorLogin"] != null)
            {
                pwQuiz.CreatorLogin = qdNode.Attributes["creatorLogin"].Value;
            }



            // Relative path from the root, so only q elements directly under questionsUsed are
            // read; db is written but never read here.
            XmlNodeList pwqList = qdNode.SelectNodes("questionsUsed/q");
            ArrayList questionsUsed = new ArrayList();

            foreach(XmlNode qNode in pwqList) {
                int recordNumber = Convert.ToInt32(qNode.Attributes["rn"].Value);
                string shuffleOrder = qNode.Attributes["so"].Value;

                // Questions are looked up by record number alone.
                PWQuestion pwq = QuestionDatabaseMiner.QuestionWithID(recordNumber);
                // A stored order of "123" leaves the question as loaded; any other string is
                // handed to ShuffleStemsWithShuffleOrder.
                if (shuffleOrder != "123")
                {
                    pwq.ShuffleStemsWithShuffleOrder(shuffleOrder);
                }
                questionsUsed.Add(pwq);

            }

            // The list is assigned before renumbering and map building, because
            // CreateTestMapFromQuestionsUsed reads QuestionsUsed.
            pwQuiz.QuestionsUsed = questionsUsed;
            QuestionDatabaseMiner.AssignQuizRelativeQuestionNumbering(questionsUsed);
            // The new map's chapter count comes from the TestMap the quiz held before this call;
            // if that map is null this throws.
            pwQuiz.CreateTestMapFromQuestionsUsed();

            return pwQuiz;
        }

        /// <summary>
        /// Same root attributes as QuizDescriptorXML plus the three times, a date, the elapsed time
        /// and the score, and per question also chapter, user answer, marked status and correct
        /// choice. cn and cc are written for readers of the document;
        /// QuizFromGradedQuizDescriptorXML takes them from the reloaded question instead.
        /// </summary>
        public string GradedQuizDescriptorXML()
        {
            XmlDocument xd = new XmlDocument();

            // create the root node
            XmlElement rootNode = xd.CreateElement("quizDescriptor");
            rootNode.SetAttribute("name",Name);
            rootNode.SetAttribute("userDefinedName",UserDefinedName);
            rootNode.SetAttribute("uniqueID", UniqueID);
            rootNode.SetAttribute("minutesAllowed", MinutesAllowed.ToString());
            rootNode.SetAttribute("numberOfQuestions",QuestionsUsed.Count.ToString());

            // The zzz specifier writes the UTC offset, such as "+02:00", so the parser below can
            // recover the instant; the invariant culture keeps digits and separators fixed.
            string isoDateFormatString = "yyyy-MM-dd HH:mm:ss zzz";
            string startTimeAsString = StartTime.ToString(isoDateFormatString, DateTimeFormatInfo.InvariantInfo);
            rootNode.SetAttribute("startTime", startTimeAsString);
            string stopTimeAsString = StopTime.ToString(isoDateFormatString, DateTimeFormatInfo.InvariantInfo);
            rootNode.SetAttribute("stopTime", stopTimeAsString);
            string expireTimeAsString = ExpireTime.ToString(isoDateFormatString, DateTimeFormatInfo.InvariantInfo);
            rootNode.SetAttribute("expireTime", expireTimeAsString);

            // TestDate, timeTakenAsHMS and scoreAsPercentage are computed now from the current
            // times and answers, so they reflect the quiz state at the moment of writing.
            rootNode.SetAttribute("testDate",TestDate());
            rootNode.SetAttribute("timeTakenAsHMS",timeTakenAsHMS());
            rootNode.SetAttribute("scoreAsPercentage",scoreAsPercentage());

            rootNode.SetAttribute("isCustomQuiz", IsCustomQuiz.ToString());
            rootNode.SetAttribute("studentLogin", StudentLogin);
            rootNode.SetAttribute("creatorLogin", CreatorLogin);

            xd.AppendChild(rootNode);

            XmlElement questionsUsedNode = xd.CreateElement("questionsUsed");

            foreach(PWQuestion pwq in questionsUsed) {
                XmlElement pwqNode = xd.CreateElement("q");
                pwqNode.SetAttribute("db",pwq.SourceDatabaseFileName);
                pwqNode.SetAttribute("rn",pwq.RecordNumber.ToString());
                pwqNode.SetAttribute("cn",pwq.Asachapter);
                // An empty UserAnswer is what numberOfQuestionsAnswered treats as unanswered, so
                // it is kept as an empty attribute.
                pwqNode.SetAttribute("ua",pwq.UserAnswer);
                pwqNode.SetAttribute("mk",pwq.MarkedStatus.ToString());
                pwqNode.SetAttribute("cc",pwq.CorrectChoice);
                pwqNode.SetAttribute("so",pwq.ShuffleOrder);
                questionsUsedNode.AppendChild(pwqNode);
            }
            rootNode.AppendChild(questionsUsedNode);
            return xd.OuterXml;
        }

        /// <summary>
        /// Reads what GradedQuizDescriptorXML writes and restores times, answers and marked status
        /// on top of the quiz from QuizWithName. The same attributes as the plain reader are
        /// required, plus startTime, stopTime, expireTime, ua and mk; a missing one throws
        /// NullReferenceException.
        /// </summary>
        public static ObvalorQuiz QuizFromGradedQuizDescriptorXML(string quizDescriptorXML)
        {
            ObvalorInfoManager pim = ObvalorInfoManager.SharedInstance();
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.InnerXml = quizDescriptorXML;

            XmlNode qdNode = xd.DocumentElement;
            string name = qdNode.Attributes["name"].Value;
            ObvalorQuiz pwQuiz = pim.QuizWithName(name);

            pwQuiz.Name = name;
            pwQuiz.UserDefinedName = qdNode.Attributes["userDefinedName"].Value;
            pwQuiz.UniqueID = qdNode.Attributes["uniqueID"].Value;
            pwQuiz.MinutesAllowed = int.Parse(qdNode.Attributes["minutesAllowed"].Value);
            if (qdNode.Attributes["isCustomQuiz"] != null)
            {
                pwQuiz.IsCustomQuiz = bool.Parse(qdNode.Attributes["isCustomQuiz"].Value);
            }
            if (qdNode.Attributes["studentLogin"] != null)
            {
                pwQuiz.StudentLogin = qdNode.Attributes["studentLogin"].Value;
            }
            if (qdNode.Attributes["creatorLogin"] != null)
            {
                pwQuiz.CreatorLogin = qdNode.Attributes["creatorLogin"].Value;
            }

            // parse the start, stop, and expire times
            string dateFormatString = "yyyy-MM-dd HH:mm:ss zzz";
            DateTime dateTime;
            string startTimeAsString = qdNode.Attributes["startTime"].Value;
            // An empty time string keeps the template quiz's value rather than failing to parse.
            if (startTimeAsString.Length > 0)
            {
                // Because the string carries an offset, the parsed DateTime is converted to the
                // machine's local time.
                dateTime = DateTime.ParseExact(startTimeAsString, dateFormatString, DateTimeFormatInfo.InvariantInfo);

                pwQuiz.StartTime = dateTime;
            }

            string stopTimeAsString = qdNode.Attributes["stopTime"].Value;

            if (stopTimeAsString.Length > 0)
            {
                dateTime = DateTime.ParseExact(stopTimeAsString, dateFormatString, DateTimeFormatInfo.InvariantInfo);

                pwQuiz.StopTime = dateTime;
            }

            string expireTimeAsString = qdNode.Attributes["expireTime"].Value;

            if (expireTimeAsString.Length > 0)
            {
                dateTime = DateTime.ParseExact(expireTimeAsString, dateFormatString, DateTimeFormatInfo.InvariantInfo);

                pwQuiz.ExpireTime = dateTime;
            }

            XmlNodeList pwqList = qdNode.SelectNodes("questionsUsed/q");
            ArrayList questionsUsed = new ArrayList();

            foreach(XmlNode qNode in pwqList) {
                int recordNumber = Convert.ToInt32(qNode.Attributes["rn"].Value);
                string userAnswer = qNode.Attributes["ua"].Value;
                // mk is parsed as an integer and checked against the PWQuestion marked constants
                // by numberOfQuestionsMarked.
                int markedStatus = int.Parse(qNode.Attributes["mk"].Value);
                string shuffleOrder = qNode.Attributes["so"].Value;
                PWQuestion pwq = QuestionDatabaseMiner.QuestionWithID(recordNumber);
                // Answer and marked status are set before the shuffle order is applied.
                pwq.MarkedStatus = markedStatus;
                pwq.UserAnswer = userAnswer;
                if (shuffleOrder != "123")
                {
                    pwq.ShuffleStemsWithShuffleOrder(shuffleOrder);
                }
                questionsUsed.Add(pwq);

            }

            pwQuiz.QuestionsUsed = questionsUsed;
            QuestionDatabaseMiner.AssignQuizRelativeQuestionNumbering(questionsUsed);
            pwQuiz.CreateTestMapFromQuestionsUsed();

            return pwQuiz;
        }

        /// <summary>
        /// Keeps what a study session needs to resume: per-question answer, marked status and
        /// annotation. Unlike the other two writers it omits studentLogin, so a reloaded session
        /// keeps the template quiz's login.
        /// </summary>
        public string StudySessionDescriptorXML()
        {
            XmlDocument xd = new XmlDocument();

            // create the root node
            XmlElement rootNode = xd.CreateElement("quizDescriptor");
            rootNode.SetAttribute("name",Name);
            rootNode.SetAttribute("userDefinedName",UserDefinedName);
            rootNode.SetAttribute("uniqueID", UniqueID);
            rootNode.SetAttribute("minutesAllowed", MinutesAllowed.ToString());
            rootNode.SetAttribute("numberOfQuestions",QuestionsUsed.Count.ToString());

            rootNode.SetAttribute("isCustomQuiz", IsCustomQuiz.ToString());
            rootNode.SetAttribute("creatorLogin", CreatorLogin);

            xd.AppendChild(rootNode);

            XmlElement questionsUsedNode = xd.CreateElement("questionsUsed");

            foreach(PWQuestion pwq in questionsUsed) {
                XmlElement pwqNode = xd.CreateElement("q");
                pwqNode.SetAttribute("db",pwq.SourceDatabaseFileName);
                pwqNode.SetAttribute("rn",pwq.RecordNumber.ToString());
                pwqNode.SetAttribute("ua",pwq.UserAnswer);
                pwqNode.SetAttribute("mk",pwq.MarkedStatus.ToString());
                // The annotation is written as an attribute.
                pwqNode.SetAttribute("anno",pwq.UserAnnotation);
                pwqNode.SetAttribute("so",pwq.ShuffleOrder);
                questionsUsedNode.AppendChild(pwqNode);
            }
            rootNode.AppendChild(questionsUsedNode);
            return xd.OuterXml;
        }

        /// <summary>
        /// minutesAllowed is not read, so the session keeps the template quiz's time limit. ua, mk
        /// and anno are required on each q element; a missing one throws NullReferenceException.
        /// </summary>
        public static ObvalorQuiz QuizFromStudySessionDescriptorXML(string quizDescriptorXML)
        {
            ObvalorInfoManager pim = ObvalorInfoManager.SharedInstance();
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.InnerXml = quizDescriptorXML;

            XmlNode qdNode = xd.DocumentElement;
            string name = qdNode.Attributes["name"].Value;
            ObvalorQuiz pwQuiz = pim.QuizWithName(name);

            pwQuiz.Name = name;
            pwQuiz.UserDefinedName = qdNode.Attributes["userDefinedName"].Value;
            pwQuiz.UniqueID = qdNode.Attributes["uniqueID"].Value;
            if (qdNode.Attributes["isCustomQuiz"] != null)
            {
                pwQuiz.IsCustomQuiz = bool.Parse(qdNode.Attributes["isCustomQuiz"].Value);
            }
            if (qdNode.Attributes["studentLogin"] != null)
            {
                pwQuiz.StudentLogin = qdNode.Attributes["studentLogin"].Value;
            }
            if (qdNode.Attributes["creatorLogin"] != null)
            {
                pwQuiz.CreatorLogin = qdNode.Attributes["creatorLogin"].Value;
            }

            XmlNodeList pwqList = qdNode.SelectNodes("questionsUsed/q");
            ArrayList questionsUsed = new ArrayList();

            foreach(XmlNode qNode in pwqList) {
                int recordNumber = Convert.ToInt32(qNode.Attributes["rn"].Value);
                string shuffleOrder = qNode.Attributes["so"].Value;

                PWQuestion pwq = QuestionDatabaseMiner.QuestionWithID(recordNumber);
                pwq.UserAnswer = qNode.Attributes["ua"].Value;
                pwq.MarkedStatus = int.Parse(qNode.Attributes["mk"].Value);
                // Annotations are restored only by this reader; the other two leave them as
                // QuestionWithID returns them.
                pwq.UserAnnotation = qNode.Attributes["anno"].Value;
                if (shuffleOrder != "123")
                {
                    pwq.ShuffleStemsWithShuffleOrder(shuffleOrder);
                }
                questionsUsed.Add(pwq);

            }

            pwQuiz.QuestionsUsed = questionsUsed;
            QuestionDatabaseMiner.AssignQuizRelativeQuestionNumbering(questionsUsed);
            pwQuiz.CreateTestMapFromQuestionsUsed();

            return pwQuiz;
        }

        /// <summary>
        /// Returns the empty string when there are no questions. With questions from several
        /// databases, the name returned is whichever the Hashtable lists first, which is not tied
        /// to question order.
        /// </summary>
        public string SourceDatabaseFileNameForSingleDatabaseQuiz()
        {
            ArrayList dblist = QuestionDatabaseFilenames();
            string dbname = "";
            if (dblist.Count > 0)
            {
                dbname = dblist[0].ToString();
            }

            return dbname;
        }

        // these are just the filenames, not the paths

        public ArrayList QuestionDatabaseFilenames()
        {
            // Using file names as Hashtable keys removes duplicates: questions from a.db, b.db and
            // a.db give two keys.
            Hashtable dbfilenamehash = new Hashtable();
            foreach (PWQuestion pwq in this.QuestionsUsed)
            {
                dbfilenamehash[pwq.SourceDatabaseFileName] = 1;
            }
            // Hashtable key order is unspecified, so the list order may differ from the order of
            // questions.
            return new ArrayList(dbfilenamehash.Keys);
        }

        /// <summary>
        /// True only when at least two distinct database file names appear; an empty quiz gives
        /// false.
        /// </summary>
        public bool IsMultiDatabaseQuiz()
        {
            if (this.QuestionDatabaseFilenames().Count > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only an exact empty string counts as unanswered; a null UserAnswer counts as answered.
        /// </summary>
        public int numberOfQuestionsAnswered()
        {
            int count = 0;
            foreach(PWQuestion pwq in questionsUsed) {
                if (pwq.UserAnswer != "") {
                    count += 1;
                }
            }
            return count;
        }

        /// <summary>
        /// Chapters are compared as strings against chapterNumber.ToString(), so chapter 3 matches
        /// "3" only.
        /// </summary>
        public int numberOfQuestionsAnsweredCorrectlyForChapter(int chapterNumber)
        {
            int count = 0;
            string cnstring = chapterNumber.ToString();

            foreach (PWQuestion pwq in questionsUsed)
            {
                if ((pwq.Asachapter == cnstring) && pwq.userAnswerIsCorrect())
                {
                    count += 1;
                }
            }

            return count;
        }

        /// <summary>
        /// Counts answered questions by walking the list again rather than reusing a stored value.
        /// </summary>
        public int numberOfQuestionsRemaining()
        {
            return this.NumberOfQuestions - this.numberOfQuestionsAnswered();
        }

        public int numberOfQuestionsMarked()
        {
            // Questions whose status is anything other than the two marked constants are not
            // counted.
            int mks = 0;
            foreach(PWQuestion pwq in questionsUsed) {
                if ((pwq.MarkedStatus == PWQuestion.CONSTQUESTIONMARKED) || (pwq.MarkedStatus == PWQuestion.CONSTQUESTIONMARKEDANSWERED)) {
                    mks += 1;
                }
            }
            return mks;
        }

        /// <summary>
        /// Starts a timed quiz: new GUID, questions chosen by name, and ExpireTime set from the
        /// limit. With StartTime 10:00 and 45 minutes allowed, ExpireTime is 10:45. StopTime is
        /// left for the caller to set.
        /// </summary>
        public void InitializeForQuizSession()
        {
            this.UniqueID = System.Guid.NewGuid().ToString();
            this.QuestionsUsed = QuestionDatabaseMiner.QuestionsForQuizWithName(this.Name);
            this.StartTime = DateTime.Now;
            this.ExpireTime = this.StartTime.AddMinutes(this.MinutesAllowed);
        }

        /// <summary>
        /// Same as the overload below with a null topics map. ExpireTime is not set here, so
        /// timeTakenAsHMS compares against whatever ExpireTime already holds.
        /// </summary>
        public void InitializeForStudySessionWithTestMap(DRARONIAStringDictionary testmap)
        {
            this.UniqueID = System.Guid.NewGuid().ToString();
            this.QuestionsUsed = QuestionDatabaseMiner.QuestionsForQuizWithNameUsingCustomTestMap_TopicsMap(this.Name, testmap, null);
            this.TestMap = testmap;
            this.StartTime = DateTime.Now;
        }

        /// <summary>
        /// Questions are chosen by the given test map and topics map, and the test map is stored as
        /// TestMap.
        /// </summary>
        public void InitializeForStudySessionWithTestMap_TopicsMap(DRARONIAStringDictionary testmap, DRARONIAStringDictionary topicsmap)
        {
            this.UniqueID = System.Guid.NewGuid().ToString();
            this.QuestionsUsed = QuestionDatabaseMiner.QuestionsForQuizWithNameUsingCustomTestMap_TopicsMap(this.Name, testmap, topicsmap);
            this.TestMap = testmap;
            this.StartTime = DateTime.Now;
        }

        public StringDictionary AvailableQuestionsPerChapter()
        {
            // Delegates the count to QuestionDatabaseMiner, which receives this whole quiz.
            return QuestionDatabaseMiner.AvailableQuestionsPerChapterForQuiz(this);
        }

        public double secondsFromMinutes(int minutes)
        {
            // 90 minutes gives 90 * 60 = 5400 seconds.
            double secondsPerMinute = 60;
            double seconds = minutes * secondsPerMinute;
            return seconds;
        }

        public double secondsAllowed()
        {
            return this.secondsFromMinutes(this.MinutesAllowed);
        }

        /// <summary>
        /// Elapsed time is capped at the deadline: a stop after ExpireTime reports ExpireTime minus
        /// StartTime. With start 10:00:00, expiry 10:30:00 and stop 10:45:12, the first branch
        /// gives 00:30:00; a stop at 10:12:05 gives 00:12:05.
        /// </summary>
        public string timeTakenAsHMS()
        {

            string timeElapsed;
            if (this.StopTime > this.ExpireTime)
            {
                TimeSpan timeTakenTimeSpan = this.ExpireTime.Subtract(this.StartTime);
                // Only the Hours, Minutes and Seconds parts of the span are formatted, each padded
                // to two digits; any Days part is not shown.
                timeElapsed = String.Format("{0}:{1}:{2}", timeTakenTimeSpan.Hours.ToString("00"),
                                            timeTakenTimeSpan.Minutes.ToString("00"),
                                            timeTakenTimeSpan.Seconds.ToString("00"));
            }
            else
            {
                TimeSpan timeTakenTimeSpan = this.StopTime.Subtract(this.StartTime);
                timeElapsed = String.Format("{0}:{1}:{2}", timeTakenTimeSpan.Hours.ToString("00"),
                                            timeTakenTimeSpan.Minutes.ToString("00"),
                                            timeTakenTimeSpan.Seconds.ToString("00"));
            }

            return timeElapsed;
        }

        /// <summary>
        /// userAnswerIsCorrect decides per question; every question in the list is checked.
        /// </summary>
        public int numberOfQuestionsAnsweredCorrectly()
        {
            int count = 0;
            foreach(PWQuestion pwq in questionsUsed) {
                if (pwq.userAnswerIsCorrect()) {
                    count += 1;
                }
            }
            return count;
        }

        /// <summary>
        /// Correct over total, times 100, two decimals: 7 of 8 gives 87.50%. ToString uses the
        /// current culture, so the decimal separator can be a comma.
        /// </summary>
        public string scoreAsPercentage()
        {
            return (100 * ((double) this.numberOfQuestionsAnsweredCorrectly()
                           / (double) this.NumberOfQuestions)).ToString("#0.00")+"%";
        }

        // sorting of TitleInfoDicts
        public ArrayList OrderedChapterTitleInfoDicts() {
            // A list is needed because the maps themselves cannot be sorted.
            ArrayList chapTitleDictsAL = new ArrayList(); // for sorting purposes
            foreach(string cnString in SubjectsMap.Keys) {
                StringDictionary titleInfoDict = new StringDictionary();
                titleInfoDict["chapnum"] = cnString;
                titleInfoDict["chaptitle"] = SubjectsMap[cnString];
                chapTitleDictsAL.Add(titleInfoDict);
            }
            chapTitleDictsAL.Sort(new CompareChapNumKeyAsNumeric());

            return chapTitleDictsAL;
        }


        /// <summary>
        /// Counts the given questions per chapter for chapters 1 through TestMap.Count. With
        /// TestMap.Count of 3 and questions in chapters 1, 1 and 3, the array ends as [0,2,0,1] and
        /// the map becomes 1→2, 2→0, 3→1. An empty TestMap gives an empty map.
        /// </summary>
        public DRARONIAStringDictionary TestMapForCustomQuizWithQuestions(ArrayList questions)
        {
            DRARONIAStringDictionary testMapSD = new DRARONIAStringDictionary();
            int numchaps = this.TestMap.Count;
            if (numchaps > 0) {
                // Sized numchaps+1 so chapter numbers index it directly; slot 0 is counted but
                // never copied out.
                int[] numberOfQuestionsPerChapter = new int[numchaps+1];
                for(int i=0;i<=numchaps;i++) {
                    numberOfQuestionsPerChapter[i] = 0;
                }
                foreach(PWQuestion pwq in questions) {
                    string cs = pwq.Asachapter;
                    // Each Asachapter must parse as an integer between 0 and numchaps, or
                    // int.Parse or the array index throws.
                    int index = int.Parse(cs);
                    numberOfQuestionsPerChapter[index]++;
                }
                // Every chapter from 1 to numchaps gets an entry, including chapters with zero
                // questions.
                for (int j=1;j<=numchaps;j++) {
                    testMapSD[j.ToString()] = numberOfQuestionsPerChapter[j].ToString();
                }
            }
            return testMapSD;
        }

        /// <summary>
        /// Replaces TestMap with counts from the current questions, sized by the previous TestMap's
        /// count, so TestMap must already be set.
        /// </summary>
        public void CreateTestMapFromQuestionsUsed()
        {
            this.TestMap = TestMapForCustomQuizWithQuestions(QuestionsUsed);
        }

        public string TestDate()
        {
            // Invariant culture and a fixed pattern give the same date text on any machine.
            return this.StartTime.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Multi-line debug text; QuestionsUsed must be set, since its Count is read.
        /// </summary>
        public override string ToString()
        {
            return string.Format("UniqueID = {0}\n" +
                                 "UserDefinedName = {1}\n" +
                                 "Name = {2}\n" +
                                 "MinutesAllowed = {3}\n" +
                                 "StartTime = {4}\n" +
                                 "StopTime = {5}\n" +
                                 "ExpireTime = {6}\n" +
                                 "QuestionCategories = {7}\n" +
                                 "QuestionsUsed = ArrayList with {8} items\n" +
                                 "TestMap = {9}\n" +
                                 "SubjectsMap = {10}\n",
                                 uniqueID,
                                 this.UserDefinedName,
                                 this.Name,
                                 this.MinutesAllowed,
                                 this.StartTime,
                                 this.StopTime,
                                 this.ExpireTime,
                                 this.QuestionCategories,
                                 this.QuestionsUsed.Count,
                                 this.TestMap,
                                 this.SubjectsMap);
        }
    }
}
