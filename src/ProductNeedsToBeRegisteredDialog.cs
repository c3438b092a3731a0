namespace obvalor
{
	/// <summary>
	/// Shown after a product is activated, to tell the user that it should now be registered.
	/// </summary>
	public class ProductNeedsToBeRegisteredDialog : MessageDialog
	{
		/// <summary>
		/// The activated product's name. It hides Control.ProductName, which is read-only.
		/// </summary>
		public new string ProductName
		{
			get { return productName; }
			set
			{
				productName = value;
				Message = string.Format("Your copy of Obvalor - {0} has been activated. Please register it now: select it in the list and click Register.", productName);
			}
		}
		private string productName;

		public ProductNeedsToBeRegisteredDialog() : base("Please Register")
		{
		}
	}
}
