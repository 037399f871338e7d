namespace Mivoza.Pdf.Pcl
{
    //the general class to do the preperation for the data
    internal class BarcodeDataEncoder
    {
        public BarcodeDataEncoder()
        {
        }

        internal virtual byte[] Encode(byte[] data)
        {
            return null;
        }
    }
}
