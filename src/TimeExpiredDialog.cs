namespace obvalor
{
	/// <summary>
	/// Shown when the time allowed for a quiz runs out. Grade Test (OK) grades it; Discard (Cancel) closes it ungraded.
	/// </summary>
	public class TimeExpiredDialog : ConfirmDialog
	{
		public TimeExpiredDialog() : base("Time Expired", "Time is up. Click Grade Test to grade this test now, or Discard to close it without grading.")
		{
			this.btnOK.Text = "Grade Test";
			this.btnOK.Bounds = new System.Drawing.Rectangle(166, 72, 88, 23);
			this.btnCancel.Text = "Discard";
			this.btnCancel.Bounds = new System.Drawing.Rectangle(260, 72, 88, 23);
		}
	}
}
