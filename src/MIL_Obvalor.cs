namespace obvalor
{
    /// <summary>
    /// Product for the Military Competency edition; its name is a ProductMap key and must be
    /// unique.
    /// </summary>
    public class MIL_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Military Competency"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-MIL-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // Stem used within the product code "WELVALIX-TW-MIL-16".
            get { return "MIL"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "mil_bg"; }
        }
        #endregion property overrides
    }
}
