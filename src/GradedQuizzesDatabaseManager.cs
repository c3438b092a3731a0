namespace obvalor {

	/// <summary>
	/// Singleton bound to the "gradedquizzes" table; every query inherited from DatabaseManager
	/// runs against that table through TableName.
	/// </summary>
	public class GradedQuizzesDatabaseManager : DatabaseManager {
		private static readonly GradedQuizzesDatabaseManager instance = new GradedQuizzesDatabaseManager();

		// private constructor to enforce singleton pattern
		private GradedQuizzesDatabaseManager()
		{
		}

		public static GradedQuizzesDatabaseManager SharedInstance()
		{
			return instance;
		}

		public override string TableName{

			get {
				return "gradedquizzes";
			}
		}

		public bool QuizHasBeenSubmittedForGrading (ObvalorQuiz quiz)
		{
			// compare uniqueID...this should be enough since the quiz descriptor is filled in when its created
			return QuizDescriptorWithUniqueIDAlreadyExists (quiz.UniqueID);
		}

	}
}
