namespace obvalor
{
    /// <summary>
    /// Product for the "Bundle P-I" edition; its name is a ProductMap key and must be unique.
    /// </summary>
    public class PI_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Bundle P-I"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-PI-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            get { return "PI"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            // The background image name keeps the hyphens used in the product name.
            get { return "bundle_P-I_bg"; }
        }
        #endregion property overrides
    }
}
