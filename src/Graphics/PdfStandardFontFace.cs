namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Defines standart font face.
    /// </summary>
    public enum PdfStandardFontFace
    {
        /// <summary>
        /// Helvetica font.
        /// </summary>
        Helvetica = 0,

        /// <summary>
        /// Helvetica Bold font.
        /// </summary>
        HelveticaBold = 1,

        /// <summary>
        /// Helvetica Italic font.
        /// </summary>
        HelveticaItalic = 2,

        /// <summary>
        /// Helvetica Bold Italic font.
        /// </summary>
        HelveticaBoldItalic = 3,

        /// <summary>
        /// TimesRoman font.
        /// </summary>
        TimesRoman = 4,

        /// <summary>
        /// TimesRomanBold font.
        /// </summary>
        TimesRomanBold = 5,

        /// <summary>
        /// TimesRomanItalic font.
        /// </summary>
        TimesRomanItalic = 6,

        /// <summary>
        /// TimesRomanBoldItalic font.
        /// </summary>
        TimesRomanBoldItalic = 7,

        /// <summary>
        /// Courier font.
        /// </summary>
        Courier = 8,

        /// <summary>
        /// CourierBold font.
        /// </summary>
        CourierBold = 9,

        /// <summary>
        /// CourierItalic font.
        /// </summary>
        CourierItalic = 10,

        /// <summary>
        /// CourierBoldItalic font.
        /// </summary>
        CourierBoldItalic = 11,

        /// <summary>
        /// Symbol font.
        /// </summary>
        Symbol = 12,

        /// <summary>
        /// ZapfDingbats font.
        /// </summary>
        ZapfDingbats = 13,

        /// <summary>
        /// Heisei Kaku Gothic font.
        /// </summary>
        HeiseiKakuGothicW5 = 100,

        /// <summary>
        /// Heisei Kaku Gothic Bold font.
        /// </summary>
        HeiseiKakuGothicW5Bold = 101,

        /// <summary>
        /// Heisei Kaku Gothic Italic font.
        /// </summary>
        HeiseiKakuGothicW5Italic = 102,

        /// <summary>
        /// Heisei Kaku Gothic Bold Italic font.
        /// </summary>
        HeiseiKakuGothicW5BoldItalic = 103,

        /// <summary>
        /// Heisei Mincho font.
        /// </summary>
        HeiseiMinchoW3 = 104,

        /// <summary>
        /// Heisei Mincho Bold font.
        /// </summary>
        HeiseiMinchoW3Bold = 105,

        /// <summary>
        /// Heisei Mincho Italic font.
        /// </summary>
        HeiseiMinchoW3Italic = 106,

        /// <summary>
        /// Heisei Mincho Bold Italic font.
        /// </summary>
        HeiseiMinchoW3BoldItalic = 107,

        /// <summary>
        /// Koz Min Pro Regular.
        /// </summary>
        KozMinProVIRegular = 108,

        /// <summary>
        /// Koz Min Pro Regular Bold.
        /// </summary>
        KozMinProVIRegularBold = 109,

        /// <summary>
        /// Koz Min Pro Regular Italic.
        /// </summary>
        KozMinProVIRegularItalic = 110,

        /// <summary>
        /// Koz Min Pro Regular Bold Italic.
        /// </summary>
        KozMinProVIRegularBoldItalic = 111,

        /// <summary>
        /// HYGoThic-Medium font.
        /// </summary>
        HanyangSystemsGothicMedium = 112,

        /// <summary>
        /// HYGoThic-Medium font.
        /// </summary>
        HanyangSystemsGothicMediumBold = 113,

        /// <summary>
        /// HYGoThic-Medium font.
        /// </summary>
        HanyangSystemsGothicMediumItalic = 114,

        /// <summary>
        /// HYGoThic-Medium font.
        /// </summary>
        HanyangSystemsGothicMediumBoldItalic = 115,

        /// <summary>
        /// HYSMyeongJo-Medium font.
        /// </summary>
        HanyangSystemsShinMyeongJoMedium = 116,

        /// <summary>
        /// HYSMyeongJo-Medium font.
        /// </summary>
        HanyangSystemsShinMyeongJoMediumBold = 117,

        /// <summary>
        /// HYSMyeongJo-Medium font.
        /// </summary>
        HanyangSystemsShinMyeongJoMediumItalic = 118,

        /// <summary>
        /// HYSMyeongJo-Medium font.
        /// </summary>
        HanyangSystemsShinMyeongJoMediumBoldItalic = 119,

        /// <summary>
        /// Monotype Hei Medium font.
        /// </summary>
        MonotypeHeiMedium = 120,

        /// <summary>
        /// Monotype Hei Medium font.
        /// </summary>
        MonotypeHeiMediumBold = 121,

        /// <summary>
        /// Monotype Hei Medium font.
        /// </summary>
        MonotypeHeiMediumItalic = 122,

        /// <summary>
        /// Monotype Hei Medium font.
        /// </summary>
        MonotypeHeiMediumBoldItalic = 123,

        /// <summary>
        /// Monotype Sung Light font.
        /// </summary>
        MonotypeSungLight = 124,

        /// <summary>
        /// Monotype Sung Light font.
        /// </summary>
        MonotypeSungLightBold = 125,

        /// <summary>
        /// Monotype Sung Light font.
        /// </summary>
        MonotypeSungLightItalic = 126,

        /// <summary>
        /// Monotype Sung Light font.
        /// </summary>
        MonotypeSungLightBoldItalic = 127,

        /// <summary>
        /// STSong-Light font.
        /// </summary>
        SinoTypeSongLight = 128,

        /// <summary>
        /// STSong-Light font.
        /// </summary>
        SinoTypeSongLightBold = 129,

        /// <summary>
        /// STSong-Light font.
        /// </summary>
        SinoTypeSongLightItalic = 130,

        /// <summary>
        /// STSong-Light font.
        /// </summary>
        SinoTypeSongLightBoldItalic = 131,
    }
}
