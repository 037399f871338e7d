using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Graphics;
using System;


namespace Mivoza.Pdf.Annotations
{
  /// <summary>
  /// The PdfMarkupAnnotation class provides a single base class for the most used types of markup annotation.
  /// A markup annotation is an annotation that has text popup dialog.
  /// </summary>
  public class PdfMarkupAnnotation : PdfAnnotation
  {
    private PdfAnnotation inReplyTo;


    /// <summary>
    /// Initializes a new instance of the PdfMarkupAnnotation object.
    /// </summary>
    protected PdfMarkupAnnotation()
    {
      // New annotations are stamped with the local creation time and default their subject to the
      // concrete type name.
      AddPackage[PdfNames.CreationDate] = new PdfCosString(VectorDictionary.FormatPdfDate(DateTime.Now));
      Subject = GetType().Name;
    }


    internal PdfMarkupAnnotation(PdfCosDictionary new_Cos_dictionary) : base(new_Cos_dictionary)
    {
    }


    /// <summary>
    /// Gets or sets the constant opacity value used when painting the annotation.
    /// </summary>
    /// <remarks>
    /// Values smaller than 0 or larger than 1 are clamped to that range.
    /// </remarks>
    public virtual double Opacity
    {
      get
      {
        // A missing entry reads as fully opaque (1); stored values outside 0 to 1 are clamped on
        // read as well.
        double value = AddPackage.GetNumberOrDefault(XmlFileSite.SaveToolbox(2916), 1);
        if (value > 1)
        {
          value = 1;
        }

        if (value < 0)
        {
          value = 0;
        }

        return value;
      }
      set
      {
        // Compared against the clamped current value, so setting an equal value skips the write
        // and the appearance rebuild.
        if (Opacity != value)
        {
          if (value > 1)
          {
            value = 1;
          }

          if (value < 0)
          {
            value = 0;
          }

          AddPackage[PdfNames.CA] = new PdfCosNumber(value);
          // The appearance is regenerated so the painted result reflects the new opacity.
          BuildAppearance();
        }
      }
    }


    /// <summary>
    /// Gets or sets the name of the person who created the markup annotation.
    /// </summary>
    public string Author
    {
      get
      {
        return AddPackage.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
      }
      set
      {
        if (value != Author)
        {
          // Written only when it differs, so reassigning the same name leaves the dictionary
          // untouched.
          AddPackage[PdfNames.T] = new PdfCosString(value);
        }
      }
    }


    /// <summary>
    /// Gets or sets the subject of the markup annotation.
    /// </summary>
    public string Subject
    {
      get
      {
        return AddPackage.GetStringOrDefault(XmlFileSite.SaveToolbox(2923), "");
      }
      set
      {
        if (value != Subject)
        {
          AddPackage[PdfNames.Subj] = new PdfCosString(value);
        }
      }
    }


    /// <summary>
    /// Gets or sets the reference to the PDF annotation that marked as in reply to.
    /// </summary>
    /// <remarks>
    /// Value can be null.
    /// </remarks>
    public PdfAnnotation InReplyTo
    {
      get
      {
        // A loaded annotation holds its reply link only in the dictionary; it is read on first use.
        PdfCosDictionary inReplyToDictionary = AddPackage[PdfNames.IRT] as PdfCosDictionary;
        if (inReplyTo == null && inReplyToDictionary != null)
        {
          inReplyTo = PdfAnnotation.CreateFromDictionary(inReplyToDictionary);
        }

        return inReplyTo;
      }
      set
      {
        if (value != InReplyTo)
        {
          inReplyTo = value;

          if (inReplyTo == null)
          {
            // Clearing the link also drops the reply type so no dangling reply marker remains.
            AddPackage[PdfNames.IRT] = null;
            AddPackage[PdfNames.RT] = null;
          }
          else
          {
            AddPackage[PdfNames.IRT] = value.AddPackage;
            // A reply is hidden and, if absent, gets reply type R and borrows the parent's
            // rectangle so it has a position.
            Hidden = true;

            if (AddPackage[PdfNames.RT] == null)
            {
              AddPackage[PdfNames.RT] = PdfNames.R;
            }

            if (AddPackage[PdfNames.Rect] == null)
            {
              AddPackage[PdfNames.Rect] = inReplyTo.AddPackage[PdfNames.Rect];
            }
          }
        }
      }
    }
  }
}
