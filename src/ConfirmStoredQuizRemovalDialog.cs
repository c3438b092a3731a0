namespace obvalor
{
	/// <summary>
	/// Asks before a stored quiz is removed; OK removes it.
	/// </summary>
	public class ConfirmStoredQuizRemovalDialog : ConfirmDialog
	{
		public ConfirmStoredQuizRemovalDialog() : base("Remove Quiz", "Are you sure you want to remove the selected stored quiz? This cannot be undone.")
		{
		}
	}
}
