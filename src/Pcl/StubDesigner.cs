/*
 * Wraps a rich-media instance dictionary and mirrors its Params and Asset entries as objects. Each
 * setter writes the matching COS dictionary into the instance dictionary, or null when given null.
 * A new instance is typed with a Flash subtype and gets default parameters through the setter, but
 * no asset. A loaded instance picks up only those entries that are dictionaries.
 */
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;



namespace Mivoza.Pdf.Pcl
{
	internal class StubDesigner
	{
		private PdfCosDictionary instanceDictionary;

		private RichMediaParamsResource parameters;

		private PdfCosFileSpecification asset;

		internal StubDesigner()
		{
			instanceDictionary = new PdfCosDictionaryContainer();
			instanceDictionary[PdfNames.Type] = PdfNames.RichMediaInstance;
			instanceDictionary[PdfNames.Subtype] = PdfNames.Flash;
			Parameters = new RichMediaParamsResource();
		}

		internal StubDesigner(PdfCosDictionary instanceDictionary)
		{
			this.instanceDictionary = instanceDictionary;
			// A Params or Asset entry that is missing or not a dictionary leaves the matching
			// field null and the dictionary untouched.
			var paramsDictionary = instanceDictionary[PdfNames.Params] as PdfCosDictionary;
			if (paramsDictionary != null)
			{
				parameters = new RichMediaParamsResource(paramsDictionary);
			}
			var assetDictionary = instanceDictionary[PdfNames.Asset] as PdfCosDictionary;
			if (assetDictionary != null)
			{
				asset = new PdfCosFileSpecification(assetDictionary);
			}
		}

		internal PdfCosDictionary InstanceDictionary
		{
			get { return instanceDictionary; }
			set { instanceDictionary = value; }
		}

		internal RichMediaParamsResource Parameters
		{
			get
			{
				return parameters;
			}
			set 
			{
				this.parameters = value; 
				// The field is assigned before the dictionary is updated, so the getter and the
				// stored entry agree once the setter returns.
				if (parameters != null)
				{
					instanceDictionary[PdfNames.Params] = parameters.CosDictionary;
				}
				else
				{
					instanceDictionary[PdfNames.Params] = null;
				}
			}
		}

		internal PdfCosFileSpecification Asset
		{
			get 
			{ 
				return asset; 
			}
			set
			{
				this.asset = value;
				// Only the specification's dictionary is stored under Asset; the wrapper object
				// itself stays in the field.
				if (asset != null)
				{
					instanceDictionary[PdfNames.Asset] = asset.CosDictionary;
				}
				else
				{
					instanceDictionary[PdfNames.Asset] = null;
				}
			}
		}
	}
}
