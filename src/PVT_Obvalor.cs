namespace obvalor
{
    /// <summary>
    /// Product for the Private Pilot edition; its name is a ProductMap key and must be unique.
    /// </summary>
    public class PVT_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Private Pilot"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-PVT-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // Stem used within the product code "WELVALIX-TW-PVT-16".
            get { return "PVT"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "private_bg"; }
        }
        #endregion property overrides
    }
}
