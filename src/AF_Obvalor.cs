namespace obvalor
{
    /// <summary>
    /// A concrete Obvalor product for the Airframe license.
    /// </summary>
    public class AF_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            // ProductMap uses this name as a dictionary key, so it must differ from every other
            // product's name.
            get { return "Airframe"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            // Product code for this edition; ProductCodeStem holds the part between the common
            // prefix and the suffix.
            get { return "WELVALIX-TW-AMA-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            get { return "AMA"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "af_bg"; }
        }
        #endregion property overrides
    }
}
