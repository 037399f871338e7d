namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies DataMatrix barcode size.
    /// </summary>
    public enum DataMatrixBarcodeSize
    {
        /// <summary>
        /// Determine size automatically.
        /// </summary>
        Auto = -1,

        /// <summary>
        /// 10 rows and 10 columns (8 16-bit code words).
        /// </summary>
        Rows10Columns10 = 0,

        /// <summary>
        /// 12 rows and 12 columns (12 16-bit code words).
        /// </summary>
        Rows12Columns12,

        /// <summary>
        /// 14 rows and 14 columns (18 16-bit code words).
        /// </summary>
        Rows14Columns14,

        /// <summary>
        /// 16 rows and 16 columns (24 16-bit code words).
        /// </summary>
        Rows16Columns16,

        /// <summary>
        /// 18 rows and 18 columns (30 16-bit code words).
        /// </summary>
        Rows18Columns18,

        /// <summary>
        /// 20 rows and 20 columns (36 16-bit code words).
        /// </summary>
        Rows20Columns20,

        /// <summary>
        /// 22 rows and 22 columns (44 16-bit code words).
        /// </summary>
        Rows22Columns22,

        /// <summary>
        /// 24 rows and 24 columns (62 16-bit code words).
        /// </summary>
        Rows24Columns24,

        /// <summary>
        /// 26 rows and 26 columns (78 16-bit code words).
        /// </summary>
        Rows26Columns26,

        /// <summary>
        /// 32 rows and 32 columns (120 16-bit code words).
        /// </summary>
        Rows32Columns32,

        /// <summary>
        /// 36 rows and 36 columns (144 16-bit code words).
        /// </summary>
        Rows36Columns36,

        /// <summary>
        /// 40 rows and 40 columns (174 16-bit code words).
        /// </summary>
        Rows40Columns40,

        /// <summary>
        /// 44 rows and 44 columns (204 16-bit code words).
        /// </summary>        
        Rows44Columns44,

        /// <summary>
        /// 48 rows and 48 columns (280 16-bit code words).
        /// </summary>
        Rows48Columns48,

        /// <summary>
        /// 52 rows and 52 columns (368 16-bit code words).
        /// </summary>
        Rows52Columns52,

        /// <summary>
        /// 64 rows and 64 columns (560 16-bit code words).
        /// </summary>
        Rows64Columns64,

        /// <summary>
        /// 72 rows and 72 columns (736 16-bit code words).
        /// </summary>
        Rows72Columns72,

        /// <summary>
        /// 80 rows and 80 columns (912 16-bit code words).
        /// </summary>
        Rows80Columns80,

        /// <summary>
        /// 88 rows and 88 columns (1152 16-bit code words).
        /// </summary>
        Rows88Columns88,

        /// <summary>
        /// 96 rows and 96 columns (1392 16-bit code words).
        /// </summary>
        Rows96Columns96,

        /// <summary>
        /// 104 rows and 104 columns (1560 16-bit code words).
        /// </summary>
        Rows104Columns104,

        /// <summary>
        /// 120 rows and 120 columns (2344 16-bit code words).
        /// </summary>
        Rows120Columns120,

        /// <summary>
        /// 132 rows and 132 columns (2956 16-bit code words).
        /// </summary>
        Rows132Columns132,

        /// <summary>
        /// 144 rows and 144 columns (4340 16-bit code words).
        /// </summary>
        Rows144Columns144,

        /// <summary>
        /// 8 rows and 18 columns (10 16-bit code words).
        /// </summary>
        Rows8Columns18,

        /// <summary>
        /// 8 rows and 32 columns (20 16-bit code words).
        /// </summary>
        Rows8Columns32,

        /// <summary>
        /// 12 rows and 26 columns (16 16-bit code words).
        /// </summary>
        Rows12Columns26,

        /// <summary>
        /// 12 rows and 36 columns (24 16-bit code words).
        /// </summary>
        Rows12Columns36,

        /// <summary>
        /// 16 rows and 36 columns (28 16-bit code words).
        /// </summary>
        Rows16Columns36,

        /// <summary>
        /// 16 rows and 48 columns (26 16-bit code words).
        /// </summary>
        Rows16Columns48,
    }
}
