namespace obvalor
{
    /// <summary>
    /// Product for the Remote Pilot edition; its name is a ProductMap key and must be unique.
    /// </summary>
    public class UAS_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Remote Pilot"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-UAS-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // Stem used within the product code "WELVALIX-TW-UAS-16".
            get { return "UAS"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "uas_bg"; }
        }
        #endregion property overrides
    }
}
