namespace obvalor
{
    /// <summary>
    /// Product for the demo edition; its name is a ProductMap key and must be unique.
    /// </summary>
    public class DEMO_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Obvalor Demo"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-DEMO-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // Stem used within the product code "WELVALIX-TW-DEMO-16".
            get { return "DEMO"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "demo_bg"; }
        }
        #endregion property overrides
    }
}
