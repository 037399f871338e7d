/*
 * Registers predefined name objects in the optionsSet map under their slash-prefixed text, and
 * resolves name text back to them. GetMatchingName returns the stored instance for any key present
 * in optionsSet; RegisterNamesPart7 is what puts the names listed here into it. For any other
 * text, GetMatchingName builds a new PdfCosName. Keys include the leading slash, so lookups must
 * pass text in that same form.
 */
using System;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Core
{
    ///<summary>
    /// Lists the names of PDF document objects keys and values that do not require encoding.
    ///</summary>
    ///<remarks>
    /// <para><see cref="PdfNames"/> class represents names of document objects keys and values that do not require encoding.</para>
    ///</remarks>
    public partial class PdfNames
    {
        /// <summary>
        /// Each entry maps the name's text, with its leading slash, to the field of the same
        /// spelling; for example "/Type" maps to Type and "/Zoom" maps to Zoom.
        /// </summary>
        private static void RegisterNamesPart7()
        {
            // The values are read from the fields when this method runs, so the map holds whatever
            // those fields contain at that moment.
            optionsSet["/TU"] = TU;
            optionsSet["/TwoColumnLeft"] = TwoColumnLeft;
            optionsSet["/TwoColumnRight"] = TwoColumnRight;
            optionsSet["/TwoPageLeft"] = TwoPageLeft;
            optionsSet["/TwoPageRight"] = TwoPageRight;
            optionsSet["/Tx"] = Tx;
            optionsSet["/Type"] = Type;
            optionsSet["/Type0"] = Type0;
            optionsSet["/Type1"] = Type1;
            optionsSet["/Type3"] = Type3;
            optionsSet["/U"] = U;
            optionsSet["/U3D"] = U3D;
            optionsSet["/U3DPath"] = U3DPath;
            optionsSet["/UF"] = UF;
            optionsSet["/UHC"] = UHC;
            optionsSet["/Underline"] = Underline;
            optionsSet["/UR"] = UR;
            optionsSet["/UR3"] = UR3;
            optionsSet["/URI"] = URI;
            optionsSet["/URL"] = URL;
            optionsSet["/Usage"] = Usage;
            optionsSet["/UseAttachments"] = UseAttachments;
            optionsSet["/UseNone"] = UseNone;
            optionsSet["/UseOC"] = UseOC;
            optionsSet["/UseOutlines"] = UseOutlines;
            optionsSet["/User"] = User;
            optionsSet["/UserProperties"] = UserProperties;
            optionsSet["/UserUnit"] = UserUnit;
            optionsSet["/UseThumbs"] = UseThumbs;
            optionsSet["/V"] = V;
            optionsSet["/V2"] = V2;
            optionsSet["/VA"] = VA;
            optionsSet["/VAlign"] = VAlign;
            optionsSet["/Version"] = Version;
            optionsSet["/Vertices"] = Vertices;
            optionsSet["/Video"] = Video;
            optionsSet["/View"] = View;
            optionsSet["/Views"] = Views;
            optionsSet["/ViewArea"] = ViewArea;
            optionsSet["/ViewClip"] = ViewClip;
            optionsSet["/ViewerPreferences"] = ViewerPreferences;
            optionsSet["/ViewState"] = ViewState;
            optionsSet["/VisiblePages"] = VisiblePages;
            optionsSet["/VOffset"] = VOffset;
            optionsSet["/W"] = W;
            optionsSet["/W2"] = W2;
            optionsSet["/Warichu"] = Warichu;
            optionsSet["/WC"] = WC;
            optionsSet["/Widget"] = Widget;
            optionsSet["/Width"] = Width;
            optionsSet["/Widths"] = Widths;
            optionsSet["/Win"] = Win;
            optionsSet["/WinAnsiEncoding"] = WinAnsiEncoding;
            optionsSet["/Window"] = Window;
            optionsSet["/Windowed"] = Windowed;
            optionsSet["/Wipe"] = Wipe;
            optionsSet["/WhitePoint"] = WhitePoint;
            optionsSet["/WP"] = WP;
            optionsSet["/WS"] = WS;
            optionsSet["/X"] = X;
            optionsSet["/XA"] = XA;
            optionsSet["/XD"] = XD;
            optionsSet["/XFA"] = XFA;
            optionsSet["/XHeight"] = XHeight;
            optionsSet["/XML"] = XML;
            optionsSet["/XN"] = XN;
            optionsSet["/XObject"] = XObject;
            optionsSet["/XStep"] = XStep;
            optionsSet["/XRef"] = XRef;
            optionsSet["/XRefStm"] = XRefStm;
            optionsSet["/XYZ"] = XYZ;
            optionsSet["/YStep"] = YStep;
            optionsSet["/ZaDb"] = ZaDb;
            optionsSet["/ZapfDingbats"] = ZapfDingbats;
            optionsSet["/Zoom"] = Zoom;
        }

        ///<summary>
        /// Returns the predefined name if the requested name exists, otherwise creates a new name.
        ///</summary>
        ///<param name="inputKey">Name to find.</param>
        ///<returns>Matching predefined name if present in the dictionary, otherwise a new name.</returns>
        public static PdfCosName GetMatchingName(string inputKey)
        {
            // The key must carry the slash: "/Zoom" finds the registered entry, while "Zoom" does
            // not and falls through to a new object.
            if (optionsSet.ContainsKey(inputKey))
            {
                return optionsSet[inputKey];
            }
            // Unregistered text yields a fresh PdfCosName on every call, so two calls with "/Foo"
            // return two distinct objects. A registered name instead returns the one stored
            // instance each time.
            return new PdfCosName(inputKey);
        }
    }
}
