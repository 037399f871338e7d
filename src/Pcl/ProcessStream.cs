/*
 * Reads a TrueType font from a binary stream into table objects, records which glyphs a document
 * uses, and turns that data into PDF font objects. A derived type supplies the stream, its reader,
 * the table directory, ReadFontFile and FindTableEntry. Load calls ReadFontFile and then builds a
 * 256-entry width table from the cmap and hmtx data. AddUsedGlyphs fills a glyph-to-character map
 * that WriteFontProgram and CreateGlyphMapStream both read later. CreateFontDictionary builds
 * either a simple TrueType font or a Type0 font with a CIDFontType2 descendant, using the head,
 * OS/2 and post data read earlier.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Fonts.TrueType;

namespace Mivoza.Pdf.Pcl
{
    internal class ProcessStream
    {
        /// <summary>
        /// The stream the font tables are read from. Positions are set both through this field's
        /// Seek and through timerCount.BaseStream, and every read goes through timerCount, so the
        /// reader has to sit on this same stream.
        /// </summary>
        protected Stream managerInstance;
        /// <summary>
        /// Reader for all table parsing. The helpers at the bottom of the class build big-endian
        /// values from the raw bytes it returns.
        /// </summary>
        protected BinaryReader timerCount;
        /// <summary>
        /// Starts as the same SaveToolbox value as namesList. ReadFontNames treats that value as
        /// "not yet found" and replaces it only the first time it meets the matching name record.
        /// </summary>
        private string handlerSet = XmlFileSite.SaveToolbox(270738);
        private string namesList = XmlFileSite.SaveToolbox(270738);
        protected OffsetTable previousManager;
        /// <summary>
        /// Maps glyph index to the character it was used for, or '*' when it was added by index
        /// only. It is handed to EditorStream and written out by CreateGlyphMapStream.
        /// </summary>
        private Dictionary<int, char> currentLine;
        /// <summary>
        /// Subset flag, true by default. WriteFontProgram passes it to EditorStream and reads it
        /// back afterwards.
        /// </summary>
        private bool queryID;
        /// <summary>
        /// Table directory keyed by tag. ReadTables walks it to load the raw bytes of every table.
        /// </summary>
        protected Dictionary<string, DirectoryEntry> optionsToken;
        protected MaxpTable variableMap;
        protected HeadTable node;
        protected OS2Table logAvailable;
        /// <summary>
        /// Glyph offsets relative to the glyph table, with NumGlyphs + 1 entries so that glyph i
        /// spans from entry i to entry i + 1.
        /// </summary>
        protected int[] windowInstance;
        /// <summary>
        /// Parsed outlines, one per glyph. A glyph with zero length keeps a null slot.
        /// </summary>
        protected GlyfTable[] windowCount;
        protected PostTable parentId;
        protected CmapTable keywordsID;
        protected HheaTable parentLock;
        protected HmtxTable cancelPosition;
        /// <summary>
        /// Widths for byte codes 0 to 255 in 1000-unit space, filled by BuildSingleByteWidths and
        /// written as the Widths array of the simple font.
        /// </summary>
        private double[] firstLine;
        /// <summary>
        /// CID set produced by the last WriteFontProgram call. It stays null until that method
        /// runs.
        /// </summary>
        private PdfBlockStream firstId;

        /// <summary>
        /// Seeds the used-glyph map with glyph 0, so glyph 0 is always part of what is written.
        /// Subsetting starts out enabled.
        /// </summary>
        internal ProcessStream()
        {
            currentLine = new Dictionary<int, char>();
            currentLine[0] = '\0';
            queryID = true;
        }

        /// <summary>
        /// Standard glyph names that ReadPostTable looks up by index 0 to 257 for post table
        /// versions 1.0, 2.0 and 2.5.
        /// </summary>
        internal static string[] optionsSet = new string[] { 
			XmlFileSite.SaveToolbox(270780), 
			XmlFileSite.SaveToolbox(270795), 
			XmlFileSite.SaveToolbox(270806), 
			XmlFileSite.SaveToolbox(120182), 
			XmlFileSite.SaveToolbox(76092), 
			XmlFileSite.SaveToolbox(110615), 
			XmlFileSite.SaveToolbox(102010), 
			XmlFileSite.SaveToolbox(71851), 
			XmlFileSite.SaveToolbox(107057), 
			XmlFileSite.SaveToolbox(58676), 
			XmlFileSite.SaveToolbox(110968), 
			XmlFileSite.SaveToolbox(105691), 
			XmlFileSite.SaveToolbox(105993), 
			XmlFileSite.SaveToolbox(60960), 
			XmlFileSite.SaveToolbox(108447), 
			XmlFileSite.SaveToolbox(67426), 
			XmlFileSite.SaveToolbox(84761), 
			XmlFileSite.SaveToolbox(107157), 
			XmlFileSite.SaveToolbox(119732), 
			XmlFileSite.SaveToolbox(137586), 
			XmlFileSite.SaveToolbox(103839), 
			XmlFileSite.SaveToolbox(128024), 
			XmlFileSite.SaveToolbox(124708), 
			XmlFileSite.SaveToolbox(77899), 
			XmlFileSite.SaveToolbox(77258), 
			XmlFileSite.SaveToolbox(119136), 
			XmlFileSite.SaveToolbox(116571), 
			XmlFileSite.SaveToolbox(73515), 
			XmlFileSite.SaveToolbox(99975), 
			XmlFileSite.SaveToolbox(67237), 
			XmlFileSite.SaveToolbox(116317), 
			XmlFileSite.SaveToolbox(94228), 
			XmlFileSite.SaveToolbox(75162), 
			XmlFileSite.SaveToolbox(80648), 
			XmlFileSite.SaveToolbox(110387), 
			XmlFileSite.SaveToolbox(61209), 
			XmlFileSite.SaveToolbox(36675), 
			XmlFileSite.SaveToolbox(3215), 
			XmlFileSite.SaveToolbox(37972), 
			XmlFileSite.SaveToolbox(1240), 
			XmlFileSite.SaveToolbox(39306), 
			XmlFileSite.SaveToolbox(40679), 
			XmlFileSite.SaveToolbox(40868), 
			XmlFileSite.SaveToolbox(41431), 
			XmlFileSite.SaveToolbox(41913), 
			XmlFileSite.SaveToolbox(42846), 
			XmlFileSite.SaveToolbox(42988), 
			XmlFileSite.SaveToolbox(43594), 
			XmlFileSite.SaveToolbox(43960), 
			XmlFileSite.SaveToolbox(33495), 
			XmlFileSite.SaveToolbox(44507), 
			XmlFileSite.SaveToolbox(45963), 
			XmlFileSite.SaveToolbox(46212), 
			XmlFileSite.SaveToolbox(36268), 
			XmlFileSite.SaveToolbox(3212), 
			XmlFileSite.SaveToolbox(48036), 
			XmlFileSite.SaveToolbox(48663), 
			XmlFileSite.SaveToolbox(50020), 
			XmlFileSite.SaveToolbox(50180), 
			XmlFileSite.SaveToolbox(50340), 
			XmlFileSite.SaveToolbox(50460), 
			XmlFileSite.SaveToolbox(51033), 
			XmlFileSite.SaveToolbox(64237), 
			XmlFileSite.SaveToolbox(61685), 
			XmlFileSite.SaveToolbox(64382), 
			XmlFileSite.SaveToolbox(60689), 
			XmlFileSite.SaveToolbox(270839), 
			XmlFileSite.SaveToolbox(80478), 
			XmlFileSite.SaveToolbox(36672), 
			XmlFileSite.SaveToolbox(61663), 
			XmlFileSite.SaveToolbox(64983), 
			XmlFileSite.SaveToolbox(69150), 
			XmlFileSite.SaveToolbox(72626), 
			XmlFileSite.SaveToolbox(3209), 
			XmlFileSite.SaveToolbox(11251), 
			XmlFileSite.SaveToolbox(35650), 
			XmlFileSite.SaveToolbox(84905), 
			XmlFileSite.SaveToolbox(89285), 
			XmlFileSite.SaveToolbox(11259), 
			XmlFileSite.SaveToolbox(92856), 
			XmlFileSite.SaveToolbox(95345), 
			XmlFileSite.SaveToolbox(98810), 
			XmlFileSite.SaveToolbox(102382), 
			XmlFileSite.SaveToolbox(105301), 
			XmlFileSite.SaveToolbox(109387), 
			XmlFileSite.SaveToolbox(111032), 
			XmlFileSite.SaveToolbox(114561), 
			XmlFileSite.SaveToolbox(121784), 
			XmlFileSite.SaveToolbox(36669), 
			XmlFileSite.SaveToolbox(130711), 
			XmlFileSite.SaveToolbox(131888), 
			XmlFileSite.SaveToolbox(134025), 
			XmlFileSite.SaveToolbox(134202), 
			XmlFileSite.SaveToolbox(136859), 
			XmlFileSite.SaveToolbox(63841), 
			XmlFileSite.SaveToolbox(61855), 
			XmlFileSite.SaveToolbox(64032), 
			XmlFileSite.SaveToolbox(60753), 
			XmlFileSite.SaveToolbox(37270), 
			XmlFileSite.SaveToolbox(37616), 
			XmlFileSite.SaveToolbox(38054), 
			XmlFileSite.SaveToolbox(39309), 
			XmlFileSite.SaveToolbox(44466), 
			XmlFileSite.SaveToolbox(45006), 
			XmlFileSite.SaveToolbox(48889), 
			XmlFileSite.SaveToolbox(51547), 
			XmlFileSite.SaveToolbox(57359), 
			XmlFileSite.SaveToolbox(52099), 
			XmlFileSite.SaveToolbox(52518), 
			XmlFileSite.SaveToolbox(61214), 
			XmlFileSite.SaveToolbox(59550), 
			XmlFileSite.SaveToolbox(65395), 
			XmlFileSite.SaveToolbox(72629), 
			XmlFileSite.SaveToolbox(73380), 
			XmlFileSite.SaveToolbox(72955), 
			XmlFileSite.SaveToolbox(73239), 
			XmlFileSite.SaveToolbox(84908), 
			XmlFileSite.SaveToolbox(87676), 
			XmlFileSite.SaveToolbox(85019), 
			XmlFileSite.SaveToolbox(87359), 
			XmlFileSite.SaveToolbox(101813), 
			XmlFileSite.SaveToolbox(102385), 
			XmlFileSite.SaveToolbox(103126), 
			XmlFileSite.SaveToolbox(102729), 
			XmlFileSite.SaveToolbox(102999), 
			XmlFileSite.SaveToolbox(104935), 
			XmlFileSite.SaveToolbox(128646), 
			XmlFileSite.SaveToolbox(129110), 
			XmlFileSite.SaveToolbox(128745), 
			XmlFileSite.SaveToolbox(128890), 
			XmlFileSite.SaveToolbox(69356), 
			XmlFileSite.SaveToolbox(70912), 
			XmlFileSite.SaveToolbox(65571), 
			XmlFileSite.SaveToolbox(121286), 
			XmlFileSite.SaveToolbox(115869), 
			XmlFileSite.SaveToolbox(64897), 
			XmlFileSite.SaveToolbox(105655), 
			XmlFileSite.SaveToolbox(79280), 
			XmlFileSite.SaveToolbox(111759), 
			XmlFileSite.SaveToolbox(68548), 
			XmlFileSite.SaveToolbox(126817), 
			XmlFileSite.SaveToolbox(52301), 
			XmlFileSite.SaveToolbox(71370), 
			XmlFileSite.SaveToolbox(101449), 
			XmlFileSite.SaveToolbox(36678), 
			XmlFileSite.SaveToolbox(45757), 
			XmlFileSite.SaveToolbox(88332), 
			XmlFileSite.SaveToolbox(108502), 
			XmlFileSite.SaveToolbox(94237), 
			XmlFileSite.SaveToolbox(80663), 
			XmlFileSite.SaveToolbox(135249), 
			XmlFileSite.SaveToolbox(98254), 
			XmlFileSite.SaveToolbox(106315), 
			XmlFileSite.SaveToolbox(121629), 
			XmlFileSite.SaveToolbox(109033), 
			XmlFileSite.SaveToolbox(107928), 
			XmlFileSite.SaveToolbox(88372), 
			XmlFileSite.SaveToolbox(104600), 
			XmlFileSite.SaveToolbox(104623), 
			XmlFileSite.SaveToolbox(45472), 
			XmlFileSite.SaveToolbox(52643), 
			XmlFileSite.SaveToolbox(104729), 
			XmlFileSite.SaveToolbox(110466), 
			XmlFileSite.SaveToolbox(76153), 
			XmlFileSite.SaveToolbox(94885), 
			XmlFileSite.SaveToolbox(111101), 
			XmlFileSite.SaveToolbox(77776), 
			XmlFileSite.SaveToolbox(59369), 
			XmlFileSite.SaveToolbox(38896), 
			XmlFileSite.SaveToolbox(80933), 
			XmlFileSite.SaveToolbox(80960), 
			XmlFileSite.SaveToolbox(74461), 
			XmlFileSite.SaveToolbox(100900), 
			XmlFileSite.SaveToolbox(37424), 
			XmlFileSite.SaveToolbox(37703), 
			XmlFileSite.SaveToolbox(45875), 
			XmlFileSite.SaveToolbox(44510), 
			XmlFileSite.SaveToolbox(103072), 
			XmlFileSite.SaveToolbox(74760), 
			XmlFileSite.SaveToolbox(74597), 
			XmlFileSite.SaveToolbox(110657), 
			XmlFileSite.SaveToolbox(110787), 
			XmlFileSite.SaveToolbox(110814), 
			XmlFileSite.SaveToolbox(110895), 
			XmlFileSite.SaveToolbox(71585), 
			XmlFileSite.SaveToolbox(95077), 
			XmlFileSite.SaveToolbox(134629), 
			XmlFileSite.SaveToolbox(50560), 
			XmlFileSite.SaveToolbox(78563), 
			XmlFileSite.SaveToolbox(69069), 
			XmlFileSite.SaveToolbox(80989), 
			XmlFileSite.SaveToolbox(81016), 
			XmlFileSite.SaveToolbox(76736), 
			XmlFileSite.SaveToolbox(77771), 
			XmlFileSite.SaveToolbox(69369), 
			XmlFileSite.SaveToolbox(107199), 
			XmlFileSite.SaveToolbox(110939), 
			XmlFileSite.SaveToolbox(110632), 
			XmlFileSite.SaveToolbox(107437), 
			XmlFileSite.SaveToolbox(36965), 
			XmlFileSite.SaveToolbox(39436), 
			XmlFileSite.SaveToolbox(36730), 
			XmlFileSite.SaveToolbox(39742), 
			XmlFileSite.SaveToolbox(39860), 
			XmlFileSite.SaveToolbox(41963), 
			XmlFileSite.SaveToolbox(42040), 
			XmlFileSite.SaveToolbox(42134), 
			XmlFileSite.SaveToolbox(42364), 
			XmlFileSite.SaveToolbox(44530), 
			XmlFileSite.SaveToolbox(44714), 
			XmlFileSite.SaveToolbox(59337), 
			XmlFileSite.SaveToolbox(45131), 
			XmlFileSite.SaveToolbox(48666), 
			XmlFileSite.SaveToolbox(48743), 
			XmlFileSite.SaveToolbox(49138), 
			XmlFileSite.SaveToolbox(72150), 
			XmlFileSite.SaveToolbox(66874), 
			XmlFileSite.SaveToolbox(125645), 
			XmlFileSite.SaveToolbox(95367), 
			XmlFileSite.SaveToolbox(64537), 
			XmlFileSite.SaveToolbox(72035), 
			XmlFileSite.SaveToolbox(113154), 
			XmlFileSite.SaveToolbox(65535), 
			XmlFileSite.SaveToolbox(84700), 
			XmlFileSite.SaveToolbox(103094), 
			XmlFileSite.SaveToolbox(65279), 
			XmlFileSite.SaveToolbox(43911), 
			XmlFileSite.SaveToolbox(95105), 
			XmlFileSite.SaveToolbox(47427), 
			XmlFileSite.SaveToolbox(115489), 
			XmlFileSite.SaveToolbox(51070), 
			XmlFileSite.SaveToolbox(137336), 
			XmlFileSite.SaveToolbox(64787), 
			XmlFileSite.SaveToolbox(40563), 
			XmlFileSite.SaveToolbox(75763), 
			XmlFileSite.SaveToolbox(50463), 
			XmlFileSite.SaveToolbox(134247), 
			XmlFileSite.SaveToolbox(48324), 
			XmlFileSite.SaveToolbox(124464), 
			XmlFileSite.SaveToolbox(97675), 
			XmlFileSite.SaveToolbox(98471), 
			XmlFileSite.SaveToolbox(104393), 
			XmlFileSite.SaveToolbox(128589), 
			XmlFileSite.SaveToolbox(125326), 
			XmlFileSite.SaveToolbox(104111), 
			XmlFileSite.SaveToolbox(104355), 
			XmlFileSite.SaveToolbox(125239), 
			XmlFileSite.SaveToolbox(78580), 
			XmlFileSite.SaveToolbox(40962), 
			XmlFileSite.SaveToolbox(78945), 
			XmlFileSite.SaveToolbox(42255), 
			XmlFileSite.SaveToolbox(47494), 
			XmlFileSite.SaveToolbox(115533), 
			XmlFileSite.SaveToolbox(37996), 
			XmlFileSite.SaveToolbox(65026), 
			XmlFileSite.SaveToolbox(38041), 
			XmlFileSite.SaveToolbox(65382), 
			XmlFileSite.SaveToolbox(70503) };

        /// <summary>
        /// Holds the "not found" sentinel until ReadFontNames sets it. After that it is the name
        /// read from the font, or the family name when none was found, with the Replace in
        /// ReadFontNames applied.
        /// </summary>
        internal string PostScriptName
        {
            get { return handlerSet; }
            set { handlerSet = value; }
        }

        internal string FamilyName
        {
            get { return namesList; }
            set { namesList = value; }
        }

        /// <summary>
        /// Read back after WriteFontProgram, so the value here reflects EditorStream's flag once
        /// the font program has been written.
        /// </summary>
        internal bool Subset
        {
            get
            {
                return queryID;
            }

            set
            {
                queryID = value;
            }
        }

        internal Dictionary<string, DirectoryEntry> TableDirectory
        {
            get { return optionsToken; }
        }

        internal MaxpTable MaximumProfile
        {
            get { return variableMap; }
        }

        internal HeadTable FontHeader
        {
            get { return node; }
        }

        internal PostTable PostTable
        {
            get
            {
                return parentId;
            }
        }

        internal HmtxTable HorizontalMetrics
        {
            get
            {
                return cancelPosition;
            }
        }

        /// <summary>
        /// Null until WriteFontProgram has run.
        /// </summary>
        internal PdfBlockStream CidSet
        {
            get
            {
                return firstId;
            }
        }

        /// <summary>
        /// Builds the PDF font descriptor flag bits. Value 1 is set when the post table reports
        /// fixed pitch. Value 4 (symbolic) is set when a (3,0) cmap record exists, and 32
        /// (nonsymbolic) otherwise. MacStyle bit 1 adds 0x40 and MacStyle bit 0 adds 0x40000.
        /// Example: an italic, proportional font without a (3,0) record gives 32 | 0x40 = 96. The
        /// font header must already be read, because node is dereferenced without a null check.
        /// </summary>
        internal int FontDescriptorFlags
        {
            get
            {
                int flagsConfiguration = 0;

                if (parentId != null && parentId.IsFixedPitch != 0)
                {
                    flagsConfiguration = flagsConfiguration | 1;
                }

                // Exactly one of the symbolic and nonsymbolic bits is always set.
                bool isSymbolic = FindEncodingRecord(3, 0) != null;
                flagsConfiguration = flagsConfiguration | (isSymbolic ? 4 : 32);

                if ((node.MacStyle & 0x0002) != 0)
                {
                    flagsConfiguration = flagsConfiguration | 0x040;
                }

                if ((node.MacStyle & 0x0001) != 0)
                {
                    flagsConfiguration = flagsConfiguration | 0x40000;
                }

                return flagsConfiguration;
            }
        }

        /// <summary>
        /// Hands the font and the used-glyph map to an EditorStream, which produces the embedded
        /// font program. The CID set it creates is kept for the CidSet property.
        /// </summary>
        internal PdfBlockStream WriteFontProgram()
        {
            PdfBlockStream resultStream = null;
            EditorStream subsetter = new EditorStream(this, currentLine);
            subsetter.Subset = queryID;
            resultStream = subsetter.WriteFontProgram();
            firstId = subsetter.CidSet;

            // The flag is copied back from the EditorStream, so it can differ from the value that
            // went in.
            queryID = subsetter.Subset;

            return resultStream;
        }

        /// <summary>
        /// Writes a fixed header, then every used glyph as an index/character-code pair, then a
        /// fixed trailer, and Flate-compresses the result into a PDF stream. Each piece of text is
        /// encoded into a reused 1024-byte buffer, and only nRead bytes of it are copied.
        /// </summary>
        internal PdfCosStream CreateGlyphMapStream()
        {
            byte[] buff = new byte[1024];

            PdfBlockStream descriptionsData = new PdfBlockStream();

            string generatedString = XmlFileSite.SaveToolbox(270019);
            int nRead = PageService.Instance.Encode(generatedString, buff);
            descriptionsData.Write(buff, 0, nRead);

            generatedString = XmlFileSite.SaveToolbox(270383);
            nRead = PageService.Instance.Encode(generatedString, buff);
            descriptionsData.Write(buff, 0, nRead);

            // Entries are written in blocks of at most 100. Each block is preceded by its count
            // and closed by a fixed trailer. Example: 250 entries give blocks of 100, 100 and 50.
            // When the map is empty, no block is written at all.
            int count = currentLine.Count;
            if (count > 0)
            {
                int v = Math.Min(count, 100);
                int countTemp = v;

                generatedString = string.Concat(v, XmlFileSite.SaveToolbox(270490));
                nRead = PageService.Instance.Encode(generatedString, buff);
                descriptionsData.Write(buff, 0, nRead);

                foreach (KeyValuePair<int, char> pair in currentLine)
                {
                    // The character is written as its integer code. Entries added through the
                    // int[] overload therefore carry 42, the code of '*'.
                    generatedString = string.Format(XmlFileSite.SaveToolbox(270517), pair.Key, (int)pair.Value);
                    nRead = PageService.Instance.Encode(generatedString, buff);
                    descriptionsData.Write(buff, 0, nRead);

                    // countTemp counts down inside the current block. When it reaches zero the
                    // block is closed, and a new block header is written if any entries remain.
                    countTemp -= 1;

                    if (countTemp == 0)
                    {
                        nRead = PageService.Instance.Encode(XmlFileSite.SaveToolbox(270558), buff);
                        descriptionsData.Write(buff, 0, nRead);

                        count = count - v;
                        if (count > 0)
                        {
                            v = Math.Min(count, 100);
                            countTemp = v;

                            generatedString = string.Concat(v, XmlFileSite.SaveToolbox(270490));
                            nRead = PageService.Instance.Encode(generatedString, buff);
                            descriptionsData.Write(buff, 0, nRead);
                        }
                    }
                }
            }

            generatedString = XmlFileSite.SaveToolbox(270579);
            nRead = PageService.Instance.Encode(generatedString, buff);
            descriptionsData.Write(buff, 0, nRead);

            PdfCosStream psStream = new PdfCosStream();
            psStream[PdfNames.Filter] = PdfNames.FlateDecode;
            psStream.InternalStream = ClientList.CompressFlate(descriptionsData);

            return psStream;
        }
        /// <summary>
        /// Picks a name prefix and then builds either a Type0 font (when the second argument is
        /// true) or a simple TrueType font. The first argument controls both the random prefix and
        /// the extra entry added at the end.
        /// </summary>
        internal PdfCosDictionaryContainer CreateFontDictionary(bool optionsSet, bool managerInstance)
        {
            // Seeds the random generator from the tick count plus a weighted sum of fresh GUID
            // bytes, so that fonts created within the same tick still get different prefixes. Byte
            // i is weighted by 2^(15 - i). Example: a first byte of 2 adds 2 * 32768 = 65536.
            byte[] guidBytes = System.Guid.NewGuid().ToByteArray();
            int s = 0;
            for (int i = 0; i < guidBytes.Length; ++i)
            {
                s += guidBytes[i] * (1 << (15 - i));
            }

            System.Random rand = new System.Random(System.Environment.TickCount + s);
            int a, b, c, d, e, f;
            // Each draw of Next(26) + 65 falls in 65 to 90, which is an uppercase ASCII letter
            // from A to Z. Six letters are drawn for the prefix.
            a = rand.Next(26) + 65;
            b = rand.Next(26) + 65;
            c = rand.Next(26) + 65;
            d = rand.Next(26) + 65;
            e = rand.Next(26) + 65;
            f = rand.Next(26) + 65;

            string subset;
            // The six letters are formatted with an invariant culture into the prefix. When the
            // first argument is false, a fixed SaveToolbox string is used as the prefix instead.
            subset = optionsSet == true
                ? string.Format(System.Globalization.CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267743), (char)a, (char)b, (char)c, (char)d, (char)e, (char)f)
                : XmlFileSite.SaveToolbox(330);

            PdfCosDictionaryContainer fontDescriptor = managerInstance ? CreateType0FontDictionary(subset) : CreateTrueTypeFontDictionary(subset);

            // For subset fonts, an extra entry holding a ProjectLoader bound to this instance is
            // added to the returned dictionary.
            if (optionsSet == true)
                fontDescriptor[XmlFileSite.SaveToolbox(270704)] = new ProjectLoader(this);
            return fontDescriptor;
        }

        /// <summary>
        /// ReadFontFile throws in this class, so Load only works through a derived type that
        /// overrides it. The widths are built afterwards, because they need the cmap and hmtx data
        /// that reading the font fills in.
        /// </summary>
        internal void Load()
        {
            ReadFontFile();
            BuildSingleByteWidths();
        }

        /// <summary>
        /// Marks glyph indices as used without a character. The value '*' is stored, and a
        /// duplicate index overwrites the earlier entry.
        /// </summary>
        internal void AddUsedGlyphs(int[] optionsSet)
        {
            for (int i = 0; i < optionsSet.Length; i++)
            {
                currentLine[optionsSet[i]] = '*';
            }
        }

        /// <summary>
        /// Maps each character to a glyph through GetGlyphIndex and records it. Characters with no
        /// glyph (-1) are skipped. When two characters share a glyph, the later one wins.
        /// </summary>
        internal void AddUsedGlyphs(string optionsSet)
        {
            for (int i = 0; i < optionsSet.Length; i++)
            {
                int index = GetGlyphIndex(optionsSet[i]);
                if (index >= 0)
                {
                    currentLine[index] = optionsSet[i];
                }
            }
        }

        protected virtual void ReadFontFile()
        {
            throw new System.NotImplementedException();
        }

        protected virtual DirectoryEntry FindTableEntry(string optionsSet)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Encodes the tag and packs its first four bytes with byte 0 lowest. Bytes b0 b1 b2 b3
        /// become b3&lt;&lt;24 | b2&lt;&lt;16 | b1&lt;&lt;8 | b0. The encoded result must have at
        /// least four bytes.
        /// </summary>
        protected uint TagToUInt32(string optionsSet)
        {
            byte[] buff = PageService.Instance.Encode(optionsSet);
            return ((uint)buff[3] << 24) | ((uint)buff[2] << 16) | ((uint)buff[1] << 8) | buff[0];
        }

        /// <summary>
        /// Builds a simple TrueType font with WinAnsi encoding, codes 0 to 255, and the widths from
        /// BuildSingleByteWidths. Both the OS/2 table and the head table must be loaded, because
        /// their fields are used without null checks.
        /// </summary>
        private PdfCosDictionaryContainer CreateTrueTypeFontDictionary(string optionsSet)
        {
            PdfCosDictionaryContainer fontDescriptor = new PdfCosDictionaryContainer();
            fontDescriptor[PdfNames.Type] = PdfNames.FontDescriptor;
            fontDescriptor[PdfNames.FontName] = new PdfCosName(optionsSet + handlerSet);
            // Font units are scaled to 1000 per em and truncated. Example: CapHeight 1434 with
            // UnitsPerEm 2048 gives 1434000 / 2048 = 700.2, stored as 700.
            fontDescriptor[PdfNames.CapHeight] = new PdfCosNumber((double)(int)((logAvailable.CapHeight * 1000) / (double)node.UnitsPerEm));
            int ascent = (int)((this.logAvailable.TypoAscender * 1000) / (double)node.UnitsPerEm);
            // A typographic ascender that scales to 0 is replaced by the cap height, so Ascent is
            // not written as zero while a cap height is known.
            if (ascent == 0)
                ascent = (int)((logAvailable.CapHeight * 1000) / (double)node.UnitsPerEm);
            fontDescriptor[PdfNames.Ascent] = new PdfCosNumber((double)ascent);
            fontDescriptor[PdfNames.Descent] = new PdfCosNumber((double)(int)((logAvailable.TypoDescender * 1000) / (double)node.UnitsPerEm));
            fontDescriptor[PdfNames.Leading] = new PdfCosNumber((double)(int)((logAvailable.TypoLeading * 1000) / (double)node.UnitsPerEm));
            // StemV is a fixed value and is not derived from the font.
            fontDescriptor[PdfNames.StemV] = new PdfCosNumber(80.0);

            // Without a post table, the italic angle is written as 0.
            if (parentId != null)
                fontDescriptor[PdfNames.ItalicAngle] = new PdfCosNumber(this.parentId.ItalicAngle);
            else
                fontDescriptor[PdfNames.ItalicAngle] = new PdfCosNumber(0.0);

            // The bounding box uses the same 1000-per-em scaling but is not truncated to an
            // integer.
            double[] array = new double[4]
                        {
                            node.Bounds[0] * 1000 / node.UnitsPerEm,
                            node.Bounds[1] * 1000 / node.UnitsPerEm,
                            node.Bounds[2] * 1000 / node.UnitsPerEm,
                            node.Bounds[3] * 1000 / node.UnitsPerEm
                        };

            fontDescriptor[PdfNames.FontBBox] = new PdfCosArray(array);
            fontDescriptor[PdfNames.Flags] = new PdfCosNumber((double)FontDescriptorFlags);

            PdfCosDictionaryContainer descriptonFont = new PdfCosDictionaryContainer();
            descriptonFont[PdfNames.Type] = PdfNames.Font;
            descriptonFont[PdfNames.Subtype] = PdfNames.TrueType;
            descriptonFont[PdfNames.BaseFont] = new PdfCosName(optionsSet + handlerSet);
            descriptonFont[PdfNames.Name] = new PdfCosName(optionsSet + handlerSet);
            descriptonFont[PdfNames.Encoding] = PdfNames.WinAnsiEncoding;
            descriptonFont[PdfNames.FirstChar] = new PdfCosNumber(0.0);
            descriptonFont[PdfNames.LastChar] = new PdfCosNumber(255.0);

            // FirstChar 0 and LastChar 255 match the 256 entries of this array, so Load must run
            // before this method.
            PdfCosArray widthsArr = new PdfCosArray(this.firstLine);
            descriptonFont[PdfNames.Widths] = widthsArr;

            descriptonFont[PdfNames.FontDescriptor] = fontDescriptor;

            return descriptonFont;
        }

        /// <summary>
        /// Builds a Type0 font with Identity-H encoding and one CIDFontType2 descendant that maps
        /// CIDs to glyphs by identity. The descriptor fields are computed the same way as for the
        /// simple font.
        /// </summary>
        private PdfCosDictionaryContainer CreateType0FontDictionary(string optionsSet)
        {
            PdfCosDictionaryContainer fontDescriptor = new PdfCosDictionaryContainer();
            fontDescriptor[PdfNames.Type] = PdfNames.FontDescriptor;
            fontDescriptor[PdfNames.FontName] = new PdfCosName(optionsSet + handlerSet);
            fontDescriptor[PdfNames.CapHeight] = new PdfCosNumber((double)(int)((logAvailable.CapHeight * 1000) / (double)node.UnitsPerEm));
            int ascent = (int)((this.logAvailable.TypoAscender * 1000) / (double)node.UnitsPerEm);
            if (ascent == 0)
                ascent = (int)((logAvailable.CapHeight * 1000) / (double)node.UnitsPerEm);
            fontDescriptor[PdfNames.Ascent] = new PdfCosNumber((double)ascent);
            fontDescriptor[PdfNames.Descent] = new PdfCosNumber((double)(int)((logAvailable.TypoDescender * 1000) / (double)node.UnitsPerEm));
            fontDescriptor[PdfNames.Leading] = new PdfCosNumber((double)(int)((logAvailable.TypoLeading * 1000) / (double)node.UnitsPerEm));
            fontDescriptor[PdfNames.StemV] = new PdfCosNumber(80.0);

            if (parentId != null)
                fontDescriptor[PdfNames.ItalicAngle] = new PdfCosNumber(this.parentId.ItalicAngle);
            else
                fontDescriptor[PdfNames.ItalicAngle] = new PdfCosNumber(0.0);

            double[] array = new double[4]
                        {
                            node.Bounds[0] * 1000 / node.UnitsPerEm,
                            node.Bounds[1] * 1000 / node.UnitsPerEm,
                            node.Bounds[2] * 1000 / node.UnitsPerEm,
                            node.Bounds[3] * 1000 / node.UnitsPerEm
                        };

            fontDescriptor[PdfNames.FontBBox] = new PdfCosArray(array);
            fontDescriptor[PdfNames.Flags] = new PdfCosNumber((double)FontDescriptorFlags);
            // CIDSet is written as a null object here, and the W array is left empty, so every
            // glyph in this dictionary gets the default width.
            fontDescriptor[PdfNames.CIDSet] = PdfCosNull.Instance;

            PdfCosDictionary cidSystemInfo = new PdfCosDictionary();
            cidSystemInfo[PdfNames.Registry] = new PdfCosString(XmlFileSite.SaveToolbox(140122));
            cidSystemInfo[PdfNames.Ordering] = new PdfCosString(XmlFileSite.SaveToolbox(270721));
            cidSystemInfo[PdfNames.Supplement] = new PdfCosNumber(0.0);

            PdfCosDictionaryContainer descendantFont = new PdfCosDictionaryContainer();
            descendantFont[PdfNames.Type] = PdfNames.Font;
            descendantFont[PdfNames.Subtype] = PdfNames.CIDFontType2;
            descendantFont[PdfNames.BaseFont] = new PdfCosName(optionsSet + handlerSet);
            descendantFont[PdfNames.CIDToGIDMap] = PdfNames.Identity;
            descendantFont[PdfNames.CIDSystemInfo] = cidSystemInfo;
            descendantFont[PdfNames.FontDescriptor] = fontDescriptor;

            PdfCosArray arrayW = new PdfCosArray();
            descendantFont[PdfNames.W] = arrayW;

            PdfCosDictionaryContainer type0font = new PdfCosDictionaryContainer();
            type0font[PdfNames.Type] = PdfNames.Font;
            type0font[PdfNames.Subtype] = PdfNames.Type0;
            type0font[PdfNames.BaseFont] = new PdfCosName(optionsSet + handlerSet);
            type0font[PdfNames.Encoding] = PdfNames.IdentityH;

            PdfCosArray array1 = new PdfCosArray();
            array1.Add(descendantFont);

            type0font[PdfNames.DescendantFonts] = array1;

            return type0font;
        }

        /// <summary>
        /// The order of these calls matters. The head table goes first because UnitsPerEm scales
        /// the hhea, hmtx and OS/2 values. hhea must come before hmtx, which is sized by
        /// NumberOfHMetrics. maxp must come before post, whose name array is sized by NumGlyphs.
        /// </summary>
        protected void ReadTables()
        {
            ReadFontNames();
            ReadFontHeader();
            ReadHorizontalHeader();
            ReadOS2Table();
            ReadHorizontalMetrics();
            ReadMaximumProfile();
            ReadPostTable();
            ReadCharacterMap();

            // After the structured reads, the raw bytes of every table in the directory are loaded
            // as well.
            foreach (KeyValuePair<string, DirectoryEntry> kvp in optionsToken)
            {
                ReadTableData(kvp.Key);
            }
        }

        /// <summary>
        /// Loads a table's raw bytes only once. An entry that already has TableData is left
        /// untouched, and an unknown tag does nothing.
        /// </summary>
        private void ReadTableData(string optionsSet)
        {
            DirectoryEntry entry = FindTableEntry(optionsSet);
            if ((entry != null) && (entry.TableData == null))
            {
                timerCount.BaseStream.Seek((long)entry.Offset, SeekOrigin.Begin);
                entry.TableData = timerCount.ReadBytes((int)entry.Length);
            }
        }

        private void ReadFontNames()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(211717));
            if (entry != null)
            {
                // Skips the 2-byte format field and then reads the record count and the offset of
                // the string storage area.
                managerInstance.Seek(entry.Offset + 2, SeekOrigin.Begin);
                int nameRecordsCount = ResolveImage(timerCount);
                int storageOffset = ResolveImage(timerCount);

                // Each record is six unsigned 16-bit fields: platform, encoding, language, name
                // id, length and offset. They are stored flat in this array because the second
                // pass seeks away from the record list to read each string.
                int[] stringData = new int[nameRecordsCount * 6];

                for (int i = 0; i < nameRecordsCount; i++)
                {
                    int platformID = ResolveImage(timerCount);
                    int encodingID = ResolveImage(timerCount);
                    int languageID = ResolveImage(timerCount);
                    int nameId = ResolveImage(timerCount);
                    int length = ResolveImage(timerCount);
                    int offset = ResolveImage(timerCount);

                    stringData[6 * i] = platformID;
                    stringData[6 * i + 1] = encodingID;
                    stringData[6 * i + 2] = languageID;
                    stringData[6 * i + 3] = nameId;
                    stringData[6 * i + 4] = length;
                    stringData[6 * i + 5] = offset;
                }

                for (int i = 0; i < nameRecordsCount; i++)
                {
                    int platformID = stringData[6 * i];
                    int nameId = stringData[6 * i + 3];
                    int length = stringData[6 * i + 4];
                    int offset = stringData[6 * i + 5];

                    string text = XmlFileSite.SaveToolbox(330);

                    managerInstance.Seek(entry.Offset + storageOffset + offset, SeekOrigin.Begin);
                    byte[] buffer = timerCount.ReadBytes(length);
                    // Platforms 0 and 3 are decoded as big-endian UTF-16 when the length is even.
                    // An odd length falls back to PageService decoding, as do all other platforms.
                    if (platformID == 0 || platformID == 3)
                    {
                        text = (length % 2) == 0
                                        ? Encoding.BigEndianUnicode.GetString(buffer, 0, buffer.Length)
                                        : PageService.Instance.Decode(buffer, 0, buffer.Length);
                    }
                    else
                    {
                        text = PageService.Instance.Decode(buffer, 0, buffer.Length);
                    }

                    // Name id 1 fills the family name and name id 6 fills the other name. Each is
                    // taken only from the first matching record, because the sentinel comparison
                    // fails once the field is set.
                    if ((nameId == 1) && (namesList == XmlFileSite.SaveToolbox(270738)))
                    {
                        namesList = text;
                    }

                    if ((nameId == 6) && (handlerSet == XmlFileSite.SaveToolbox(270738)))
                    {
                        handlerSet = text;
                    }

                    // Stops scanning as soon as both names have been found.
                    if ((namesList != XmlFileSite.SaveToolbox(270738)) && (handlerSet != XmlFileSite.SaveToolbox(270738)))
                    {
                        break;
                    }
                }
            }

            // When no id 6 record was found, the family name is used in its place. If neither was
            // found, the field keeps the sentinel.
            if (handlerSet == XmlFileSite.SaveToolbox(270738))
            {
                handlerSet = namesList;
            }
            handlerSet = handlerSet.Replace(XmlFileSite.SaveToolbox(13304), XmlFileSite.SaveToolbox(330));
        }

        /// <summary>
        /// Always creates the head object. Without the table, only UnitsPerEm is set, to 2048, so
        /// the scaling done elsewhere still has a nonzero divisor.
        /// </summary>
        private void ReadFontHeader()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(269974));
            node = new HeadTable();
            if (entry != null)
            {
                managerInstance.Seek(entry.Offset, SeekOrigin.Begin);
                // Version and revision are 16.16 fixed values. The two 32-bit fields after them
                // are read only to advance the reader.
                node.Version = BuildWindow(timerCount);
                node.FontRevision = BuildWindow(timerCount);
                ReadUInt32(timerCount);
                ReadUInt32(timerCount);
                node.Flags = ResolveImage(timerCount);
                node.UnitsPerEm = ResolveImage(timerCount);
                // The creation and modification times are each stored as two 32-bit halves.
                node.Created1 = (int)ReadUInt32(timerCount);
                node.Created2 = (int)ReadUInt32(timerCount);
                node.Modified1 = (int)ReadUInt32(timerCount);
                node.Modified2 = (int)ReadUInt32(timerCount);
                node.Bounds = new double[4];
                node.Bounds[0] = HideDeployment(timerCount);
                node.Bounds[1] = HideDeployment(timerCount);
                node.Bounds[2] = HideDeployment(timerCount);
                node.Bounds[3] = HideDeployment(timerCount);
                node.MacStyle = ResolveImage(timerCount);
                // One unsigned and one signed field are skipped so that the reader lands on
                // IndexToLocFormat.
                ResolveImage(timerCount);
                HideDeployment(timerCount);
                node.IndexToLocFormat = HideDeployment(timerCount);
                node.GlyphDataFormat = HideDeployment(timerCount);
                if (entry.Tag == 0)
                {
                    managerInstance.Dispose(); managerInstance = null;
                    timerCount = null;
                }
            }
            else
            {
                node.UnitsPerEm = 2048;
            }
        }

        /// <summary>
        /// Only a version 1.0 table is parsed. With any other version the object is created but
        /// left at its defaults, which leaves NumberOfHMetrics at its default for
        /// ReadHorizontalMetrics.
        /// </summary>
        private void ReadHorizontalHeader()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(269983));
            if (entry != null)
            {
                parentLock = new HheaTable();
                timerCount.BaseStream.Seek(entry.Offset, SeekOrigin.Begin);
                double Version = BuildWindow(timerCount);

                // The version comes from a float-based fixed-point conversion, so it is compared
                // with a tolerance rather than exactly.
                if (Math.Abs(Version - 1.0) < 0.001)
                {
                    // These values are scaled to 1000 per em with integer division. Example: an
                    // ascender of 1854 with UnitsPerEm 2048 gives 1854000 / 2048 = 905.
                    parentLock.Ascender = (HideDeployment(timerCount) * 1000) / node.UnitsPerEm;
                    parentLock.Descender = (HideDeployment(timerCount) * 1000) / node.UnitsPerEm;
                    parentLock.LineGap = (HideDeployment(timerCount) * 1000) / node.UnitsPerEm;
                    parentLock.AdvanceWidthMax = (ResolveImage(timerCount) * 1000) / node.UnitsPerEm;
                    parentLock.MinLeftSideBearing = (HideDeployment(timerCount) * 1000) / node.UnitsPerEm;
                    parentLock.MinRightSideBearing = (HideDeployment(timerCount) * 1000) / node.UnitsPerEm;
                    parentLock.XMaxExtent = (HideDeployment(timerCount) * 1000) / node.UnitsPerEm;
                    parentLock.CaretSlopRise = HideDeployment(timerCount);
                    parentLock.CaretSlopRun = HideDeployment(timerCount);
                    parentLock.CaretOffset = HideDeployment(timerCount);

                    // reserved
                    HideDeployment(timerCount);
                    // The skipped fields keep the reader aligned so that NumberOfHMetrics is read
                    // from the right position.
                    HideDeployment(timerCount);
                    HideDeployment(timerCount);
                    HideDeployment(timerCount);
                    HideDeployment(timerCount);

                    parentLock.NumberOfHMetrics = ResolveImage(timerCount);
                }

                if (entry.Tag == 0)
                {
                    managerInstance.Dispose();
                    managerInstance = null;
                    timerCount = null;
                }
            }
        }

        /// <summary>
        /// Reads NumberOfHMetrics pairs of advance width and left side bearing, which requires the
        /// hhea table to have been read. Glyphs past the last pair are handled by GetGlyphWidth and
        /// GetAdvanceWidth, which reuse the last entry.
        /// </summary>
        private void ReadHorizontalMetrics()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(269992));
            if (entry != null)
            {
                cancelPosition = new HmtxTable();

                timerCount.BaseStream.Seek(entry.Offset, SeekOrigin.Begin);
                cancelPosition.Widths = new ushort[parentLock.NumberOfHMetrics];
                cancelPosition.AdvanceWidth = new ushort[parentLock.NumberOfHMetrics];

                for (int i = 0; i < cancelPosition.Widths.Length; i++)
                {
                    ushort advWidth = ResolveImage(timerCount);
                    // The width is scaled to 1000 per em and rounded half up. Example: 1229 * 1000
                    // / 2048 = 600.1, plus 0.5, truncates to 600. The raw value in font units is
                    // kept alongside it.
                    cancelPosition.Widths[i] = (ushort)((advWidth * 1000.0 / node.UnitsPerEm) + 0.5);
                    cancelPosition.AdvanceWidth[i] = advWidth;
                    // The side bearing is read only to advance to the next pair.
                    ushort lsb = ResolveImage(timerCount);
                }

                if (entry.Tag == 0)
                {
                    managerInstance.Dispose();
                    managerInstance = null;
                    timerCount = null;
                }
            }
        }

        /// <summary>
        /// Fields are read in their order on disk. Which trailing fields are read depends on the
        /// table version, read first.
        /// </summary>
        private void ReadOS2Table()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(270753));
            if (entry != null)
            {
                logAvailable = new OS2Table();
                managerInstance.Seek(entry.Offset, SeekOrigin.Begin);
                int ver = ResolveImage(timerCount);
                logAvailable.AvgCharWidth = HideDeployment(timerCount);
                logAvailable.WeightClass = ResolveImage(timerCount);
                logAvailable.WidthClass = ResolveImage(timerCount);
                logAvailable.Type = HideDeployment(timerCount);

                logAvailable.SubscriptXSize = HideDeployment(timerCount);
                logAvailable.SubscriptYSize = HideDeployment(timerCount);
                logAvailable.SubscriptXOffset = HideDeployment(timerCount);
                logAvailable.SubscriptYOffset = HideDeployment(timerCount);
                logAvailable.SuperscriptXSize = HideDeployment(timerCount);
                logAvailable.SuperscriptYSize = HideDeployment(timerCount);
                logAvailable.SuperscriptXOffset = HideDeployment(timerCount);
                logAvailable.SuperscriptYOffset = HideDeployment(timerCount);
                logAvailable.StrikeoutSize = HideDeployment(timerCount);
                logAvailable.StrikeoutPosition = HideDeployment(timerCount);
                logAvailable.FamilyClass = HideDeployment(timerCount);

                logAvailable.Panose = timerCount.ReadBytes(10);
                managerInstance.Seek(16, SeekOrigin.Current); // skip unicode ranges
                logAvailable.VendorID = timerCount.ReadBytes(4);
                logAvailable.Selection = ResolveImage(timerCount);
                logAvailable.FirstCharIndex = ResolveImage(timerCount);
                logAvailable.LastCharIndex = ResolveImage(timerCount);

                logAvailable.TypoAscender = HideDeployment(timerCount);
                logAvailable.TypoDescender = HideDeployment(timerCount);
                logAvailable.TypoLineGap = HideDeployment(timerCount);
                // Leading is computed as ascender minus descender plus line gap. Example: 1638 -
                // (-410) + 0 = 2048.
                logAvailable.TypoLeading = (short)(logAvailable.TypoAscender - logAvailable.TypoDescender + logAvailable.TypoLineGap);

                logAvailable.WinAscent = ResolveImage(timerCount);
                logAvailable.WinDescent = ResolveImage(timerCount);

                {
                    logAvailable.CodePageRange1 = 0;
                    logAvailable.CodePageRange2 = 0;
                    // The code page ranges are present only from version 1 on. Otherwise both stay
                    // 0.
                    if (ver > 0)
                    {
                        logAvailable.CodePageRange1 = (int)ReadUInt32(timerCount);
                        logAvailable.CodePageRange2 = (int)ReadUInt32(timerCount);
                    }

                    // XHeight and CapHeight are read only from version 2 on. Older tables get a
                    // cap height of 70% of the em. Example: 0.7 * 2048 = 1433.6, truncated to
                    // 1433.
                    if (ver > 1)
                    {
                        logAvailable.XHeight = HideDeployment(timerCount);
                        logAvailable.CapHeight = HideDeployment(timerCount);
                    }
                    else
                    {
                        logAvailable.CapHeight = (int)(0.7 * node.UnitsPerEm);
                    }
                }
            }
        }

        private void ReadMaximumProfile()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(270001));
            if (entry != null)
            {
                variableMap = new MaxpTable();

                managerInstance.Seek(entry.Offset, SeekOrigin.Begin);
                variableMap.Version = BuildWindow(timerCount);
                variableMap.NumGlyphs = ResolveImage(timerCount);

                if (entry.Tag == 0)
                {
                    managerInstance.Dispose();
                    managerInstance = null;
                    timerCount = null;
                }
            }
        }

        /// <summary>
        /// Reads NumGlyphs + 1 offsets, which needs maxp and head to be loaded first. In the short
        /// format (0), each stored value is half the byte offset and is doubled. The long format
        /// (1) stores the offsets directly. Any other format leaves the array at zeros.
        /// </summary>
        private void ReadGlyphOffsets()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(269920));
            if (entry != null)
            {
                windowInstance = new int[(int)variableMap.NumGlyphs + 1];
                managerInstance.Seek(entry.Offset, SeekOrigin.Begin);
                if (node.IndexToLocFormat == 0)
                {
                    for (int i = 0; i < windowInstance.Length; i++)
                    {
                        windowInstance[i] = ((int)ResolveImage(timerCount)) * 2;
                    }
                }
                else
                {
                    if (node.IndexToLocFormat == 1)
                    {
                        for (int i = 0; i < windowInstance.Length; i++)
                        {
                            windowInstance[i] = (int)ReadUInt32(timerCount);
                        }
                    }
                }

                if (entry.Tag == 0)
                {
                    managerInstance.Dispose();
                    managerInstance = null;
                    timerCount = null;
                }
            }
        }

        /// <summary>
        /// Decodes each glyph whose offset range is non-empty, which needs the glyph offsets to be
        /// read first. A negative or zero contour count is treated as a composite glyph and a
        /// positive count as a simple outline. The bounding box comes first in both cases.
        /// </summary>
        private void ReadGlyphOutlines()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(269929));
            if (entry != null)
            {
                windowCount = new GlyfTable[(int)variableMap.NumGlyphs];
                for (int i = 0; i < windowCount.Length; i++)
                {
                    int previousLocOffset = windowInstance[i];
                    int locLength = windowInstance[i + 1] - previousLocOffset;
                    if (locLength > 0)
                    {
                        GlyfTable glyf = new GlyfTable();
                        windowCount[i] = glyf;
                        managerInstance.Seek(previousLocOffset + entry.Offset, SeekOrigin.Begin);
                        short numberOfContours = HideDeployment(timerCount);
                        glyf.XMin = HideDeployment(timerCount);
                        glyf.YMin = HideDeployment(timerCount);
                        glyf.XMax = HideDeployment(timerCount);
                        glyf.YMax = HideDeployment(timerCount);
                        if (numberOfContours <= 0)
                        {
                            int flagsComposite = 0;
                            glyf.NumberOfContours = 0;
                            List<CompositeGlyph> composites = new List<CompositeGlyph>();
                            CompositeGlyph component = null;
                            do
                            {
                                component = new CompositeGlyph();

                                composites.Add(component);

                                // Component flag bits: 1 means the two arguments are 16-bit words
                                // (otherwise bytes); 8 means one uniform scale; 64 means separate
                                // x and y scales; 128 means a 2x2 matrix; 32 means another
                                // component follows. Without a scale bit, both scales stay at 1.
                                flagsComposite = ResolveImage(timerCount);
                                component.Flags = flagsComposite;
                                component.GlyphIndex = ResolveImage(timerCount);
                                component.XScale = 1;
                                component.YScale = 1;

                                if ((flagsComposite & 1) == 1)
                                {
                                    component.Argument1 = HideDeployment(timerCount);
                                    component.Argument2 = HideDeployment(timerCount);
                                }
                                else
                                {
                                    component.Argument1 = CloseConfig(timerCount);
                                    component.Argument2 = CloseConfig(timerCount);
                                }

                                if ((flagsComposite & 8) == 8)
                                {
                                    component.XScale = ReadF2Dot14(timerCount);
                                    component.YScale = component.XScale;
                                }
                                else
                                {
                                    if ((flagsComposite & 64) == 64)
                                    {
                                        component.XScale = ReadF2Dot14(timerCount);
                                        component.YScale = ReadF2Dot14(timerCount);
                                    }
                                    else
                                    {
                                        if ((flagsComposite & 128) == 128)
                                        {
                                            component.XScale = ReadF2Dot14(timerCount);
                                            component.Scale01 = ReadF2Dot14(timerCount);
                                            component.Scale10 = ReadF2Dot14(timerCount);
                                            component.YScale = ReadF2Dot14(timerCount);
                                        }
                                    }
                                }
                            }
                            while ((flagsComposite & 32) != 0);

                            glyf.Composites = composites.ToArray();
                        }
                        else
                        {
                            glyf.NumberOfContours = numberOfContours;
                            glyf.EndPtsOfContours = new ushort[numberOfContours];
                            for (int k = 0; k < numberOfContours; k++)
                            {
                                glyf.EndPtsOfContours[k] = ResolveImage(timerCount);
                            }

                            // Hinting instructions are skipped by seeking past their length.
                            ushort instructionLength = ResolveImage(timerCount);
                            managerInstance.Seek(instructionLength, SeekOrigin.Current);

                            // The point count is the last contour's end index plus 1. Example: end
                            // points {3, 9} give 10 points.
                            int flagsCount = glyf.EndPtsOfContours[numberOfContours - 1] + 1;
                            glyf.Points = new PdfPoint[flagsCount];
                            glyf.Flags = new byte[flagsCount];

                            int j = 0;
                            while (j < flagsCount)
                            {
                                byte flgs = CloseConfig(timerCount);
                                glyf.Flags[j] = flgs;

                                // Flag bit 8 means the next byte is a repeat count for the same
                                // flag. Example: a flag with bit 8 followed by 2 fills three
                                // slots. The j + 1 bound keeps repeats from running past the
                                // array, but the count byte is still consumed.
                                if ((flgs & 8) == 8)
                                {
                                    byte repeats = CloseConfig(timerCount);
                                    for (int repeat = 0; repeat < repeats && j + 1 < flagsCount; repeat++)
                                    {
                                        ++j;
                                        glyf.Flags[j] = flgs;
                                    }
                                }

                                j++;
                            }

                            int xT = 0;
                            int yT = 0;

                            // X coordinates are deltas. Bit 2 means a one-byte value, whose sign
                            // is given by bit 16 (set means positive). Without bit 2, bit 16 set
                            // means the same x as the previous point, and clear means a signed
                            // 16-bit delta follows.
                            for (j = 0; j < flagsCount; j++)
                            {
                                byte flag = glyf.Flags[j];
                                if ((flag & 2) == 2)
                                {
                                    if ((flag & 16) == 16)
                                    {
                                        xT += CloseConfig(timerCount);
                                    }
                                    else
                                    {
                                        xT -= CloseConfig(timerCount);
                                    }
                                }
                                else
                                {
                                    if ((flag & 16) == 0)
                                    {
                                        xT += HideDeployment(timerCount);
                                    }
                                }

                                glyf.Points[j].X = xT;
                            }

                            // Y coordinates follow the same scheme, with bit 4 as the one-byte
                            // flag and bit 32 as its sign or "same" flag.
                            for (j = 0; j < flagsCount; j++)
                            {
                                byte flag = glyf.Flags[j];
                                if ((flag & 4) == 4)
                                {
                                    if ((flag & 32) == 32)
                                    {
                                        yT += CloseConfig(timerCount);
                                    }
                                    else
                                    {
                                        yT -= CloseConfig(timerCount);
                                    }
                                }
                                else
                                {
                                    if ((flag & 32) == 0)
                                    {
                                        yT += HideDeployment(timerCount);
                                    }
                                }

                                glyf.Points[j].Y = yT;
                            }
                        }
                    }
                }

                if (entry.Tag == 0)
                {
                    managerInstance.Dispose();
                    managerInstance = null;
                    timerCount = null;
                }
            }
        }

        /// <summary>
        /// Every glyph name first gets a fixed SaveToolbox string, so glyphs the table does not
        /// name still have a value. The header is read next: version and italic angle as fixed
        /// values, then underline position and thickness, then the fixed-pitch word. The four
        /// 32-bit fields after it are skipped.
        /// </summary>
        private void ReadPostTable()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(270762));
            if (entry != null)
            {
                parentId = new PostTable();
                parentId.GlyphNames = new string[variableMap.NumGlyphs];
                for (int i = 0; i < parentId.GlyphNames.Length; i++)
                {
                    parentId.GlyphNames[i] = XmlFileSite.SaveToolbox(330);
                }

                managerInstance.Seek(entry.Offset, SeekOrigin.Begin);
                parentId.Version = BuildWindow(timerCount);
                parentId.ItalicAngle = BuildWindow(timerCount);
                parentId.UnderlinePosition = HideDeployment(timerCount);
                parentId.UnderlineThickness = HideDeployment(timerCount);
                parentId.IsFixedPitch = ReadUInt32(timerCount);
                ReadUInt32(timerCount);
                ReadUInt32(timerCount);
                ReadUInt32(timerCount);
                ReadUInt32(timerCount);

                if (parentId.Version == 1.0)
                {
                    // Version 1.0 names the first glyphs from the standard list, capped at 258 or
                    // NumGlyphs, whichever is smaller.
                    uint count = variableMap.NumGlyphs > 258 ? 258 : variableMap.NumGlyphs;
                    for (int i = 0; i < count; i++)
                    {
                        parentId.GlyphNames[i] = optionsSet[i];
                    }
                }
                else
                {
                    if (parentId.Version == 2.0)
                    {
                        // The glyph count in the table is capped at NumGlyphs, so a larger value
                        // cannot overrun GlyphNames.
                        uint numGlyphs = ResolveImage(timerCount);

                        if (numGlyphs > variableMap.NumGlyphs)
                        {
                            numGlyphs = variableMap.NumGlyphs;
                        }

                        int maxIndex = 0;
                        for (int i = 0; i < numGlyphs; i++)
                        {
                            int index = ResolveImage(timerCount);
                            if (index >= 0 && index <= 257)
                            {
                                parentId.GlyphNames[i] = optionsSet[index];
                            }

                            // Indices above 257 refer to custom names. A placeholder made of a
                            // prefix plus (index - 258) is stored for now, and maxIndex tracks how
                            // many custom names must be read. Example: index 260 yields suffix 2
                            // and maxIndex 3.
                            if (index > 257)
                            {
                                parentId.GlyphNames[i] = XmlFileSite.SaveToolbox(270771) + (index - 258).ToString();
                                if (index - 257 > maxIndex)
                                {
                                    maxIndex = index - 257;
                                }
                            }
                        }

                        string[] customNames = new string[maxIndex];
                        for (int i = 0; i < maxIndex; i++)
                        {
                            // Custom names are stored as a length byte followed by that many
                            // bytes, in order.
                            int stringLength = CloseConfig(timerCount);
                            byte[] buff = timerCount.ReadBytes(stringLength);
                            customNames[i] = PageService.Instance.Decode(buff, 0, buff.Length);
                        }

                        int customIndexStartPos = 4;

                        for (int i = 0; i < parentId.GlyphNames.Length; i++)
                        {
                            if (parentId.GlyphNames[i].StartsWith(XmlFileSite.SaveToolbox(270771)))
                            {
                                try
                                {
                                    // The number is parsed from character 4 of the placeholder
                                    // onward and used to look up the custom name. If parsing or
                                    // the lookup fails, the first custom name is used instead.
                                    int customIndex = int.Parse(parentId.GlyphNames[i].Substring(customIndexStartPos));
                                    parentId.GlyphNames[i] = customNames[customIndex];
                                }
                                catch
                                {
                                    parentId.GlyphNames[i] = customNames[0];
                                }
                            }
                        }
                    }
                    else if (parentId.Version == 2.5)
                    {
                        uint numGlyphs = ResolveImage(timerCount);

                        if (numGlyphs > variableMap.NumGlyphs)
                        {
                            numGlyphs = variableMap.NumGlyphs;
                        }

                        for (int i = 0; i < numGlyphs; i++)
                        {
                            // In version 2.5, each byte is an offset added to the glyph's own
                            // index. Only results from 1 to 257 take a standard name.
                            int index = CloseConfig(timerCount) + i;
                            if (index > 0 && index <= 257)
                            {
                                parentId.GlyphNames[i] = optionsSet[index];
                            }
                        }
                    }
                    else if (parentId.Version == 3.0)
                    {
                        // Version 3.0 carries no names, so the array is replaced with an empty one
                        // and name lookups find nothing.
                        parentId.GlyphNames = new string[0];
                    }
                }

                if (entry.Tag == 0)
                {
                    managerInstance.Dispose();
                    managerInstance = null;
                    timerCount = null;
                }
            }
        }

        /// <summary>
        /// Reads the cmap header and every encoding record, then seeks to each subtable and fills
        /// its character-to-glyph map. Formats 0, 4 and 6 are decoded. For any other format, only
        /// its format, length and language fields are read.
        /// </summary>
        private void ReadCharacterMap()
        {
            DirectoryEntry entry = FindTableEntry(XmlFileSite.SaveToolbox(269947));
            if (entry != null)
            {
                keywordsID = new CmapTable();

                timerCount.BaseStream.Seek(entry.Offset, SeekOrigin.Begin);

                keywordsID.Version = ResolveImage(timerCount);
                keywordsID.NumTables = ResolveImage(timerCount);
                keywordsID.EncodingRecords = new EncodingRecord[keywordsID.NumTables];

                for (int i = 0; i < keywordsID.NumTables; i++)
                {
                    keywordsID.EncodingRecords[i] = new EncodingRecord();

                    keywordsID.EncodingRecords[i].PlatformID = ResolveImage(timerCount);
                    keywordsID.EncodingRecords[i].EncodingID = ResolveImage(timerCount);
                    keywordsID.EncodingRecords[i].Offset = (int)ReadUInt32(timerCount);
                }

                for (int i = 0; i < keywordsID.NumTables; i++)
                {
                    managerInstance.Seek(entry.Offset + keywordsID.EncodingRecords[i].Offset, SeekOrigin.Begin);
                    keywordsID.EncodingRecords[i].Format = ResolveImage(timerCount);
                    int length = ResolveImage(timerCount);
                    keywordsID.EncodingRecords[i].Language = ResolveImage(timerCount);

                    switch (keywordsID.EncodingRecords[i].Format)
                    {
                        case 0:
                            // Format 0 is a table of 256 one-byte glyph ids, mapped to character
                            // codes 0 to 255.
                            for (ushort j = 0; j < 256; j++)
                            {
                                keywordsID.EncodingRecords[i].EncodingMap[(char)j] = (int)CloseConfig(timerCount);
                            }
                            break;
                        case 4:
                            // The stored value is twice the segment count, so it is halved. The
                            // three fields after it are read only to reach the end codes.
                            ushort segXCountD2 = (ushort)(ResolveImage(timerCount) / 2);
                            ResolveImage(timerCount);
                            ResolveImage(timerCount);
                            ResolveImage(timerCount);
                            ushort[] startCode = new ushort[segXCountD2];
                            ushort[] endCode = new ushort[segXCountD2];
                            int[] idDelta = new int[segXCountD2];
                            ushort[] idRangeOffset = new ushort[segXCountD2];

                            for (int k = 0; k < segXCountD2; k++)
                            {
                                endCode[k] = ResolveImage(timerCount);
                            }

                            // A padding word sits between the end codes and the start codes.
                            ResolveImage(timerCount);

                            ushort totalRanges = 0;
                            for (int k = 0; k < segXCountD2; k++)
                            {
                                startCode[k] = ResolveImage(timerCount);
                                if (endCode[k] != 0xFFFF)
                                {
                                    totalRanges += (ushort)((endCode[k] - startCode[k]) + 1);
                                }
                            }

                            for (int k = 0; k < segXCountD2; k++)
                            {
                                idDelta[k] = HideDeployment(timerCount);
                            }

                            for (int k = 0; k < (int)segXCountD2; k++)
                            {
                                idRangeOffset[k] = ResolveImage(timerCount);
                            }

                            // What remains after the 16 header and padding bytes and the four
                            // per-segment arrays (8 bytes per segment) is the glyph id array.
                            // Example: length 56 with 4 segments leaves 56 - 32 - 16 = 8 bytes,
                            // which is 4 ids. A negative result is clamped to 0.
                            length = length - (2 * (int)segXCountD2 * 4) - 16;

                            if (length < 0)
                            {
                                length = 0;
                            }

                            ushort[] glyphIdArray = new ushort[length / 2];
                            for (int k = 0; k < glyphIdArray.Length; k++)
                            {
                                glyphIdArray[k] = ResolveImage(timerCount);
                            }

                            int rc = 0;
                            for (int k = 0; k < segXCountD2; k++)
                            {
                                // Segments ending at 0xFFFF are skipped. Because j is a ushort, it
                                // can never exceed 0xFFFF, so the j <= endCode loop would not end
                                // for such a segment.
                                if (endCode[k] != 0xFFFF)
                                {
                                    for (ushort j = startCode[k]; j <= endCode[k]; j++)
                                    {
                                        ushort glyphIndex = 0;
                                        // A nonzero range offset resolves the glyph through
                                        // glyphIdArray, using an index built from the offset, the
                                        // segment position and the code's distance from the
                                        // segment start. An index past the array leaves glyph 0.
                                        if (idRangeOffset[k] > 0)
                                        {
                                            int tmp = ((idRangeOffset[k] + (k + 1) * 2) / 2) - ((int)segXCountD2 + 1) + (j - startCode[k]) + idDelta[k];
                                            tmp %= 65536;
                                            if (tmp < glyphIdArray.Length)
                                            {
                                                glyphIndex = glyphIdArray[tmp];
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the delta is added modulo 65536. Example:
                                            // code 0x41 with delta -29 gives 36.
                                            glyphIndex = (ushort)((j + idDelta[k]) % 65536);
                                        }

                                        keywordsID.EncodingRecords[i].EncodingMap[(char)j] = glyphIndex;

                                        // Codes from 0xF001 to 0xF7FF are also entered under their
                                        // low byte, unless that code is already mapped. Example:
                                        // 0xF041 is also stored under 0x41.
                                        if (j >= 0xF001 && j < 0xF800) //symbol
                                        {
                                            ushort ch = (ushort)(j & 0x00FF);
                                            if (!keywordsID.EncodingRecords[i].EncodingMap.ContainsKey((char)ch))
                                            {
                                                keywordsID.EncodingRecords[i].EncodingMap[(char)ch] = glyphIndex;
                                            }
                                        }

                                        rc++;
                                    }
                                }
                            }
                            break;
                        case 6:
                            ushort firstCode = ResolveImage(timerCount);
                            // Format 6 reads a first code and an entry count, then one glyph id
                            // for each consecutive code starting at that first code.
                            for (ushort j = ResolveImage(timerCount), jj = 0; jj < j; jj++)
                            {
                                keywordsID.EncodingRecords[i].EncodingMap[(char)(jj + firstCode)] = (int)ResolveImage(timerCount);
                            }
                            break;
                    }
                }

                if (entry.Tag == 0)
                {
                    managerInstance.Dispose();
                    managerInstance = null;
                    timerCount = null;
                }
            }
        }

        /// <summary>
        /// Returns the first record matching both platform and encoding. It returns null when no
        /// cmap was read or when nothing matches.
        /// </summary>
        protected EncodingRecord FindEncodingRecord(ushort optionsSet, ushort managerInstance)
        {
            if (keywordsID != null)
            {
                for (int i = 0; i < keywordsID.EncodingRecords.Length; i++)
                {
                    if (keywordsID.EncodingRecords[i].PlatformID == optionsSet && keywordsID.EncodingRecords[i].EncodingID == managerInstance)
                    {
                        return keywordsID.EncodingRecords[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Index -1 gives a default of 750. An index past the metrics reuses the last width, as
        /// TrueType does for glyphs beyond NumberOfHMetrics. With no metrics at all, the result is
        /// 750. Widths are in 1000-per-em units, and the hmtx table must have been read.
        /// </summary>
        internal int GetGlyphWidth(int optionsSet)
        {
            if (optionsSet == -1)
            {
                return 750;
            }

            if (optionsSet >= cancelPosition.Widths.Length)
            {
                if (cancelPosition.Widths.Length > 0)
                {
                    return cancelPosition.Widths[cancelPosition.Widths.Length - 1];
                }
                else
                {
                    return 750;
                }
            }
            else
            {
                return cancelPosition.Widths[optionsSet];
            }
        }

        /// <summary>
        /// Same lookup as GetGlyphWidth but in raw font units. The default is 24 &lt;&lt; 6 = 1536.
        /// </summary>
        internal ushort GetAdvanceWidth(int optionsSet)
        {
            if (optionsSet == -1)
            {
                return 24 << 6;
            }

            if (optionsSet >= cancelPosition.AdvanceWidth.Length)
            {
                if (cancelPosition.AdvanceWidth.Length > 0)
                {
                    return cancelPosition.AdvanceWidth[cancelPosition.AdvanceWidth.Length - 1];
                }
                else
                {
                    return 24 << 6;
                }
            }
            else
            {
                return cancelPosition.AdvanceWidth[optionsSet];
            }
        }

        /// <summary>
        /// Tries the (3,1) map, then (3,0), then (1,0), and returns -1 when none of them has the
        /// character. A mapped glyph of 0 is returned as found, so it does not trigger the next
        /// fallback.
        /// </summary>
        internal int GetGlyphIndex(char optionsSet)
        {
            int index = -1;
            EncodingRecord encodingRecord10 = FindEncodingRecord(3, 1);
            if (encodingRecord10 != null)
            {
                if (encodingRecord10.EncodingMap.ContainsKey(optionsSet))
                {
                    index = encodingRecord10.EncodingMap[optionsSet];
                }
            }

            if (index == -1)
            {
                EncodingRecord encodingRecord30 = FindEncodingRecord(3, 0);
                if (encodingRecord30 != null)
                {
                    if (encodingRecord30.EncodingMap.ContainsKey(optionsSet))
                    {
                        index = encodingRecord30.EncodingMap[optionsSet];
                    }
                }
            }

            if (index == -1)
            {
                EncodingRecord encodingRecordMac = FindEncodingRecord(1, 0);
                if (encodingRecordMac != null)
                {
                    if (encodingRecordMac.EncodingMap.ContainsKey(optionsSet))
                    {
                        index = encodingRecordMac.EncodingMap[optionsSet];
                    }
                }
            }

            return index;
        }
        /// <summary>
        /// For each byte code 0 to 255, finds the character PageService gives for it and uses the
        /// width of its glyph. Unmapped codes take the width of the space glyph, or 0 when space is
        /// unmapped too.
        /// </summary>
        private void BuildSingleByteWidths()
        {
            firstLine = new double[256];

            for (int i = 0; i < 256; i++)
            {
                int index = GetGlyphIndex(PageService.Instance.GetCharacters(i)[0]);
                if (index != -1)
                {
                    firstLine[i] = GetGlyphWidth(index);
                }
                else
                {
                    index = GetGlyphIndex(' ');
                    firstLine[i] = index != -1 ? GetGlyphWidth(index) : 0;
                }
            }
        }
        /// <summary>
        /// Linear search through the post table names. Returns the first matching glyph index, or
        /// -1 when there is no post table or no match.
        /// </summary>
        protected int FindGlyphIndexByName(string optionsSet)
        {
            if (parentId != null)
            {
                for (int i = 0; i < parentId.GlyphNames.Length; i++)
                {
                    if (parentId.GlyphNames[i] == optionsSet)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        protected byte CloseConfig(BinaryReader optionsSet)
        {
            return optionsSet.ReadByte();
        }

        /// <summary>
        /// The top two bits are the integer part and the low 14 bits the fraction. Example: 0x4000
        /// gives 1.0 and 0x2000 gives 0.5.
        /// </summary>
        protected double ReadF2Dot14(BinaryReader optionsSet)
        {
            ushort dw = ResolveImage(optionsSet);
            ushort tmp = (ushort)(dw >> 14);
            if ((tmp & 0x02) == 0x02)
                tmp |= 0xFFFE; // sign extend

            short intPart = (short)tmp;
            double fracPart = (dw & 0x3FFF) / ((float)(1 << 14));
            return intPart + fracPart;
        }

        /// <summary>
        /// Big-endian: the first byte read is the most significant.
        /// </summary>
        protected uint ReadUInt32(BinaryReader optionsSet)
        {
            byte[] buff = optionsSet.ReadBytes(4);
            return ((uint)buff[0] << 24) + ((uint)buff[1] << 16) + ((uint)buff[2] << 8) + buff[3];
        }

        protected uint ReadUInt24(BinaryReader optionsSet)
        {
            byte[] buff = optionsSet.ReadBytes(3);
            return ((uint)buff[0] << 16) + ((uint)buff[1] << 8) + (buff[2]);
        }

        /// <summary>
        /// Reads a 16.16 fixed value: the 32 bits are taken as signed, converted to float and
        /// divided by 65536. Example: 0x00028000 gives 2.5.
        /// </summary>
        protected double BuildWindow(BinaryReader optionsSet)
        {
            return (float)(int)ReadUInt32(optionsSet) / (1 << 16);
        }

        /// <summary>
        /// Big-endian 16-bit read. Example: bytes 0x08 0x00 give 2048.
        /// </summary>
        protected ushort ResolveImage(BinaryReader optionsSet)
        {
            byte[] b = optionsSet.ReadBytes(2);
            return (ushort)((b[0] << 8) + b[1]);
        }

        /// <summary>
        /// Reinterprets the unsigned 16 bits as signed. Example: 0xFFFF gives -1.
        /// </summary>
        protected short HideDeployment(BinaryReader optionsSet)
        {
            return (short)ResolveImage(optionsSet);
        }

        internal static Stream OpenFontFile(string optionsSet, int managerInstance)
        {
            return null;
        }
    }
}
