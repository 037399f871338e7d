/*
 * Rewrites a string into composed canonical form in three passes over one StringBuilder. First
 * each character is expanded: precomposed Hangul syllables arithmetically and other characters
 * through a sorted lookup table. Then ReorderMarks sorts runs of combining marks by their
 * combining class. Finally Normalize walks the buffer and merges each starter with the following
 * characters that ComposePair can join to it. The lookup tables live in other classes and are only
 * read here.
 */
using System.Text;

namespace Mivoza.Pdf.Pcl
{
    internal class MenuFactory
    {
        /// <summary>
        /// 588 is 21 vowels times 28 trailing slots, so it is the number of syllables that share
        /// one leading consonant.
        /// </summary>
        private static readonly int syllablesPerLeading = 588;
        private const int syllableBase = 0xAC00;
        private const int leadingBase = 0x1100;
        private const int vowelBase = 0x1161;
        /// <summary>
        /// This sits one below the first trailing jamo, so trailing index 0 means "no final
        /// consonant".
        /// </summary>
        private const int trailingBase = 0x11A7;
        private const int leadingCount = 19;
        private const int vowelCount = 21;
        private const int trailingCount = 28;
        /// <summary>
        /// 19 leading consonants times 588 gives 11172 syllables, ending just before U+D7A4.
        /// </summary>
        private static readonly int syllableCount = 19 * syllablesPerLeading;

        internal static string Normalize(string text)
        {
            var builder = new StringBuilder();

            int i;
            for (i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // The range starts at syllableBase but runs past the last syllable, and
                // DecomposeSyllable returns those extra characters unchanged.
                if ((c >= '가') && (c <= '\uD7AF'))
                {
                    builder.Append(DecomposeSyllable(c));
                }
                else
                {
                    int index = FindDecomposition(c);
                    if (index == -1)
                    {
                        builder.Append(c);
                    }
                    else
                    {
                        builder.Append(PluginStream.optionsSet[index]);
                    }
                }
            }

            // Marks must be in ascending class order before composing, because the blocking test
            // below compares only neighbouring classes.
            ReorderMarks(builder);

            int cl2 = 0;

            int startIndex = 0;

            // startIndex tracks the last class-0 character and cl2 the class of the previous kept
            // character. A character may join the starter only if nothing between them has the
            // same class, or if it directly follows the starter.
            for (int j = 0; j < builder.Length; j++)
            {
                int cl1 = GetCombiningClass(builder[j]);

                if (j > 0)
                {
                    if (cl2 == 0 || cl2 != cl1)
                    {
                        char ch1 = builder[startIndex];
                        char ch2 = builder[j];

                        int rc = ComposePair(ch1, ch2);
                        if (rc != -1)
                        {
                            // The composite overwrites the starter in place, and the consumed
                            // character is removed.
                            builder[startIndex] = (char)rc;
                            builder.Remove(j, 1);
                            // The removed slot is filled by the next character, so j steps back
                            // and the loop increment lands on it. When j is back at the starter,
                            // cl2 = 0 lets a Hangul trailing jamo join an LV syllable that was
                            // just built.
                            j--;
                            if (j == startIndex)
                            {
                                cl2 = 0;
                                continue;
                            }
                            else
                            {
                                cl2 = GetCombiningClass(builder[j - 1]);
                                continue;
                            }
                        }
                    }
                }

                // Any class-0 character that did not compose becomes the new starter, so later
                // marks can only join it.
                if (cl1 == 0)
                {
                    startIndex = j;
                }

                cl2 = cl1;
            }

            return builder.ToString();
        }

        private static int FindDecomposition(char c)
        {
            int i1 = 0;
            // The table stores key/value pairs side by side, sorted by key, so i2 starts as the
            // pair count.
            int i2 = Builder.optionsSet.Length / 2;

            while (true)
            {
                int i3 = (i1 + i2) / 2;
                int c1 = Builder.optionsSet[i3 * 2];

                if (c == c1)
                {
                    return Builder.optionsSet[i3 * 2 + 1];
                }
                else if (i3 == i1)
                {
                    return -1;
                }
                else if (c > c1)
                {
                    i1 = i3;
                }
                else
                {
                    i2 = i3;
                }
            }
        }

        private static int GetCombiningClass(char c)
        {
            // A two-level lookup: the high byte picks a page, and a page index of -1 means every
            // character in it has class 0.
            int c1 = c >> 8;
            int c2 = c & 0xFF;

            int index = BookmarkQueue.managerInstance[c1];
            if (index > -1)
            {
                return BookmarkQueue.optionsSet[index, c2];
            }

            return 0;
        }

        private static void ReorderMarks(StringBuilder builder)
        {
            bool isInversion = false;

            // Passes repeat until one whole pass makes no swap.
            while (!isInversion)
            {
                isInversion = true;

                int cl1 = 0;
                if (builder.Length > 0)
                {
                    cl1 = GetCombiningClass(builder[0]);
                }

                for (int j = 0; j < builder.Length - 1; j++)
                {
                    var cl2 = GetCombiningClass(builder[j + 1]);
                    if (cl2 != 0 && cl1 > cl2)
                    {
                        // Moves the mark left while its predecessor has a higher class; a starter
                        // (class 0) always stops it. Example: classes 0,230,220 become 0,220,230.
                        for (int i1 = j + 1; i1 > 0; i1--)
                        {
                            if (GetCombiningClass(builder[i1 - 1]) <= cl2)
                            {
                                break;
                            }

                            char c = builder[i1];
                            builder[i1] = builder[i1 - 1];
                            builder[i1 - 1] = c;
                            isInversion = false;
                        }
                        // The character now at j+1 is the one that had class cl1, so cl1 is kept
                        // for the next comparison.
                        cl2 = cl1;
                    }
                    cl1 = cl2;
                }
            }
        }

        private static int GetCompositionClass(char c)
        {
            // High bytes beyond the page index have no composition data and count as -1, the same
            // as an empty page.
            if (c >> 8 >= ResourceContext.currentLine.Length)
            {
                return -1;
            }

            int index = ResourceContext.currentLine[c >> 8];
            if (index == -1)
            {
                return -1;
            }

            return ResourceContext.queryID[index, c & 0xFF];
        }

        private static int ComposePair(char first, char second)
        {
            // Hangul is tried first because its pairs are computed rather than looked up.
            int rc = ComposeSyllable(first, second);
            if (rc != -1)
            {
                return rc;
            }

            int c1 = GetCompositionClass(first);
            int c2 = GetCompositionClass(second);
            // Classes in [namesList, previousManager) mark a first character with exactly one
            // possible partner, stored as a second/result pair.
            if (c1 >= ResourceContext.namesList && c1 < ResourceContext.previousManager)
            {
                if (second == ResourceContext.managerInstance[c1 - ResourceContext.namesList, 0])
                {
                    return ResourceContext.managerInstance[c1 - ResourceContext.namesList, 1];
                }
                else
                {
                    return -1;
                }
            }

            // Classes at or above previousManager mark a second character that joins only one
            // first character.
            if (c2 >= ResourceContext.previousManager)
            {
                if (first == ResourceContext.timerCount[c2 - ResourceContext.previousManager, 0])
                {
                    return ResourceContext.timerCount[c2 - ResourceContext.previousManager, 1];
                }
                else
                {
                    return -1;
                }
            }

            // Otherwise both classes index a two-dimensional table, where 0 means no composite.
            if (c1 >= 0 && c1 < ResourceContext.handlerSet)
            {
                if (c2 >= ResourceContext.handlerSet && c2 < ResourceContext.namesList)
                {
                    var data = ResourceContext.optionsSet[c1];
                    if (c2 - ResourceContext.handlerSet < data.Length)
                    {
                        var c = data[c2 - ResourceContext.handlerSet];
                        if (c == 0)
                        {
                            return -1;
                        }

                        return c;
                    }
                }
            }

            return -1;
        }

        private static string DecomposeSyllable(char c)
        {
            int s = c - syllableBase;
            if (s < 0 || s >= MenuFactory.syllableCount)
            {
                return c.ToString();
            }

            var builder = new StringBuilder();

            // Example: U+AC01 gives s = 1, leading 0x1100, vowel 0x1161 + (1 % 588) / 28 = 0x1161
            // and trailing 0x11A7 + 1 = 0x11A8.
            int c1 = MenuFactory.leadingBase + s / MenuFactory.syllablesPerLeading;
            int c2 = MenuFactory.vowelBase + (s % MenuFactory.syllablesPerLeading) / MenuFactory.trailingCount;
            int c3 = MenuFactory.trailingBase + s % MenuFactory.trailingCount;

            builder.Append((char)c1);
            builder.Append((char)c2);

            if (c3 != MenuFactory.trailingBase)
            {
                builder.Append((char)c3);
            }

            return builder.ToString();
        }

        private static int ComposeSyllable(char first, char second)
        {
            int i1 = first - MenuFactory.leadingBase;
            int i2;

            if ((0 <= i1) && (i1 < MenuFactory.leadingCount))
            {
                i2 = second - MenuFactory.vowelBase;
                if ((0 <= i2) && (i2 < MenuFactory.vowelCount))
                {
                    // Leading plus vowel gives an LV syllable with trailing index 0: 0x1100 +
                    // 0x1161 gives 0xAC00.
                    return MenuFactory.syllableBase + ((i1 * MenuFactory.vowelCount) + i2) * MenuFactory.trailingCount;
                }
            }

            int i3 = first - MenuFactory.syllableBase;
            // Only syllables without a final consonant (index divisible by 28) can take one. The
            // test 0 < i2 excludes trailingBase, so 0xAC00 + 0x11A8 gives 0xAC01.
            if ((0 <= i3) && (i3 < MenuFactory.syllableCount) && ((i3 % MenuFactory.trailingCount) == 0))
            {
                i2 = second - MenuFactory.trailingBase;
                if ((0 < i2) && (i2 < MenuFactory.trailingCount))
                {
                    return first + i2;
                }
            }

            return -1;
        }
    }
}
