/*
 * Fills the static optionsSet of PdfNames, one indexer assignment per PdfNames member from
 * Contents through MCR. The keys come from XmlFileSite.SaveToolbox calls with fixed integer
 * literals, and the values are static members of PdfNames. The work is split between
 * RegisterNamesPart3 and RegisterNamesPart4. Each is a straight run of assignments with no
 * branches, loops, checks or return value. Neither method creates optionsSet, so it must already
 * exist when either runs. Each assignment reads its field when it executes, so the fields must
 * already hold their values by then.
 */
using System;
using System.Text;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core
{
    public partial class PdfNames
    {
        /// <summary>
        /// Registers the first half of the range, Contents through Form, in a single pass. The
        /// method is static and touches no instance state. Because the members are named without
        /// qualification inside a static method, each one must be a static or constant member
        /// reachable from PdfNames.
        /// </summary>
        private static void RegisterNamesPart3()
        { 
 
            // Every line in both methods follows this pattern. One SaveToolbox call turns the
            // integer literal into the key, and the named field supplies the value. The literal is
            // the only thing that tells entries apart, so editing or copying a literal changes
            // which key a field is stored under.
            optionsSet[XmlFileSite.SaveToolbox(588)] = Contents; 
 
            optionsSet[XmlFileSite.SaveToolbox(177807)] = Coords; 
 
            optionsSet[XmlFileSite.SaveToolbox(156672)] = Count; 
 
            // Courier and its three styled variants are separate fields, each with its own
            // literal. No key is built from a base name plus a style, so adding another variant
            // needs its own line and its own argument. The Helvetica group in RegisterNamesPart4
            // works the same way.
            optionsSet[XmlFileSite.SaveToolbox(177822)] = Courier; 
 
            optionsSet[XmlFileSite.SaveToolbox(177839)] = CourierBold; 
 
            optionsSet[XmlFileSite.SaveToolbox(177866)] = CourierOblique; 
 
            optionsSet[XmlFileSite.SaveToolbox(177899)] = CourierBoldOblique; 
 
            optionsSet[XmlFileSite.SaveToolbox(607)] = CreationDate; 
 
            optionsSet[XmlFileSite.SaveToolbox(177940)] = Creator; 
 
            optionsSet[XmlFileSite.SaveToolbox(177957)] = CreatorInfo; 
 
            optionsSet[XmlFileSite.SaveToolbox(177982)] = CropBox; 
 
            optionsSet[XmlFileSite.SaveToolbox(177999)] = Crypt; 
 
            optionsSet[XmlFileSite.SaveToolbox(1772)] = CS; 
 
            optionsSet[XmlFileSite.SaveToolbox(178012)] = CT; 
 
            optionsSet[XmlFileSite.SaveToolbox(178019)] = CuePoint; 
 
            optionsSet[XmlFileSite.SaveToolbox(178038)] = CuePoints; 
 
            optionsSet[XmlFileSite.SaveToolbox(193)] = D; 
 
            optionsSet[XmlFileSite.SaveToolbox(178059)] = DA; 
 
            optionsSet[XmlFileSite.SaveToolbox(178066)] = Data; 
 
            optionsSet[XmlFileSite.SaveToolbox(178077)] = DC; 
 
            // Entries are grouped by the initial letter of the member name, not by kind. Fields
            // with similar names therefore sit far apart: DCTDecode is here, FlateDecode is near
            // the end of this method, and JBIG2Decode, JPXDecode and LZWDecode are in
            // RegisterNamesPart4.
            optionsSet[XmlFileSite.SaveToolbox(36491)] = DCTDecode; 
 
            optionsSet[XmlFileSite.SaveToolbox(178084)] = Deactivation; 
 
            optionsSet[XmlFileSite.SaveToolbox(178111)] = Decode; 
 
            optionsSet[XmlFileSite.SaveToolbox(178126)] = DecodeParms; 
 
            // The four Default-prefixed fields follow one another, but their keys come only from
            // their literals. Sharing a prefix in the field name has no effect on the key.
            optionsSet[XmlFileSite.SaveToolbox(178151)] = Default; 
 
            optionsSet[XmlFileSite.SaveToolbox(178168)] = DefaultCryptFilter; 
 
            optionsSet[XmlFileSite.SaveToolbox(178207)] = DefaultCMYK; 
 
            optionsSet[XmlFileSite.SaveToolbox(178232)] = DefaultGray; 
 
            optionsSet[XmlFileSite.SaveToolbox(178257)] = DefaultRGB; 
 
            optionsSet[XmlFileSite.SaveToolbox(178280)] = Desc; 
 
            optionsSet[XmlFileSite.SaveToolbox(178291)] = DescendantFonts; 
 
            optionsSet[XmlFileSite.SaveToolbox(178324)] = Descent; 
 
            optionsSet[XmlFileSite.SaveToolbox(178341)] = Dest; 
 
            optionsSet[XmlFileSite.SaveToolbox(178352)] = DestOutputProfile; 
 
            optionsSet[XmlFileSite.SaveToolbox(157203)] = Dests; 
 
            // The literals need not rise or stay close together. The three Device-prefixed fields
            // use arguments far below those of their neighbours, and this works because each call
            // stands alone.
            optionsSet[XmlFileSite.SaveToolbox(32647)] = DeviceGray; 
 
            optionsSet[XmlFileSite.SaveToolbox(1434)] = DeviceRGB; 
 
            optionsSet[XmlFileSite.SaveToolbox(32624)] = DeviceCMYK; 
 
            optionsSet[XmlFileSite.SaveToolbox(178389)] = Di; 
 
            optionsSet[XmlFileSite.SaveToolbox(178396)] = Differences; 
 
            // The grouping by letter is not a strict sort. Dissolve comes before Direction here,
            // and later runs such as Extend through Event are also out of order. Search for a
            // member by name rather than relying on alphabetical position.
            optionsSet[XmlFileSite.SaveToolbox(178421)] = Dissolve; 
 
            optionsSet[XmlFileSite.SaveToolbox(178440)] = Direction; 
 
            optionsSet[XmlFileSite.SaveToolbox(178461)] = DisplayDocTitle; 
 
            optionsSet[XmlFileSite.SaveToolbox(178494)] = Div; 
 
            optionsSet[XmlFileSite.SaveToolbox(178503)] = DL; 
 
            optionsSet[XmlFileSite.SaveToolbox(178510)] = Dm; 
 
            optionsSet[XmlFileSite.SaveToolbox(178517)] = DocMDP; 
 
            optionsSet[XmlFileSite.SaveToolbox(158505)] = DocOpen; 
 
            optionsSet[XmlFileSite.SaveToolbox(178532)] = Domain; 
 
            optionsSet[XmlFileSite.SaveToolbox(178547)] = DP; 
 
            optionsSet[XmlFileSite.SaveToolbox(178554)] = Draft; 
 
            optionsSet[XmlFileSite.SaveToolbox(178567)] = DR; 
 
            optionsSet[XmlFileSite.SaveToolbox(178574)] = DS; 
 
            optionsSet[XmlFileSite.SaveToolbox(178581)] = Dur; 
 
            optionsSet[XmlFileSite.SaveToolbox(178590)] = Duplex; 
 
            optionsSet[XmlFileSite.SaveToolbox(178605)] = DuplexFlipShortEdge; 
 
            optionsSet[XmlFileSite.SaveToolbox(178646)] = DuplexFlipLongEdge; 
 
            optionsSet[XmlFileSite.SaveToolbox(2411)] = DV; 
 
            optionsSet[XmlFileSite.SaveToolbox(178685)] = DW; 
 
            optionsSet[XmlFileSite.SaveToolbox(546)] = E; 
 
            optionsSet[XmlFileSite.SaveToolbox(1243)] = EA; 
 
            optionsSet[XmlFileSite.SaveToolbox(156315)] = EarlyChange; 
 
            optionsSet[XmlFileSite.SaveToolbox(178692)] = EF; 
 
            optionsSet[XmlFileSite.SaveToolbox(178699)] = EFF; 
 
            optionsSet[XmlFileSite.SaveToolbox(178708)] = EFOpen; 
 
            optionsSet[XmlFileSite.SaveToolbox(178723)] = Embedded; 
 
            optionsSet[XmlFileSite.SaveToolbox(178742)] = EmbeddedFile; 
 
            optionsSet[XmlFileSite.SaveToolbox(157174)] = EmbeddedFiles; 
 
            optionsSet[XmlFileSite.SaveToolbox(178769)] = Encode; 
 
            optionsSet[XmlFileSite.SaveToolbox(140059)] = EncodedByteAlign; 
 
            optionsSet[XmlFileSite.SaveToolbox(178784)] = Encoding; 
 
            optionsSet[XmlFileSite.SaveToolbox(156340)] = Encrypt; 
 
            optionsSet[XmlFileSite.SaveToolbox(158311)] = EncryptMetadata; 
 
            optionsSet[XmlFileSite.SaveToolbox(140036)] = EndOfBlock; 
 
            optionsSet[XmlFileSite.SaveToolbox(140015)] = EndOfLine; 
 
            // This run of E-prefixed fields is not in alphabetical order either. When adding an
            // entry, its position inside the method has no effect on the result unless its key
            // matches another key in the same method.
            optionsSet[XmlFileSite.SaveToolbox(178803)] = Extend; 
 
            optionsSet[XmlFileSite.SaveToolbox(178818)] = Extensions; 
 
            optionsSet[XmlFileSite.SaveToolbox(178841)] = ExtensionLevel; 
 
            optionsSet[XmlFileSite.SaveToolbox(178872)] = ExtGState; 
 
            optionsSet[XmlFileSite.SaveToolbox(178893)] = Export; 
 
            optionsSet[XmlFileSite.SaveToolbox(178908)] = ExportState; 
 
            optionsSet[XmlFileSite.SaveToolbox(178933)] = Event; 
 
            optionsSet[XmlFileSite.SaveToolbox(173)] = F; 
 
            optionsSet[XmlFileSite.SaveToolbox(178946)] = Far; 
 
            optionsSet[XmlFileSite.SaveToolbox(178955)] = FB; 
 
            optionsSet[XmlFileSite.SaveToolbox(178962)] = FC; 
 
            optionsSet[XmlFileSite.SaveToolbox(178969)] = FDecodeParms; 
 
            optionsSet[XmlFileSite.SaveToolbox(178996)] = FDF; 
 
            optionsSet[XmlFileSite.SaveToolbox(179005)] = Ff; 
 
            optionsSet[XmlFileSite.SaveToolbox(179012)] = FFilter; 
 
            optionsSet[XmlFileSite.SaveToolbox(360)] = Fields; 
 
            optionsSet[XmlFileSite.SaveToolbox(839)] = FileAttachment; 
 
            optionsSet[XmlFileSite.SaveToolbox(179029)] = Filespec; 
 
            optionsSet[XmlFileSite.SaveToolbox(157970)] = Filter; 
 
            optionsSet[XmlFileSite.SaveToolbox(156811)] = First; 
 
            optionsSet[XmlFileSite.SaveToolbox(179048)] = FirstChar; 
 
            optionsSet[XmlFileSite.SaveToolbox(239)] = FirstPage; 
 
            // Each Fit-prefixed field, from Fit through FitWindow, is registered on its own line.
            // Leaving one out would leave no entry for it, since nothing loops over related names.
            optionsSet[XmlFileSite.SaveToolbox(179069)] = Fit; 
 
            optionsSet[XmlFileSite.SaveToolbox(179078)] = FitH; 
 
            optionsSet[XmlFileSite.SaveToolbox(179089)] = FitV; 
 
            optionsSet[XmlFileSite.SaveToolbox(179100)] = FitR; 
 
            optionsSet[XmlFileSite.SaveToolbox(179111)] = FitB; 
 
            optionsSet[XmlFileSite.SaveToolbox(179122)] = FitBH; 
 
            optionsSet[XmlFileSite.SaveToolbox(179135)] = FitBV; 
 
            optionsSet[XmlFileSite.SaveToolbox(179148)] = FitWindow; 
 
            optionsSet[XmlFileSite.SaveToolbox(347)] = Flags; 
 
            optionsSet[XmlFileSite.SaveToolbox(179169)] = Flash; 
 
            optionsSet[XmlFileSite.SaveToolbox(32238)] = FlashVars; 
 
            optionsSet[XmlFileSite.SaveToolbox(140274)] = FlateDecode; 
 
            optionsSet[XmlFileSite.SaveToolbox(179182)] = Fo; 
 
            optionsSet[XmlFileSite.SaveToolbox(179189)] = Font; 
 
            optionsSet[XmlFileSite.SaveToolbox(179200)] = FontBBox; 
 
            optionsSet[XmlFileSite.SaveToolbox(179219)] = FontDescriptor; 
 
            optionsSet[XmlFileSite.SaveToolbox(179250)] = FontFile; 
 
            optionsSet[XmlFileSite.SaveToolbox(179269)] = FontFile2; 
 
            optionsSet[XmlFileSite.SaveToolbox(179290)] = FontFile3; 
 
            optionsSet[XmlFileSite.SaveToolbox(179311)] = FontMatrix; 
 
            optionsSet[XmlFileSite.SaveToolbox(179334)] = FontName; 
 
            optionsSet[XmlFileSite.SaveToolbox(179353)] = Foreground; 
 
            // Form is the last entry of this method, and FormType opens RegisterNamesPart4. Moving
            // a line from one method to the other keeps the set of entries the same as long as
            // both methods still run. Whether a matching key is overwritten still depends on which
            // assignment executes later.
            optionsSet[XmlFileSite.SaveToolbox(1229)] = Form; 
 
        }

        /// <summary>
        /// Continues the registration that RegisterNamesPart3 does, using the same pattern. Both methods
        /// write into the same optionsSet, so a key produced here that matches one produced there
        /// overwrites it. The result then depends on the order in which the two methods are called.
        /// </summary>
        private static void RegisterNamesPart4()
        { 
 
            // Starts the second half of the range, FormType through MCR, in the same
            // one-line-per-member form as RegisterNamesPart3.
            optionsSet[XmlFileSite.SaveToolbox(179376)] = FormType; 
 
            optionsSet[XmlFileSite.SaveToolbox(1797)] = FOV; 
 
            optionsSet[XmlFileSite.SaveToolbox(1013)] = FreeText; 
 
            optionsSet[XmlFileSite.SaveToolbox(179395)] = FRM; 
 
            optionsSet[XmlFileSite.SaveToolbox(179404)] = FS; 
 
            optionsSet[XmlFileSite.SaveToolbox(179411)] = FT; 
 
            optionsSet[XmlFileSite.SaveToolbox(179418)] = FullScreen; 
 
            optionsSet[XmlFileSite.SaveToolbox(179441)] = Function; 
 
            optionsSet[XmlFileSite.SaveToolbox(179460)] = Functions; 
 
            optionsSet[XmlFileSite.SaveToolbox(179481)] = FunctionType; 
 
            optionsSet[XmlFileSite.SaveToolbox(179508)] = Gamma; 
 
            optionsSet[XmlFileSite.SaveToolbox(179521)] = GBK; 
 
            optionsSet[XmlFileSite.SaveToolbox(179530)] = Glitter; 
 
            // GoTo and GoToR take small literals while GoToE, between them, takes a large one. The
            // argument depends on nothing but the literal written on each line.
            optionsSet[XmlFileSite.SaveToolbox(6)] = GoTo; 
 
            optionsSet[XmlFileSite.SaveToolbox(179547)] = GoToE; 
 
            optionsSet[XmlFileSite.SaveToolbox(17)] = GoToR; 
 
            optionsSet[XmlFileSite.SaveToolbox(179560)] = Group; 
 
            // The three GTS_ fields keep their underscores exactly as declared. The field name is
            // used only to pick the value, and the key still comes from the literal alone.
            optionsSet[XmlFileSite.SaveToolbox(179573)] = GTS_PDFA1; 
 
            optionsSet[XmlFileSite.SaveToolbox(179594)] = GTS_PDFX; 
 
            optionsSet[XmlFileSite.SaveToolbox(179613)] = GTS_PDFXVersion; 
 
            optionsSet[XmlFileSite.SaveToolbox(203)] = H; 
 
            // H2 to H6 each have their own literal, separate from the field H registered just
            // above. A numeric suffix in a name does not lead to a computed key.
            optionsSet[XmlFileSite.SaveToolbox(179646)] = H2; 
 
            optionsSet[XmlFileSite.SaveToolbox(179653)] = H3; 
 
            optionsSet[XmlFileSite.SaveToolbox(179660)] = H4; 
 
            optionsSet[XmlFileSite.SaveToolbox(179667)] = H5; 
 
            optionsSet[XmlFileSite.SaveToolbox(179674)] = H6; 
 
            optionsSet[XmlFileSite.SaveToolbox(179681)] = HAlign; 
 
            optionsSet[XmlFileSite.SaveToolbox(33259)] = Height; 
 
            optionsSet[XmlFileSite.SaveToolbox(179696)] = Helv; 
 
            // The Helvetica family follows the same per-variant pattern as the Courier group in
            // RegisterNamesPart3. Helv, registered just before it, is a separate field with a
            // separate literal.
            optionsSet[XmlFileSite.SaveToolbox(179707)] = Helvetica; 
 
            optionsSet[XmlFileSite.SaveToolbox(179728)] = HelveticaBold; 
 
            optionsSet[XmlFileSite.SaveToolbox(179759)] = HelveticaOblique; 
 
            optionsSet[XmlFileSite.SaveToolbox(179796)] = HelveticaBoldOblique; 
 
            optionsSet[XmlFileSite.SaveToolbox(179841)] = Hid; 
 
            optionsSet[XmlFileSite.SaveToolbox(121)] = Hide; 
 
            optionsSet[XmlFileSite.SaveToolbox(179850)] = HideMenubar; 
 
            optionsSet[XmlFileSite.SaveToolbox(179875)] = HideToolbar; 
 
            optionsSet[XmlFileSite.SaveToolbox(179900)] = HideWindowUI; 
 
            optionsSet[XmlFileSite.SaveToolbox(931)] = Highlight; 
 
            optionsSet[XmlFileSite.SaveToolbox(179927)] = HOffset; 
 
            optionsSet[XmlFileSite.SaveToolbox(417)] = I; 
 
            optionsSet[XmlFileSite.SaveToolbox(179944)] = IC; 
 
            optionsSet[XmlFileSite.SaveToolbox(179951)] = ICCBased; 
 
            optionsSet[XmlFileSite.SaveToolbox(156357)] = ID; 
 
            // Identity, IdentityH and IdentityV are three independent entries. Removing one of
            // them does not affect the other two.
            optionsSet[XmlFileSite.SaveToolbox(179970)] = Identity; 
 
            optionsSet[XmlFileSite.SaveToolbox(179989)] = IdentityH; 
 
            optionsSet[XmlFileSite.SaveToolbox(180010)] = IdentityV; 
 
            optionsSet[XmlFileSite.SaveToolbox(180031)] = IF; 
 
            // Image and the ImageB, ImageC, ImageI and ImageMask fields are registered one by one.
            // Their literals are unrelated, so no range or offset ties the group together.
            optionsSet[XmlFileSite.SaveToolbox(33233)] = Image; 
 
            optionsSet[XmlFileSite.SaveToolbox(2886)] = ImageB; 
 
            optionsSet[XmlFileSite.SaveToolbox(2901)] = ImageC; 
 
            optionsSet[XmlFileSite.SaveToolbox(180038)] = ImageI; 
 
            optionsSet[XmlFileSite.SaveToolbox(33110)] = ImageMask; 
 
            optionsSet[XmlFileSite.SaveToolbox(2525)] = IN; 
 
            optionsSet[XmlFileSite.SaveToolbox(156798)] = Index; 
 
            optionsSet[XmlFileSite.SaveToolbox(180053)] = Indexed; 
 
            optionsSet[XmlFileSite.SaveToolbox(180070)] = Info; 
 
            optionsSet[XmlFileSite.SaveToolbox(900)] = Ink; 
 
            optionsSet[XmlFileSite.SaveToolbox(180081)] = InkList; 
 
            optionsSet[XmlFileSite.SaveToolbox(180098)] = Instances; 
 
            optionsSet[XmlFileSite.SaveToolbox(180119)] = ImportData; 
 
            optionsSet[XmlFileSite.SaveToolbox(180142)] = Intent; 
 
            optionsSet[XmlFileSite.SaveToolbox(180157)] = Interpolate; 
 
            optionsSet[XmlFileSite.SaveToolbox(180182)] = IsMap; 
 
            optionsSet[XmlFileSite.SaveToolbox(180195)] = IRT; 
 
            optionsSet[XmlFileSite.SaveToolbox(180204)] = ItalicAngle; 
 
            optionsSet[XmlFileSite.SaveToolbox(180229)] = ITXT; 
 
            optionsSet[XmlFileSite.SaveToolbox(180240)] = IX; 
 
            optionsSet[XmlFileSite.SaveToolbox(54)] = JavaScript; 
 
            optionsSet[XmlFileSite.SaveToolbox(140346)] = JBIG2Decode; 
 
            optionsSet[XmlFileSite.SaveToolbox(180247)] = JBIG2Globals; 
 
            optionsSet[XmlFileSite.SaveToolbox(140393)] = JPXDecode; 
 
            optionsSet[XmlFileSite.SaveToolbox(211)] = JS; 
 
            optionsSet[XmlFileSite.SaveToolbox(140010)] = K; 
 
            optionsSet[XmlFileSite.SaveToolbox(180274)] = Keywords; 
 
            optionsSet[XmlFileSite.SaveToolbox(180293)] = Kids; 
 
            optionsSet[XmlFileSite.SaveToolbox(178)] = L; 
 
            optionsSet[XmlFileSite.SaveToolbox(180304)] = L2R; 
 
            optionsSet[XmlFileSite.SaveToolbox(180313)] = Lab; 
 
            optionsSet[XmlFileSite.SaveToolbox(180322)] = Lang; 
 
            optionsSet[XmlFileSite.SaveToolbox(180333)] = Language; 
 
            optionsSet[XmlFileSite.SaveToolbox(180352)] = Last; 
 
            optionsSet[XmlFileSite.SaveToolbox(180363)] = LastChar; 
 
            optionsSet[XmlFileSite.SaveToolbox(260)] = LastPage; 
 
            optionsSet[XmlFileSite.SaveToolbox(30)] = Launch; 
 
            optionsSet[XmlFileSite.SaveToolbox(180382)] = Leading; 
 
            optionsSet[XmlFileSite.SaveToolbox(180399)] = Lbl; 
 
            optionsSet[XmlFileSite.SaveToolbox(180408)] = LBody; 
 
            optionsSet[XmlFileSite.SaveToolbox(12295)] = LE; 
 
            // Length and Length1 to Length3 each get their own argument. The digit in the field
            // name plays no part in building the key.
            optionsSet[XmlFileSite.SaveToolbox(36609)] = Length; 
 
            optionsSet[XmlFileSite.SaveToolbox(180421)] = Length1; 
 
            optionsSet[XmlFileSite.SaveToolbox(180438)] = Length2; 
 
            optionsSet[XmlFileSite.SaveToolbox(180455)] = Length3; 
 
            optionsSet[XmlFileSite.SaveToolbox(180472)] = LI; 
 
            optionsSet[XmlFileSite.SaveToolbox(180479)] = Limits; 
 
            optionsSet[XmlFileSite.SaveToolbox(909)] = Line; 
 
            optionsSet[XmlFileSite.SaveToolbox(499)] = Linear; 
 
            optionsSet[XmlFileSite.SaveToolbox(920)] = Link; 
 
            optionsSet[XmlFileSite.SaveToolbox(180494)] = ListMode; 
 
            optionsSet[XmlFileSite.SaveToolbox(158529)] = Location; 
 
            optionsSet[XmlFileSite.SaveToolbox(180513)] = Lock; 
 
            optionsSet[XmlFileSite.SaveToolbox(180524)] = Locked; 
 
            optionsSet[XmlFileSite.SaveToolbox(180539)] = LS; 
 
            optionsSet[XmlFileSite.SaveToolbox(140423)] = LZWDecode; 
 
            optionsSet[XmlFileSite.SaveToolbox(634)] = M; 
 
            // Material and Matrix come before MacExpertEncoding and MacRomanEncoding, another
            // place where the letter grouping does not follow strict sort order.
            optionsSet[XmlFileSite.SaveToolbox(180546)] = Material; 
 
            optionsSet[XmlFileSite.SaveToolbox(180565)] = Matrix; 
 
            optionsSet[XmlFileSite.SaveToolbox(180580)] = MacExpertEncoding; 
 
            optionsSet[XmlFileSite.SaveToolbox(33669)] = MacRomanEncoding; 
 
            optionsSet[XmlFileSite.SaveToolbox(180617)] = Marked; 
 
            optionsSet[XmlFileSite.SaveToolbox(180632)] = MarkInfo; 
 
            optionsSet[XmlFileSite.SaveToolbox(33290)] = Mask; 
 
            // The fields max and Max differ only by case. They are registered under different
            // literals, so they land on separate entries unless SaveToolbox returns matching keys
            // for those two arguments.
            optionsSet[XmlFileSite.SaveToolbox(180651)] = max; 
 
            optionsSet[XmlFileSite.SaveToolbox(1841)] = Max; 
 
            optionsSet[XmlFileSite.SaveToolbox(180660)] = MaxLen; 
 
            optionsSet[XmlFileSite.SaveToolbox(180675)] = MaxWidth; 
 
            optionsSet[XmlFileSite.SaveToolbox(180694)] = MediaBox; 
 
            optionsSet[XmlFileSite.SaveToolbox(180713)] = MCD; 
 
            optionsSet[XmlFileSite.SaveToolbox(180722)] = MCID; 
 
            // MCR is the final assignment in this method. Whether it also comes after everything
            // in RegisterNamesPart3 depends on the order in which the two methods are called.
            optionsSet[XmlFileSite.SaveToolbox(180733)] = MCR; 
 
        }
    }
}
