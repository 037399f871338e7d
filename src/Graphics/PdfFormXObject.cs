using System;
using System.ComponentModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Spatial;


namespace Mivoza.Pdf.Graphics
{
  /// <summary>
  /// The PdfFormXObject class represents a Pdf form XObject that is independent of any specific page.
  /// It defines a template that can be painted multiple times on multiple pages. A form can be included in another form or a tiling pattern.
  /// </summary>
  public class PdfFormXObject : PdfContentStreamContainer
  {
    private PdfGraphics graphics;
    private PdfMeasure measure;
    private PdfPointData pointData;
    private PdfGroupXObject transparencyGroup;


    /// <summary>
    /// Initializes a new instance of the PdfFormXObject object.
    /// </summary>
    /// <param name="width">
    /// The width, in user units, for the new form XObject.
    /// </param>
    /// <param name="height">
    /// The height, in user units.
    /// </param>
    public PdfFormXObject(double width, double height) :
      base(new PdfCosStream())
    {
      contentStreamContainer[PdfNames.Type] = PdfNames.XObject;
      contentStreamContainer[PdfNames.Subtype] = PdfNames.Form;
      PdfCosArray bBox = new PdfCosArray(new double[] { 0, 0, width, height });
      contentStreamContainer[PdfNames.BBox] = bBox;
      PdfCosArray procSet = new PdfCosArray();
      procSet.Add(PdfNames.PDF);
      procSet.Add(PdfNames.Text);
      procSet.Add(PdfNames.ImageB);
      procSet.Add(PdfNames.ImageC);
      PdfCosDictionary resources = new
      PdfCosDictionary();
      resources[PdfNames.ProcSet] = procSet;
      contentStreamContainer[PdfNames.Resources] = resources;
      graphics = new PdfGraphics(this);
      graphics.ContentStream = contentStreamContainer as
      PdfCosStream;
      graphics.ContentStream.InternalStream = new PdfBlockStream();
      PaneAttribute.WriteCoordinateTransform(graphics.ContentStream.InternalStream, 0, 0, width, height, 0);
    }

    /// <summary>
    /// Initializes a new instance of the PdfFormXObject object.
    /// </summary>
    /// <param name="cosFormXObject">
    /// The Cos form XObject associated with the PDF form XObject.
    /// </param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public PdfFormXObject(PdfCosStream cosFormXObject) :
      base(cosFormXObject)
    {
      contentStreamContainer[PdfNames.Subtype] = PdfNames.Form;
      graphics = new PdfGraphics(this);
      graphics.ContentStream = contentStreamContainer as
      PdfCosStream;
      // A form read from an existing stream rebuilds its group wrapper only when a Group
      // dictionary is present; otherwise TransparencyGroup stays null.
      PdfCosDictionary dict = contentStreamContainer[PdfNames.Group] as
      PdfCosDictionary;
      if (dict != null)
      {
        transparencyGroup = PdfGroupXObject.CreateFromDictionary(dict);
      }
    }


    internal PdfFormXObject(PdfImage image) : base(new PdfCosStream())
    {
      contentStreamContainer[PdfNames.Type] = PdfNames.XObject;
      contentStreamContainer[PdfNames.Subtype] = PdfNames.Form;
      double width = image.Width;
      double height = image.Height;
      ImageOrientation orientation = image.Orientation;
      // Orientations 5 to 8 turn the image by a quarter, so the form is as wide as it is high.
      bool turned = orientation >= ImageOrientation.Portrait270RotatedFlipped && orientation <= ImageOrientation.Portrait90;
      double formWidth = turned ? height : width;
      double formHeight = turned ? width : height;
      PdfCosArray bBox = new PdfCosArray(new double[] { 0, 0, formWidth, formHeight });
      // The box starts at the origin and takes the image's own size, turned, so one image pixel
      // unit maps to one form unit.
      contentStreamContainer[PdfNames.BBox] = bBox;
      PdfCosArray procSet = new PdfCosArray();
      procSet.Add(PdfNames.PDF);
      procSet.Add(PdfNames.Text);
      procSet.Add(PdfNames.ImageB);
      procSet.Add(PdfNames.ImageC);
      PdfCosDictionary resources = new
      PdfCosDictionary();
      resources[PdfNames.ProcSet] = procSet;
      contentStreamContainer[PdfNames.Resources] = resources;
      this.graphics = new PdfGraphics(this);
      this.graphics.ContentStream = contentStreamContainer as
      PdfCosStream;
      this.graphics.ContentStream.InternalStream = new PdfBlockStream();
      PaneAttribute.WriteCoordinateTransform(this.graphics.ContentStream.InternalStream, 0, 0, formWidth, formHeight, 0);
      // The orientation is forced to Landscape while drawing so the transform below is the only
      // correction applied, and is restored afterwards so the caller's image is left as it was.
      image.Orientation = ImageOrientation.Landscape;
      // Each case picks an origin, rotation angle and flip that undo the stored orientation;
      // unknown values draw the image unchanged.
      switch (orientation)
      {
        case ImageOrientation.Landscape:
          this.graphics.DrawImage(image, 0, 0, width, height);
          break;
        case ImageOrientation.Landscape180Rotated:
          this.graphics.DrawImage(image, 0, 0, width, height, 0, PdfFlipDirection.HorizontalFlip);
          break;
        case ImageOrientation.Portrait90Rotated:
          this.graphics.DrawImage(image, width, height, width, height, 180);
          break;
        case ImageOrientation.Portrait90RotatedFlipped:
          this.graphics.DrawImage(image, 0, 0, width, height, 0, PdfFlipDirection.VerticalFlip);
          break;
        case ImageOrientation.Portrait270RotatedFlipped:
          this.graphics.DrawImage(image, 0, width, width, height, 90, PdfFlipDirection.HorizontalFlip);
          break;
        case ImageOrientation.Portrait270Rotated:
          this.graphics.DrawImage(image, height, 0, width, height, -90);
          break;
        case ImageOrientation.Landscape180:
          this.graphics.DrawImage(image, height, 0, width, height, -90, PdfFlipDirection.HorizontalFlip);
          break;
        case ImageOrientation.Portrait90:
          this.graphics.DrawImage(image, 0, width, width, height, 90);
          break;
        default:
          this.graphics.DrawImage(image, 0, 0, width, height);
          break;
      }
      // Restored on every normal exit; an exception from DrawImage would leave the image set to
      // Landscape.
      image.Orientation = orientation;
    }


    internal override void PrepareContent()
    {
      // Order matters: translate up by Height first, then mirror the y axis, giving a top-left
      // origin with y growing downward.
      PaneAttribute.UnregisterDisk(graphics.ContentStream.InternalStream, 1, 0, 0, 1, 0, Height);
      PaneAttribute.UnregisterDisk(graphics.ContentStream.InternalStream, 1, 0, 0, -1, 0, 0);
    }


    /// <summary>
    /// Re-adds the path from the current BBox, which may differ from the size given at
    /// construction.
    /// </summary>
    internal override void CompleteContent()
    {
      PdfCosArray box_array = contentStreamContainer[PdfNames.BBox] as
      PdfCosArray;
      double llx = box_array.GetElementAsNumber(0);
      double lly = box_array.GetElementAsNumber(1);
      double urx = box_array.GetElementAsNumber(2);
      double ury = box_array.GetElementAsNumber(3);
      PaneAttribute.WriteCoordinateTransform(graphics.ContentStream.InternalStream, llx, lly, urx, ury, 0);
    }


    public PdfCosDictionary CosDictionary
    {
      get { return contentStreamContainer; }
    }


    /// <summary>
    /// Derived from BBox as urx minus llx; for a box of 10 20 110 70 this gives 100. A missing BBox
    /// makes this throw.
    /// </summary>
    public virtual double Width
    {
      get
      {
        PdfCosArray box_array = contentStreamContainer[PdfNames.BBox] as
        PdfCosArray;
        double llx = box_array.GetElementAsNumber(0);
        double urx = box_array.GetElementAsNumber(2);
        return urx - llx;
      }
    }


    /// <summary>
    /// For a box of 10 20 110 70 this gives 70 minus 20, that is 50.
    /// </summary>
    public virtual double Height
    {
      get
      {
        PdfCosArray box_array =
        contentStreamContainer[PdfNames.BBox] as PdfCosArray;
        double lly = box_array.GetElementAsNumber(1);
        double ury = box_array.GetElementAsNumber(3);
        return ury - lly;
      }
    }


    public PdfGraphics Graphics
    {
      get { return graphics; }
    }


    /// <summary>
    /// Gets or sets the collection of measurements for the content of the form.
    /// </summary>
    public PdfMeasure Measure
    {
      get
      {
        return measure;
      }
      // Setting null removes the entry from the dictionary so the field and the dictionary stay in
      // step.
      set
      {
        measure = value;

        if (measure != null)
        {
          contentStreamContainer[PdfNames.Measure] = measure.CosDictionary;
        }
        else
        {
          contentStreamContainer[PdfNames.Measure] = null;
        }
      }
    }

    /// <summary>
    /// Gets or sets the PdfPointData object that defines an array of delta to latitude,longitude for each point.
    /// </summary>
    public PdfPointData PointData
    {
      get
      {
        return pointData;
      }
      set
      {
        pointData = value;

        if (pointData != null)
        {
          contentStreamContainer[PdfNames.PtData] = pointData.CosDictionary;
        }
        else
        {
          contentStreamContainer[PdfNames.PtData] = null;
        }
      }
    }


    /// <summary>
    /// Gets or sets the PdfGroupXObject object that represents the transparency group attributes for the form.
    /// </summary>
    public PdfGroupXObject TransparencyGroup
    {
      get
      {
        return transparencyGroup;
      }
      set
      {
        transparencyGroup = value;

        if (transparencyGroup != null)
        {
          contentStreamContainer[PdfNames.Group] = transparencyGroup.CosDictionary;
        }
        else
        {
          contentStreamContainer[PdfNames.Group] = null;
        }
      }
    }


    /// <summary>
    /// Gets or sets the matrix that maps form space into user space.
    /// </summary>
    public PdfMatrix Matrix
    {
      get
      {
        PdfMatrix matrix = null;
        var array = contentStreamContainer[PdfNames.Matrix] as PdfCosArray;
        // Any array that is absent or not exactly six numbers reads as null rather than a partial
        // matrix.
        if (array != null && array.Length == 6)
        {
          matrix = new PdfMatrix(array.ListCommand());
        }
        return matrix;
      }
      set
      {
        if (value != null)
        {
          // Written in PDF order a b c d e f, mapped from M11 M12 M21 M22 TX TY.
          contentStreamContainer[PdfNames.Matrix] = new PdfCosArray(new double[] { value.M11, value.M12, value.M21, value.M22, value.TX, value.TY });
        }
        else
        {
          contentStreamContainer[PdfNames.Matrix] = null;
        }
      }
    }
  }
}
