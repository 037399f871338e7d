using System.Collections.ObjectModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;


namespace Mivoza.Pdf.Annotations
{
  /// <summary>
  /// The PdfAnnotationCollection class represents a collection of annotations contained on a page.
  /// </summary>
  public class PdfAnnotationCollection : Collection<PdfAnnotation>
  {
    private PdfPage page;


    internal PdfAnnotationCollection(PdfPage new_page)
    {
      page = new_page;
    }


    protected override void InsertItem(int index, PdfAnnotation newItem)
    {
      // An annotation already in the list is ignored, so duplicates are never added.
      if (IndexOf(newItem) == -1)
      {
        PdfCosArray annots = page.ContentStreamContainer[PdfNames.Annots] as
        PdfCosArray;
        if (annots == null)
        {
          annots = new PdfCosArray();
          page.ContentStreamContainer[PdfNames.Annots] = annots;
        }

        base.InsertItem(index, newItem);
        newItem.Page = page;

        // The dictionary is inserted at the same index only if the Annots array lacks it, keeping
        // both lists in the same order.
        if (annots.IndexOf(newItem.AddPackage) == -1)
        {
          annots.Insert(index, newItem.AddPackage);
          newItem.AddPackage[PdfNames.P] = page.ContentStreamContainer;
        }
      }
    }


    protected override void SetItem(int index, PdfAnnotation newItem)
    {
      PdfAnnotation oldItem = Items[index];
      // The replaced annotation is detached from the page before the slot is reused.
      oldItem.Page = null;

      base.SetItem(index, newItem);
      newItem.Page = page;
      PdfCosArray annots = page.ContentStreamContainer[PdfNames.Annots] as
      PdfCosArray;
      if (annots == null)
      {
        annots = new PdfCosArray();
        page.ContentStreamContainer[PdfNames.Annots] = annots;
      }

      annots[index] = newItem.AddPackage;
      newItem.AddPackage[PdfNames.P] = page.ContentStreamContainer;
    }


    protected override void RemoveItem(int index)
    {
      PdfAnnotation annotation = Items[index];
      annotation.Page = null;
      base.RemoveItem(index);

      PdfCosArray annots = page.ContentStreamContainer[PdfNames.Annots] as
      PdfCosArray;
      // Assumes the Annots array exists and has the same order as this list.
      annots.RemoveAt(index);
    }


    protected override void ClearItems()
    {
      // Each annotation's P link to the page is cleared before the Annots entry is dropped
      // entirely.
      for (int i = (Count - 1); i >= 0; i--)
      {
        this[i].AddPackage[PdfNames.P] = null;
      }

      page.ContentStreamContainer[PdfNames.Annots] = null;
      base.ClearItems();
    }


    /// <summary>
    /// Moves the specified annotation by the specified offset inside the collection.
    /// </summary>
    /// <param name="annotation">
    /// The annotation to move.
    /// </param>
    /// <param name="step">
    /// The offset by which annotation is moved inside the collection.
    /// </param>
    /// <returns>
    /// True if operation succeeds; false if the annotation is not in the collection,
    /// the step is 0 or the step moves the annotation outside the collection.
    /// </returns>
    public bool MoveAnnotation(PdfAnnotation annotation, int step)
    {
      int oldIndex = IndexOf(annotation);
      // Fails for a missing annotation, a zero step, or a target index outside 0 to Count minus 1.
      if ((oldIndex == -1) || (step == 0) || ((((oldIndex + step) < 0) && (step < 0)) || ((((oldIndex + step)
      >= Count) && (step > 0)))))
      {
        return false;
      }

      // The base methods are used so the overrides do not touch Annots or Page; the array is then
      // moved by hand to match.
      base.RemoveItem(oldIndex);
      base.InsertItem(oldIndex + step, annotation);

      PdfCosArray annots = page.ContentStreamContainer[PdfNames.Annots] as PdfCosArray;

      PdfCosObject @object = annots[oldIndex];
      annots.RemoveAt(oldIndex);
      annots.Insert(oldIndex + step, @object);

      return true;
    }
  }
}
