namespace obvalor
{
    /// <summary>
    /// Product for the Inspection Authorization edition; its name is a ProductMap key and must be
    /// unique.
    /// </summary>
    public class IA_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Inspection Authorization"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-IA-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // Starts with "I", another product's stem, so stems must be compared whole, not by
            // prefix.
            get { return "IA"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "ia_bg"; }
        }
        #endregion property overrides
    }
}
