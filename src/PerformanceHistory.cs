using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace obvalor 
{
    /// <summary>
    /// PerformanceChartItem: Holds a summary of performance history for an individual chapter.
    /// This would be part of an array belonging to a single performance history (quiz or session).
    /// </summary>
    public class PerformanceChartItem
    {
        public string DatabaseId { get; set; }
        private string chapTitle;
        public string ChapTitle
        {
            get
            {
                return this.chapTitle;
            }
            set
            {
                this.chapTitle = value;
            }
        }

        private int chapNum;
        public int ChapNum
        {
            get
            {
                return this.chapNum;
            }
            set
            {
                this.chapNum = value;
            }
        }

        private int numPossible;
        public int NumPossible
        {
            get
            {
                return this.numPossible;
            }
            set
            {
                this.numPossible = value;
            }
        }

        private int numCorrect;
        public int NumCorrect
        {
            get
            {
                return this.numCorrect;
            }
            set
            {
                this.numCorrect = value;
            }
        }

        public PerformanceChartItem()
        {

        }

        /// <summary>
        /// Sets every field at once; the quiz summary code creates items with zero counts and a
        /// placeholder title, then fills them in later.
        /// </summary>
        public PerformanceChartItem(string dbid, int chapnum, string chaptitle, int numpossible, int numcorrect)
        {
            this.DatabaseId = dbid;
            this.ChapNum = chapnum;
            this.ChapTitle = chaptitle;
            this.NumPossible = numpossible;
            this.NumCorrect = numcorrect;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}, {4}",
                DatabaseId, ChapNum, ChapTitle, NumPossible, NumCorrect);
        }
    }


    /// <summary>
    /// PerformanceHistoryUtilities
    /// PerformanceHistoryUtilities takes as many quiz descriptors, session descriptors,
    /// etc. as you want (actually there is only an API to give it one of these at a time),
    /// and it returns performance history charts or whatever you want.
    /// </summary>
    public class PerformanceHistoryUtilities
    {
        public PerformanceHistoryUtilities()
        {
        }

        /// <summary>
        /// Builds one PerformanceChartItem per distinct database id and chapter number found in the
        /// quiz summary's questionsUsed/q elements. Throws if the XML is malformed or if a required
        /// attribute is missing.
        /// </summary>
        public static ArrayList PerformanceChartItemsForQuizDescriptor(string quizDescriptorXML)
        {
            ArrayList performanceChart = new ArrayList();
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.InnerXml = quizDescriptorXML;
            XmlElement quizSummaryElement = xmlDocument.DocumentElement;
            // Read but not used further in this method; the name attribute must still be present,
            // or this line throws.
            string quizName = quizSummaryElement.Attributes["name"].Value;

            XmlNodeList nodelist = quizSummaryElement.SelectNodes("questionsUsed/q");

            // create a semi-empty PerformanceChartItem for each dbid+chapnum
            Dictionary<string, Dictionary<int, PerformanceChartItem>> quizData = new Dictionary<string, Dictionary<int, PerformanceChartItem>>();
            foreach (XmlNode node in nodelist)
            {
                string dbid = node.Attributes["db"].Value;
                // Convert.ToInt16 throws for chapter numbers outside -32768..32767 or for
                // non-numeric text.
                int chapnum = Convert.ToInt16(node.Attributes["cn"].Value);

                if (!quizData.ContainsKey(dbid))
                {
                    quizData[dbid] = new Dictionary<int, PerformanceChartItem>();
                }
                // A repeated db+chapter pair overwrites the earlier item, which is harmless here
                // because every count is still zero during this pass.
                quizData[dbid][chapnum] = new PerformanceChartItem(dbid, chapnum, "chapter title here", 0, 0);
            }

            // go through and count the possible and correct answers for each chapter
            foreach (XmlNode node in nodelist)
            {
                string dbid = node.Attributes["db"].Value;
                string userAnswer = node.Attributes["ua"].Value;
                string correctAnswer = node.Attributes["cc"].Value;
                int chapnum = Convert.ToInt16(node.Attributes["cn"].Value);

                // This lookup cannot fail, because the first pass created an entry for every db
                // and chapter pair.
                PerformanceChartItem chapSummary = quizData[dbid][chapnum];
                chapSummary.NumPossible += 1;

                // A correct answer recorded as "X" counts every response as right; for example, 3
                // questions with cc="X" give NumCorrect 3 of 3.
                if (userAnswer == correctAnswer || correctAnswer == "X")
                {
                    chapSummary.NumCorrect += 1;
                }                
            }

            // complete the PerformanceChartItem instances by filling in their title fields
            foreach (KeyValuePair<string, Dictionary<int, PerformanceChartItem>> dbkp in quizData)
            {
                string dbid = dbkp.Key;
                Dictionary<int, PerformanceChartItem> chapdict = dbkp.Value;

                // Titles are looked up here and not in the first pass, so each chapter is queried
                // once rather than once per question.
                ObvalorInfoManager infoManager = ObvalorInfoManager.SharedInstance();
                
                foreach (PerformanceChartItem chapSummary in chapdict.Values)
                {
                    int chapnum = chapSummary.ChapNum;
                    string chaptitle = infoManager.ChapterTitleForDbid_ChapNum(dbid, chapnum);
                    chapSummary.ChapTitle = chaptitle;
                    // Items come out grouped by database id; the order of the groups and of the
                    // chapters inside them follows dictionary enumeration.
                    performanceChart.Add(chapSummary);
                }
            }

            return performanceChart;
        }

        /// <summary>
        /// Returns true if the "db" attribute of the questionsUsed/q elements is not
        /// the same across all nodes in a summary of a quiz or session.
        /// </summary>
        public static bool QuestionNodesReferenceMultipleDatabaseIds(XmlNodeList questionNodes)
        {
            // Used as a set of the distinct ids; an empty node list gives a count of 0 and
            // therefore returns false.
            Dictionary<string, bool> dbids = new Dictionary<string, bool>();
            foreach (XmlNode node in questionNodes)
            {
                string dbid = node.Attributes["db"].Value;
                dbids[dbid] = true;
            }

            return (dbids.Count > 1);
        }
    }
}
