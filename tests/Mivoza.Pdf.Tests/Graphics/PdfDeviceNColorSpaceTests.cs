using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Xunit;

namespace Mivoza.Pdf.Tests.Graphics
{
    public class PdfDeviceNColorSpaceTests
    {
        [Fact]
        public void AttributesAreAppendedToAnArrayOfFourEntries()
        {
            // [/DeviceN names alternate tint] as a new space writes it; the space is made without
            // its constructor, which reads the string table.
            PdfCosArray array = new PdfCosArray();
            array.Add(new PdfCosNumber(0));
            array.Add(new PdfCosArray());
            array.Add(new PdfCosNumber(0));
            array.Add(new PdfCosDictionary());
            PdfDeviceNColorSpace space = (PdfDeviceNColorSpace)RuntimeHelpers.GetUninitializedObject(typeof(PdfDeviceNColorSpace));
            typeof(PdfColorSpace).GetField("cosObject", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(space, array);
            PdfCosDictionary attributes = new PdfCosDictionary();

            space.Attributes = new PdfDeviceNAttributes(attributes);

            Assert.Equal(5, array.Length);
            Assert.Same(attributes, array[4]);
        }
    }
}
