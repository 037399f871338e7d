using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using System;
using Mivoza.Pdf.Graphics;


namespace Mivoza.Pdf.Spatial
{
	/// <summary>
	/// Represents the Rectilinear Measure dictionary. (PDF Reference, fifth edition, version 1.6, Table 8.75, p. 746).
	/// </summary>
	public class PdfRectilinearMeasure : PdfMeasure
	{
		private PdfNumberFormatCollection m_X;
		private PdfNumberFormatCollection m_Y;
		private PdfNumberFormatCollection m_Distance;
		private PdfNumberFormatCollection m_Area;
		private PdfNumberFormatCollection m_Angle;
		private PdfNumberFormatCollection m_Slope;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfRectilinearMeasure"/> class.
		/// </summary>
		public PdfRectilinearMeasure()
		{
			// Only newly created measures get Subtype RL; the parsed constructor keeps whatever
			// the dictionary holds.
			cosMeasure[PdfNames.Subtype] = PdfNames.RL;
		}

		internal PdfRectilinearMeasure(PdfCosDictionary optionsSet)
		{
			// Wraps the parsed dictionary as is; each number format array it holds is read into
			// its field, a missing one leaves the field null.
			cosMeasure = optionsSet;
			m_X = ReadNumberFormats(optionsSet, PdfNames.X);
			m_Y = ReadNumberFormats(optionsSet, PdfNames.Y);
			m_Distance = ReadNumberFormats(optionsSet, PdfNames.D);
			m_Area = ReadNumberFormats(optionsSet, PdfNames.A);
			m_Angle = ReadNumberFormats(optionsSet, PdfNames.T);
			m_Slope = ReadNumberFormats(optionsSet, PdfNames.S);
		}

		private static PdfNumberFormatCollection ReadNumberFormats(PdfCosDictionary measure, PdfCosName key)
		{
			PdfCosArray numberFormats = measure[key] as PdfCosArray;
			return numberFormats != null ? new PdfNumberFormatCollection(numberFormats) : null;
		}

		#region Public properties

		/// <summary>
		/// Gets or sets the scale ratio of the drawing to the real world.
		/// </summary>
		public string ScaleRatio
		{
			get
			{
				return cosMeasure.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(14009), null);
			}
			set
			{
				// Null is rejected rather than removing the entry, so once written the ratio can
				// be changed but not cleared through this property.
				if (value == null)
				{
					throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(286965));
				}

				cosMeasure[PdfNames.R] = new PdfCosString(value);
			}
		}

		/// <summary>
		/// Gets or sets the number format of X axis distance units. Must not be <c>null</c>.
		/// </summary>
		public PdfNumberFormatCollection X
		{
			get
			{
				return m_X;
			}
			set
			{
				// X, Distance and Area reject null because the entry cannot be removed through
				// them; Y, Angle and Slope accept null and then remove their entry.
				if ((object)value == null)
				{
					throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(50340));
				}

				m_X = value;
				// The field and the dictionary entry are set together so the getter and the
				// written output stay in step.
				cosMeasure[PdfNames.X] = m_X.CosArray;
			}
		}

		/// <summary>
		/// Gets or sets the number format of Y axis distance units.
		/// </summary>
		public PdfNumberFormatCollection Y
		{
			get
			{
				return m_Y;
			}
			set
			{
				m_Y = value;
				if ((object)m_Y != null)
				{
					cosMeasure[PdfNames.Y] = m_Y.CosArray;
				}
				else
				{
					// Setting the entry to null removes Y from the output rather than writing an
					// empty value.
					cosMeasure[PdfNames.Y] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets the number format of distance units. Must not be <c>null</c>.
		/// </summary>
		public PdfNumberFormatCollection Distance
		{
			get
			{
				return m_Distance;
			}
			set
			{
				if ((object)value == null)
				{
					throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(286986));
				}

				m_Distance = value;
				cosMeasure[PdfNames.D] = m_Distance.CosArray;
			}
		}

		/// <summary>
		/// Gets or sets the number format of area units. Must not be <c>null</c>.
		/// </summary>
		public PdfNumberFormatCollection Area
		{
			get
			{
				return m_Area;
			}
			set
			{
				if ((object)value == null)
				{
					throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(287003));
				}

				m_Area = value;
				cosMeasure[PdfNames.A] = m_Area.CosArray;
			}
		}

		/// <summary>
		/// Gets or sets the number format of angle units.
		/// </summary>
		public PdfNumberFormatCollection Angle
		{
			get
			{
				return m_Angle;
			}
			set
			{
				m_Angle = value;
				if ((object)m_Angle != null)
				{
					cosMeasure[PdfNames.T] = m_Angle.CosArray;
				}
				else
				{
					cosMeasure[PdfNames.T] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets the number format of slope units.
		/// </summary>
		public PdfNumberFormatCollection Slope
		{
			get
			{
				return m_Slope;
			}
			set
			{
				m_Slope = value;
				if ((object)m_Slope != null)
				{
					cosMeasure[PdfNames.S] = m_Slope.CosArray;
				}
				else
				{
					cosMeasure[PdfNames.S] = null;
				}
			}
		}

		/// <summary>
		/// Gets the origin of the coordinate system in default user space coordinates.
		/// </summary>
		public PdfPoint Origin
		{
			get
			{
				PdfPoint retVal = null;

				PdfCosArray pointArray = cosMeasure[PdfNames.O] as PdfCosArray;
				if (pointArray != null)
				{
					double[] doublePoint = pointArray.ListCommand();
					// Any other length, or a missing or non-array entry, yields null rather than a
					// partial point; for example [10 20] gives the point (10, 20).
					if (doublePoint.Length == 2)
					{
						retVal = new PdfPoint(doublePoint[0], doublePoint[1]);
					}
				}

				return retVal;
			}
		}

		/// <summary>
		/// Gets or sets the inclination of the X axis relative to the true horizontal, measured in degrees and
		/// increasing in the counterclockwise direction. Range is -90 to 90 degrees.
		/// </summary>
		public double CXY
		{
			get
			{
				return cosMeasure.GetNumberOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(175789), (double)0);
			}
			set
			{
				// The value is written as given; the -90 to 90 range is not checked here.
				cosMeasure[PdfNames.CXY] = new PdfCosNumber(value);
			}
		}
	
		#endregion
	}
}
