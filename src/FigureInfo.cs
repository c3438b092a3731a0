namespace obvalor
{
	/// <summary>
	/// A figure name split into its stem and its number, for CompareFigureInfo.
	/// </summary>
	public class FigureInfo
	{
		private string stem;
		private string figNumAsString;

		public string Stem
		{
			get { return stem; }
			set { stem = value; }
		}

		public string FigNumAsString
		{
			get { return figNumAsString; }
			set { figNumAsString = value; }
		}
	}
}
