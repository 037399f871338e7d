/*
 * Builds and reads the COS dictionaries behind interactive form fields. It can split a dictionary
 * into a field with a separate Widget kid, and it resolves appearance strings and fonts by walking
 * Parent links. It can also flatten an ancestor chain into one standalone dictionary, or turn a
 * dotted name into a chain of new parents. AddTerminalFields recurses through Kids arrays and
 * hands each leaf to CreateField, which uses GetFieldType to pick a PdfField subclass from a type
 * string and a flags integer. GetSubstituteFont swaps a font for one chosen by the script kind of
 * a text, caching substitutes in a dictionary the caller supplies. All members are static and keep
 * no state of their own.
 */
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Forms;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    internal class MenuProvider
    {
        /// <summary>
        /// Each constant is a single bit: 65536 is 1 &lt;&lt; 16, 32768 is 1 &lt;&lt; 15 and 131072
        /// is 1 &lt;&lt; 17. GetFieldType tests each bit with a bitwise AND against the integer
        /// read from the SaveToolbox(179005) key.
        /// </summary>
        private const int PushButtonFlag = 65536;
        private const int RadioButtonFlag = 32768;
        private const int ComboFlag = 131072;

        #region methods

        /// <summary>
        /// Returns the dictionary to treat as the widget for optionsSet. A dictionary with no Kids
        /// array, a subtype equal to SaveToolbox(184584) and no field-type string is returned
        /// itself. Otherwise a new Widget kid is created and the listed entries move into it. If
        /// optionsSet is not a PdfCosDictionaryContainer, the `as` cast on the first path gives
        /// null.
        /// </summary>
        internal static PdfCosDictionary GetWidgetDictionary(PdfCosDictionary optionsSet)
        {
            var subtype = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(471), "");
            var fieldType = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(179411), "");
            PdfCosDictionaryContainer container = null;
            PdfCosArray cosArray = optionsSet[PdfNames.Kids] as PdfCosArray;
            if (cosArray == null && subtype == XmlFileSite.SaveToolbox(184584) && fieldType == "")
            {
                container = optionsSet as PdfCosDictionaryContainer;
            }
            else
            {
                // The new one-element array replaces whatever Kids value optionsSet held before,
                // so the new widget is its only kid.
                cosArray = new PdfCosArray();
                optionsSet[PdfNames.Kids] = cosArray;

                container = new PdfCosDictionaryContainer();
                container[PdfNames.Type] = PdfNames.Annot;
                container[PdfNames.Subtype] = PdfNames.Widget;
                // This back link lets GetDefaultAppearance, FindFontDictionary and
                // CreateStandaloneField walk from the widget up to the field that now holds the
                // remaining entries.
                container[PdfNames.Parent] = optionsSet;

                cosArray.Add(container);

                // Only keys present on optionsSet are moved, because MoveEntry skips absent ones.
                // A dictionary carrying just a few of these ten keys splits without error.
                MoveEntry(XmlFileSite.SaveToolbox(36214), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(471), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(182199), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(176586), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(176314), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(1139), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(173), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(180797), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(177136), optionsSet, container);
                MoveEntry(XmlFileSite.SaveToolbox(188), optionsSet, container);
            }
            return container;
        }

        /// <summary>
        /// Moves the entry named by optionsSet from managerInstance to timerCount. It does this
        /// only when the entry is non-null, by assigning null on the source and setting the same
        /// object on the target. A value already on the target under that key is overwritten.
        /// </summary>
        private static void MoveEntry(string optionsSet, PdfCosDictionary managerInstance, PdfCosDictionary timerCount)
        {
            PdfCosObject current = managerInstance[optionsSet];
            if (current != null)
            {
                managerInstance[optionsSet] = null;
                timerCount[optionsSet] = current;
            }
        }

        /// <summary>
        /// Walks from optionsSet up the Parent chain and returns the first non-empty string stored
        /// under SaveToolbox(178059), so the nearest level that sets it wins. For example, if a
        /// widget has none and its parent has one, the parent's string is returned. If no level
        /// sets it, the result is the empty string.
        /// </summary>
        internal static string GetDefaultAppearance(PdfCosDictionary optionsSet)
        {
            var keysOfParents = optionsSet[PdfNames.Parent] as PdfCosDictionary;
            string text = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(178059), "");
            while (text == "" && keysOfParents != null)
            {
                text = keysOfParents.GetStringOrDefault(XmlFileSite.SaveToolbox(178059), "");

                keysOfParents = keysOfParents[PdfNames.Parent] as PdfCosDictionary;
            }

            return text;
        }

        /// <summary>
        /// Resolves the font dictionary named managerInstance in two stages. It looks first in the
        /// AP, N, Resources, Font dictionaries of optionsSet itself, then in the DR Font
        /// dictionaries up the Parent chain. If both fail, it builds a standard Type1 font for a
        /// few known names. It returns null when nothing matches.
        /// </summary>
        internal static PdfCosDictionary FindFontDictionary(PdfCosDictionary optionsSet, string managerInstance)
        {
            PdfCosDictionary singleLangResource = null;
            PdfCosDictionary appearanceDictionary = optionsSet[PdfNames.AP] as PdfCosDictionary;
            if (appearanceDictionary != null)
            {
                PdfCosDictionary normalAppearance = appearanceDictionary[PdfNames.N] as PdfCosDictionary;
                if (normalAppearance != null)
                {
                    PdfCosDictionary resourceDict = normalAppearance[PdfNames.Resources] as PdfCosDictionary;
                    if (resourceDict != null)
                    {
                        PdfCosDictionary fontDict = resourceDict[PdfNames.Font] as PdfCosDictionary;
                        if (fontDict != null)
                        {
                            singleLangResource = fontDict[managerInstance] as PdfCosDictionary;
                        }
                    }
                }
            }

            // The requested name is tried first, then two fallback names. For each name the whole
            // Parent chain is searched before the next name is tried, so the name's priority beats
            // nearness. For example, if the parent's DR has only a fallback font and the
            // grandparent's DR has the requested one, the grandparent's font is returned.
            string[] fontNames = { managerInstance, XmlFileSite.SaveToolbox(179696), XmlFileSite.SaveToolbox(179707) };
            for (int fontIndex = 0; fontIndex < fontNames.Length; fontIndex++)
            {
                // When the AP lookup has already found the font, the DR walk is skipped and the
                // check below ends the loop on its first pass.
                PdfCosDictionary current = optionsSet;
                if (singleLangResource == null)
                {
                    while (current != null)
                    {
                        PdfCosDictionary defaultResources = current[PdfNames.DR] as PdfCosDictionary;
                        if (defaultResources != null)
                        {
                            PdfCosDictionary defaultFonts = defaultResources[PdfNames.Font] as PdfCosDictionary;
                            if (defaultFonts != null)
                            {
                                // GetContainerOrDefault is given a null default, so a missing entry leaves
                                // the result null and the search moves up to the parent.
                                singleLangResource = defaultFonts.GetContainerOrDefault(fontNames[fontIndex], null);
                            }
                        }

                        if (singleLangResource != null)
                        {
                            break;
                        }

                        current = current[PdfNames.Parent] as PdfCosDictionary;
                    }
                }

                if (singleLangResource != null)
                {
                    break;
                }
            }

            if (singleLangResource == null)
            {
                // These two names are the same fallbacks used in the search above. When even they
                // are absent from every DR, a new Helvetica Type1 dictionary with WinAnsiEncoding
                // is built rather than returning null.
                if (managerInstance == XmlFileSite.SaveToolbox(179696) || managerInstance == XmlFileSite.SaveToolbox(179707))
                {
                    singleLangResource = new PdfCosDictionaryContainer();
                    singleLangResource[PdfNames.Type] = PdfNames.Font;
                    singleLangResource[PdfNames.Subtype] = PdfNames.Type1;
                    singleLangResource[PdfNames.Encoding] = PdfNames.WinAnsiEncoding;
                    singleLangResource[PdfNames.BaseFont] = PdfNames.Helvetica;
                }
                else if (managerInstance == XmlFileSite.SaveToolbox(285946) || managerInstance == XmlFileSite.SaveToolbox(177822))
                {
                    singleLangResource = new PdfCosDictionaryContainer();
                    singleLangResource[PdfNames.Type] = PdfNames.Font;
                    singleLangResource[PdfNames.Subtype] = PdfNames.Type1;
                    singleLangResource[PdfNames.Encoding] = PdfNames.WinAnsiEncoding;
                    singleLangResource[PdfNames.BaseFont] = PdfNames.Courier;
                }
            }

            return singleLangResource;
        }

        /// <summary>
        /// Builds a copy of a field that carries everything it inherits, so it can stand without
        /// ancestors. The copy gets its Parent cleared and its T set to the full name joined from
        /// the ancestors. It returns null when optionsSet is null, or when no level carries a
        /// non-empty string under SaveToolbox(179411).
        /// </summary>
        internal static PdfCosDictionary CreateStandaloneField(PdfCosDictionary optionsSet)
        {
            if (optionsSet == null)
            {
                return null;
            }

            PdfCosDictionaryContainer result = new PdfCosDictionaryContainer(optionsSet);
            result[PdfNames.Parent] = null;

            // text collects the full name and text2 the first non-empty type string. Both start
            // from the field itself, and ancestors only fill in what is still empty.
            string text = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
            string text2 = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(179411), "");
            PdfCosDictionary singleCosDictionary = optionsSet[PdfNames.Parent] as PdfCosDictionary;
            while (singleCosDictionary != null)
            {
                if (text2 == "")
                {
                    text2 = singleCosDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(179411), "");
                }

                string t = singleCosDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
                // The walk stops at the first ancestor with an empty name, so the rest of the
                // chain neither extends the name nor gives keys. That ancestor's type string is
                // still taken by the check just above. Example: field "c" under unnamed "x" under
                // "a" gives T "c".
                if (t == "")
                {
                    break;
                }

                if (text2 == "")
                {
                    text2 = singleCosDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(179411), "");
                }

                // Each named ancestor is prefixed with the SaveToolbox(145939) separator. With
                // names "c" on the field, "b" on the parent and "a" on the grandparent, text goes
                // from "c" to "b" + sep + "c" to "a" + sep + "b" + sep + "c".
                text = (text != "") ? (t + XmlFileSite.SaveToolbox(145939) + text) : t;

                string[] keysOfParent = singleCosDictionary.Keys;
                foreach (string key in keysOfParent)
                {
                    // Every ancestor key except the two excluded ones is considered. Because a key
                    // is filled only while it is still absent, the value from the field or its
                    // nearest ancestor is the one kept.
                    if (key != XmlFileSite.SaveToolbox(180293) && key != XmlFileSite.SaveToolbox(181599))
                    {
                        if (result[key] == null)
                        {
                            // Inherited values are copied with DeepCopy rather than shared
                            // with the ancestor.
                            result[key] = singleCosDictionary[key].DeepCopy();
                        }
                        else if (key == XmlFileSite.SaveToolbox(176314) || singleCosDictionary[PdfNames.AA] != null)
                        {
                            PdfCosDictionary newAA = result[PdfNames.AA] as PdfCosDictionary;
                            if (newAA == null)
                            {
                                newAA = new PdfCosDictionary();
                            }

                            PdfCosDictionary parentAA = singleCosDictionary[PdfNames.AA] as PdfCosDictionary;
                            string[] aaKeys = parentAA.Keys;
                            foreach (string aKey in aaKeys)
                            {
                                newAA[aKey] = parentAA[aKey].DeepCopy();
                            }

                            if (newAA.Count > 0)
                            {
                                result[PdfNames.AA] = newAA;
                            }
                        }
                    }
                }

                singleCosDictionary = singleCosDictionary[PdfNames.Parent] as PdfCosDictionary;
            }

            if (text2 != "")
            {
                result[PdfNames.T] = new PdfCosString(text);
            }
            else
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Walks a Kids-style array and adds one PdfField to managerInstance for each terminal
        /// entry. Entries that are not dictionaries are skipped. A dictionary with a non-empty Kids
        /// array is recursed into, unless its first kid looks like a bare widget. Only the first
        /// kid is checked. Recursion depth follows the nesting depth of Kids.
        /// </summary>
        internal static void AddTerminalFields(PdfCosArray optionsSet, PdfFieldCollection managerInstance)
        {
            for (int counterIndex = 0; counterIndex < optionsSet.Length; counterIndex++)
            {
                PdfCosDictionary master = optionsSet[counterIndex] as PdfCosDictionary;
                if (master != null)
                {
                    PdfCosArray slaveArray = master[PdfNames.Kids] as PdfCosArray;
                    bool connection = slaveArray != null && slaveArray.Length > 0;
                    if (connection)
                    {
                        PdfCosDictionary firstSlave = slaveArray[0] as PdfCosDictionary;
                        string firstSlaveSubtype = firstSlave.GetStringOrDefault(XmlFileSite.SaveToolbox(471), "");
                        string firstSlaveName = firstSlave.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
                        // A first kid with subtype SaveToolbox(184584) and no name marks master as
                        // the terminal field whose kids are its widgets. For example, a field with
                        // Kids [one such widget] is added itself and its kids are not visited.
                        if (firstSlaveSubtype == XmlFileSite.SaveToolbox(184584) && firstSlaveName.Length == 0)
                        {
                            connection = false;
                        }
                    }

                    if (connection)
                    {
                        AddTerminalFields(slaveArray, managerInstance);
                    }
                    else
                    {
                        // Fields found here are always created with false passed as the second
                        // argument of CreateField.
                        PdfField field = CreateField(master, false);
                        managerInstance.AddToList(field);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the name stored under SaveToolbox(198) at each '.' and builds a chain of new
        /// parents above optionsSet. It returns the topmost dictionary. For "a.b.c", optionsSet
        /// gets T "c", a new parent gets T "b" with Kids [optionsSet], and a new top gets T "a"
        /// with Kids [that parent].
        /// </summary>
        internal static PdfCosDictionary BuildParentChain(PdfCosDictionary optionsSet)
        {
            string fftName = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");

            // A name without a dot, or an empty one, gives a one-element array. In that case T is
            // set to the whole name, the loop does not run, and optionsSet itself is returned with
            // its Parent untouched.
            string[] splitNames = fftName.Split(new char[] { '.' });
            PdfCosDictionary singlePdfCosDictionary = optionsSet;
            optionsSet[PdfNames.T] = new PdfCosString(splitNames[splitNames.Length - 1]);

            for (int i = splitNames.Length - 2; i >= 0; i--)
            {
                PdfCosDictionaryContainer parent = new PdfCosDictionaryContainer();
                parent[PdfNames.T] = new PdfCosString(splitNames[i]);

                // When the name contains a dot, any existing Parent of the current dictionary is
                // replaced by the new container. Each new parent links down through a one-element
                // Kids array.
                singlePdfCosDictionary[PdfNames.Parent] = parent;

                PdfCosArray kids = new PdfCosArray();
                kids.Add(singlePdfCosDictionary);

                parent[PdfNames.Kids] = kids;
                singlePdfCosDictionary = parent;
            }

            return singlePdfCosDictionary;
        }

        /// <summary>
        /// Reads the type string, the flags (0 when absent) and the name, then builds the matching
        /// PdfField subclass. It passes the name, the dictionary and managerInstance to the
        /// constructor. GetFieldType returns only the eight values handled here, so a field object
        /// is always returned.
        /// </summary>
        internal static PdfField CreateField(PdfCosDictionary optionsSet, bool managerInstance)
        {
            string fieldTypeName = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(179411), "");
            int flags = optionsSet.GetIntegerOrDefault(XmlFileSite.SaveToolbox(179005), 0);
            PdfFieldType type = GetFieldType(fieldTypeName, flags);
            string name = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
            PdfField returnObject = null;

            switch (type)
            {
                case PdfFieldType.TextBox:
                {
                    returnObject = new PdfTextBoxField(name, optionsSet, managerInstance);
                    break;
                }
                case PdfFieldType.PushButton:
                {
                    returnObject = new PdfPushButtonField(name, optionsSet, managerInstance);
                    break;
                }
                case PdfFieldType.CheckBox:
                {
                    returnObject = new PdfCheckBoxField(name, optionsSet, managerInstance);
                    break;
                }
                case PdfFieldType.RadioButton:
                {
                    returnObject = new PdfRadioButtonField(name, optionsSet, managerInstance);
                    break;
                }
                case PdfFieldType.ComboBox:
                {
                    returnObject = new PdfComboBoxField(name, optionsSet, managerInstance);
                    break;
                }
                case PdfFieldType.ListBox:
                {
                    returnObject = new PdfListBoxField(name, optionsSet, managerInstance);
                    break;
                }
                case PdfFieldType.Signature:
                {
                    returnObject = new PdfSignatureField(name, optionsSet, managerInstance);
                    break;
                }
                case PdfFieldType.Unknown:
                {
                    // An unrecognised type gets a plain PdfField built from the name alone,
                    // without the dictionary.
                    returnObject = new PdfField(name);
                    break;
                }
            }

            return returnObject;
        }

        /// <summary>
        /// Maps a type string and a flags integer to a PdfFieldType. The checks are independent,
        /// but for any one input at most one of them matches, and anything unmatched stays Unknown.
        /// For SaveToolbox(177143), the push bit wins over the radio bit: flags 98304 (65536 |
        /// 32768) gives PushButton, 32768 gives RadioButton and 0 gives CheckBox.
        /// </summary>
        private static PdfFieldType GetFieldType(string optionsSet, int managerInstance)
        {
            PdfFieldType fieldType = PdfFieldType.Unknown;
            if (optionsSet == XmlFileSite.SaveToolbox(184084))
            {
                fieldType = PdfFieldType.TextBox;
            }

            if (optionsSet == XmlFileSite.SaveToolbox(177143) && (managerInstance & PushButtonFlag) == PushButtonFlag)
            {
                fieldType = PdfFieldType.PushButton;
            }

            if (optionsSet == XmlFileSite.SaveToolbox(177143) && (managerInstance & PushButtonFlag) != PushButtonFlag && (managerInstance & RadioButtonFlag) != RadioButtonFlag)
            {
                fieldType = PdfFieldType.CheckBox;
            }

            if (optionsSet == XmlFileSite.SaveToolbox(177143) && (managerInstance & PushButtonFlag) != PushButtonFlag && (managerInstance & RadioButtonFlag) == RadioButtonFlag)
            {
                fieldType = PdfFieldType.RadioButton;
            }

            // For SaveToolbox(177362), the ComboFlag bit alone decides. Flags 131072 gives
            // ComboBox, and flags 0 gives ListBox.
            if (optionsSet == XmlFileSite.SaveToolbox(177362) && (managerInstance & ComboFlag) == ComboFlag)
            {
                fieldType = PdfFieldType.ComboBox;
            }

            if (optionsSet == XmlFileSite.SaveToolbox(177362) && (managerInstance & ComboFlag) != ComboFlag)
            {
                fieldType = PdfFieldType.ListBox;
            }

            if (optionsSet == XmlFileSite.SaveToolbox(183099))
            {
                fieldType = PdfFieldType.Signature;
            }

            return fieldType;
        }

        /// <summary>
        /// Picks a substitute font by the kind that ComponentTree reports for managerInstance.
        /// Substitutes are cached in timerCount, so later calls share one instance; a null cache
        /// (a field outside a form, an annotation) is an empty one. An empty text or an unhandled
        /// kind returns the given font unchanged.
        /// </summary>
        internal static PdfFont GetSubstituteFont(PdfFont optionsSet, string managerInstance, Dictionary<string, object> timerCount)
        {
            timerCount = timerCount ?? new Dictionary<string, object>();
            PdfFont returnFont = optionsSet;
            if (!string.IsNullOrEmpty(managerInstance))
            {
                int fontKind = ComponentTree.ClassifyTextScript(managerInstance);
                switch (fontKind)
                {
                    case 1:
                        PdfStandardFont standardFont = optionsSet as PdfStandardFont;
                        if (standardFont != null)
                        {
                            // The default is the Helvetica file name, so a standard face other
                            // than the three listed also gets the Helvetica substitute.
                            string fileName = XmlFileSite.SaveToolbox(285957);
                            switch (standardFont.FontFace)
                            {
                                case PdfStandardFontFace.Helvetica:
                                    fileName = XmlFileSite.SaveToolbox(285957);
                                    break;
                                case PdfStandardFontFace.Courier:
                                    fileName = XmlFileSite.SaveToolbox(285968);
                                    break;
                                case PdfStandardFontFace.TimesRoman:
                                    fileName = XmlFileSite.SaveToolbox(285991);
                                    break;
                            }

                            // The cache key is the SaveToolbox(286022) prefix plus the file name,
                            // so every standard font of one face shares one TrueType substitute.
                            // That shared instance keeps the Size of the caller that created it.
                            if (timerCount.ContainsKey(XmlFileSite.SaveToolbox(286022) + fileName))
                            {
                                returnFont = timerCount[XmlFileSite.SaveToolbox(286022) + fileName] as PdfTrueTypeFont;
                            }
                            else
                            {
                                // A null stream breaks out of the switch with returnFont still set
                                // to the given font. Nothing is cached, so a later call tries to
                                // open the file again.
                                Stream stream = ProcessStream.OpenFontFile(fileName, 0);
                                if (stream == null)
                                {
                                    break;
                                }

                                // The font is built at size 10 and then given the size of the font
                                // it replaces.
                                returnFont = new PdfTrueTypeFont(stream, 10d, true, true);
                                returnFont.Size = optionsSet.Size;
                                stream = null;
                                timerCount[XmlFileSite.SaveToolbox(286022) + fileName] = returnFont;
                            }

                            break;
                        }

                        // This is reached only when the font is not a standard font. A TrueType
                        // font without IsSingleByteEncoding, or any other font, comes back unchanged.
                        PdfTrueTypeFont ttf = optionsSet as PdfTrueTypeFont;
                        if (ttf != null && ttf.IsSingleByteEncoding)
                        {
                            // The key uses the font's ProcessDomain. TrueType fonts with the same
                            // ProcessDomain therefore share the one CloneAsComposite result made
                            // on the first call.
                            if (timerCount.ContainsKey(XmlFileSite.SaveToolbox(286022) + ttf.ProcessDomain))
                            {
                                returnFont = timerCount[XmlFileSite.SaveToolbox(286022) + ttf.ProcessDomain] as PdfTrueTypeFont;
                            }
                            else
                            {
                                returnFont = ttf.CloneAsComposite();
                                timerCount[XmlFileSite.SaveToolbox(286022) + ttf.ProcessDomain] = returnFont;
                            }

                            break;
                        }

                        break;
                    case 3:
                        // A font whose Encoding is already a DockingPaneTree is used as it
                        // is. Otherwise one shared DialogResolver is used per kind, created at the
                        // first caller's size.
                        if (optionsSet.Encoding != null && optionsSet.Encoding is DockingPaneTree)
                        {
                            returnFont = optionsSet;
                        }
                        else if (timerCount.ContainsKey(XmlFileSite.SaveToolbox(286033)))
                        {
                            returnFont = timerCount[XmlFileSite.SaveToolbox(286033)] as DialogResolver;
                        }
                        else
                        {
                            returnFont = new DialogResolver(StreamType.addressInitialized, optionsSet.Size);
                            timerCount[XmlFileSite.SaveToolbox(286033)] = returnFont;
                        }

                        break;
                    // Kind 4 repeats the kind 3 steps with its own cache key and
                    // StreamType.optionsToken, so its resolver is never shared with kind 2 or kind
                    // 3.
                    case 4:
                        if (optionsSet.Encoding != null && optionsSet.Encoding is DockingPaneTree)
                        {
                            returnFont = optionsSet;
                        }
                        else if (timerCount.ContainsKey(XmlFileSite.SaveToolbox(286078)))
                        {
                            returnFont = timerCount[XmlFileSite.SaveToolbox(286078)] as DialogResolver;
                        }
                        else
                        {
                            returnFont = new DialogResolver(StreamType.optionsToken, optionsSet.Size);
                            timerCount[XmlFileSite.SaveToolbox(286078)] = returnFont;
                        }

                        break;
                    // Kind 2 follows the same pattern with StreamType.windowInstance and the
                    // SaveToolbox(286125) cache key.
                    case 2:
                        if (optionsSet.Encoding != null && optionsSet.Encoding is DockingPaneTree)
                        {
                            returnFont = optionsSet;
                        }
                        else if (timerCount.ContainsKey(XmlFileSite.SaveToolbox(286125)))
                        {
                            returnFont = timerCount[XmlFileSite.SaveToolbox(286125)] as DialogResolver;
                        }
                        else
                        {
                            returnFont = new DialogResolver(StreamType.windowInstance, optionsSet.Size);
                            timerCount[XmlFileSite.SaveToolbox(286125)] = returnFont;
                        }

                        break;
                }
            }

            return returnFont;
        }
        #endregion
    }
}
