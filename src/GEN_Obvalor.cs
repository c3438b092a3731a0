namespace obvalor
{
    /// <summary>
    /// A concrete Obvalor product for the General license.
    /// </summary>
    public class GEN_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            // Used as a ProductMap key, so it must stay unique among product names.
            get { return "General"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            // The stem here is "AMG", which differs from the class name GEN.
            get { return "WELVALIX-TW-AMG-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            get { return "AMG"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "gen_bg"; }
        }
        #endregion property overrides
    }
}
