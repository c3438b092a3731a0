namespace obvalor
{
	/// <summary>
	/// Asks before an unfinished study session is closed; Cancel keeps it open.
	/// </summary>
	public class ConfirmStudySessionCloseDialog : ConfirmDialog
	{
		public ConfirmStudySessionCloseDialog() : base("Close Study Session", "This study session has not been submitted. If you close it now, it will not be graded. Close the study session anyway?")
		{
		}
	}
}
