namespace obvalor
{
    /// <summary>
    /// Product for the Instructor edition; its name is a ProductMap key and must be unique.
    /// </summary>
    public class CFI_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Instructor"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-CFI-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // Starts with the same letter as the "C" stem, so stems must be compared whole, not by
            // prefix.
            get { return "CFI"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "cfi_bg"; }
        }
        #endregion property overrides
    }
}
