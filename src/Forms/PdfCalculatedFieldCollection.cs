/*
 * Mirrors a list of PdfField objects into the form's AcroForm /CO array. Each insert, replace and
 * remove on the list is repeated on the COS array at the same index, so both must keep matching
 * positions. The constructor makes sure the array exists when a form is given, and later inserts
 * or sets recreate it if it has gone missing. Clearing removes the /CO entry from the dictionary
 * instead of emptying it.
 */
namespace Mivoza.Pdf.Forms
{
   using System.Collections.ObjectModel;
   using Actions;
   using Core;
   using Core.Cos;

   public class PdfCalculatedFieldCollection : Collection<PdfField>
   {
      /// <summary>
      /// Form whose AcroForm dictionary holds the /CO array; every override reads it through this
      /// field.
      /// </summary>
      private PdfForm updateResource;

      internal PdfCalculatedFieldCollection(PdfForm form)
      {
         this.updateResource = form;
         if (form != null)
         {
            PdfCosArray cos = form.AcroFormDictionary[PdfNames.CO] as PdfCosArray;
            if (cos == null)
            {
               cos = new PdfCosArray();
               form.AcroFormDictionary[PdfNames.CO] = cos;
            }
         }
      }

      protected override void InsertItem(int index, PdfField newItem)
      {
         // A field already in the list is skipped for both the list and /CO, so the two stay
         // index-aligned.
         if (this.IndexOf(newItem) == -1)
         {
            PdfCosArray cos = this.updateResource.AcroFormDictionary[PdfNames.CO] as PdfCosArray;
            if (cos == null) // don't initialize array until it will be touched for the first time
            {
               cos = new PdfCosArray();
               this.updateResource.AcroFormDictionary[PdfNames.CO] = cos;
            }

            base.InsertItem(index, newItem);
            cos.Insert(index, newItem.FieldDictionary);
         }
      }

      protected override void SetItem(int index, PdfField newItem)
      {
         base.SetItem(index, newItem);

         PdfCosArray cos = this.updateResource.AcroFormDictionary[PdfNames.CO] as PdfCosArray;
         if (cos == null)           // don't initialize array until it will be touched for the first time
         {
            cos = new PdfCosArray();
            this.updateResource.AcroFormDictionary[PdfNames.CO] = cos;
         }

         cos[index] = newItem.FieldDictionary;
      }

      protected override void RemoveItem(int index)
      {
         // The base call runs first and throws on a bad index before /CO is touched; any item it
         // removes got there through an insert, which created the array.
         base.RemoveItem(index);

         PdfCosArray cos = this.updateResource.AcroFormDictionary[PdfNames.CO] as PdfCosArray;
         cos.RemoveAt(index);
      }

      protected override void ClearItems()
      {
         // The next insert or set recreates /CO.
         this.updateResource.AcroFormDictionary[PdfNames.CO] = null;

         base.ClearItems();
      }
   }
}
