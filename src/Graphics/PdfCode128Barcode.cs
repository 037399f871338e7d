/*
 * Encodes a string as Code 128 that can switch among sets A, B and C inside one barcode, and
 * computes its check symbol. GetDataToEncode walks the input, picks a start set from the first two
 * characters, appends switch and shift keys as runs change, and rewrites every emitted symbol as a
 * key into one combined `encodings` table, copying each entry from a fresh set A, B or C instance.
 * GetAvailableSymbol keeps data keys distinct by stepping in 256s. The same method stores the
 * check symbol under such a key and records the gap between key and check value in logLength,
 * which GetCheckSumSymbols adds back after recomputing the weighted sum.
 */
using System;
using System.Text;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfCode128Barcode : Pdf1DBarcode
    {
        /// <summary>
        /// True after this class's constructor, false in PdfCode128ABarcode; GetCheckSumSymbols
        /// reads it to choose between adding logLength and calling GetSymbolByValue.
        /// </summary>
        protected bool isMixedBarcode;
        /// <summary>
        /// Check key minus check value, written by every nonempty GetDataToEncode call; it starts
        /// at 0 and an empty-data call leaves its old value in place.
        /// </summary>
        private int logLength;

        /// <summary>
        /// Gets the symbol table as Code 128 symbols; a character with no symbol reads as null.
        /// </summary>
        internal Pdf1DBarcodeSymbolTable<Pdf1DBarcodeSymbol> encodings
        {
            get { return new Pdf1DBarcodeSymbolTable<Pdf1DBarcodeSymbol>(this.colorID); }
        }

        /// <summary>
        /// Gets the characters this code set encodes; the mixed encoder picks the set by them.
        /// </summary>
        internal string disableChars
        {
            // Reads allowedSymbols as Initialize left it, so each set instance reports its own
            // narrowed characters.
            get { return this.allowedSymbols; }
        }

        public PdfCode128Barcode()
        {
            // Quiet zones of 10 on each side and mixed mode; the data constructor runs this one
            // first.
            QuietZones.Left = QuietZones.Right = 10;
            isMixedBarcode = true;
        }

        /// <summary>
        /// Runs this() first, so quiet zones and mixed mode are already set when the Data setter
        /// runs.
        /// </summary>
        public PdfCode128Barcode(string data)
            : this()
        {
            Data = data;
        }

        /// <summary>
        /// Shared defaults; set classes call this first and then replace the start key and allowed
        /// characters. The check symbol is enabled with showCheckSum off.
        /// </summary>
        protected override void Initialize()
        {
            stopSymbol = 'ÿ';
            allowedSymbols = PdfBarcode128SupportedSymbols.AllowedSymbols;
            intercharacterGapSize = 0;

            enableCheckSum = true;
            showCheckSum = false;
        }

        /// <summary>
        /// Calls GetDataToEncode itself, so in mixed mode `encodings` and logLength are rebuilt for
        /// the current data before the sum is read; this sum must equal the one GetDataToEncode
        /// took, or the key it forms has no entry.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                string dataToEncode = GetDataToEncode(data);
                // The start value counts with weight 1 and data position i with weight i + 1, the
                // same weights multiplayingFactor gives in GetDataToEncode.
                Pdf1DBarcodeSymbol symbol = encodings[startSymbol];
                int checkSum = symbol.CheckSumValue;
                for (int i = 0; i < dataToEncode.Length; i++)
                {
                    symbol = encodings[dataToEncode[i]];
                    // Keys without an entry add nothing to the sum.
                    if (symbol != null)
                        checkSum += symbol.CheckSumValue * (i + 1);
                }
                checkSum %= 103;

                char checkSumchar = '\0';
                // Mixed example: check value 12 stored under key 268 gives logLength 256, so 12 +
                // 256 yields key 268 again.
                if (isMixedBarcode)
                    checkSumchar = (char)(checkSum + logLength);
                else
                    checkSumchar = GetSymbolByValue(checkSum);

                return new char[] { checkSumchar };
            }
            return null;
        }

        protected override string GetDataToEncode(string originalData)
        {
            int checkSum = 0;

            Pdf1DBarcodeSymbol symbol = null;

            // Fresh instances on each call serve only as source tables; their entries are copied
            // into this barcode's table.
            PdfCode128ABarcode codeA = new PdfCode128ABarcode();
            PdfCode128BBarcode codeB = new PdfCode128BBarcode();
            PdfCode128CBarcode codeC = new PdfCode128CBarcode();

            // Clearing first drops keys left by an earlier call, so GetAvailableSymbol starts
            // again from the plain keys.
            encodings.Clear();

            // Empty data gets a set A start, stop and an entry for '\0': GetCheckSumSymbols then
            // sums only the start value, 103 mod 103 = 0, and with logLength at 0 the check key is
            // '\0'.
            if (string.IsNullOrEmpty(originalData))
            {
                startSymbol = codeA.startSymbol;
                encodings[codeA.startSymbol] = codeA.encodings[codeA.startSymbol];
                stopSymbol = codeA.stopSymbol;
                encodings[codeA.stopSymbol] = codeA.encodings[codeA.stopSymbol];
                encodings['\0'] = codeA.encodings['\0'];

                return "";
            }

            // A single character uses set A if listed there, else set B, and keeps the character
            // itself as key; its check value is the start value plus its own value at weight 1,
            // for example (103 + 33) mod 103 = 33 in set A.
            if (originalData.Length == 1)
            {
                if (codeA.disableChars.IndexOf(originalData[0]) != -1)
                {
                    checkSum = 103;
                    startSymbol = codeA.startSymbol;
                    encodings[codeA.startSymbol] = codeA.encodings[codeA.startSymbol];
                    stopSymbol = codeA.stopSymbol;
                    encodings[codeA.stopSymbol] = codeA.encodings[codeA.stopSymbol];
                    encodings[originalData[0]] = codeA.encodings[originalData[0]];

                    symbol = codeA.encodings[originalData[0]];
                    checkSum = (checkSum + symbol.CheckSumValue) % 103;
                    char checksumSymbolA = codeA.GetSymbolByValue(checkSum);
                    encodings[checksumSymbolA] = codeA.encodings[checksumSymbolA];
                    // GetCheckSumSymbols finds the check key as the value plus logLength.
                    logLength = checksumSymbolA - checkSum;

                    return originalData;
                }
                else
                {
                    // Set B's start value 104 is the starting sum here.
                    checkSum = 104;
                    startSymbol = codeB.startSymbol;
                    encodings[codeB.startSymbol] = codeB.encodings[codeB.startSymbol];
                    stopSymbol = codeB.stopSymbol;
                    encodings[codeB.stopSymbol] = codeB.encodings[codeB.stopSymbol];
                    encodings[originalData[0]] = codeB.encodings[originalData[0]];

                    symbol = codeB.encodings[originalData[0]];
                    checkSum = (checkSum + symbol.CheckSumValue) % 103;
                    char checksumSymbolB = codeB.GetSymbolByValue(checkSum);
                    encodings[checksumSymbolB] = codeB.encodings[checksumSymbolB];
                    logLength = checksumSymbolB - checkSum;

                    return originalData;
                }
            }

            // processAs holds the CodeName of the current set, i the next unread index, and
            // dataBuilder the keys emitted so far.
            string processAs = "";
            int i = 0;
            StringBuilder dataBuilder = new StringBuilder();

            // Each appended key, switch and shift keys included, takes the current factor and then
            // raises it by one.
            int multiplayingFactor = 1; //one is for start symbol
            // Start set priority: two digits give C, two set B characters give B, two set A
            // characters give A, else one character in B or A. Reading index 1 is in range because
            // shorter data has already returned.
            if(char.IsDigit(originalData[0]) && char.IsDigit(originalData[1]))
            {
                processAs = PdfCode128CBarcode.CodeName;
                checkSum = 105; //start symbolC
                startSymbol = codeC.startSymbol;
                encodings[codeC.startSymbol] = codeC.encodings[codeC.startSymbol];
                // Two digits become one set C symbol whose value is the pair: "47" gives 4 × 10 +
                // 7 = 47, looked up under char 47 in set C's table.
                char sym = (char)(((originalData[0] - '0') * 10) + (originalData[1] - '0'));
                char symb = GetAvailableSymbol(sym);
                encodings[symb] = codeC.encodings[sym];
                dataBuilder.Append(symb);
                i = 2;

                symbol = codeC.encodings[sym];
                checkSum += symbol.CheckSumValue * multiplayingFactor;
                multiplayingFactor++;
            }
            else if(codeB.disableChars.IndexOf(originalData[0])!=-1 && codeB.disableChars.IndexOf(originalData[1]) != -1)
            {
                processAs = PdfCode128BBarcode.CodeName;
                checkSum = 104; //start symbol B
                startSymbol = codeB.startSymbol;
                encodings[codeB.startSymbol] = codeB.encodings[codeB.startSymbol];
                char symb = GetAvailableSymbol(originalData[0]);
                encodings[symb] = codeB.encodings[originalData[0]];
                dataBuilder.Append(symb);
                symb = GetAvailableSymbol(originalData[1]);
                encodings[symb] = codeB.encodings[originalData[1]];
                dataBuilder.Append(symb);
                i = 2;

                symbol = codeB.encodings[originalData[0]];
                checkSum += symbol.CheckSumValue * multiplayingFactor;
                multiplayingFactor++;
                symbol = codeB.encodings[originalData[1]];
                checkSum += symbol.CheckSumValue * multiplayingFactor;
                multiplayingFactor++;
            }
            else if(codeA.disableChars.IndexOf(originalData[0]) != -1 && codeA.disableChars.IndexOf(originalData[1]) != -1)
            {
                processAs = PdfCode128ABarcode.CodeName;
                checkSum = 103; //start symbol A
                startSymbol = codeA.startSymbol;
                encodings[codeA.startSymbol] = codeA.encodings[codeA.startSymbol];
                char symb = GetAvailableSymbol(originalData[0]);
                encodings[symb] = codeA.encodings[originalData[0]];
                dataBuilder.Append(symb);
                symb = GetAvailableSymbol(originalData[1]);
                encodings[symb] = codeA.encodings[originalData[1]];
                dataBuilder.Append(symb);
                i = 2;

                symbol = codeA.encodings[originalData[0]];
                checkSum += symbol.CheckSumValue * multiplayingFactor;
                multiplayingFactor++;
                symbol = codeA.encodings[originalData[1]];
                checkSum += symbol.CheckSumValue * multiplayingFactor;
                multiplayingFactor++;
            }
            else //either A or B
            {
                // Only the first character is consumed here; the loop decides how to encode the
                // second.
                if (codeB.disableChars.IndexOf(originalData[0]) != -1)
                {
                    processAs = PdfCode128BBarcode.CodeName;
                    checkSum = 104; //start symbol B
                    startSymbol = codeB.startSymbol;
                    encodings[codeB.startSymbol] = codeB.encodings[codeB.startSymbol];
                    char symb = GetAvailableSymbol(originalData[0]);
                    encodings[symb] = codeB.encodings[originalData[0]];
                    dataBuilder.Append(symb);
                    i = 1;

                    symbol = codeB.encodings[originalData[0]];
                    checkSum += symbol.CheckSumValue * multiplayingFactor;
                    multiplayingFactor++;
                }
                else
                {
                    processAs = PdfCode128ABarcode.CodeName;
                    checkSum = 103; //start symbol A
                    startSymbol = codeA.startSymbol;
                    encodings[codeA.startSymbol] = codeA.encodings[codeA.startSymbol];
                    char symb = GetAvailableSymbol(originalData[0]);
                    encodings[symb] = codeA.encodings[originalData[0]];
                    dataBuilder.Append(symb);
                    i = 1;

                    symbol = codeA.encodings[originalData[0]];
                    checkSum += symbol.CheckSumValue * multiplayingFactor;
                    multiplayingFactor++;
                }
            }

            // Each pass either consumes input or, after appending a switch key, only changes
            // processAs, so the next pass encodes the same character in the new set.
            while (i < originalData.Length)
            {
                if (processAs == PdfCode128ABarcode.CodeName)
                {
                    //check if product string mey be processed by code C
                    int digitsCount = 0;
                    // Counts the digit run starting at i; with four or more, as after 'A' in
                    // "A1234", the encoder moves to set C.
                    for (; (i+digitsCount) < originalData.Length; digitsCount++)
                    {
                        if (!char.IsDigit(originalData[i + digitsCount]))
                            break;
                    }

                    if (digitsCount >= 4)
                    {
                        processAs = PdfCode128CBarcode.CodeName;
                        // 'ü' is appended without advancing i; the set C branch then pairs the
                        // digits on the next passes.
                        dataBuilder.Append('ü');
                        encodings['ü'] = codeA.encodings['ü'];
                        symbol = codeA.encodings['ü'];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                    }
                    else if (codeA.disableChars.IndexOf(originalData[i]) != -1)
                    {
                        char assistenSymbol = GetAvailableSymbol(originalData[i]);

                        dataBuilder.Append(assistenSymbol);
                        encodings[assistenSymbol] = codeA.encodings[originalData[i]];
                        symbol = codeA.encodings[originalData[i]];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                        i++;
                    }
                    else if (codeB.disableChars.IndexOf(originalData[i]) != -1)
                    {
                        // Two set B characters in a row switch to B with 'û'; a lone one is
                        // shifted with 'ô' plus the B character, and the set stays A.
                        if ((i + 1) < originalData.Length && codeB.disableChars.IndexOf(originalData[i + 1]) != -1)
                        {
                            // do switching to B
                            processAs = PdfCode128BBarcode.CodeName;
                            dataBuilder.Append('û');
                            encodings['û'] = codeA.encodings['û'];
                            symbol = codeA.encodings['û'];
                            checkSum += symbol.CheckSumValue * multiplayingFactor;
                            multiplayingFactor++;
                        }
                        else
                        {
                            dataBuilder.Append('ô');
                            encodings['ô'] = codeA.encodings['ô'];
                            char assistenSymbol = GetAvailableSymbol(originalData[i]);
                            dataBuilder.Append(assistenSymbol);
                            encodings[assistenSymbol] = codeB.encodings[originalData[i]];
                            symbol = codeA.encodings['ô'];
                            checkSum += symbol.CheckSumValue * multiplayingFactor;
                            multiplayingFactor++;

                            symbol = codeB.encodings[originalData[i]];
                            checkSum += symbol.CheckSumValue * multiplayingFactor;
                            multiplayingFactor++;
                            i++;
                        }
                    }
                }
                else if(processAs == PdfCode128BBarcode.CodeName)
                {
                    //check if product string mey be processed by code C
                    int digitsCount = 0;
                    for (; (i+digitsCount) < originalData.Length; digitsCount++)
                    {
                        if (!char.IsDigit(originalData[i + digitsCount]))
                            break;
                    }

                    // Mirrors the set A branch with the sets swapped; switching to A appends the
                    // key 'ú' taken from set B's table.
                    if (digitsCount >= 4)
                    {
                        processAs = PdfCode128CBarcode.CodeName;
                        dataBuilder.Append('ü');
                        encodings['ü'] = codeB.encodings['ü'];
                        symbol = codeB.encodings['ü'];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                    }
                    else if (codeB.disableChars.IndexOf(originalData[i]) != -1)
                    {
                        char assistenSymbol = GetAvailableSymbol(originalData[i]);

                        dataBuilder.Append(assistenSymbol);
                        encodings[assistenSymbol] = codeB.encodings[originalData[i]];
                        symbol = codeB.encodings[originalData[i]];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                        i++;
                    }
                    else if (codeA.disableChars.IndexOf(originalData[i]) != -1)
                    {
                        if ((i + 1) < originalData.Length && codeA.disableChars.IndexOf(originalData[i + 1]) != -1)
                        {
                            // do switching to A
                            processAs = PdfCode128ABarcode.CodeName;
                            dataBuilder.Append('ú');
                            encodings['ú'] = codeB.encodings['ú'];
                            symbol = codeB.encodings['ú'];
                            checkSum += symbol.CheckSumValue * multiplayingFactor;
                            multiplayingFactor++;
                        }
                        else
                        {
                            dataBuilder.Append('ô');
                            encodings['ô'] = codeB.encodings['ô'];
                            char assistenSymbol = GetAvailableSymbol(originalData[i]);
                            dataBuilder.Append(assistenSymbol);
                            encodings[assistenSymbol] = codeA.encodings[originalData[i]];
                            symbol = codeB.encodings['ô'];
                            checkSum += symbol.CheckSumValue * multiplayingFactor;
                            multiplayingFactor++;

                            symbol = codeA.encodings[originalData[i]];
                            checkSum += symbol.CheckSumValue * multiplayingFactor;
                            multiplayingFactor++;
                            i++;
                        }
                    }                    
                }
                else if(processAs == PdfCode128CBarcode.CodeName)
                {
                    // Pairs digits while two remain; a lone trailing digit, as the 5 in "12345",
                    // falls to the switch branches and is encoded after leaving C.
                    if ((i + 1) < originalData.Length && char.IsDigit(originalData[i]) && char.IsDigit(originalData[i + 1]))
                    {
                        char sym = (char)(((originalData[i] - '0') * 10) + (originalData[i + 1] - '0'));
                        char symb = GetAvailableSymbol(sym);
                        encodings[symb] = codeC.encodings[sym];
                        dataBuilder.Append(symb);
                        i += 2;

                        symbol = codeC.encodings[sym];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                    }
                    else if((i + 1) < originalData.Length && codeB.disableChars.IndexOf(originalData[i]) != -1 && codeB.disableChars.IndexOf(originalData[i+1]) !=-1)
                    {
                        processAs = PdfCode128BBarcode.CodeName;
                        dataBuilder.Append('û');
                        encodings['û'] = codeC.encodings['û'];
                        symbol = codeC.encodings['û'];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                    }
                    else if ((i + 1) < originalData.Length && codeA.disableChars.IndexOf(originalData[i]) != -1 && codeA.disableChars.IndexOf(originalData[i]) != -1)
                    {
                        processAs = PdfCode128ABarcode.CodeName;
                        dataBuilder.Append('ú');
                        encodings['ú'] = codeC.encodings['ú'];
                        symbol = codeC.encodings['ú'];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                    }
                    else if (codeB.disableChars.IndexOf(originalData[i]) != -1)
                    {
                        processAs = PdfCode128BBarcode.CodeName;
                        dataBuilder.Append('û');
                        encodings['û'] = codeC.encodings['û'];
                        symbol = codeC.encodings['û'];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                    }
                    else
                    {
                        processAs = PdfCode128ABarcode.CodeName;
                        dataBuilder.Append('ú');
                        encodings['ú'] = codeC.encodings['ú'];
                        symbol = codeC.encodings['ú'];
                        checkSum += symbol.CheckSumValue * multiplayingFactor;
                        multiplayingFactor++;
                    }
                }
            }

            // The check symbol gets a free key derived from its value: value 12, with key 12
            // already taken by a C pair, becomes key 268, so logLength is 256.
            checkSum %= 103;
            // The entry comes from set A's table whichever set the data ended in, located through
            // GetSymbolByValue.
            char symbC = codeA.GetSymbolByValue(checkSum);
            char assistanSymbol = GetAvailableSymbol((char)checkSum);
            logLength = assistanSymbol - checkSum;
            encodings[assistanSymbol] = codeA.encodings[symbC];

            // The multi-character path takes its stop symbol from set A.
            stopSymbol = codeA.stopSymbol;
            encodings[codeA.stopSymbol] = codeA.encodings[codeA.stopSymbol];


            return dataBuilder.ToString();
        }

        /// <summary>
        /// Returns the first key at or above optionsSet, in steps of 256, that has no entry yet, so
        /// repeated characters get separate keys: 'A' (65) already present gives 321, then 577 on
        /// the next repeat.
        /// </summary>
        private char GetAvailableSymbol(char optionsSet)
        {
            while (encodings[optionsSet] != null)
                optionsSet+=(char)256;

            return optionsSet;
        }
    }
}
