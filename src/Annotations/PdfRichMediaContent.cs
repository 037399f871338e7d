/*
 * Wraps a rich-media content dictionary and keeps its Configurations entry and Assets entry in
 * step with the IconSettings and asset-collection objects that model them. Each setter writes the
 * matching COS object into the dictionary, or null when it is given null. A new instance starts
 * with a default configuration and an empty asset collection. A loaded instance reads whatever
 * entries are present.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
	public class PdfRichMediaContent
	{
		private PdfCosDictionary contentDictionary;

		private IconSettings configuration;

		private PdfRichMediaAssetCollection assets;

		internal PdfRichMediaContent()
		{
			contentDictionary = new PdfCosDictionaryContainer();
			contentDictionary[PdfNames.Type] = PdfNames.RichMediaContent;
			Configuration = new IconSettings();
			Assets = new PdfRichMediaAssetCollection();
		}

		internal PdfRichMediaContent(PdfCosDictionary contentDictionary)
		{
			this.contentDictionary = contentDictionary;
			// Only the first Configurations entry is modelled. A missing, empty or non-dictionary
			// entry leaves configuration null and the dictionary untouched.
			var configurations = contentDictionary[PdfNames.Configurations] as PdfCosArray;
			if (configurations != null && configurations.Length > 0)
			{
				var configurationDictionary = configurations[0] as PdfCosDictionary;
				if (configurationDictionary != null)
				{
					configuration = new IconSettings(configurationDictionary);
				}
			}
			var assetSet = contentDictionary[PdfNames.Assets] as PdfCosDictionary;
			if (assetSet != null)
			{
				// The field is assigned directly because the asset dictionary is already in the
				// content dictionary. When it is absent, the setter below creates a collection and
				// attaches it.
				assets = new PdfRichMediaAssetCollection(assetSet);
			}
			else
			{
				Assets = new PdfRichMediaAssetCollection();
			}
		}

		internal PdfCosDictionary CosDictionary
		{
			get { return contentDictionary; }
			set { contentDictionary = value; }
		}

		internal IconSettings Configuration
		{
			get
			{
				return configuration;
			}
			set
			{
				// The current array is fetched before assigning. A non-null value replaces all
				// existing entries with this one dictionary, creating the array if needed. A null
				// value assigns null to the key.
				var configurations = contentDictionary[PdfNames.Configurations] as PdfCosArray;
				this.configuration = value;
				if (configuration != null)
				{
					if (configurations == null)
					{
						configurations = new PdfCosArray();
						contentDictionary[PdfNames.Configurations] = configurations;
					}
					configurations.Clear();
					configurations.Add(configuration.ConfigurationDictionary);
				}
				else
				{
					contentDictionary[PdfNames.Configurations] = null;
				}
			}
		}

		public PdfRichMediaAssetCollection Assets
		{
			get
			{
				return assets; 
			}
			internal set
			{
				this.assets = value;
				if (assets != null)
				{
					contentDictionary[PdfNames.Assets] = assets.CosDictionary;
				}
				else
				{
					contentDictionary[PdfNames.Assets] = null;
				}
			}
		}
	}
}
