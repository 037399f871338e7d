using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Tests.Barcodes
{
    /// <summary>
    /// The linear barcodes' constructors reach the hidden strings through their default font, so
    /// the tests build a barcode without running them: they give it an empty symbol table and run
    /// Initialize as the constructor does, then set the data.
    /// </summary>
    internal static class BarcodeTestFactory
    {
        internal static T Create<T>(string data) where T : Pdf1DBarcode
        {
            T barcode = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            barcode.SymbolTable = new Dictionary<char, OptionsEditor>();
            Call(barcode, "Initialize");
            if (data != null)
            {
                barcode.Data = data;
            }

            return barcode;
        }

        internal static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = typeof(Pdf1DBarcode).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            return info.Invoke(target, args);
        }
    }
}
