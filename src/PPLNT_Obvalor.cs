namespace obvalor
{
    /// <summary>
    /// Product for the Powerplant edition; its name is a ProductMap key and must be unique.
    /// </summary>
    public class PPLNT_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Powerplant"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-AMP-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // The stem "AMP" differs from the class name PPLNT.
            get { return "AMP"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "pplnt_bg"; }
        }
        #endregion property overrides
    }
}
