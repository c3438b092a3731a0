namespace obvalor
{
	/// <summary>
	/// One row of the activations table: a product code, its activation code and timestamps.
	/// </summary>
	public class ActivationEntry
	{
		private string productCode;
		private string actCode;
		private string actTimeStamp;
		private string regTimeStamp;

		public string ProductCode
		{
			get { return productCode; }
			set { productCode = value; }
		}

		public string ActCode
		{
			get { return actCode; }
			set { actCode = value; }
		}

		public string ActTimeStamp
		{
			get { return actTimeStamp; }
			set { actTimeStamp = value; }
		}

		public string RegTimeStamp
		{
			get { return regTimeStamp; }
			set { regTimeStamp = value; }
		}
	}
}
