/*
 * Supplies fixed name, code, stem and background-image strings, readable only through an
 * IObvalorProduct reference; ProductFactory.CreateProduct returns it for ProductType.PIC.
 */
namespace obvalor
{
    public class PIC_Obvalor : IObvalorProduct
    {
        #region property overrides
        /// <summary>
        /// The name of the product.
        /// </summary>
        string IObvalorProduct.ProductName
        {
            // This name is the key used by ProductMap and ProductForProductName, so a duplicate
            // among the products makes Dictionary.Add throw.
            get { return "Bundle P-I-C-CFI"; }
        }

        /// <summary>
        /// The product's version 2 WELVALIX code.
        /// </summary>
        string IObvalorProduct.ProductCode
        {
            get { return "WELVALIX-TW-PIC-16"; }
        }

        string IObvalorProduct.ProductCodeStem
        {
            get { return "PIC"; }
        }

        string IObvalorProduct.NameOfBackgroundImage
        {
            get { return "bundle_P-I-C-CFI_bg"; }
        }
        #endregion property overrides
    }
}
