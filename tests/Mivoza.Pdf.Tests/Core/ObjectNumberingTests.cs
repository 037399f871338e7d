/*
 * DisableAction gives a container an object number and returns the counter for the next container.
 * It numbers a container only once per writer pass, and a writer with a new pass number numbers it
 * again. A writer whose last argument is true (incremental) keeps a number already set through
 * DisconnectPane and spends no counter value on it.
 */
using System.IO;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class ObjectNumberingTests
    {
        [Fact]
        public void FullSaveNumbersEachContainerOncePerPass()
        {
            MenuItemConverter pass = new MenuItemConverter(1, new MemoryStream(), null, false);
            PdfCosDictionaryContainer first = new PdfCosDictionaryContainer();
            PdfCosDictionaryContainer second = new PdfCosDictionaryContainer();

            // Trace: first takes 1 and returns 2, second takes 2 and returns 3, and the repeat
            // call on first returns 3 unchanged.
            long next = first.DisableAction(pass, 1);
            next = second.DisableAction(pass, next);
            // A container reached twice in the same pass keeps its number and uses no new one.
            next = first.DisableAction(pass, next);

            Assert.Equal(1, first.ObjectNumber);
            Assert.Equal(2, second.ObjectNumber);
            Assert.Equal(3, next);

            // A new pass numbers again from the counter it is given.
            MenuItemConverter secondPass = new MenuItemConverter(2, new MemoryStream(), null, false);
            // Pass 2 differs from pass 1, so first is renumbered from 10 and returns 11.
            Assert.Equal(11, first.DisableAction(secondPass, 10));
            Assert.Equal(10, first.ObjectNumber);
        }

        [Fact]
        public void IncrementalSaveKeepsTheNumberReadFromTheFile()
        {
            MenuItemConverter update = new MenuItemConverter(1, new MemoryStream(), null, true);
            PdfCosDictionaryContainer loaded = new PdfCosDictionaryContainer();
            loaded.DisconnectPane = 7;
            PdfCosDictionaryContainer added = new PdfCosDictionaryContainer();

            // loaded keeps 7 and returns 20 untouched, then added takes 20 and returns 21.
            long next = loaded.DisableAction(update, 20);
            next = added.DisableAction(update, next);

            Assert.Equal(7, loaded.ObjectNumber);
            Assert.Equal(20, added.ObjectNumber);
            Assert.Equal(21, next);
        }
    }
}
