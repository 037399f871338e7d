/*
 * Fills the shared static lookup optionsSet with PDF name keywords from "Metadata" to "TrueType".
 * Each entry's key is the keyword text with its leading slash, and its value is the static field
 * holding that name's object. The work is split across RegisterNamesPart5 and RegisterNamesPart6,
 * which are parts of a larger registration run spread over partial class files. Neither method
 * reads from optionsSet or creates any name object. They only copy existing field values in, so
 * optionsSet and the fields must be set up before either method is called.
 */
namespace Mivoza.Pdf.Core
{
    public partial class PdfNames
    {
        /// <summary>
        /// Fills the lookup for keywords "Metadata" through "Reference"; RegisterNamesPart6 continues the
        /// run. Each field is read when this runs, so the static fields must already hold their
        /// name objects, or the lookup stores whatever they hold then.
        /// </summary>
        private static void RegisterNamesPart5()
        {
            // Every line in this method writes through the indexer of the shared optionsSet. A
            // lookup of any key below made before this method has run cannot find its entry here.
            optionsSet["/Metadata"] = Metadata;
            // "/min" and "/Min" differ only in letter case. They stay two separate entries only if
            // optionsSet compares keys case-sensitively. With a case-insensitive comparer, the
            // second assignment would replace the first, and "/min" would resolve to Min.
            optionsSet["/min"] = min;
            optionsSet["/Min"] = Min;
            optionsSet["/MissingWidth"] = MissingWidth;

            // Each key is the exact name text, "/" prefix included, and each value is the field of the same name.
            // Keeping the two spellings identical lets a keyword read from a file resolve to that
            // field's single instance.
            optionsSet["/MK"] = MK;
            optionsSet["/MMType1"] = MMType1;
            optionsSet["/ModDate"] = ModDate;
            optionsSet["/MR"] = MR;
            optionsSet["/MS"] = MS;
            optionsSet["/Multiply"] = Multiply;

            // This block includes the lowercase, digit-suffixed keys "/n0" to "/n4", each mapped
            // to its own field. A keyword such as "/n3" therefore resolves to n3 and never to N or
            // to another n field.
            optionsSet["/N"] = N;
            optionsSet["/n0"] = n0;
            optionsSet["/n1"] = n1;
            optionsSet["/n2"] = n2;
            optionsSet["/n3"] = n3;
            optionsSet["/n4"] = n4;
            optionsSet["/NA"] = NA;
            optionsSet["/Name"] = Name;
            optionsSet["/Named"] = Named;
            optionsSet["/Names"] = Names;
            optionsSet["/Navigation"] = Navigation;
            optionsSet["/NavigationPane"] = NavigationPane;

            // The groups follow the first letter of the key, and the blank lines only separate
            // them. Splitting or merging groups changes nothing, because every entry is reached by
            // its key alone.
            optionsSet["/Near"] = Near;
            optionsSet["/NeedAppearances"] = NeedAppearances;
            optionsSet["/NewWindow"] = NewWindow;
            optionsSet["/Next"] = Next;
            optionsSet["/NextPage"] = NextPage;
            optionsSet["/NM"] = NM;
            optionsSet["/None"] = None;
            optionsSet["/NonFullScreenPageMode"] = NonFullScreenPageMode;
            optionsSet["/NonStruct"] = NonStruct;
            optionsSet["/Note"] = Note;
            optionsSet["/NumCopies"] = NumCopies;
            optionsSet["/Nums"] = Nums;

            optionsSet["/O"] = O;
            optionsSet["/Obj"] = Obj;
            optionsSet["/OBJR"] = OBJR;
            optionsSet["/ObjStm"] = ObjStm;
            optionsSet["/OC"] = OC;
            optionsSet["/OCG"] = OCG;
            optionsSet["/OCGs"] = OCGs;
            optionsSet["/OCMD"] = OCMD;
            optionsSet["/OCProperties"] = OCProperties;
            // "/Off" and "/OFF" are another pair that differ only in case, like "/OP" and "/op"
            // further down. Each pair relies on case-sensitive key comparison to keep both fields
            // reachable.
            optionsSet["/Off"] = Off;
            optionsSet["/OFF"] = OFF;
            optionsSet["/ON"] = ON;
            optionsSet["/OneColumn"] = OneColumn;
            optionsSet["/Open"] = Open;
            optionsSet["/OpenAction"] = OpenAction;
            // "/OP" sits after "/OpenAction" rather than in strict alphabetical order. Position
            // within the method has no effect on lookups, since an entry is found by its key and
            // not by the order it was added.
            optionsSet["/OP"] = OP;
            optionsSet["/op"] = op;
            optionsSet["/OPM"] = OPM;
            optionsSet["/Opt"] = Opt;
            optionsSet["/Order"] = Order;
            optionsSet["/Ordering"] = Ordering;
            optionsSet["/Oscillating"] = Oscillating;
            optionsSet["/Outlines"] = Outlines;
            optionsSet["/OutputCondition"] = OutputCondition;
            optionsSet["/OutputConditionIdentifier"] = OutputConditionIdentifier;
            optionsSet["/OutputIntent"] = OutputIntent;
            optionsSet["/OutputIntents"] = OutputIntents;

            // A key string here must match the field's name text exactly. If the string and field
            // name drift apart, the keyword read from a file no longer resolves to that field,
            // even though the field itself still exists.
            optionsSet["/P"] = P;
            optionsSet["/Page"] = Page;
            optionsSet["/PageLabels"] = PageLabels;
            optionsSet["/PageLayout"] = PageLayout;
            optionsSet["/PageMode"] = PageMode;
            optionsSet["/Pages"] = Pages;
            optionsSet["/PaintType"] = PaintType;
            optionsSet["/Panose"] = Panose;
            optionsSet["/Params"] = Params;
            optionsSet["/Parent"] = Parent;
            optionsSet["/ParentTree"] = ParentTree;
            optionsSet["/PassContextClick"] = PassContextClick;
            optionsSet["/Pattern"] = Pattern;
            optionsSet["/PatternType"] = PatternType;
            optionsSet["/PC"] = PC;
            optionsSet["/PDF"] = PDF;
            optionsSet["/PdfDocEncoding"] = PdfDocEncoding;
            optionsSet["/Perceptual"] = Perceptual;
            optionsSet["/Perms"] = Perms;
            optionsSet["/Pg"] = Pg;
            optionsSet["/PI"] = PI;
            optionsSet["/PickTrayByPdfSize"] = PickTrayByPdfSize;
            optionsSet["/PlayCount"] = PlayCount;
            optionsSet["/PO"] = PO;
            optionsSet["/Polygon"] = Polygon;
            optionsSet["/PolyLine"] = PolyLine;
            optionsSet["/Popup"] = Popup;
            optionsSet["/Position"] = Position;
            optionsSet["/Predictor"] = Predictor;
            optionsSet["/Preferred"] = Preferred;
            optionsSet["/Presentation"] = Presentation;
            optionsSet["/PreserveRB"] = PreserveRB;
            optionsSet["/Prev"] = Prev;
            optionsSet["/PrevPage"] = PrevPage;
            optionsSet["/Print"] = Print;
            optionsSet["/PrintArea"] = PrintArea;
            optionsSet["/PrintClip"] = PrintClip;
            optionsSet["/PrintPageRange"] = PrintPageRange;
            optionsSet["/PrintScaling"] = PrintScaling;
            optionsSet["/PrintState"] = PrintState;
            optionsSet["/Private"] = Private;
            optionsSet["/ProcSet"] = ProcSet;
            optionsSet["/Producer"] = Producer;
            optionsSet["/Properties"] = Properties;
            optionsSet["/PS"] = PS;
            optionsSet["/PushPin"] = PushPin;
            optionsSet["/PV"] = PV;

            // The Q group holds three entries. As elsewhere, each single field is stored once,
            // under its own slash-prefixed key.
            optionsSet["/Q"] = Q;
            optionsSet["/QuadPoints"] = QuadPoints;
            optionsSet["/Quote"] = Quote;

            // The R keywords are split across the two methods. This one stops at "/Reference" and
            // RegisterNamesPart6 starts at "/Registry", so neither method alone registers every R
            // name.
            optionsSet["/R"] = R;
            optionsSet["/R2L"] = R2L;
            optionsSet["/Range"] = Range;
            // "/RC" comes before "/RBGroups" here. That is harmless for the same reason as the
            // ordering of "/OP" above: each lookup goes straight to its key.
            optionsSet["/RC"] = RC;
            optionsSet["/RBGroups"] = RBGroups;
            optionsSet["/Reason"] = Reason;
            optionsSet["/Recipients"] = Recipients;
            optionsSet["/Rect"] = Rect;
            optionsSet["/Reference"] = Reference;
        }

        /// <summary>
        /// Continues the table from "Registry" through "TrueType". It needs the same field setup as
        /// RegisterNamesPart5, and both methods must run before any lookup of these keys.
        /// </summary>
        private static void RegisterNamesPart6()
        {
            // Nothing in this method reads entries that RegisterNamesPart5 wrote, and the two key
            // ranges do not overlap. Calling the two methods in either order therefore leaves the
            // same set of entries.
            optionsSet["/Registry"] = Registry;
            optionsSet["/RegistryName"] = RegistryName;
            optionsSet["/RelativeColorimetric"] = RelativeColorimetric;
            optionsSet["/Rendition"] = Rendition;
            optionsSet["/ResetForm"] = ResetForm;
            optionsSet["/Resources"] = Resources;
            optionsSet["/RI"] = RI;
            optionsSet["/RichMedia"] = RichMedia;
            // The RichMedia keywords all share one prefix but are stored as separate whole keys.
            // "/RichMedia" and "/RichMediaContent" each resolve only through their own entry, not
            // by prefix.
            optionsSet["/RichMediaActivation"] = RichMediaActivation;
            optionsSet["/RichMediaAnimation"] = RichMediaAnimation;
            optionsSet["/RichMediaCommand"] = RichMediaCommand;
            optionsSet["/RichMediaConfiguration"] = RichMediaConfiguration;
            optionsSet["/RichMediaContent"] = RichMediaContent;
            optionsSet["/RichMediaDeactivation"] = RichMediaDeactivation;
            optionsSet["/RichMediaExecute"] = RichMediaExecute;
            optionsSet["/RichMediaInstance"] = RichMediaInstance;
            optionsSet["/RichMediaParams"] = RichMediaParams;
            optionsSet["/RichMediaPosition"] = RichMediaPosition;
            optionsSet["/RichMediaPresentation"] = RichMediaPresentation;
            optionsSet["/RichMediaSettings"] = RichMediaSettings;
            optionsSet["/RichMediaWindow"] = RichMediaWindow;
            optionsSet["/RM"] = RM;
            optionsSet["/RoleMap"] = RoleMap;
            optionsSet["/Root"] = Root;
            optionsSet["/Rotate"] = Rotate;
            optionsSet["/Rows"] = Rows;
            optionsSet["/RT"] = RT;
            optionsSet["/RunLengthDecode"] = RunLengthDecode;
            optionsSet["/RV"] = RV;

            // The S group is the largest in this method. Its single-letter key "/S" and two-letter
            // keys such as "/SA", "/SC", "/SV" and "/SW" are distinct strings, so none of them
            // shadows another.
            optionsSet["/S"] = S;
            optionsSet["/Saturation"] = Saturation;
            optionsSet["/SA"] = SA;
            optionsSet["/SC"] = SC;
            optionsSet["/Schema"] = Schema;
            optionsSet["/Screen"] = Screen;
            optionsSet["/Scripts"] = Scripts;
            optionsSet["/Sect"] = Sect;
            optionsSet["/Separation"] = Separation;
            optionsSet["/SetOCGState"] = SetOCGState;
            optionsSet["/Settings"] = Settings;
            optionsSet["/Shading"] = Shading;
            optionsSet["/ShadingType"] = ShadingType;
            optionsSet["/ShiftJIS"] = ShiftJIS;
            optionsSet["/Sig"] = Sig;
            optionsSet["/SigFlags"] = SigFlags;
            optionsSet["/SigRef"] = SigRef;
            optionsSet["/Simplex"] = Simplex;
            optionsSet["/SinglePage"] = SinglePage;
            optionsSet["/Size"] = Size;
            optionsSet["/SMask"] = SMask;
            optionsSet["/Sort"] = Sort;
            optionsSet["/Sound"] = Sound;
            optionsSet["/Span"] = Span;
            optionsSet["/Speed"] = Speed;
            optionsSet["/Split"] = Split;
            optionsSet["/Square"] = Square;
            optionsSet["/Squiggly"] = Squiggly;
            optionsSet["/St"] = St;
            optionsSet["/Stamp"] = Stamp;
            optionsSet["/Standard"] = Standard;
            optionsSet["/State"] = State;
            optionsSet["/StateModel"] = StateModel;
            optionsSet["/StdCF"] = StdCF;
            optionsSet["/StemH"] = StemH;
            optionsSet["/StemV"] = StemV;
            optionsSet["/StmF"] = StmF;
            optionsSet["/StrF"] = StrF;
            optionsSet["/StrikeOut"] = StrikeOut;
            // "/StructParent" and "/StructParents" differ by one trailing letter and map to
            // different fields. A lookup must use the exact spelling to get the intended one.
            optionsSet["/StructParent"] = StructParent;
            optionsSet["/StructParents"] = StructParents;
            optionsSet["/StructTreeRoot"] = StructTreeRoot;
            optionsSet["/Style"] = Style;
            optionsSet["/SubFilter"] = SubFilter;
            optionsSet["/Subj"] = Subj;
            optionsSet["/Subject"] = Subject;
            optionsSet["/SubmitForm"] = SubmitForm;
            optionsSet["/Subtype"] = Subtype;
            optionsSet["/Supplement"] = Supplement;
            optionsSet["/SV"] = SV;
            optionsSet["/SW"] = SW;
            optionsSet["/Symbol"] = Symbol;

            // The T group mixes the single-letter "/T" with many two-letter keys such as "/TA",
            // "/TD" and "/TF". Each is a full key of its own.
            optionsSet["/T"] = T;
            optionsSet["/TA"] = TA;
            optionsSet["/Table"] = Table;
            optionsSet["/Tabs"] = Tabs;
            optionsSet["/TBody"] = TBody;
            optionsSet["/TD"] = TD;
            optionsSet["/Text"] = Text;
            optionsSet["/TF"] = TF;
            optionsSet["/TFoot"] = TFoot;
            optionsSet["/TH"] = TH;
            optionsSet["/THead"] = THead;
            optionsSet["/Thumb"] = Thumb;
            optionsSet["/Threads"] = Threads;
            optionsSet["/TI"] = TI;
            optionsSet["/Time"] = Time;
            optionsSet["/TilingType"] = TilingType;
            // The four Times keys each map to their own field. A lookup of "/TimesBold" returns
            // TimesBold directly and is not built from TimesRoman.
            optionsSet["/TimesRoman"] = TimesRoman;
            optionsSet["/TimesBold"] = TimesBold;
            optionsSet["/TimesItalic"] = TimesItalic;
            optionsSet["/TimesBoldItalic"] = TimesBoldItalic;
            optionsSet["/Title"] = Title;
            optionsSet["/TK"] = TK;
            optionsSet["/TM"] = TM;
            optionsSet["/TOC"] = TOC;
            optionsSet["/TOCI"] = TOCI;
            optionsSet["/Toggle"] = Toggle;
            optionsSet["/Toolbar"] = Toolbar;
            optionsSet["/ToUnicode"] = ToUnicode;
            optionsSet["/TP"] = TP;
            optionsSet["/TR"] = TR;
            // "/TR" and "/TR2" are separate keys. "/TR2" resolves only through its own entry, and
            // a lookup of "/TR" never returns TR2.
            optionsSet["/TR2"] = TR2;
            optionsSet["/Trans"] = Trans;
            optionsSet["/TransformParams"] = TransformParams;
            optionsSet["/TransformMethod"] = TransformMethod;
            optionsSet["/Transparency"] = Transparency;
            optionsSet["/Transparent"] = Transparent;
            optionsSet["/Trapped"] = Trapped;
            optionsSet["/TrimBox"] = TrimBox;
            // This is the last entry of the two methods. Once it is assigned, every keyword from
            // "Metadata" through "TrueType" that these methods list can be looked up.
            optionsSet["/TrueType"] = TrueType;
        }
    }
}
