using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf
{
	/// <summary>
	/// Represents a range of page labels.
	/// </summary>
	public class PdfPageLabelingRange
	{
		#region Private fields

		private PdfCosDictionary cosDictionary;

		private int documentPageNumber;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfPageLabelingRange"/> class.
		/// </summary>
		public PdfPageLabelingRange()
		{
			cosDictionary = new PdfCosDictionary();

			// Set through the property because this value is held in a field only, not in the
			// dictionary.
			DocumentPageNumber = 0;
			LabelPageNumber = 1;
			Prefix = "";
			PageLabelNumberStyle = PdfPageLabelNumberStyle.Arabic;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Wraps an existing dictionary as is; DocumentPageNumber stays 0 until the owning
		/// collection assigns it.
		/// </summary>
		internal PdfPageLabelingRange(PdfCosDictionary cosDictionary)
		{
			this.cosDictionary = cosDictionary;
		}

		#endregion

		#region Internals

		internal PdfCosDictionary CosDictionary
		{
			get
			{
				return cosDictionary;
			}
			set
			{
				cosDictionary = value;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets or sets the 0 based number of the first page in a document where this labeling range is applied.
		/// </summary>
		public int DocumentPageNumber
		{
			get
			{
				return documentPageNumber;
			}
			set
			{
				documentPageNumber = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the starting number for the first label.
		/// </summary>
		public int LabelPageNumber
		{
			get
			{
				// Falls back to 1 when the entry is absent, matching the default set by the public
				// constructor.
				return cosDictionary.GetIntegerOrDefault(Pcl.XmlFileSite.SaveToolbox(183243), 1);
			}
			set
			{
				cosDictionary[PdfNames.St] = new PdfCosNumber(value);
			}
		}

		/// <summary>
		/// Gets or sets the label prefix.
		/// </summary>
		public string Prefix
		{
			get
			{
				return cosDictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(188), "");
			}
			set
			{
				cosDictionary[PdfNames.P] = new PdfCosString(value);
			}
		}

		/// <summary>
		/// Gets or sets the numbering style.
		/// </summary>
		public PdfPageLabelNumberStyle PageLabelNumberStyle
		{
			get
			{
				// Stays None when the entry is missing or holds a name not listed below.
				PdfPageLabelNumberStyle
					labelLineStyle = PdfPageLabelNumberStyle.None;

				string
					styleName = cosDictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(1), "");

				if (styleName != null)
				{
					if (styleName == Pcl.XmlFileSite.SaveToolbox(193))
					{
						labelLineStyle = PdfPageLabelNumberStyle.Arabic;
					}
					else
						if (styleName == Pcl.XmlFileSite.SaveToolbox(14009))
						{
							labelLineStyle = PdfPageLabelNumberStyle.UppercaseRoman;
						}
						else
							if (styleName == Pcl.XmlFileSite.SaveToolbox(212197))
							{
								labelLineStyle = PdfPageLabelNumberStyle.LowercaseRoman;
							}
							else
								if (styleName == Pcl.XmlFileSite.SaveToolbox(382))
								{
									labelLineStyle = PdfPageLabelNumberStyle.UppercaseLetter;
								}
								else
									if (styleName == Pcl.XmlFileSite.SaveToolbox(212202))
									{
										labelLineStyle = PdfPageLabelNumberStyle.LowercaseLetter;
									}
				}

				return labelLineStyle;
			}
			set
			{
				// Any value without a case, such as None, leaves this empty and removes the entry,
				// so the labels of the range have no numeric part.
				string
					tagName = "";

				switch (value)
				{
					case PdfPageLabelNumberStyle.Arabic:

						{
							tagName = Pcl.XmlFileSite.SaveToolbox(193);

							break;
						}

					case PdfPageLabelNumberStyle.UppercaseRoman:

						{
							tagName = Pcl.XmlFileSite.SaveToolbox(14009);

							break;
						}

					case PdfPageLabelNumberStyle.LowercaseRoman:

						{
							tagName = Pcl.XmlFileSite.SaveToolbox(212197);

							break;
						}

					case PdfPageLabelNumberStyle.UppercaseLetter:

						{
							tagName = Pcl.XmlFileSite.SaveToolbox(382);

							break;
						}

					case PdfPageLabelNumberStyle.LowercaseLetter:

						{
							tagName = Pcl.XmlFileSite.SaveToolbox(212202);

							break;
						}
				}

				cosDictionary[PdfNames.S] = tagName != "" ? new PdfCosName(tagName) : null;
			}
		}

		#endregion
	}
}
