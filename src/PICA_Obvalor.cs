/*
 * Supplies fixed name, code, stem and background-image strings through the IObvalorProduct
 * interface; ProductFactory.CreateProduct returns it for ProductType.PICA.
 */
namespace obvalor
{
    public class PICA_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            // ProductMap adds products keyed by this name with Dictionary.Add, so it must differ
            // from every other product's name or building the map throws.
            get { return "Bundle P-I-C-ATP"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-PICA-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            get { return "PICA"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "bundle_P-I-C-ATP_bg"; }
        }
        #endregion property overrides
    }
}
