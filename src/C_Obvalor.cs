namespace obvalor
{
    /// <summary>
    /// Product for the Commercial Pilot edition; its name is a ProductMap key and must be unique.
    /// </summary>
    public class C_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Commercial Pilot"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-C-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // A single-letter stem; any code that matches stems as prefixes must still keep "C"
            // apart from "CFI".
            get { return "C"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "commercial_bg"; }
        }
        #endregion property overrides
    }
}
