/*
 * Wraps a point-data dictionary. Its Names entry lists what each value in a point means, and XPTS
 * holds one number array per point. Each property rebuilds its array on every write instead of
 * editing the old one.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Spatial
{
    public class PdfPointData
    {
        private PdfCosDictionary cosDictionary;

        public PdfPointData()
        {
            cosDictionary = new PdfCosDictionaryContainer();
            cosDictionary[PdfNames.Type] = PdfNames.PtData;
            // New instances are typed as a point cloud, with Type set to PtData.
            cosDictionary[PdfNames.Subtype] = PdfNames.Cloud;
        }

        internal PdfPointData(PdfCosDictionary pointDataDictionary) { cosDictionary = pointDataDictionary; }

        internal PdfCosDictionary CosDictionary { get { return cosDictionary; } }

        public PdfPointDataType[] PointTypes
        {
            get
            {
                PdfPointDataType[] pointTypes = null;
                PdfCosArray names = cosDictionary[PdfNames.Names] as PdfCosArray;
                if (names != null)
                {
                    // The result has one slot per Names entry; an unrecognised name keeps the
                    // enum's default value in its slot.
                    pointTypes = new PdfPointDataType[names.Length];
                    for (int i = 0; i < pointTypes.Length; i++)
                    {
                        string name = names.GetElementAsString(i);
                        if (name == "/LAT") pointTypes[i] = PdfPointDataType.Latitude;
                        else if (name == "/LON") pointTypes[i] = PdfPointDataType.Longitude;
                        else if (name == "/ALT") pointTypes[i] = PdfPointDataType.Altitude;
                    }
                }

                return pointTypes;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("PointTypes");

                PdfCosArray names = new PdfCosArray();
                // Values that match none of the three types are dropped, so the written array can
                // be shorter than the input.
                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i] == PdfPointDataType.Latitude) names.Add(PdfNames.LAT);
                    else if (value[i] == PdfPointDataType.Longitude) names.Add(PdfNames.LON);
                    else if (value[i] == PdfPointDataType.Altitude) names.Add(PdfNames.ALT);
                }

                cosDictionary[PdfNames.Names] = names;
            }
        }
        
        public double[][] ExtendedPoints
        {
            get
            {
                double[][] points = null;
                
                PdfCosArray pointsArray = cosDictionary[PdfNames.XPTS] as PdfCosArray;
                if (pointsArray != null)
                {
                    // Entries that are not arrays give null rows, which keeps row indexes aligned
                    // with XPTS.
                    points = new double[pointsArray.Length][];
                    for (int i = 0; i < pointsArray.Length; i++)
                    {
                        PdfCosArray pointArray = pointsArray[i] as PdfCosArray;
                        if (pointArray != null)
                            points[i] = pointArray.ListCommand();
                    }
                }
                return points;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("ExtendedPoints");

                PdfCosArray pointsArray = new PdfCosArray();
                // The array is attached before it is filled; the rows added below land in the same
                // object that the dictionary holds.
                cosDictionary[PdfNames.XPTS] = pointsArray;
                for (int i = 0; i < value.Length; i++)
                {
                    double[] point = value[i];
                    // Null rows are skipped, so each later point moves down one index in the
                    // stored array.
                    if (point != null)
                        pointsArray.Add(new PdfCosArray(point));
                }
            }
        }
    }
}
