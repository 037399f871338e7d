using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;


namespace Mivoza.Pdf.Annotations
{
  /// <summary>
  /// The PdfAnnotationAppearance class represents a Pdf form XObject that is associated with a PDF annotation.
  /// </summary>
  public class PdfAnnotationAppearance : PdfFormXObject
  {
    /// <summary>
    /// Initializes a new instance of the PdfAnnotationAppearance object.
    /// </summary>
    /// <param name="width">
    /// The width, in user units, for the new form XObject.
    /// </param>
    /// <param name="height">
    /// The height, in user units.
    /// </param>
    public PdfAnnotationAppearance(double width, double height) : base(width, height)
    {
    }


    internal PdfAnnotationAppearance(PdfCosStream new_Cos_stream) : base(new_Cos_stream)
    {
    }


    internal virtual int Rotation
    {
      get
      {
        // The getter always reports 0 whatever was last set.
        return 0;
      }
      set
      {
        // The matrix also moves the box's lower-left corner to the origin; e.g. a 0 0 100 50 box
        // at 90 gives 0 1 -1 0 50 0.
        double[] bbox = (ContentStreamContainer[PdfNames.BBox] as
        PdfCosArray).ListCommand();
        double[] matrix = null;
        // Only multiples of 90 between -270 and 270 are handled; any other value leaves matrix
        // null.
        switch (value)
        {
          case 0:

            matrix = new double[]
                {
                    1, 0, 0, 1, -bbox[0], -bbox[1]
                };

            break;
          case 90:
          case -270:

            matrix = new double[]
                {
                    0, 1, -1, 0, bbox[3], -bbox[0]
                };

            break;
          case 180:
          case -180:

            matrix = new double[]
                {
                    -1, 0, 0, -1, bbox[2], bbox[3]
                };

            break;
          case 270:
          case -90:

            matrix = new double[]
                {
                    0, -1, 1, 0, -bbox[1], bbox[2]
                };

            break;
        }

        ContentStreamContainer[PdfNames.Matrix] = new PdfCosArray(matrix);
      }
    }
  }
}
