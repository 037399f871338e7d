namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF417 micro barcode size.
    /// </summary>
    public enum Pdf417MicroBarcodeSize
    {
        /// <summary>
        /// Determine size automatically.
        /// </summary>
        Auto = -1,

        /// <summary>
        /// 11 rows and 1 column.
        /// </summary>
        Rows11Columns1,

        /// <summary>
        /// 14 rows and 1 column.
        /// </summary>
        Rows14Columns1,

        /// <summary>
        /// 17 rows and 1 column.
        /// </summary>
        Rows17Columns1,

        /// <summary>
        /// 20 rows and 1 column.
        /// </summary>
        Rows20Columns1,

        /// <summary>
        /// 24 rows and 1 column.
        /// </summary>
        Rows24Columns1,

        /// <summary>
        /// 28 rows and 1 column.
        /// </summary>
        Rows28Columns1,

        /// <summary>
        /// 8 rows and 2 columns.
        /// </summary>
        Rows8Columns2,

        /// <summary>
        /// 11 rows and 2 columns.
        /// </summary>
        Rows11Columns2,

        /// <summary>
        /// 14 rows and 2 columns.
        /// </summary>
        Rows14Columns2,

        /// <summary>
        /// 17 rows and 2 columns.
        /// </summary>
        Rows17Columns2,

        /// <summary>
        /// 20 rows and 2 columns.
        /// </summary>
        Rows20Columns2,

        /// <summary>
        /// 23 rows and 2 columns.
        /// </summary>
        Rows23Columns2,

        /// <summary>
        /// 26 rows and 2 columns.
        /// </summary>
        Rows26Columns2,

        /// <summary>
        /// 6 rows and 3 columns.
        /// </summary>
        Rows6Columns3,

        /// <summary>
        /// 8 rows and 3 columns.
        /// </summary>
        Rows8Columns3,

        /// <summary>
        /// 10 rows and 3 columns.
        /// </summary>
        Rows10Columns3,

        /// <summary>
        /// 12 rows and 3 columns.
        /// </summary>
        Rows12Columns3,

        /// <summary>
        /// 15 rows and 3 columns.
        /// </summary>
        Rows15Columns3,

        /// <summary>
        /// 20 rows and 3 columns.
        /// </summary>
        Rows20Columns3,

        /// <summary>
        /// 26 rows and 3 columns.
        /// </summary>
        Rows26Columns3,

        /// <summary>
        /// 32 rows and 3 columns.
        /// </summary>
        Rows32Columns3,

        /// <summary>
        /// 38 rows and 3 columns.
        /// </summary>
        Rows38Columns3,

        /// <summary>
        /// 44 rows and 3 columns.
        /// </summary>
        Rows44Columns3,

        /// <summary>
        /// 4 rows and 4 columns.
        /// </summary>
        Rows4Columns4,

        /// <summary>
        /// 6 rows and 4 columns.
        /// </summary>
        Rows6Columns4,

        /// <summary>
        /// 8 rows and 4 columns.
        /// </summary>
        Rows8Columns4,

        /// <summary>
        /// 10 rows and 4 columns.
        /// </summary>
        Rows10Columns4,

        /// <summary>
        /// 12 rows and 4 columns.
        /// </summary>
        Rows12Columns4,

        /// <summary>
        /// 15 rows and 4 columns.
        /// </summary>
        Rows15Columns4,

        /// <summary>
        /// 20 rows and 4 columns.
        /// </summary>
        Rows20Columns4,

        /// <summary>
        /// 26 rows and 4 columns.
        /// </summary>
        Rows26Columns4,

        /// <summary>
        /// 32 rows and 4 columns.
        /// </summary>
        Rows32Columns4,

        /// <summary>
        /// 38 rows and 4 columns.
        /// </summary>
        Rows38Columns4,

        /// <summary>
        /// 44 rows and 4 columns.
        /// </summary>
        Rows44Columns4,
    }
}
