/*
 * Holds one test-map entry as plain get and set properties over private fields with no checks, so
 * strings start as null and numbers as zero until set. Besides its own database identifier and
 * chapter number, an entry carries a second identifier and chapter number under the pulls-from
 * names, along with a category, a chapter title and a question count.
 */
namespace obvalor
{
	internal class TestMapEntry
	{
		private string db_identifier;
		private string pulls_from_db_identifier;
		private string category;
		private string chaptertitle;
		private int numquestions;
		private int chapternumber;
		private int pulls_from_chapternumber;
		
		public string DbIdentifer
		{
			set { db_identifier = value; }
			get { return db_identifier; }
		}
		
		public string PullsFromDbIdentifer
		{
			set { pulls_from_db_identifier = value; }
			get { return pulls_from_db_identifier; }
		}
		
		public string Category
		{
			set { category = value; }
			get { return category; }
		}
		
		public string ChapterTitle
		{
			set { chaptertitle = value; }
			get { return chaptertitle; }
		}
		
		public int NumQuestions
		{
			set { numquestions = value; }
			get { return numquestions; }
		}
		
		public int ChapterNumber
		{
			set { chapternumber = value; }
			get { return chapternumber; }
		}
		
		public int PullsFromChapterNumber
		{
			set { pulls_from_chapternumber = value; }
			get { return pulls_from_chapternumber; }
		}
		
		public TestMapEntry()
		{
			
		}
	}
}
