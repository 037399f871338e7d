using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Spatial
{
    /// <summary>
    /// Define cartesian coordinate system used with LGIDict.
    /// </summary>
    public abstract class PdfCoordinateSystem
    {
        #region constructors

        /// <summary>
        /// Initialize new instance of the PdfCoordinateSystem.
        /// </summary>
        public PdfCoordinateSystem()
        {
            cosCoodinateSystem = new PdfCosDictionary();
        }
        #endregion

        #region private fields

        /// <summary>
        /// Cos dictionary which keeps coordinate system information.
        /// </summary>
        protected PdfCosDictionary cosCoodinateSystem;
        #endregion

        #region internal properties

        /// <summary>
        /// Gets Cos dictioanry associated with coordinate system.
        /// </summary>
        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return cosCoodinateSystem;
            }
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets EPSG code of subtype of coordinate system.
        /// </summary>
        public int EPSG
		{
			get
			{
                return cosCoodinateSystem.GetIntegerOrDefault(XmlFileSite.SaveToolbox(175769), 0); //	EPSG
			}

			set
			{
                cosCoodinateSystem[PdfNames.EPSG] = new PdfCosNumber(value);
			}
		}

        /// <summary>
        /// Gets or sets the ISO WKT (Well Known Text), describing the coordinate system subtype.
        /// Must be null if EPSG is set.
        /// </summary>
        public string WellKnownText
		{
			get
			{
                return cosCoodinateSystem.GetStringOrDefault(XmlFileSite.SaveToolbox(175780), null); //	WKT
			}

			set
			{
				if (value != null)
				{
                    cosCoodinateSystem[PdfNames.WKT] = new PdfCosString(value);
				}
				else
				{
                    cosCoodinateSystem[PdfNames.WKT] = null;
				}
			}
		}
        #endregion

        #region internal static methods

        /// <summary>
        /// Returns null for a missing or unrecognized Type. The returned object wraps the given
        /// dictionary without copying it.
        /// </summary>
        internal static PdfCoordinateSystem CreateFromDictionary(PdfCosDictionary cosDictionary)
        {
            PdfCoordinateSystem _cs = null;

            PdfCosName _type = cosDictionary[PdfNames.Type] as PdfCosName;

            if (_type != null)
            {
                if (_type.Value == XmlFileSite.SaveToolbox(175739)) //	GEOGCS
                {
                    _cs = new PdfGeographicCoordinateSystem(cosDictionary);
                }
                else if (_type.Value == XmlFileSite.SaveToolbox(175754)) //	PROJCS
                {
                    _cs = new PdfProjectedCoordinateSystem(cosDictionary);
                }
            }

            return _cs;
        }
        #endregion
    }

    /// <summary>
    /// Defines geographic coordinate system.
    /// </summary>
    public class PdfGeographicCoordinateSystem : PdfCoordinateSystem
    {
        #region constructors

        /// <summary>
        /// Initialize new instance of the PdfGeographicCoordinateSystem.
        /// </summary>
        public PdfGeographicCoordinateSystem()
        {
            cosCoodinateSystem[PdfNames.Type] = PdfNames.GEOGCS;
        }

        /// <summary>
        /// Initialize new instance of the PdfGeographicCoordinateSystem from existing Cos dictionary.
        /// </summary>
        internal PdfGeographicCoordinateSystem(PdfCosDictionary cosDictionary)
        {
            // Replaces the empty dictionary created by the base constructor with the one given, so
            // edits write through to it.
            cosCoodinateSystem = cosDictionary;
        }
        #endregion
    }
}
