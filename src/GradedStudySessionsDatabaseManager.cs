namespace obvalor {

	/// <summary>
	/// Singleton bound to the "gradedstudysessions" table; the inherited queries run against it
	/// through TableName.
	/// </summary>
	public class GradedStudySessionsDatabaseManager : DatabaseManager {
		private static readonly GradedStudySessionsDatabaseManager instance 
			= new GradedStudySessionsDatabaseManager();

		// private constructor to enforce singleton pattern
		private GradedStudySessionsDatabaseManager()
		{
		}

		public static GradedStudySessionsDatabaseManager SharedInstance()
		{
			return instance;
		}

		public override string TableName{

			get 
			{
				return "gradedstudysessions";
			}
		}

		/// <summary>
		/// True once any row in gradedstudysessions carries the quiz's UniqueID, whoever submitted
		/// it.
		/// </summary>
		public bool QuizHasBeenSubmittedForGrading (ObvalorQuiz quiz)
		{
			// compare uniqueID...this should be enough since the quiz descriptor is filled in when its created
			return QuizDescriptorWithUniqueIDAlreadyExists (quiz.UniqueID);
		}
	}
}
