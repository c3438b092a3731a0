namespace obvalor
{
    /// <summary>
    /// Product for the Instrument Rating edition; its name is a ProductMap key and must be unique.
    /// </summary>
    public class I_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            get { return "Instrument Rating"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-I-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            // A single-letter stem that is also the start of "IA", so stems must be compared
            // whole.
            get { return "I"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "instrument_bg"; }
        }
        #endregion property overrides
    }
}
