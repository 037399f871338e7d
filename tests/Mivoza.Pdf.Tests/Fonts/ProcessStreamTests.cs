using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Fonts
{
    public class ProcessStreamTests
    {
        // A post table italic angle of -12.5, a signed 16.16 fixed-point value (FFF3 8000), read by
        // a reader made without its constructor, which reads hidden strings.
        [Fact]
        public void FixedPointValueKeepsItsSign()
        {
            ProcessStream reader = (ProcessStream)RuntimeHelpers.GetUninitializedObject(typeof(ProcessStream));
            BinaryReader data = new BinaryReader(new MemoryStream(new byte[] { 0xFF, 0xF3, 0x80, 0x00 }));

            object angle = typeof(ProcessStream).GetMethod("BuildWindow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(reader, new object[] { data });

            Assert.Equal(-12.5, (double)angle);
        }
    }
}
