namespace obvalor
{
	/// <summary>
	/// Asks before a quiz is submitted for grading; OK submits.
	/// </summary>
	public class ConfirmSubmitQuizDialog : ConfirmDialog
	{
		public ConfirmSubmitQuizDialog() : base("Submit Test", "Are you sure you want to submit this test for grading?")
		{
		}
	}
}
