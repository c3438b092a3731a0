namespace obvalor
{
	/// <summary>
	/// Asks before a graded test or study session is removed from the performance history; OK removes it.
	/// </summary>
	public class ConfirmGradedQuizRemovalDialog : ConfirmDialog
	{
		public ConfirmGradedQuizRemovalDialog() : base("Confirm Removal", "Are you sure you want to remove the selected item from your performance history? This cannot be undone.")
		{
		}
	}
}
