namespace obvalor
{
    /// <summary>
    /// A concrete Obvalor product for the Airline Transport Pilot license and the pilot Flight Engineer ratings.
    /// </summary>
    public class ATPFE_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            // Used as a ProductMap key; a duplicate name would make ProductMap throw.
            get { return "ATP and Flight Engineer"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            // The stem "ATP-FE" contains a hyphen, so the code cannot be split on hyphens to
            // recover the stem.
            get { return "WELVALIX-TW-ATP-FE-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            get { return "ATP-FE"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "atpfe_bg"; }
        }
        #endregion property overrides
    }
}
