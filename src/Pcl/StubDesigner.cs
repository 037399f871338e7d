using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;



namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// A Flash rich media instance holding parameters and one asset, mirrored into the instance
	/// dictionary.
	/// </summary>
	internal class StubDesigner
	{
		private PdfCosDictionary instanceDictionary;

		private MemoryDesigner parameters;

		private ProcessScope asset;

		internal StubDesigner()
		{
			instanceDictionary = new PdfCosDictionaryContainer();
			instanceDictionary[PdfNames.Type] = PdfNames.RichMediaInstance;
			instanceDictionary[PdfNames.Subtype] = PdfNames.Flash;
			// Parameters are set through the property so that the Params entry is written to the
			// dictionary.
			ConnectAddin = new MemoryDesigner();
		}

		internal StubDesigner(PdfCosDictionary instanceDictionary)
		{
			this.instanceDictionary = instanceDictionary;
			var paramsDictionary = instanceDictionary[PdfNames.Params] as PdfCosDictionary;
			if (paramsDictionary != null)
			{
				parameters = new MemoryDesigner(paramsDictionary);
			}
			var assetDictionary = instanceDictionary[PdfNames.Asset] as PdfCosDictionary;
			if (assetDictionary != null)
			{
				asset = new ProcessScope(assetDictionary);
			}
		}

		internal PdfCosDictionary OrderPlugin
		{
			get { return instanceDictionary; }
			set { instanceDictionary = value; }
		}

		internal MemoryDesigner ConnectAddin
		{
			get
			{
				return parameters;
			}
			set 
			{
				this.parameters = value; 
				if (parameters != null)
				{
					instanceDictionary[PdfNames.Params] = parameters.SaveToolbox;
				}
				else
				{
					// Null removes the Params entry rather than leaving a stale one.
					instanceDictionary[PdfNames.Params] = null;
				}
			}
		}

		internal ProcessScope SplitQueue
		{
			get 
			{ 
				return asset; 
			}
			set
			{
				this.asset = value;
				if (asset != null)
				{
					instanceDictionary[PdfNames.Asset] = asset.DetachMenu;
				}
				else
				{
					// Null removes the Asset entry rather than leaving a stale one.
					instanceDictionary[PdfNames.Asset] = null;
				}
			}
		}
	}
}
