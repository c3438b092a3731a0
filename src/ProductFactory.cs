using System;
using System.Collections.Generic;

namespace obvalor
{
    /// <summary>
    /// A factory class that returns the appropriate Obvalor product (AF, AMT, ATP/FE, etc.)
    /// based on a product type.
    /// </summary>
    public class ProductFactory
    {
        /// <summary>
        /// Values start at 1, so default(ProductType), which is 0, is not a member and
        /// CreateProduct throws for it.
        /// </summary>
        public enum ProductType
        {
            AF = 1,
            AMT,
            ATPFE,
            PI,
            PIC,
            PICA,
            C,
            CFI,
            GEN,
            I,
            IA,
            MIL,
            PPLNT,
            PVT,
            UAS,
            DEMO
        }

        /// <summary>
        /// Creates a concrete Obvalor product based on the type--AF, AMT, ATPFE, etc.
        /// </summary>
        /// <param name="productType">The type of Obvalor product--AF, AMT, ATPFE, etc.</param>
        /// <returns>The corresponding Obvalor product.</returns>
        public static IObvalorProduct CreateProduct(ProductType productType)
        {
            // Every enum member needs a case here; ProductMap walks all members, so a member
            // without a case makes ProductMap throw.
            switch (productType)
            {
                case ProductType.AF:
                    return new AF_Obvalor();
                case ProductType.AMT:
                    return new AMT_Obvalor();
                case ProductType.ATPFE:
                    return new ATPFE_Obvalor();
                case ProductType.PI:
                    return new PI_Obvalor();
                case ProductType.PIC:
                    return new PIC_Obvalor();
                case ProductType.PICA:
                    return new PICA_Obvalor();
                case ProductType.C:
                    return new C_Obvalor();
                case ProductType.CFI:
                    return new CFI_Obvalor();
                case ProductType.GEN:
                    return new GEN_Obvalor();
                case ProductType.I:
                    return new I_Obvalor();
                case ProductType.IA:
                    return new IA_Obvalor();
                case ProductType.MIL:
                    return new MIL_Obvalor();
                case ProductType.PPLNT:
                    return new PPLNT_Obvalor();
                case ProductType.PVT:
                    return new PVT_Obvalor();
                case ProductType.UAS:
                    return new UAS_Obvalor();
                case ProductType.DEMO:
                    return new DEMO_Obvalor();
                default:
                    // Also reached by casting an integer that is not a member, such as 0 or 17.
                    throw new ArgumentException("The product type " + productType + " is not recognized.");

            }
        }

        /// <summary>
        /// Returns a mapping between product names and their corresponding Obvalor product.
        /// 
        /// This adds any product that is part of the ProductType enumeration, keyed by its product name.
        /// </summary>
        /// <returns>
        /// A mapping between product names and their corresponding Obvalor product.
        /// </returns>
        public Dictionary<string, IObvalorProduct> ProductMap()
        {
            // A new map and new product instances are built on every call; nothing is cached.
            Dictionary<string, IObvalorProduct> productMap = new Dictionary<string, IObvalorProduct>();

            foreach (ProductType type in Enum.GetValues(typeof(ProductType)))
            {
                IObvalorProduct prod = CreateProduct(type);
                // Add throws if two products share a ProductName, so names must stay unique.
                productMap.Add(prod.ProductName, prod);
            }

            return productMap;
        }

        /// <summary>
        /// Returns the Obvalor product corresponding to a given product name.
        /// </summary>
        /// <param name="productName">The name of the product.</param>
        /// <returns>The Obvalor product corresponding to a product name.</returns>
        public IObvalorProduct ProductForProductName(string productName)
        {
            // Builds the whole map on every lookup; an unknown name throws KeyNotFoundException
            // and a null name throws ArgumentNullException.
            return ProductMap()[productName];
        }
        
    }
}
