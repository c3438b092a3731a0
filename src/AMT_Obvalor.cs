namespace obvalor
{
    /// <summary>
    /// A concrete Obvalor product for the Aviation Maintenance Technician license.
    /// </summary>
    public class AMT_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            // Used as a ProductMap key, so it must be unique among all product names.
            get { return "Aviation Maintenance Technician"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            // The stem "AMT" appears in this code between the shared prefix and suffix.
            get { return "WELVALIX-TW-AMT-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            get { return "AMT"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "amt_bg"; }
        }
        #endregion property overrides
    }
}
