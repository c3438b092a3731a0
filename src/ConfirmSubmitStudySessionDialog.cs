namespace obvalor
{
	/// <summary>
	/// Asks before a study session is submitted for grading; OK submits.
	/// </summary>
	public class ConfirmSubmitStudySessionDialog : ConfirmDialog
	{
		public ConfirmSubmitStudySessionDialog() : base("Submit Study Session", "Are you sure you want to submit this study session for grading?")
		{
		}
	}
}
