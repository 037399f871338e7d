/*
 * Converts points and rectangles between page space and a visual space measured from the page's
 * crop box, or its media box when there is none, with the page rotation applied. The rectangle
 * converters call the point converters for each corner. EmbedFonts attaches font data to the fonts
 * in a resources dictionary and recurses into the resources of Form XObjects. MergeResources
 * builds a new resource dictionary from two inputs through MergeResourceCategory.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    internal class AssemblyStack
    {
        /// <summary>
        /// Falls back to MediaBox when CropBox is null, then converts a copy so the caller's point
        /// is left unchanged. Example: crop box (0,0,612,792), rotation 0, point (100,700) gives
        /// (100,92).
        /// </summary>
        internal static PdfPoint ConvertStandardPointToVisualPoint(PdfPoint point, PdfPage page)
        {
            PdfStandardRectangle _cb = page.CropBox;

            if (_cb == null)
                _cb = page.MediaBox;

            PdfPoint _p = new PdfPoint(point.x, point.y);
            ConvertStandardPointToVisualPoint(_p, _cb.LLX, _cb.LLY, _cb.URX, _cb.URY, page.Rotation);

            return _p;
        }

        /// <summary>
        /// Rewrites point in place relative to the box edges. At 0, y is flipped from the top edge;
        /// at 90, the axes swap from the bottom-left; at 180, x is measured from the right; at 270,
        /// both are measured from the top and right. Negative angles share the case of the
        /// equivalent positive one.
        /// </summary>
        internal static void ConvertStandardPointToVisualPoint(PdfPoint point, double left, double bottom, double right, double top, int rotation)
        {
            double _x = 0;
            double _y = 0;

            // A rotation outside the eight listed values matches no case, so the point becomes
            // (0,0).
            switch (rotation)
            {
                case 0:
                    _x = point.x - left;
                    _y = top - point.y;
                    break;

                // Example with box (0,0,612,792): (100,700) becomes (700,100).
                case 90:
                case -270:
                    _x = point.y - bottom;
                    _y = point.x - left;
                    break;

                case 180:
                case -180:
                    _x = right - point.x;
                    _y = point.y - bottom;
                    break;

                case 270:
                case -90:
                    _x = top - point.y;
                    _y = right - point.x;
                    break;
            }

            point.x = _x;
            point.y = _y;
        }

        /// <summary>
        /// Inverse of ConvertStandardPointToVisualPoint: it maps a visual-space point back into page space using the
        /// same box and rotation cases. Each case must stay the mirror of the matching case above.
        /// </summary>
        internal static PdfPoint ConvertVisualPointToStandardPoint(PdfPoint point, PdfPage page)
        {
            double _x = 0;
            double _y = 0;

            PdfStandardRectangle _cb = page.CropBox;

            if (_cb == null)
                _cb = page.MediaBox;

            double _l = _cb.LLX;
            double _b = _cb.LLY;
            double _r = _cb.URX;
            double _t = _cb.URY;

            int _rotation = page.Rotation;

            switch (_rotation)
            {
                case 0:
                    _x = _l + point.X;
                    _y = _t - point.Y;
                    break;

                // Example: box (0,0,612,792), visual (700,100) returns (100,700), undoing the
                // forward 90 case.
                case 90:
                case -270:
                    _x = _l + point.Y;
                    _y = _b + point.X;
                    break;

                case 180:
                case -180:
                    _x = _r - point.X;
                    _y = _b + point.Y;
                    break;

                case 270:
                case -90:
                    _x = _r - point.Y;
                    _y = _t - point.X;
                    break;
            }

            return new PdfPoint(_x, _y);
        }

        /// <summary>
        /// Takes the minimum corner as position and absolute differences as size, because rotation
        /// can swap or reverse the corners. Example at 90 with box (0,0,612,792): LL (100,200) and
        /// UR (300,250) map to (200,100) and (250,300), giving position (200,100), width 50 and
        /// height 200.
        /// </summary>
        internal static PdfVisualRectangle ConvertStandardRectangleToVisualRectangle(PdfStandardRectangle rectangle, PdfPage page)
        {
            PdfPoint _ll = ConvertStandardPointToVisualPoint(rectangle.LL, page);
            PdfPoint _ur = ConvertStandardPointToVisualPoint(rectangle.UR, page);

            double _posX = Math.Min(_ll.X, _ur.X);
            double _posY = Math.Min(_ll.Y, _ur.Y);
            double _width = Math.Abs(_ur.X - _ll.X);
            double _height = Math.Abs(_ur.Y - _ll.Y);

            PdfVisualRectangle _rect = new PdfVisualRectangle(_posX, _posY, _width, _height);

            return _rect;
        }

        /// <summary>
        /// Maps the visual corner (Left, Top) and the opposite corner (Left+Width, Top+Height) back
        /// through ConvertVisualPointToStandardPoint, and uses them in that order as the LL and UR
        /// arguments.
        /// </summary>
        internal static PdfStandardRectangle ConvertVisualRectangleToStandardRectangle(PdfVisualRectangle rectangle, PdfPage page)
        {
            PdfPoint _ll = ConvertVisualPointToStandardPoint(new PdfPoint(rectangle.Left, rectangle.Top), page);
            PdfPoint _ur = ConvertVisualPointToStandardPoint(new PdfPoint(rectangle.Left + rectangle.Width, rectangle.Top + rectangle.Height), page);
            PdfStandardRectangle _rect = new PdfStandardRectangle(_ll.X, _ll.Y, _ur.X, _ur.Y);
            return _rect;
        }

        /// <summary>
        /// A marker entry is set on entry and removed at the end. A dictionary already being
        /// processed higher in the recursion, such as one a form shares or cycles back to,
        /// therefore returns at once.
        /// </summary>
        internal static void EmbedFonts(PdfCosDictionary resources)
        {
            if (resources[XmlFileSite.SaveToolbox(286579)] != null)
                return;

            resources[XmlFileSite.SaveToolbox(286579)] = new PdfCosBoolean(true);

            PdfCosDictionary _dictFonts = resources[PdfNames.Font] as PdfCosDictionary;

            if (_dictFonts != null)
            {
                foreach (string _key in _dictFonts.Keys)
                {
                    PdfCosName _fontRefName = PdfNames.GetMatchingName(_key);
                    PdfCosDictionary _dictFont = _dictFonts[_fontRefName] as PdfCosDictionary;

                    if (_dictFont != null)
                    {
                        // Only fonts whose dictionary holds a ProjectLoader under the
                        // SaveToolbox(270704) key are processed; other fonts are passed over
                        // unchanged.
                        ProjectLoader _saveAsImpl = (_dictFont[XmlFileSite.SaveToolbox(270704)]) as ProjectLoader;

                        if (_saveAsImpl != null)
                        {
                            ProcessStream _implFontInfo = _saveAsImpl.Payload as ProcessStream;
                            string _subType = _dictFont.GetStringOrDefault(XmlFileSite.SaveToolbox(178784), "");

                            // The glyph map stream is created only for the subtype matched here;
                            // the later steps run for every processed font.
                            if (_subType == XmlFileSite.SaveToolbox(138411)) //	Type0
                            {
                                _dictFont[XmlFileSite.SaveToolbox(183762)] = _implFontInfo.CreateGlyphMapStream(); //	Encoding
                            }

                            PdfBlockStream _cosStream = _implFontInfo.WriteFontProgram();
                            bool _standardFont = _implFontInfo.Subset;
                            PdfBlockStream _cidSet = _implFontInfo.CidSet;
                            string _fontName = _dictFont.GetStringOrDefault(XmlFileSite.SaveToolbox(176767), ""); //	BaseFont

                            // When Subset is false and the name contains the SaveToolbox(164103)
                            // text, the first eight characters are replaced by the
                            // SaveToolbox(330) prefix and BaseFont is rewritten. FontName below
                            // receives the adjusted name.
                            if (!_standardFont && _fontName.IndexOf(XmlFileSite.SaveToolbox(164103)) != -1)
                            {
                                _fontName = XmlFileSite.SaveToolbox(330) + _fontName.Substring(8);

                                _dictFont[PdfNames.BaseFont] = new PdfCosName(_fontName);
                            }

                            PdfCosDictionary _dictFontInfo = _dictFont[PdfNames.FontDescriptor] as PdfCosDictionary;

                            // Without a descriptor on the font itself, the first DescendantFonts
                            // entry is searched, and _dictFont refers to that descendant for the
                            // rest of this iteration.
                            if (_dictFontInfo == null)
                            {
                                PdfCosArray _descendant = _dictFont[PdfNames.DescendantFonts] as PdfCosArray;

                                if (_descendant != null)
                                {
                                    _dictFont = _descendant[0] as PdfCosDictionary;

                                    if (_dictFont != null)
                                        _dictFontInfo = _dictFont[PdfNames.FontDescriptor] as PdfCosDictionary;
                                }
                            }

                            if (_dictFontInfo != null)
                            {
                                _dictFontInfo[PdfNames.FontName] = new PdfCosName(_fontName);

                                // The output of WriteFontProgram is Flate-compressed into a new
                                // stream stored as FontFile2, replacing any earlier entry.
                                PdfCosStream _fontFile = new PdfCosStream();
                                _fontFile.InternalStream = ClientList.CompressFlate(_cosStream);
                                _fontFile[PdfNames.Filter] = PdfNames.FlateDecode;
                                // Length1 records the size of the font data before compression by
                                // CompressFlate.
                                _fontFile[PdfNames.Length1] = new PdfCosNumber(_cosStream.Length);
                                _dictFontInfo[PdfNames.FontFile2] = _fontFile;

                                // A CIDSet stream is written only when the descriptor already has
                                // the SaveToolbox(177451) entry; otherwise the CidSet data goes
                                // unused.
                                if (_dictFontInfo[XmlFileSite.SaveToolbox(177451)] != null)
                                {
                                    PdfCosStream _cid = new PdfCosStream();
                                    _cid.InternalStream = ClientList.CompressFlate(_cidSet);
                                    _cid[PdfNames.Filter] = PdfNames.FlateDecode;
                                    _dictFontInfo[PdfNames.CIDSet] = _cid;
                                }
                            }
                        }
                    }
                }
            }

            // Recurses into the Resources of each Form XObject. Non-dictionary entries, other
            // subtypes and forms without resources are skipped.
            PdfCosDictionary _formResource = resources[PdfNames.XObject] as PdfCosDictionary;

            if (_formResource != null)
            {
                string[] _keys = _formResource.Keys;
                PdfCosName _name = null;

                for (int i = 0; i < _keys.Length; i++)
                {
                    _name = PdfNames.GetMatchingName(_keys[i]);

                    PdfCosDictionary _formDict = _formResource[_name] as PdfCosDictionary;

                    if (_formDict != null)
                    {
                        string _subType = _formDict.GetStringOrDefault(XmlFileSite.SaveToolbox(471), ""); //	Subtype

                        if (_subType == XmlFileSite.SaveToolbox(1229)) //	Form
                        {
                            PdfCosDictionary _formResourceDict = _formDict[PdfNames.Resources] as PdfCosDictionary;

                            if (_formResourceDict != null)
                                EmbedFonts(_formResourceDict);
                        }
                    }
                }
            }

            // Removing the marker lets a later call process this dictionary again. IsModified is
            // then cleared on this dictionary only, not on the font and descriptor dictionaries
            // edited above.
            resources.RemoveKey(XmlFileSite.SaveToolbox(286579));
            resources.IsModified = false;
        }

        /// <summary>
        /// Copies all seven categories from firstResources, then the same seven from
        /// secondResources. An entry name present in both therefore ends with the second input's
        /// value; for example, Font /F1 in both resolves to the second /F1. Either input may be
        /// null.
        /// </summary>
        internal static PdfCosDictionary MergeResources(PdfCosDictionary firstResources, PdfCosDictionary secondResources)
        {
            PdfCosDictionary _res = new PdfCosDictionary();

            MergeResourceCategory(XmlFileSite.SaveToolbox(179189), _res, firstResources); //	Properties
            MergeResourceCategory(XmlFileSite.SaveToolbox(184740), _res, firstResources); //	ExtGState
            MergeResourceCategory(XmlFileSite.SaveToolbox(178872), _res, firstResources); //	ColorSpace
            MergeResourceCategory(XmlFileSite.SaveToolbox(183036), _res, firstResources); //	Pattern
            MergeResourceCategory(XmlFileSite.SaveToolbox(32670), _res, firstResources); //	Shading
            MergeResourceCategory(XmlFileSite.SaveToolbox(182047), _res, firstResources); //	Font
            MergeResourceCategory(XmlFileSite.SaveToolbox(140133), _res, firstResources); //	XObject

            MergeResourceCategory(XmlFileSite.SaveToolbox(179189), _res, secondResources);
            MergeResourceCategory(XmlFileSite.SaveToolbox(184740), _res, secondResources);
            MergeResourceCategory(XmlFileSite.SaveToolbox(178872), _res, secondResources);
            MergeResourceCategory(XmlFileSite.SaveToolbox(183036), _res, secondResources);
            MergeResourceCategory(XmlFileSite.SaveToolbox(32670), _res, secondResources);
            MergeResourceCategory(XmlFileSite.SaveToolbox(182047), _res, secondResources);
            MergeResourceCategory(XmlFileSite.SaveToolbox(140133), _res, secondResources);

            PdfCosArray _procSet = new PdfCosArray();

            _procSet.Add(new PdfCosName(XmlFileSite.SaveToolbox(286614)));
            _procSet.Add(new PdfCosName(XmlFileSite.SaveToolbox(815))); //	PDF
            _procSet.Add(new PdfCosName(XmlFileSite.SaveToolbox(2886))); //	Text 
            _procSet.Add(new PdfCosName(XmlFileSite.SaveToolbox(2901))); //	ImageB 

            _res[XmlFileSite.SaveToolbox(182011)] = _procSet;

            return _res;
        }

        /// <summary>
        /// Returns without touching target when source is null or lacks the category. Otherwise
        /// each key of the source's category dictionary is assigned into target's sub-dictionary
        /// for that category, overwriting any earlier value with the same key.
        /// </summary>
        private static void MergeResourceCategory(string resourceType, PdfCosDictionary target, PdfCosDictionary source)
        {
            if (source == null || source[resourceType] == null)
                return;

            PdfCosName _resType = PdfNames.GetMatchingName(resourceType);
            PdfCosDictionary _dict = target[_resType] as PdfCosDictionary;

            // The sub-dictionary is created before the source value is checked as a dictionary, so
            // a non-dictionary category value still leaves an empty sub-dictionary in target.
            if (_dict == null)
            {
                _dict = new PdfCosDictionary();
                target[resourceType] = _dict;
            }

            source = source[_resType] as PdfCosDictionary;

            if (source != null)
            {
                string[] _keys = source.Keys;

                foreach (string _key in _keys)
                    _dict[_key] = source[_key];
            }
        }
    }
}
