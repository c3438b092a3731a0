/*
 * Read-only string properties describing a product: name, code, code stem and background image
 * name.
 */
using System;
using System.Windows.Forms;

namespace obvalor
{
    public interface IObvalorProduct
    {
        String ProductName {get;}
        String ProductCode {get;}
        String ProductCodeStem { get; }
        String NameOfBackgroundImage { get; }
    }
}
