using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using System;

namespace Mivoza.Pdf
{
	/// <summary>
	/// Represents a viewer preferences.
	/// </summary>
	public class PdfViewerPreferences
	{
		#region Private fields

		private PdfCosDictionary cosDictionary;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfViewerPreferences"/> class.
		/// </summary>
		public PdfViewerPreferences()
			: this(new PdfCosDictionary())
		{
		}

		#endregion

		#region Constructor

		internal PdfViewerPreferences(PdfCosDictionary cosDictionary)
		{
			this.cosDictionary = cosDictionary;
		}

		#endregion

		#region Public Methods

		public PdfCosDictionary CosDictionary
		{
			get
			{
				return cosDictionary;
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether to hide the viewer application’s tool bars when the document is active.
		/// </summary>
		public bool HideToolbar
		{
			get
			{
				return cosDictionary.GetBooleanOrDefault(Pcl.XmlFileSite.SaveToolbox(179875), false);
			}
			set
			{
				cosDictionary[PdfNames.HideToolbar] = new PdfCosBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether to hide the viewer application’s menu bar when the document is active.
		/// </summary>
		public bool HideMenubar
		{
			get
			{
				return cosDictionary.GetBooleanOrDefault(Pcl.XmlFileSite.SaveToolbox(179850), false);
			}
			set
			{
				cosDictionary[PdfNames.HideMenubar] = new PdfCosBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether to hide user interface elements in the document’s window (such as scroll bars and navigation controls), leaving only the document’s contents displayed.
		/// </summary>
		public bool HideWindowUI
		{
			get
			{
				return cosDictionary.GetBooleanOrDefault(Pcl.XmlFileSite.SaveToolbox(179900), false);
			}
			set
			{
				cosDictionary[PdfNames.HideWindowUI] = new PdfCosBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether to resize the document’s window to fit the size of the first displayed page.
		/// </summary>
		public bool FitWindow
		{
			get
			{
				return cosDictionary.GetBooleanOrDefault(Pcl.XmlFileSite.SaveToolbox(179148), false);
			}
			set
			{
				cosDictionary[PdfNames.FitWindow] = new PdfCosBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether to position the document’s window in the center of the screen.
		/// </summary>
		public bool CenterWindow
		{
			get
			{
				return cosDictionary.GetBooleanOrDefault(Pcl.XmlFileSite.SaveToolbox(177324), false);
			}
			set
			{
				cosDictionary[PdfNames.CenterWindow] = new PdfCosBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether the window’s title bar should display the document title taken from the document information dictionary.
		/// </summary>
		public bool DisplayDocumentTitle
		{
			get
			{
				return cosDictionary.GetBooleanOrDefault(Pcl.XmlFileSite.SaveToolbox(178461), false);
			}
			set
			{
				cosDictionary[PdfNames.DisplayDocTitle] = new PdfCosBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the page mode to be used when the document is displayed and full-screen mode is exited.
		/// </summary>
		public PdfDisplayMode NonFullScreenPageMode
		{
			get
			{
				PdfDisplayMode
					value = PdfDisplayMode.UseNone;

				string
					modeName = cosDictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(181022), Pcl.XmlFileSite.SaveToolbox(184217));

				if (modeName == Pcl.XmlFileSite.SaveToolbox(184217))
				{
					value = PdfDisplayMode.UseNone;
				}
				else
					if (modeName == Pcl.XmlFileSite.SaveToolbox(184247))
					{
						value = PdfDisplayMode.UseOutlines;
					}
					else
						if (modeName == Pcl.XmlFileSite.SaveToolbox(184333))
						{
							value = PdfDisplayMode.UseThumbs;
						}
						else
							if (modeName == Pcl.XmlFileSite.SaveToolbox(179418))
							{
								value = PdfDisplayMode.FullScreen;
							}
							else
								if (modeName == Pcl.XmlFileSite.SaveToolbox(184234))
								{
									value = PdfDisplayMode.UseOC;
								}
								else
									if (modeName == Pcl.XmlFileSite.SaveToolbox(184186))
									{
										value = PdfDisplayMode.UseAttachments;
									}

				// Unrecognised names also give UseNone.
				return value;
			}
			set
			{
				// Writing is skipped when the stored value already matches, so the default is not
				// added to the dictionary. An explicitly stored default is never removed either.
				if (NonFullScreenPageMode != value)
				{
					// The stored name is a fixed prefix plus the enum member name, so renaming an
					// enum member changes what is written.
					cosDictionary[PdfNames.NonFullScreenPageMode] = new PdfCosName(Pcl.XmlFileSite.SaveToolbox(330) + value.ToString());
				}
			}
		}

		/// <summary>
		/// Gets or sets the page scaling option to be selected by default when a print dialog is displayed for this document.
		/// </summary>
		public PdfPrintScaling PrintScaling
		{
			get
			{
				PdfPrintScaling value = PdfPrintScaling.AppDefault;

				string
					scalingName = cosDictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(181961), Pcl.XmlFileSite.SaveToolbox(176593));

				if (scalingName == Pcl.XmlFileSite.SaveToolbox(176593))
				{
					value = PdfPrintScaling.AppDefault;
				}
				else
					if (scalingName == Pcl.XmlFileSite.SaveToolbox(488))
					{
						value = PdfPrintScaling.None;
					}

				return value;
			}
			set
			{
				if (PrintScaling != value)
				{
					// The same prefix-plus-member-name rule applies, as in NonFullScreenPageMode.
					cosDictionary[PdfNames.PrintScaling] = new PdfCosName(Pcl.XmlFileSite.SaveToolbox(330) + value.ToString());
				}
			}
		}

		/// <summary>
		/// Gets or sets the paper handling option to be selected by default when a print dialog is displayed for this document
		/// </summary>
		public PdfDuplexPrinting DuplexPrinting
		{
			get
			{
				PdfDuplexPrinting value = PdfDuplexPrinting.None;

				string
					duplexName = cosDictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(178590), Pcl.XmlFileSite.SaveToolbox(488));

				if (duplexName == Pcl.XmlFileSite.SaveToolbox(488))
				{
					value = PdfDuplexPrinting.None;
				}
				else
					if (duplexName == Pcl.XmlFileSite.SaveToolbox(183142))
					{
						value = PdfDuplexPrinting.Simplex;
					}
					else
						if (duplexName == Pcl.XmlFileSite.SaveToolbox(178646))
						{
							value = PdfDuplexPrinting.DuplexFlipLongEdge;
						}
						else
							if (duplexName == Pcl.XmlFileSite.SaveToolbox(178605))
							{
								value = PdfDuplexPrinting.DuplexFlipShortEdge;
							}

				return value;
			}
			set
			{
				if (DuplexPrinting != value)
				{
					// None removes the entry instead of writing a name.
					if (value == PdfDuplexPrinting.None)
					{
						cosDictionary[PdfNames.Duplex] = null;
					}
					else
						cosDictionary[PdfNames.Duplex] = new PdfCosName(Pcl.XmlFileSite.SaveToolbox(330) + value.ToString());
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the PDF page size is used to select the input paper tray.
		/// </summary>
		public bool PickTrayByPdfSize
		{
			get
			{
				return cosDictionary.GetBooleanOrDefault(Pcl.XmlFileSite.SaveToolbox(176077), false);
			}
			set
			{
				cosDictionary[PdfNames.PickTrayByPDFSize] = new PdfCosBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets the page numbers to be used when a print dialog is displayed for this document.
		/// </summary>
		public int[] PrintPageRange
		{
			get
			{
				int[]
					value = null;

				PdfCosArray
					pdfCosArray = cosDictionary[PdfNames.PrintPageRange] as PdfCosArray;

				if (pdfCosArray != null)
				{
					// Returns null when the entry is absent, not an empty array.
					value = pdfCosArray.ToIntegerArray();
				}

				return value;
			}
			set
			{
				// Null removes the entry. The array must hold pairs, so an odd length throws,
				// while an empty array is accepted.
				if (value == null)
				{
					cosDictionary[PdfNames.PrintPageRange] = null;
				}
				else
					if (value.Length % 2 == 1)
					{
						throw new ArgumentException(Pcl.XmlFileSite.SaveToolbox(212399));
					}
					else
					{
						cosDictionary[PdfNames.PrintPageRange] = new PdfCosArray(value);
					}
			}
		}

		/// <summary>
		/// Gets or sets the number of copies to be printed when a print dialog is displayed for this document.
		/// </summary>
		public int NumberOfCopies
		{
			get
			{
				// Reads 1 when the entry is absent. Written values are not range-checked.
				return cosDictionary.GetIntegerOrDefault(Pcl.XmlFileSite.SaveToolbox(181099), 1);
			}
			set
			{
				cosDictionary[PdfNames.NumCopies] = new PdfCosNumber(value);
			}
		}

		#endregion
	}
}
