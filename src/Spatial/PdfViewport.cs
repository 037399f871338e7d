using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using System;
using Mivoza.Pdf.Graphics;


namespace Mivoza.Pdf.Spatial
{
	/// <summary>
	/// Represents the Viewport dictionary. (PDF Reference, Sixth edition, version 1.7, Table 8.80, p. 762).
	/// </summary>
	public class PdfViewport
	{
		private PdfCosDictionary m_CosViewport;
		private PdfStandardRectangle m_Bounds;
		private PdfMeasure m_Measure;
		private PdfPointData m_PointData;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfViewport"/> class.
		/// </summary>
		public PdfViewport()
		{
			m_CosViewport = new PdfCosDictionaryContainer();
			m_CosViewport[PdfNames.Type] = PdfNames.Viewport;

			// A new viewport starts with a zero rectangle so the BBox entry is present from the
			// start.
			this.Bounds = new PdfStandardRectangle(0d, 0d, 0d, 0d);
		}

		internal PdfViewport(PdfCosDictionary optionsSet)
		{
			// Entries that are missing or of the wrong type leave their field null, so Bounds can
			// be null on a parsed viewport even though its setter refuses null.
			m_CosViewport = optionsSet;

			PdfCosArray bounds = optionsSet[PdfNames.BBox] as PdfCosArray;
			if (bounds != null)
			{
				m_Bounds = new PdfStandardRectangle();
				m_Bounds.Coordinates = bounds;
			}

			PdfCosDictionary measure = optionsSet[PdfNames.Measure] as PdfCosDictionary;
			if (measure != null)
			{
				// The factory picks the measure subclass from the dictionary's contents.
				m_Measure = PdfMeasure.CreateFromDictionary(measure);
			}

			PdfCosDictionary pointData = optionsSet[PdfNames.PtData] as PdfCosDictionary;
			if (pointData != null)
			{
				m_PointData = new PdfPointData(pointData);
			}
		}

		#region Internal properties

		/// <summary>
		/// The underlying dictionary, used by the collection to keep its array in step and to find
		/// duplicates by identity.
		/// </summary>
		internal PdfCosDictionary CosDictionary
		{
			get
			{
				return m_CosViewport;
			}
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the bounds of the viewport.
		/// </summary>
		public PdfStandardRectangle Bounds
		{
			get
			{
				return m_Bounds;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(227051));
				}

				m_Bounds = value;
				m_CosViewport[PdfNames.BBox] = m_Bounds.Coordinates;
			}
		}

		/// <summary>
		/// Gets or sets the name for the viewport.
		/// </summary>
		public string Name
		{
			get
			{
				return m_CosViewport.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(3288), null);
			}
			set
			{
				// A null name removes the entry instead of storing an empty string.
				if (value != null)
				{
					m_CosViewport[PdfNames.Name] = new PdfCosString(value);
				}
				else
				{
					m_CosViewport[PdfNames.Name] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets the measure dictionary that shall be used to determine the mapping between real-world
		/// units and default user space coordinates for this geospatial feature.
		/// </summary>
		public PdfMeasure Measure
		{
			get
			{
				return m_Measure;
			}
			set
			{
				m_Measure = value;
				if ((object)m_Measure != null)
				{
					m_CosViewport[PdfNames.Measure] = m_Measure.CosDictionary;
				}
				else
				{
					m_CosViewport[PdfNames.Measure] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets the point data dictionary that specifies additional data for geospatial point features.
		/// </summary>
		public PdfPointData PointData
		{
			get
			{
				return m_PointData;
			}
			set 
			{
				m_PointData = value;
				if ((object)m_PointData != null)
				{
					m_CosViewport[PdfNames.PtData] = m_PointData.CosDictionary;
				}
				else
				{
					m_CosViewport[PdfNames.PtData] = null;
				}
			}
		}

		#endregion
	}
}
