namespace obvalor
{
	/// <summary>
	/// Tells the user how many minutes are left on a timed quiz. It has only an OK button.
	/// </summary>
	public class TimeWillExpireDialog : MessageDialog
	{
		public TimeWillExpireDialog(int minutes) : base("Time Remaining")
		{
			if (minutes == 1)
			{
				Message = "You have 1 minute left to finish this test.";
			}
			else
			{
				Message = string.Format("You have {0} minutes left to finish this test.", minutes);
			}
		}
	}
}
