/*
 * Wraps a measure dictionary whose Subtype is GEO and exposes its entries as typed properties. The
 * properties read and write the dictionary held in the base class instead of keeping copies. The
 * two coordinate-system objects are the exception: they are cached in fields and rebuilt only by
 * the loading constructor, so their setters must write both the field and the matching GCS or DCS
 * entry. Point lists are stored as flat number arrays of pairs. The three preferred units share
 * one PDU array, whose slots 0, 1 and 2 hold the distance, area and angle names.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Spatial
{
    public class PdfGeospatialMeasure : PdfMeasure
    {
        /// <summary>
        /// Cached wrapper for the GCS entry; it stays null until it is set or found by the loading
        /// constructor.
        /// </summary>
        private PdfCoordinateSystem coordinateSystem;
        /// <summary>
        /// Cached wrapper for the DCS entry; it may be null, because its setter allows DCS to be
        /// cleared.
        /// </summary>
        private PdfCoordinateSystem displayCoordinateSystem;

        /// <summary>
        /// The base constructor runs first, creating the dictionary and setting Type, so Subtype
        /// can be written into it here.
        /// </summary>
        public PdfGeospatialMeasure() { cosMeasure[PdfNames.Subtype] = PdfNames.GEO; }

        /// <summary>
        /// Adopts an existing dictionary in place of the fresh one the base constructor made, so
        /// later property edits change the loaded dictionary itself.
        /// </summary>
        internal PdfGeospatialMeasure(PdfCosDictionary measureDictionary)
        {
            cosMeasure = measureDictionary;

            // An entry that is missing or is not a dictionary leaves the cached field null, and
            // the getter then returns null.
            PdfCosDictionary coordinateSystemDictionary = measureDictionary[PdfNames.GCS] as PdfCosDictionary;
            if (coordinateSystemDictionary != null)
                coordinateSystem = PdfCoordinateSystem.CreateFromDictionary(coordinateSystemDictionary);

            coordinateSystemDictionary = measureDictionary[PdfNames.DCS] as PdfCosDictionary;
            if (coordinateSystemDictionary != null)
                displayCoordinateSystem = PdfCoordinateSystem.CreateFromDictionary(coordinateSystemDictionary);
        }
        
        public PdfPoint[] Bounds
        {
            get
            {
                // Stays null when Bounds is missing or is not an array, so callers must tell no
                // bounds apart from an empty list.
                PdfPoint[] points = null;

                PdfCosArray boundsArray = cosMeasure[PdfNames.Bounds] as PdfCosArray;
                if (boundsArray != null)
                {
                    double[] values = boundsArray.ListCommand();
                    // Integer division drops a trailing unpaired number: five values give two
                    // points, and the fifth value is ignored.
                    points = new PdfPoint[values.Length / 2];
                    for (int i = 0; i < points.Length; i++)
                        points[i] = new PdfPoint(values[2 * i], values[2 * i + 1]);
                }

                return points;
            }
            set
            {
                // Builds a new array on each set, replacing the old Bounds array instead of
                // editing it.
                if (value != null)
                {
                    double[] values = new double[2 * value.Length];
                    for (int i = 0; i < value.Length; i++)
                    {
                        // A null point leaves its pair at the default 0, 0, so later points keep
                        // their positions in the array.
                        if (value[i] != null)
                        {
                            values[2 * i] = value[i].X;
                            values[2 * i + 1] = value[i].Y;
                        }
                    }

                    cosMeasure[PdfNames.Bounds] = new PdfCosArray(values);
                }
                else
                    cosMeasure[PdfNames.Bounds] = null;
            }
        }

        public PdfCoordinateSystem CoordinateSystem
        {
            get { return coordinateSystem; }
            set
            {
                // Unlike DisplayCoordinateSystem, this entry cannot be cleared; null is rejected
                // before the field or the dictionary changes.
                if (value == null)
                    throw new ArgumentNullException("CoordinateSystem");

                coordinateSystem = value;
                // Stores the wrapper's own dictionary, so later edits to that coordinate-system
                // object show up under GCS.
                cosMeasure[PdfNames.GCS] = coordinateSystem.CosDictionary;
            }
        }

        public PdfCoordinateSystem DisplayCoordinateSystem
        {
            get { return displayCoordinateSystem; }
            set
            {
                // The field and the DCS entry are updated together, so the getter and the
                // dictionary agree.
                displayCoordinateSystem = value;
                if (displayCoordinateSystem != null)
                    cosMeasure[PdfNames.DCS] = displayCoordinateSystem.CosDictionary;
                else
                    cosMeasure[PdfNames.DCS] = null;
            }
        }
        
        public PdfPreferredDisplayUnit PreferredDistanceDisplayUnit
        {
            get
            {
                // A missing PDU array, or a first name that matches none of the names below, reads
                // as Metre.
                PdfPreferredDisplayUnit unit = PdfPreferredDisplayUnit.Metre;
                PdfCosArray units = cosMeasure[PdfNames.PDU] as PdfCosArray;
                if (units != null && units.Length > 0)
                {
                    string name = units.GetElementAsString(0);
                    if (name == "/M") unit = PdfPreferredDisplayUnit.Metre;
                    else if (name == "/KM") unit = PdfPreferredDisplayUnit.Kilometre;
                    else if (name == "/FT") unit = PdfPreferredDisplayUnit.Foot;
                    else if (name == "/USFT") unit = PdfPreferredDisplayUnit.USFoot;
                    else if (name == "/MI") unit = PdfPreferredDisplayUnit.Mile;
                    else if (name == "/NM") unit = PdfPreferredDisplayUnit.NauticalMile;
                }
                return unit;
            }
            set
            {
                // The range check relies on enum numbering: only values numbered from Metre to
                // NauticalMile pass, so area and angle units are refused.
                if (value < PdfPreferredDisplayUnit.Metre || value > PdfPreferredDisplayUnit.NauticalMile)
                    throw new ArgumentOutOfRangeException("value");

                PdfCosArray units = cosMeasure[PdfNames.PDU] as PdfCosArray;
                // A new PDU array starts as M, SQM, DEG, so the two slots this setter does not
                // touch hold the defaults that the other getters report.
                if (units == null)
                {
                    units = new PdfCosArray();
                    units.Add(PdfNames.M);
                    units.Add(PdfNames.SQM);
                    units.Add(PdfNames.DEG);
                    cosMeasure[PdfNames.PDU] = units;
                }
                // Pads a shorter existing array with nulls so that slots 0 to 2 can be written; an
                // array holding only KM becomes KM, null, null.
                while (units.Length < 3)
                    units.Add(PdfCosNull.Instance);

                // Stays null only if an in-range value matches none of the branches below.
                PdfCosObject unitName = PdfCosNull.Instance;
                if (value == PdfPreferredDisplayUnit.Metre) unitName = PdfNames.M;
                else if (value == PdfPreferredDisplayUnit.Kilometre) unitName = PdfNames.KM;
                else if (value == PdfPreferredDisplayUnit.Foot) unitName = PdfNames.FT;
                else if (value == PdfPreferredDisplayUnit.USFoot) unitName = PdfNames.USFT;
                else if (value == PdfPreferredDisplayUnit.Mile) unitName = PdfNames.MI;
                else if (value == PdfPreferredDisplayUnit.NauticalMile) unitName = PdfNames.NM;

                // Only slot 0 changes; the area and angle names in slots 1 and 2 are kept.
                units[0] = unitName;
            }
        }
        
        public PdfPreferredDisplayUnit PreferredAreaDisplayUnit
        {
            get
            {
                // Read from slot 1; a missing array or an unmatched name reads as SquareMetre, and
                // the name SQFT maps to SquareUSFoot.
                PdfPreferredDisplayUnit unit = PdfPreferredDisplayUnit.SquareMetre;
                PdfCosArray units = cosMeasure[PdfNames.PDU] as PdfCosArray;
                if (units != null && units.Length > 0)
                {
                    string name = units.GetElementAsString(1);
                    if (name == "/SQM") unit = PdfPreferredDisplayUnit.SquareMetre;
                    else if (name == "/HA") unit = PdfPreferredDisplayUnit.Hectare;
                    else if (name == "/SQKM") unit = PdfPreferredDisplayUnit.SquareKilometre;
                    else if (name == "/SQFT") unit = PdfPreferredDisplayUnit.SquareUSFoot;
                    else if (name == "/A") unit = PdfPreferredDisplayUnit.Acre;
                    else if (name == "/SQMI") unit = PdfPreferredDisplayUnit.SquareMile;
                }
                return unit;
            }
            set
            {
                // Accepts only enum values numbered from SquareMetre to SquareMile; the same
                // create-and-pad steps as in the distance setter follow.
                if (value < PdfPreferredDisplayUnit.SquareMetre || value > PdfPreferredDisplayUnit.SquareMile)
                    throw new ArgumentOutOfRangeException("value");

                PdfCosArray units = cosMeasure[PdfNames.PDU] as PdfCosArray;
                if (units == null)
                {
                    units = new PdfCosArray();
                    units.Add(PdfNames.M);
                    units.Add(PdfNames.SQM);
                    units.Add(PdfNames.DEG);
                    cosMeasure[PdfNames.PDU] = units;
                }
                while (units.Length < 3)
                    units.Add(PdfCosNull.Instance);

                PdfCosObject unitName = PdfCosNull.Instance;
                if (value == PdfPreferredDisplayUnit.SquareMetre) unitName = PdfNames.SQM;
                else if (value == PdfPreferredDisplayUnit.Hectare) unitName = PdfNames.HA;
                else if (value == PdfPreferredDisplayUnit.SquareKilometre) unitName = PdfNames.SQKM;
                else if (value == PdfPreferredDisplayUnit.SquareUSFoot) unitName = PdfNames.SQFT;
                else if (value == PdfPreferredDisplayUnit.Acre) unitName = PdfNames.A;
                else if (value == PdfPreferredDisplayUnit.SquareMile) unitName = PdfNames.SQMI;

                // Only slot 1 changes; the distance and angle names are kept.
                units[1] = unitName;
            }
        }
        
        public PdfPreferredDisplayUnit PreferredAngularDisplayUnit
        {
            get
            {
                // Read from slot 2; any name other than DEG or GRD yields Degree.
                PdfPreferredDisplayUnit unit = PdfPreferredDisplayUnit.Degree;
                PdfCosArray units = cosMeasure[PdfNames.PDU] as PdfCosArray;
                if (units != null && units.Length > 0)
                {
                    string name = units.GetElementAsString(2);
                    if (name == "/DEG") unit = PdfPreferredDisplayUnit.Degree;
                    else if (name == "/GRD") unit = PdfPreferredDisplayUnit.Grad;
                }
                return unit;
            }
            set
            {
                // Only two angular units exist, so each is checked by name instead of by range.
                if (value != PdfPreferredDisplayUnit.Degree && value != PdfPreferredDisplayUnit.Grad)
                    throw new ArgumentOutOfRangeException("value");

                PdfCosArray units = cosMeasure[PdfNames.PDU] as PdfCosArray;
                if (units == null)
                {
                    units = new PdfCosArray();
                    units.Add(PdfNames.M);
                    units.Add(PdfNames.SQM);
                    units.Add(PdfNames.DEG);
                    cosMeasure[PdfNames.PDU] = units;
                }
                while (units.Length < 3)
                    units.Add(PdfCosNull.Instance);

                PdfCosObject unitName = PdfCosNull.Instance;
                if (value == PdfPreferredDisplayUnit.Degree) unitName = PdfNames.DEG;
                else if (value == PdfPreferredDisplayUnit.Grad) unitName = PdfNames.GRD;

                // Only slot 2 changes; the distance and area names are kept.
                units[2] = unitName;
            }
        }

        public PdfPoint[] GeographicPoints
        {
            get
            {
                PdfPoint[] points = null;

                PdfCosArray pointsArray = cosMeasure[PdfNames.GPTS] as PdfCosArray;
                if (pointsArray != null)
                {
                    double[] values = pointsArray.ListCommand();
                    points = new PdfPoint[values.Length / 2];
                    // Each stored pair is read Y first: a stored pair 10, 20 becomes a point with
                    // X 20 and Y 10. An unpaired trailing number is dropped.
                    for (int i = 0; i < points.Length; i++)
                        points[i] = new PdfPoint(values[2 * i + 1], values[2 * i]);
                }

                return points;
            }
            set
            {
                // Unlike Bounds and LocalPoints, GPTS cannot be cleared through this setter; null
                // throws.
                if (value == null)
                    throw new ArgumentNullException("GeographicPoints");

                double[] values = new double[2 * value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i] != null)
                    {
                        // Writes Y before X, the reverse of the getter's read, so a round trip
                        // returns the same points; null points become 0, 0.
                        values[2 * i] = value[i].Y;
                        values[2 * i + 1] = value[i].X;
                    }
                }

                cosMeasure[PdfNames.GPTS] = new PdfCosArray(values);
            }
        }

        public PdfPoint[] LocalPoints
        {
            get
            {
                PdfPoint[] points = null;

                // LPTS pairs are read X first, as Bounds pairs are, and an unpaired trailing
                // number is dropped.
                PdfCosArray pointsArray = cosMeasure[PdfNames.LPTS] as PdfCosArray;
                if (pointsArray != null)
                {
                    double[] values = pointsArray.ListCommand();
                    points = new PdfPoint[values.Length / 2];
                    for (int i = 0; i < points.Length; i++)
                        points[i] = new PdfPoint(values[2 * i], values[2 * i + 1]);
                }

                return points;
            }
            set
            {
                // Null assigns null to LPTS, as for Bounds; null elements are written as 0, 0.
                if (value != null)
                {
                    double[] values = new double[2 * value.Length];
                    for (int i = 0; i < value.Length; i++)
                    {
                        if (value[i] != null)
                        {
                            values[2 * i] = value[i].X;
                            values[2 * i + 1] = value[i].Y;
                        }
                    }

                    cosMeasure[PdfNames.LPTS] = new PdfCosArray(values);
                }
                else
                    cosMeasure[PdfNames.LPTS] = null;
            }
        }
    }
}
