/*
 * Wraps a rich-media configuration dictionary and mirrors its first Instances entry as a
 * StubDesigner. The Instance setter keeps that array in step with the object. A new configuration
 * is typed and named with a Flash subtype, and gets one default instance through the setter so it
 * is attached at once. A loaded configuration reads only the first instance, if present.
 */
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;



namespace Mivoza.Pdf.Pcl
{
	internal class IconSettings
	{
		private PdfCosDictionary configurationDictionary;

		private StubDesigner instance;

		internal IconSettings()
		{
			configurationDictionary = new PdfCosDictionaryContainer();
			configurationDictionary[PdfNames.Type] = PdfNames.RichMediaConfiguration;
			configurationDictionary[PdfNames.Subtype] = PdfNames.Flash;
			configurationDictionary[PdfNames.Name] = new PdfCosString(XmlFileSite.SaveToolbox(32227));
            Instance = new StubDesigner();
		}

		internal IconSettings(PdfCosDictionary configurationDictionary)
		{
			this.configurationDictionary = configurationDictionary;
			// A missing, empty or non-dictionary Instances entry leaves instance null without
			// changing the dictionary.
			var instances = configurationDictionary[PdfNames.Instances] as PdfCosArray;
			if (instances != null && instances.Length > 0)
			{
				var instanceDictionary = instances[0] as PdfCosDictionary;
				if (instanceDictionary != null)
				{
					instance = new StubDesigner(instanceDictionary);
				}
			}
		}

		internal PdfCosDictionary ConfigurationDictionary
		{
			get { return configurationDictionary; }
			set { configurationDictionary = value; }
		}

		internal StubDesigner Instance
		{
			get
			{
				return instance;
			}
			set
			{
				// A non-null instance replaces every existing entry with its single dictionary,
				// creating the array when absent. A null instance assigns null to the key.
				var instances = configurationDictionary[PdfNames.Instances] as PdfCosArray;
				this.instance = value;
				if (instance != null)
				{
					if (instances == null)
					{
						instances = new PdfCosArray();
						configurationDictionary[PdfNames.Instances] = instances;
					}
					instances.Clear();
					instances.Add(instance.InstanceDictionary);
				}
				else
				{
					configurationDictionary[PdfNames.Instances] = null;
				}
			}
		}
	}
}
