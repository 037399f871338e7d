/*
 * Parses a line-based text description from a stream into a DiskLoader in three passes. The first
 * pass reads key/value attribute lines up to a dataStart line, the second reads index/position
 * records up to a line starting with dataEnd, and the third skips lines up to a second line
 * starting with dataEnd. Attribute values go straight into DiskLoader properties, while the
 * records fill its Positions dictionary and yield SpacePosition, FirstIndex, LastIndex and
 * MaxPosition. An empty stream or any missing section marker ends in an exception instead of a
 * returned object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Mivoza.Pdf.Pcl
{
    class BuilderProvider
    {

        public BuilderProvider()
        {
        }

        /// <summary>
        /// The StreamReader is never disposed here, so the stream stays open and remains the
        /// caller's to close.
        /// </summary>
        internal static DiskLoader LoadGlyphMap(Stream stream)
        {
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);

            string line = sr.ReadLine();

            if (line == null)
                throw new System.Exception("GlyphMap.txt is empty");

            // This is a prefix match against a fixed marker, so the first line may carry more text
            // after the marker.
            if (!line.StartsWith("metsrif"))
                throw new System.Exception("GlyphMap.txt does not begin with a valid mapping name 'firstmap'");

            DiskLoader glyphMap = new DiskLoader();

            // Only a dataStart line sets this, and the attribute loop breaks on it; if it is still
            // false, the stream ran out first.
            bool readAttributesDone = false;

            while (true)
            {
                line = sr.ReadLine();

                if (line == null)
                    break;

                // Runs of spaces collapse, so "iSchSize   12" gives two tokens; tabs are not
                // separators.
                string[] keyValue = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Lines with fewer than two tokens are skipped, so a bare "dataStart" does not end
                // the attribute section and needs some token after it. A repeated key overwrites
                // the earlier value.
                if (keyValue.Length <= 1)
                    continue;

                switch (keyValue[0])
                {
                    case "type":
                        glyphMap.TypeName = keyValue[1];
                        break;

                    case "idname":
                        glyphMap.IdName = keyValue[1];
                        break;

                    case "strAngle":
                        glyphMap.Angle = keyValue[1];
                        break;

                    case "bCheckIndent":
                        glyphMap.CheckIndent = keyValue[1];
                        break;

                    case "chFrtAngle":
                        // Needs four numbers after the key, otherwise the index is out of range.
                        // These four numbers are parsed with the invariant culture.
                        glyphMap.BoundingBox = new double[] { double.Parse(keyValue[1], CultureInfo.InvariantCulture), double.Parse(keyValue[2], CultureInfo.InvariantCulture), double.Parse(keyValue[3], CultureInfo.InvariantCulture), double.Parse(keyValue[4], CultureInfo.InvariantCulture) };
                        break;

                    case "strPath":
                        glyphMap.Path = keyValue[1];
                        break;

                    case "strPath2":
                        glyphMap.SecondPath = keyValue[1];
                        break;

                    case "iMarginY":
                        glyphMap.MarginY = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "iMarginY2":
                        glyphMap.SecondMarginY = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "iSchSize":
                        glyphMap.Size = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "iCuEnd":
                        glyphMap.End = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "iCuMarInter":
                        glyphMap.InterMargin = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "iCuMarX":
                        glyphMap.MarginX = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "iCuOculX":
                        glyphMap.OffsetX = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "iCuOculY":
                        glyphMap.OffsetY = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "iDropCollect":
                        glyphMap.DropCollect = double.Parse(keyValue[1], CultureInfo.InvariantCulture);
                        break;

                    case "strPolicy":
                        // Any value other than this exact, case-sensitive token sets Policy to
                        // false rather than leaving it unchanged.
                        glyphMap.Policy = keyValue[1] == "tnyH";
                        break;

                    case "dataStart":
                        readAttributesDone = true;
                        break;

                    // Unknown keys are ignored, and the loop goes straight to the next line.
                    default:
                        continue;
                }

                if (readAttributesDone)
                    break;
            }

            if (!readAttributesDone)
                throw new System.Exception("'dataEnd' cannot be found.");
            
            bool readCmapDataDone = false;

            double minpos = 0;
            double maxpos = 0;

            // These are the start values for the running minimum and maximum index. With no
            // records, FirstIndex stays 999 and LastIndex stays 0, and an index above 999 never
            // lowers FirstIndex.
            int minIndex = 999;
            int maxIndex = 0;

            while (true)
            {
                line = sr.ReadLine();

                if (line == null)
                    break;

                if (line.StartsWith("dataEnd"))
                {
                    readCmapDataDone = true;
                    break;
                }

                // Semicolons also separate, so "index 65; pos 12.5" gives index, 65, pos, 12.5.
                // The loop sets ind to 65, stores Positions[65] = 12.5 and stops at pos. A key
                // that is the last token makes j + 1 run past the array.
                string[] strings = line.Split(new char[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);

                int ind = -1;

                for (int j = 0; j < strings.Length; j++)
                {
                    bool done = false;

                    switch (strings[j])
                    {
                        case "index":
                            ind = int.Parse(strings[j + 1]); break;

                        // A pos with no earlier index on the same line is stored under key 0.
                        case "pos":
                            if (ind == -1)
                                ind = 0;
                            glyphMap.Positions[ind] = double.Parse(strings[j + 1], CultureInfo.InvariantCulture);

                            done = true;
                            break;
                    }
                    if (done)
                        break;
                }

                // False for lines that carry neither "index" nor "pos".
                if (ind != -1)
                {
                    // Only the record with index 0x20 (32) sets SpacePosition; without such a
                    // record it stays 0.
                    if (ind == 0x20)
                    {
                        minpos = glyphMap.Positions[ind];
                    }


                    if (ind < minIndex)
                        minIndex = ind;

                    if (ind > maxIndex)
                        maxIndex = ind;

                    // maxpos starts at 0, so negative positions never become MaxPosition; for
                    // positions -5 and 3 the result is 3. A line with an index but no pos still
                    // reads Positions[ind] here, which throws unless an earlier line stored that
                    // key.
                    if (glyphMap.Positions[ind] > maxpos)
                    {
                        maxpos = glyphMap.Positions[ind];
                    }
                }

                ind = -1;
            }

            glyphMap.SpacePosition = minpos;
            glyphMap.FirstIndex = minIndex;
            glyphMap.LastIndex = maxIndex;
            glyphMap.MaxPosition = maxpos;

            if (!readCmapDataDone)
                throw new System.Exception("'dataEnd' cannot be found.");

            // This third pass only skips lines until another line starting with dataEnd; their
            // content is not used.
            bool glyMapFound = false;
            while (true)
            {
                line = sr.ReadLine();

                if (line == null)
                    break;

                if (line.StartsWith("dataEnd"))
                {
                    glyMapFound = true;
                    break;
                }
            }

            if (!glyMapFound)
                throw new System.Exception("'dataEnd' cannot be found.");

            return glyphMap;
        }

    }
}
