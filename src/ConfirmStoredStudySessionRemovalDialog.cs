namespace obvalor
{
	/// <summary>
	/// Asks before a stored study session is removed; OK removes it.
	/// </summary>
	public class ConfirmStoredStudySessionRemovalDialog : ConfirmDialog
	{
		public ConfirmStoredStudySessionRemovalDialog() : base("Remove Study Session", "Are you sure you want to remove the selected stored study session? This cannot be undone.")
		{
		}
	}
}
