/*
 * Supplies the fixed table name "questions"; instances hold no state.
 */
namespace obvalor
{
	using System.Data.SQLite;

	class ObvalorDatabaseManager
	{
		public static string QuestionsTableName()
		{
			return "questions";
		}
		
		public ObvalorDatabaseManager()
		{
		}
	}
}
