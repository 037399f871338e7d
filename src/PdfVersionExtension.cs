/*
 * Wraps a PDF dictionary describing a version extension, reading and writing its level as a number
 * and its base version as a name. The public constructor starts from an empty dictionary and sets
 * level 3 and Version17, while the internal one wraps a loaded dictionary as is. Version names are
 * turned into PdfVersion values through a name table built on the first read and kept in
 * Pcl.StreamHelper.rootKeywords, shared by all instances.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using System;
using System.Collections.Generic;

namespace Mivoza.Pdf
{
	/// <summary>
	/// Represents a PDF extension.
	/// </summary>
	public class PdfVersionExtension
	{
		#region Private fields

		private PdfCosDictionary cosDictionary;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfVersionExtension"/> class.
		/// </summary>
		public PdfVersionExtension()
			: this(new PdfCosDictionary())
		{
			// Runs after the chained constructor has stored the dictionary, so the property
			// setters write into it.
			Level = 3;
			PdfVersion = PdfVersion.Version17;
		}

		#endregion

		#region Constructor

		internal PdfVersionExtension(PdfCosDictionary cosDictionary)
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
		/// Gets or sets the extension level.
		/// </summary>
		public int Level
		{
			get
			{
				// A missing level reads as 0.
				return cosDictionary.GetIntegerOrDefault(Pcl.XmlFileSite.SaveToolbox(178841), 0);
			}
			set
			{
				// Negative levels are stored as 0, so setting -5 then reading gives 0.
				if (value < 0)
				{
					value = 0;
				}

				cosDictionary[PdfNames.ExtensionLevel] = new PdfCosNumber(value);
			}
		}

		/// <summary>
		/// Gets or sets the PDF version of element that specified by extension.
		/// </summary>
		public PdfVersion PdfVersion
		{
			get
			{
				PdfVersion
					pdfVersion = PdfVersion.Unknown;

				string
					versionName = cosDictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(176786), "");

				if (versionName != null)
				{
					// Built on the first read, then reused by later reads.
					if (Pcl.StreamHelper.rootKeywords == null)
					{
						var
							versionNames
								= new Dictionary<string, int>(8);

						versionNames.Add(Pcl.XmlFileSite.SaveToolbox(212242), 0);
						versionNames.Add(Pcl.XmlFileSite.SaveToolbox(212251), 1);
						versionNames.Add(Pcl.XmlFileSite.SaveToolbox(212260), 2);
						versionNames.Add(Pcl.XmlFileSite.SaveToolbox(212269), 3);
						versionNames.Add(Pcl.XmlFileSite.SaveToolbox(157250), 4);
						versionNames.Add(Pcl.XmlFileSite.SaveToolbox(212278), 5);
						versionNames.Add(Pcl.XmlFileSite.SaveToolbox(212287), 6);
						versionNames.Add(Pcl.XmlFileSite.SaveToolbox(212296), 7);

						Pcl.StreamHelper.rootKeywords = versionNames;
					}

					int
						num;

					// A name not in the table leaves the result Unknown.
					if (Pcl.StreamHelper.rootKeywords.TryGetValue(versionName, out num))
					{
						// The table value is the position in this switch: for example, the name
						// added with 4 gives Version14.
						switch (num)
						{
							case 0:

								{
									pdfVersion = PdfVersion.Version10;

									break;
								}

							case 1:

								{
									pdfVersion = PdfVersion.Version11;

									break;
								}

							case 2:

								{
									pdfVersion = PdfVersion.Version12;

									break;
								}

							case 3:

								{
									pdfVersion = PdfVersion.Version13;

									break;
								}

							case 4:

								{
									pdfVersion = PdfVersion.Version14;

									break;
								}

							case 5:

								{
									pdfVersion = PdfVersion.Version15;

									break;
								}

							case 6:

								{
									pdfVersion = PdfVersion.Version16;

									break;
								}

							case 7:

								{
									pdfVersion = PdfVersion.Version17;

									break;
								}
						}
					}
				}

				return pdfVersion;
			}
			set
			{
				// Unknown has no name and is rejected before anything is written.
				if (value == PdfVersion.Unknown)
				{
					throw new ArgumentOutOfRangeException(Pcl.XmlFileSite.SaveToolbox(212305), Pcl.XmlFileSite.SaveToolbox(212326));
				}

				// This starting name is the one Version14 writes, so any value without a case
				// below is stored as Version14.
				string
					name = Pcl.XmlFileSite.SaveToolbox(157250);

				switch (value)
				{
					case PdfVersion.Version10:

						{
							name = Pcl.XmlFileSite.SaveToolbox(212242);

							break;
						}

					case PdfVersion.Version11:

						{
							name = Pcl.XmlFileSite.SaveToolbox(212251);

							break;
						}

					case PdfVersion.Version12:

						{
							name = Pcl.XmlFileSite.SaveToolbox(212260);

							break;
						}

					case PdfVersion.Version13:

						{
							name = Pcl.XmlFileSite.SaveToolbox(212269);

							break;
						}

					case PdfVersion.Version14:

						{
							name = Pcl.XmlFileSite.SaveToolbox(157250);

							break;
						}

					case PdfVersion.Version15:

						{
							name = Pcl.XmlFileSite.SaveToolbox(212278);

							break;
						}

					case PdfVersion.Version16:

						{
							name = Pcl.XmlFileSite.SaveToolbox(212287);

							break;
						}

					case PdfVersion.Version17:

						{
							name = Pcl.XmlFileSite.SaveToolbox(212296);

							break;
						}
				}

				// Each name written matches the read table's key for the same version, e.g.
				// Version16 writes the name the table maps to 6.
				cosDictionary[PdfNames.BaseVersion] = new PdfCosName(name);
			}
		}

		#endregion
	}
}
