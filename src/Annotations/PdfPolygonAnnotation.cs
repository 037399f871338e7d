using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Annotations
{
    ///<summary>
    ///PdfPolygonAnnotation represents a polygon annotation. 
    ///</summary>
    public class PdfPolygonAnnotation : PdfPolylineAnnotation
    {
        ///<summary> 
        ///Creates a new instance of the PdfPolygonAnnotation class.	
        ///</summary>	
        public PdfPolygonAnnotation()
        {
            // Mirrors the base constructor with the Polygon subtype. The base constructor has
            // already run BuildAppearance as a polyline; this rebuild draws the path closed.
            AddPackage[PdfNames.Subtype] = PdfNames.Polygon;
            AddPackage[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
            AddPackage[PdfNames.C] = new PdfCosArray(new double[] { 1, 0, 0 });
            this.annotationType = PdfAnnotationType.Polygon;
            this.BuildAppearance();
        }

        ///<summary> 
        ///Creates a new instance of the PdfPolygonAnnotation class.
        ///</summary>	
        internal PdfPolygonAnnotation(PdfCosDictionary optionsSet)
            : base(optionsSet)
        {
            // Setting the type after the base call makes BuildAppearance close the path with h.
            this.annotationType = PdfAnnotationType.Polygon;
        }
    }
}
