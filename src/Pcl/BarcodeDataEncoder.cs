namespace Mivoza.Pdf.Pcl
{
    //the general class to do the preperation for the data
    internal class BarcodeDataEncoder : OutlineService
    {
        public BarcodeDataEncoder()
        {
        }

        /// <summary>
        /// The base returns null; each encodation overrides this.
        /// </summary>
        internal virtual byte[] Encode(byte[] data)
        {
            return null;
        }

        //the encodation of the data, under the name the barcode calls
        internal override byte[] EncodeToCodewords(byte[] data)
        {
            return Encode(data);
        }
    }
}
