using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Internals

namespace Mivoza.Pdf.Pcl
{
    interface WindowEventArgs
    {
        int JoinProject { get; }
        int CopyActivity { get; }
        int PrintActivity { get; }
        int ResolvePath { get; }
        int UnregisterIcon { get; }
        int RebuildMethod { get; }

        int ViewMenuItem(int optionsSet);
        int Disconnect(int optionsSet);
        int DetachAssistant(int optionsSet);
        int DisconnectImage(int optionsSet);
        int ShowConfig(int optionsSet);
        int IncreaseDirectory(int optionsSet);
        int CheckPartition(int optionsSet, int managerInstance, int timerCount);
        int CleanPane(int optionsSet, int managerInstance, int timerCount);
        int IncreaseFile(int optionsSet, int managerInstance);
        int GenerateControl(int optionsSet, int managerInstance);
        void RegisterProcess(int optionsSet, int managerInstance);
        void SplitAddin();
        DatabaseOptions PrintServer(DatabaseOptions optionsSet);
        int RemoveContext(int optionsSet, int managerInstance);
        int DeleteXmlFile(int optionsSet, int managerInstance);
        int SplitLine(int optionsSet);
        int HideImage(int optionsSet);
        DatabaseOptions SplitBitmap(DatabaseOptions optionsSet);
        int SplitBitmap();
        ConfigConverter ResolveCondition(int optionsSet, int managerInstance);
    }

    enum WindowLayout
    {
        OpenFormat = 1,
        LargeResource = 2,
        NoCursorRelease = 3,
        MouseButton = 4,
        CosStandard = 32946,
        ListConnection = 8,
        ExtraPosition = 32773,
        DefaultCursor = 5,
        PreviousSet = 6
    }
}
#endregion

#region PdfFunctions

namespace Mivoza.Pdf.PdfFunctions
{
    /// <summary>
    /// Values are written as the integer interpolation exponent, so 1 gives a straight line between
    /// endpoints and 3 a cubic curve; renumbering changes the emitted exponent.
    /// </summary>
    public enum PdfFunctionInterpolationMode
    {
        Linear = 1,
        CubicSpline = 3
    }
}

#endregion

#region Portfolios
namespace Mivoza.Pdf.Portfolios
{
    /// <summary>
    /// Numeric values are fixed per member; reordering or inserting members would change stored or
    /// emitted values.
    /// </summary>
    public enum PdfPortfolioDisplayMode
    {
        Details = 0,
        Tile = 1,
        Hidden = 2
    }

    public enum PdfPortfolioAttributeDefinitionType
    {
        /// <summary>
        /// Negative values sit below String so that zero stays the plain text type; NoType and
        /// Unknown are distinct markers and must not be merged.
        /// </summary>
        NoType = -2,
        Unknown = -1,
        String = 0,
        Date = 1,
        Number = 2,
        /// <summary>
        /// FileName through Size name built-in file properties rather than user-defined fields.
        /// </summary>
        FileName = 3,
        Description = 4,
        ModDate = 5,
        CreationDate = 6,
        Size = 7
    }
}
#endregion

#region Spatial

namespace Mivoza.Pdf.Spatial
{
    public enum PdfPointDataType
    {
        Latitude = 0,
        Longitude = 1,
        Altitude = 2
    }

    /// <summary>
    /// Values are grouped by hundreds: below 100 are lengths, 101 to 106 areas, 201 and up angles,
    /// so the kind of unit follows from value / 100 (104 / 100 = 1, an area).
    /// </summary>
    public enum PdfPreferredDisplayUnit
    {
        Metre = 1,
        Kilometre = 2,
        Foot = 3,
        USFoot = 4,
        Mile = 5,
        NauticalMile = 6,
        /// <summary>
        /// Area codes start at 101, not 7, so new length units can be added without colliding.
        /// </summary>
        SquareMetre = 101,
        Hectare = 102,
        SquareKilometre = 103,
        SquareUSFoot = 104,
        Acre = 105,
        SquareMile = 106,
        /// <summary>
        /// Angle units begin at 201 to keep them apart from the length and area ranges.
        /// </summary>
        Degree = 201,
        Grad = 202,
    }

    /// <summary>
    /// Decimal is zero and so is the default for an uninitialized field.
    /// </summary>
    public enum PdfFractionDisplay
    {
        Decimal = 0,
        Fraction = 1,
        Round = 2,
        Truncate = 3
    }
}
#endregion

#region Standards

namespace Mivoza.Pdf.Standards
{
    /// <summary>
    /// Each value names one rule a document broke when checked against the archival standard; zero
    /// is the general failure, the rest specific causes.
    /// </summary>
    public enum PdfAError
    {
        InvalidPdfADocument = 0,
        DocumentAttachmentsAreNotAllowed = 1,
        OptionalContentIsNotAllowed = 2,
        DocumentAdditionalActionsAreNotAllowed = 3,
        DocumentOpenActionTypeIsNotAllowed = 4,
        DocumentMetadataIsMissing = 5,
        DocumentAcroFormNeedAppearancesKeyIsNotAllowed = 6,
        FieldWidgetActionIsNotAllowed = 7,
        FieldWidgetAdditionalActionsAreNotAllowed = 8,
        FieldWidgetAppearanceIsMissing = 9,
        FieldAdditionalActionsAreNotAllowed = 10,
        AnnotationTypeIsNotAllowed = 11,
        AnnotationAdditionalActionsAreNotAllowed = 12,
        AnnotationOpacityIsNotAllowed = 13,
        AnnotationFKeyIsMissing = 14,
        AnnotationIsNotVisible = 15,
        AnnotationIsHidden = 16,
        AnnotationIsNotPrintable = 17,
        TextAnnotationCanBeZoomed = 18,
        TextAnnotationCanBeRotated = 19,
        AnnotationColorIsNotRgb = 20,
        AnnotationInteriorColorIsNotRgb = 21,
        AnnotationNormalAppearanceIsMissing = 22,
        AnnotationAppearancesAreNotAllowed = 23,
        AnnotationAppearanceIsInvalid = 24,
        AnnotationActionTypeIsNotAllowed = 25,
        XObjectSoftMaskIsNotAllowed = 26,
        XObjectTransparencyGroupIsNotAllowed = 27,
        ExtendedGraphicStateSoftMaskIsNotAllowed = 28,
        ExtendedGraphicStateBlendModeIsNotAllowed = 29,
        ExtendedGraphicStateAlphaChannelIsNotAllowed = 30,
        ExtendedGraphicStateTRKeyIsNotAllowed = 31,
        ExtendedGraphicStateTR2KeyIsNotAllowed = 32,
        ExtendedGraphicStateRenderingIntentIsNotAllowed = 33,
        ImageAlternatesKeyIsNotAllowed = 34,
        ImageOPIKeyIsNotAllowed = 35,
        ImageInterpolateKeyIsNotAllowed = 36,
        ImageRenderingIntentIsNotAllowed = 37,
        XObjectOPIKeyIsNotAllowed = 38,
        XObjectSubtype2KeyIsNotAllowed = 39,
        XObjectPSKeyIsNotAllowed = 40,
        XObjectRefKeyIsNotAllowed = 41,
        PostScriptFormXObjectIsNotAllowed = 42,
        StandardPdfFontIsNotAllowed = 43,
        Type1FontIsNotEmbedded = 44,
        TrueTypeFontIsNotEmbedded = 45,
        Type0FontIsNotEmbedded = 46,
        /// <summary>
        /// Reported when a document mixes the two colour models instead of using one consistently
        /// with its output profile.
        /// </summary>
        RgbCmykMixIsNotAllowed = 47,
        RgbOutputProfileDoesNotMatchDocumentContent = 48,
        CmykOutputProfileDoesNotMatchDocumentContent = 49,
    }

    /// <summary>
    /// PdfA1b is zero, so an unset format field means this level.
    /// </summary>
    public enum PdfAFormat
    {
        PdfA1b = 0,
        PdfA2B = 1
    }
}
#endregion
