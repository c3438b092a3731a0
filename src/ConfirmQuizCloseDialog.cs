namespace obvalor
{
	/// <summary>
	/// Asks before an unfinished quiz is closed; OK closes it, Cancel keeps it open.
	/// </summary>
	public class ConfirmQuizCloseDialog : ConfirmDialog
	{
		public ConfirmQuizCloseDialog() : base("Close Test", "This test has not been submitted. If you close it now, it will not be graded. Close the test anyway?")
		{
		}
	}
}
