/*
 * Base for two-dimensional barcodes that clears the text, sets a 9-unit default module height and
 * accepts any data.
 */
using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf.Graphics
{
	public abstract class Pdf2DBarcode : PdfBarcode
	{
		public Pdf2DBarcode()
		{
			data = null;
			xDimension = 0.8640000224113464;
			yDimension = 9;
		}

		protected byte[] binaryData;

		public byte[] BinaryData
		{
			get
			{
				return binaryData;
			}
			set
			{
				binaryData = value;
			}
		}

		protected byte[] GetData()
		{
			// Bytes that were set take priority over the Data text; the result is null when
			// neither is set.
			if (binaryData != null)
			{
				return binaryData;
			}

			if (data != null)
			{
				return PageService.Instance.Encode(data);
			}

			return null;
		}

		protected internal override bool ValidateData(string rawData)
		{
			return true;
		}
	}
}
