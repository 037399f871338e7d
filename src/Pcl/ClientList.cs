/*
 * Decodes a stream through a chain of filters named in an array, feeding each filter's output to
 * the next and taking each filter's parameter dictionary from a second array at the same index.
 * Several decoders are written here: hex text, base-85 text, run-length, deflate through
 * DirectoryLayout, and predictor undoing (horizontal differencing and PNG-style row filters).
 * Other filter names hand the stream to DirectoryQueue, RegistryHelper, MemoryConverter,
 * ProjectToken or LineScope. The decoders here write into a fresh PdfBlockStream, which is rewound
 * before DecodeStream returns, so the next stage reads from the start. DecodeInterlacedPng is a
 * separate entry that rebuilds a full pixel buffer from seven-pass interlaced rows.
 */
using System;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    class ClientList
    {
        /// <summary>
        /// Same as the four-argument overload with the rewind mode for deflate turned off.
        /// </summary>
        internal static PdfBlockStream DecodeStream(Stream optionsSet, PdfCosArray managerInstance, PdfCosArray timerCount)
        {
            return DecodeStream(optionsSet, managerInstance, timerCount, false);
        }
        /// <summary>
        /// When handlerSet is true the deflate branch uses DecompressFlateAndRewind, which can move
        /// the input back after the compressed data. timerCount is indexed with the same i as
        /// managerInstance in the deflate and dictionary-taking branches, so it needs an entry for
        /// each such filter; an entry that is not a dictionary is cast to null.
        /// </summary>
        internal static PdfBlockStream DecodeStream(Stream optionsSet, PdfCosArray managerInstance, PdfCosArray timerCount, bool handlerSet)
        {
            Stream filteredStream = optionsSet;
            if (managerInstance != null)
            {
                for (int i = 0; i < managerInstance.Length; i++)
                {
                    string name = managerInstance[i].ToString();
                    // Each branch accepts either of two looked-up names. A name that matches no
                    // branch leaves the stream as it is, so unknown filters are passed over rather
                    // than rejected.
                    if (name == XmlFileSite.SaveToolbox(140156) || name == XmlFileSite.SaveToolbox(140187))
                    {
                        filteredStream = DecodeHex(filteredStream);
                    }
                    else if (name == XmlFileSite.SaveToolbox(140196) || name == XmlFileSite.SaveToolbox(140225))
                    {
                        filteredStream = DecodeBase85(filteredStream);
                    }
                    else if (name == XmlFileSite.SaveToolbox(140234) || name == XmlFileSite.SaveToolbox(140267))
                    {
                        filteredStream = DecodeRunLength(filteredStream);
                    }
                    else if (name == XmlFileSite.SaveToolbox(140274) || name == XmlFileSite.SaveToolbox(140299))
                    {
                        if (handlerSet) filteredStream = DecompressFlateAndRewind(filteredStream);
                        else filteredStream = DecompressFlate(filteredStream);
                        PdfCosDictionary decodeParms = timerCount[i] as PdfCosDictionary;
                        // The predictor step runs only when the parameters are a dictionary;
                        // DecodePredictor returns null for an unsupported predictor value or a row
                        // size that fails its check.
                        if (decodeParms != null) filteredStream = DecodePredictor(filteredStream, decodeParms);
                    }
                    else if (name == XmlFileSite.SaveToolbox(140306) || name == XmlFileSite.SaveToolbox(140337))
                    {
                        DirectoryQueue dictionary = new DirectoryQueue(timerCount[i] as PdfCosDictionary);
                        filteredStream = dictionary.Decode(filteredStream);
                    }
                    else if (name == XmlFileSite.SaveToolbox(140346) || name == XmlFileSite.SaveToolbox(140371))
                    {
                        // Any exception from RegistryHelper turns the running stream into null
                        // instead of propagating.
                        try
                        {
                            RegistryHelper IModel = new RegistryHelper(timerCount[i] as PdfCosDictionary);
                            filteredStream = IModel.Decode(filteredStream);
                        }
                        catch { filteredStream = null; }
                    }
                    else if (name == XmlFileSite.SaveToolbox(36491) || name == XmlFileSite.SaveToolbox(140384))
                    {
                        MemoryConverter comment = new MemoryConverter(timerCount[i] as PdfCosDictionary);
                        filteredStream = comment.Decode(filteredStream);
                    }
                    else if (name == XmlFileSite.SaveToolbox(140393) || name == XmlFileSite.SaveToolbox(140414))
                    {
                        // As with RegistryHelper, a failure from ProjectToken turns the running
                        // stream into null.
                        try
                        {
                            ProjectToken tag = new ProjectToken();
                            filteredStream = tag.Decode(filteredStream);
                        }
                        catch { filteredStream = null; }
                    }
                    else if (name == XmlFileSite.SaveToolbox(140423) || name == XmlFileSite.SaveToolbox(140444))
                    {
                        LineScope spot = new LineScope(timerCount[i] as PdfCosDictionary);
                        filteredStream = spot.Decode(filteredStream);
                    }
                }
            }
            // The rewind happens only when at least one filter name was present; with a null or
            // empty filter array the caller's stream is returned at its current position.
            if (filteredStream != null && managerInstance != null && managerInstance.Length > 0)
            {
                filteredStream.Position = 0;
            }
            // The result is null whenever the final stream is not a PdfBlockStream, for instance
            // when no filter ran and the input was another Stream type.
            return filteredStream as PdfBlockStream;
        }
        /// <summary>
        /// Each length byte n controls the next run: n from 0 to 127 copies the following n+1
        /// bytes, n from 129 to 255 repeats the next byte 257−n times, and 128 or end of input
        /// stops. Example: 02 61 62 63 gives "abc", and FE 78 gives "xxx" because 257−254 is 3.
        /// </summary>
        internal static PdfBlockStream DecodeRunLength(Stream optionsSet)
        {
            PdfBlockStream outputStream = new PdfBlockStream();
            // A literal run is at most 128 bytes (n = 127), so this buffer always fits one run.
            byte[] inBuffer = new byte[128];
            int num = 0;
            int num2 = 0;
            while (true)
            {
                num = optionsSet.ReadByte();
                if (num == 128 || num == -1) break;
                if (num < 128)
                {
                    num2 = optionsSet.Read(inBuffer, 0, num + 1);
                    outputStream.Write(inBuffer, 0, num2);
                    // A short literal read still writes the bytes that arrived, then decoding
                    // stops.
                    if (num2 == num + 1)
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    num2 = optionsSet.ReadByte();
                    if (num2 == -1)
                        break;
                    else
                    {
                        for (int i = 0; i < (257 - num); i++)
                        {
                            outputStream.WriteByte((byte)num2);
                        }
                    }
                }
            }
            outputStream.Position = 0;
            return outputStream;
        }
        /// <summary>
        /// Each pair of hex digits becomes one byte with the first digit as the high nibble.
        /// Whitespace is skipped, and any other byte stops decoding without error. Example: "4 1
        /// 4a" gives 0x41 0x4A.
        /// </summary>
        internal static PdfBlockStream DecodeHex(Stream optionsSet)
        {
            PdfBlockStream outputStream = new PdfBlockStream();
            int num = 0;
            int num2 = 0;
            // True while a high nibble is waiting for its partner digit.
            bool flag = false;
            while (true)
            {
                int value = optionsSet.ReadByte();
                if (value < 0) break;
                if (AspectStack.IsHexDigit(value))
                {
                    if (!flag)
                    {
                        num = AspectStack.GetHexDigitValue(value);
                        flag = true;
                    }
                    else
                    {
                        num2 = AspectStack.GetHexDigitValue(value);
                        num2 = (num << 4) | num2;
                        outputStream.WriteByte((byte)num2);
                        flag = false;
                    }
                }
                else if (value == 0x3E) //>
                {
                    // With no digit pending, '>' is skipped and reading continues; only a pending
                    // digit makes it end decoding. That last digit is padded with zero, so "A>"
                    // gives 0xA0.
                    if (!flag)
                        continue;
                    num2 = (num << 4);
                    outputStream.WriteByte((byte)num2);
                    break;
                }
                else
                {
                    if (!DirectoryDictionary.IsWhitespace(value))
                        break;
                }
            }
            outputStream.Position = 0;
            return outputStream;
        }
        /// <summary>
        /// Characters '!' to 'u' each carry a digit 0 to 84; five of them build a base-85 number
        /// written as four big-endian bytes. 'z' at the start of a group gives four zero bytes, '~'
        /// flushes any partial group and ends, whitespace is skipped, and anything else stops
        /// decoding. Example: "!!!!!" gives four zero bytes.
        /// </summary>
        internal static PdfBlockStream DecodeBase85(Stream optionsSet)
        {
            PdfBlockStream outputStream = new PdfBlockStream();
            int count = 0;
            // This is an int, so in the default unchecked context the largest groups wrap past
            // int.MaxValue. The low 32 bits are kept, so the masked shifts still give the right
            // bytes.
            int value = 0;
            while (true)
            {
                int tmp = optionsSet.ReadByte();
                if (tmp < 0)
                {
                    break;
                }
                else if ((tmp >= (int)'!') && (tmp <= (int)'u'))
                {
                    if (count == 4)
                    {
                        value = value * 85 + (tmp - 33);
                        outputStream.WriteByte((byte)((value >> 24) & 0xFF));
                        outputStream.WriteByte((byte)((value >> 16) & 0xFF));
                        outputStream.WriteByte((byte)((value >> 8) & 0xFF));
                        outputStream.WriteByte((byte)(value & 0xFF));
                        value = 0;
                        count = 0;
                    }
                    else
                    {
                        value = value * 85 + (tmp - 33);
                        count++;
                    }
                }
                else if ((tmp == (int)'z') && (count == 0))
                {
                    outputStream.WriteByte(0);
                    outputStream.WriteByte(0);
                    outputStream.WriteByte(0);
                    outputStream.WriteByte(0);
                }
                else if (tmp == (int)'~')
                {
                    // The byte after '~' is consumed without being checked.
                    tmp = optionsSet.ReadByte();
                    // A partial group of count digits yields count−1 bytes. The missing digits are
                    // made up by multiplying by 85 once per absent digit and adding a low filler
                    // before the top bytes are taken; one lone digit yields nothing.
                    switch (count)
                    {
                        case 0:
                            break;
                        case 1:
                            break;
                        case 2:
                            value = value * 85 * 85 * 85 + 0xFFFFFF;
                            outputStream.WriteByte((byte)((value >> 24) & 0xFF));
                            break;
                        case 3:
                            value = value * 85 * 85 + 0xFFFF;
                            outputStream.WriteByte((byte)((value >> 24) & 0xFF));
                            outputStream.WriteByte((byte)((value >> 16) & 0xFF));
                            break;
                        case 4:
                            value = value * 85 + 0xFF;
                            outputStream.WriteByte((byte)((value >> 24) & 0xFF));
                            outputStream.WriteByte((byte)((value >> 16) & 0xFF));
                            outputStream.WriteByte((byte)((value >> 8) & 0xFF));
                            break;
                    }
                    break;
                }
                else
                {
                    if (!DirectoryDictionary.IsWhitespace(tmp))
                        break;
                }
            }
            outputStream.Position = 0;
            return outputStream;
        }
        /// <summary>
        /// Pumps the input in 4096-byte chunks through a DirectoryLayout that writes into the
        /// returned stream, with managerInstance choosing its mode. Any exception is swallowed, so
        /// the output keeps whatever was produced before the failure, and Finish and Release are
        /// then skipped.
        /// </summary>
        private static PdfBlockStream ProcessFlate(Stream optionsSet, PathDictionary managerInstance)
        {
            int bufferSize = 4096;
            Byte[] data = new Byte[bufferSize];
            PdfBlockStream bitmapDataStream = new PdfBlockStream();
            DirectoryLayout filter = new DirectoryLayout(bitmapDataStream, managerInstance, NodeEditor.optionsToken);
            try
            {
                int numRead = optionsSet.Read(data, 0, bufferSize);
                while (numRead > 0)
                {
                    filter.Write(data, 0, numRead);
                    numRead = optionsSet.Read(data, 0, bufferSize);
                }

                filter.Finish();
                filter.Release();
            }
            catch
            {
            }
            bitmapDataStream.Position = 0;
            return bitmapDataStream;
        }
        /// <summary>
        /// A positive return from Write is treated as a count of bytes to give back. The input
        /// position moves back by that many and reading stops, so the input is left just after the
        /// data the filter consumed. This needs a seekable input, and unlike ProcessFlate,
        /// exceptions here propagate.
        /// </summary>
        private static PdfBlockStream DecompressFlateAndRewind(Stream optionsSet)
        {
            int bufferSize = 4096;
            int size = 0;
            Byte[] data = new Byte[bufferSize];
            PdfBlockStream bitmapDataStream = new PdfBlockStream();
            DirectoryLayout filter = new DirectoryLayout(bitmapDataStream, PathDictionary.managerInstance, NodeEditor.optionsToken);
            int numRead = optionsSet.Read(data, 0, bufferSize);
            while (numRead > 0)
            {
                size = filter.Write(data, 0, numRead);
                if (size > 0)
                {
                    optionsSet.Position = optionsSet.Position - size;
                    break;
                }
                numRead = optionsSet.Read(data, 0, bufferSize);
            }

            filter.Finish();
            filter.Release();
            bitmapDataStream.Position = 0;
            return bitmapDataStream;
        }
        internal static PdfBlockStream DecompressFlate(Stream optionsSet)
        {
            return ProcessFlate(optionsSet, PathDictionary.managerInstance);
        }
        /// <summary>
        /// The input is rewound first, so the whole stream is fed no matter where the caller left
        /// it; the other PathDictionary mode is passed to the same pump.
        /// </summary>
        internal static PdfBlockStream CompressFlate(Stream optionsSet)
        {
            optionsSet.Position = 0;
            return ProcessFlate(optionsSet, PathDictionary.optionsSet);
        }
        /// <summary>
        /// Reads four integers with defaults 0, 8, 1 and 1. The second is used as bits per
        /// component, the third as components per pixel and the fourth as pixels per row.
        /// </summary>
        internal static PdfBlockStream DecodePredictor(Stream optionsSet, PdfCosDictionary managerInstance)
        {
            PdfBlockStream photoInfo = null;
            int prediction = managerInstance.GetIntegerOrDefault(XmlFileSite.SaveToolbox(140453), 0);
            int colors = managerInstance.GetIntegerOrDefault(XmlFileSite.SaveToolbox(140474), 8);
            int colorComponents = managerInstance.GetIntegerOrDefault(XmlFileSite.SaveToolbox(140509), 1);
            int columns = managerInstance.GetIntegerOrDefault(XmlFileSite.SaveToolbox(140094), 1);
            long pixelBits = (long)colors * colorComponents;
            // The check keeps the row byte count within int: pixelBits times columns must not
            // exceed int.MaxValue × 8.
            bool rowSizeValid = colors > 0 && colorComponents > 0 && columns > 0 && pixelBits <= ((long)int.MaxValue << 3) / columns;
            // Row bytes and bytes per pixel are both rounded up. Example: 8 bits × 3 components ×
            // 100 columns gives (2400+7)>>3 = 300 row bytes and 3 bytes per pixel. One bit × 1 ×
            // 10 gives 2 row bytes and 1 byte per pixel, so sub-byte pixels use a one-byte left
            // neighbour.
            int kUTFEffect = rowSizeValid ? (int)((pixelBits * columns + 7) >> 3) : 0;
            int kUTFLanguage = rowSizeValid ? (int)((pixelBits + 7) >> 3) : 0;
            switch (prediction)
            {
                // Predictor 0 hands back the input itself, which is null if it is not a
                // PdfBlockStream; any value not listed here gives null.
                case 0:
                    photoInfo = optionsSet as PdfBlockStream;
                    break;
                case 1:
                    photoInfo = new PdfBlockStream();
                    byte[] buffer = new byte[65536];
                    int bytesRead;
                    while ((bytesRead = optionsSet.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        photoInfo.Write(buffer, 0, bytesRead);
                    }
                    break;
                case 2:
                    if (rowSizeValid)
                        photoInfo = DecodeHorizontalPredictor(optionsSet, kUTFEffect, columns, colorComponents, colors);
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    if (rowSizeValid)
                        photoInfo = DecodePngPredictor(optionsSet, kUTFEffect, kUTFLanguage);
                    break;
            }
            if (photoInfo != null)
                photoInfo.Position = 0;
            return photoInfo;
        }
        /// <summary>
        /// The parameters arrive as row bytes, pixels per row (height), components (width) and bits
        /// per sample (bitsPerPixel). Only whole rows are decoded; a final short read ends the loop
        /// and its bytes are dropped. Each sample adds the previous decoded sample of the same
        /// component, modulo 2^bits. Example with 8 bits and one component: 10 20 5 becomes 10 30
        /// 35.
        /// </summary>
        private static PdfBlockStream DecodeHorizontalPredictor(Stream optionsSet, int size, int height, int width, int bitsPerPixel)
        {
            Byte[] buf = new Byte[size];
            Byte[] buf2 = new Byte[size];

            int bytesRead = 0;
            int[] accu = new int[width];

            int row, i;
            for (i = 0; i < width; i++)
            {
                accu[i] = 0;
            }

            PdfBlockStream outStream = new PdfBlockStream();
            while (true)
            {
                bytesRead = optionsSet.Read(buf, 0, buf.Length);
                if (bytesRead < buf.Length)
                    break;
                // buf2 must start at zero because samples narrower than a byte are ORed into it.
                Array.Clear(buf2, 0, buf2.Length);
                for (row = 0; row < height; row++)
                {
                    for (i = 0; i < width; i++)
                    {
                        // index counts samples across the row. For 4-bit samples, index 3 is the
                        // low nibble of byte 1.
                        int bits = 0, index = row * width + i;
                        int sample, mask;
                        // Only widths of 1, 2, 4 and 8 bits are unpacked.
                        switch (bitsPerPixel)
                        {
                            case 1:
                                bits = (buf[index >> 3] >> (7 - (index & 0x7))) & 0x1;
                                break;
                            case 2:
                                bits = (buf[index >> 2] >> ((3 - (index & 0x3)) << 1)) & 0x3;
                                break;
                            case 4:
                                bits = (buf[index >> 1] >> ((1 - (index & 0x1)) << 2)) & 0xf;
                                break;
                            case 8:
                                bits = buf[index];
                                break;
                        }
                        sample = bits + accu[i];
                        mask = sample % (1 << bitsPerPixel);
                        switch (bitsPerPixel)
                        {
                            case 1:
                                buf2[index >> 3] = (Byte)(buf2[index >> 3] | (mask << (7 - (index & 0x7))));
                                break;
                            case 2:
                                buf2[index >> 2] = (Byte)(buf2[index >> 2] | (mask << ((3 - (index & 0x3)) << 1)));
                                break;
                            case 4:
                                buf2[index >> 1] = (Byte)(buf2[index >> 1] | (mask << ((1 - (index & 0x1)) << 2)));
                                break;
                            case 8:
                                buf2[index] = (Byte)(mask);
                                break;
                        }
                        accu[i] = mask;
                    }
                }
                outStream.Write(buf2, 0, buf2.Length);
                // The running values restart at zero on every row.
                Array.Clear(accu, 0, accu.Length);
            }
            return outStream;
        }
        /// <summary>
        /// Each row is a filter-type byte followed by size bytes. up receives the decoded row and
        /// lastlines keeps the previous decoded row, which is all zeros for the first row. The
        /// input is rewound first, so it must be seekable and is decoded from its start. The types
        /// 0 to 4 are the PNG filters None, Sub, Up, Average and Paeth; numComponents is the
        /// distance to the left neighbour in bytes.
        /// </summary>
        private static PdfBlockStream DecodePngPredictor(Stream optionsSet, int size, int numComponents)
        {
            int n;
            PdfBlockStream outStream = new PdfBlockStream();

            Byte[] buf = new Byte[size];
            Byte[] up = new Byte[size];
            Byte[] lastlines = new Byte[size];
            optionsSet.Position = 0;
            int tmp = 0;
            bool cont = true;
            while (cont == true)
            {
                tmp = optionsSet.ReadByte();
                int readSize = optionsSet.Read(buf, 0, size);
                switch (tmp)
                {
                    case 0:
                        // Both buffers receive the raw row so the next row's Up, Average or Paeth
                        // sees it as the row above.
                        System.Buffer.BlockCopy(buf, 0, up, 0, size);
                        System.Buffer.BlockCopy(up, 0, lastlines, 0, size);
                        break;
                    case 1:
                        // The first pixel has no left neighbour, so zero is used and its bytes
                        // copy through.
                        for (n = 0; n < numComponents; n++) up[n] = buf[n];
                        for (n = numComponents; n < size; n++) up[n] = (byte)(buf[n] + up[n - numComponents]);
                        Array.Copy(up, lastlines, size);
                        break;
                    case 2:
                        for (n = 0; n < size; n++) up[n] = (byte)(buf[n] + lastlines[n]);
                        Array.Copy(up, lastlines, size);
                        break;
                    case 3:
                        for (n = 0; n < numComponents; n++) up[n] = (byte)(buf[n] + lastlines[n] / 2);
                        // The sum is taken as int before halving, so 200 + 100 gives 150 rather
                        // than wrapping.
                        for (n = numComponents; n < size; n++) up[n] = (byte)(buf[n] + (up[n - numComponents] + lastlines[n]) / 2);
                        Array.Copy(up, lastlines, size);
                        break;
                    case 4:
                        for (n = 0; n < numComponents; n++) up[n] = (byte)(buf[n] + PaethFunction(0, lastlines[n], 0));
                        for (n = numComponents; n < size; n++) up[n] = (byte)(buf[n] + PaethFunction(up[n - numComponents], lastlines[n], lastlines[n - numComponents]));
                        Array.Copy(up, lastlines, size);
                        break;
                    default:
                        // The end of the data, or an unknown filter type, adds no row.
                        cont = false;
                        continue;
                }
                outStream.Write(up, 0, size);
                // A row read short is still written, then decoding stops.
                if (readSize < size) cont = false;
            }
            return outStream;
        }
        /// <summary>
        /// Undoes seven-pass interlacing. First each pass's rows are unfiltered into one packed
        /// stream; then every pixel is placed at its spot in a width × height × numComponents
        /// buffer. numComponents is bytes per pixel. The result is returned without rewinding, so
        /// its position is after the last pixel written.
        /// </summary>
        internal static PdfBlockStream DecodeInterlacedPng(Stream optionsSet, int width, int height, int numComponents)
        {
            int[] passWidth = new int[7] { 0, 4, 0, 2, 0, 1, 0 },
            passHeight = new int[7] { 0, 0, 4, 0, 2, 0, 1 },
            columnStep = new int[7] { 8, 8, 4, 4, 2, 2, 1 },
            rowStep = new int[7] { 8, 8, 8, 4, 4, 2, 2 };
            // Each pass's first column and row are turned into its width and height in pixels.
            for (int pass = 0; pass < 7; pass++)
            {
                // Rounds up the count of positions from the start offset onward. Example with
                // width 10: pass 0 starts at 0 with step 8, giving (10+7)/8 = 2 columns (0 and 8).
                // Pass 1 starts at 4, giving (10−4+7)/8 = 1. A width of 3 gives (3−4+7)/8 = 0 for
                // pass 1.
                passWidth[pass] = (width - passWidth[pass] + columnStep[pass] - 1) / columnStep[pass];
                passHeight[pass] = (height - passHeight[pass] + rowStep[pass] - 1) / rowStep[pass];
            }
            PdfBlockStream data = new PdfBlockStream();
            for (int lk = 0; lk < 7; lk++)
            {
                int tempsize = passWidth[lk] * numComponents;
                Byte[] buf = new Byte[tempsize];
                Byte[] up = new Byte[tempsize];
                // Fresh buffers per pass mean each pass's first row treats the row above as zeros.
                Byte[] lastlines = new Byte[tempsize];

                int x = 0;
                int filtermode = 0;

                // A pass with no columns or no rows holds no bytes, not even filter bytes.
                while (x < passHeight[lk] && tempsize > 0)
                {

                    filtermode = optionsSet.ReadByte();
                    optionsSet.Read(buf, 0, tempsize);
                    x++;
                    // A filter byte outside 0 to 4 leaves up unchanged from the previous row, and
                    // it is written again.
                    switch (filtermode)
                    {
                        case 0:
                            System.Buffer.BlockCopy(buf, 0, up, 0, tempsize);
                            System.Buffer.BlockCopy(up, 0, lastlines, 0, tempsize);
                            break;
                        case 1:
                            int n;
                            for (n = 0; n < numComponents; n++) up[n] = buf[n];
                            for (n = numComponents; n < tempsize; n++) up[n] = (byte)(buf[n] + up[n - numComponents]);
                            Array.Copy(up, lastlines, tempsize);
                            break;
                        case 2:
                            for (n = 0; n < tempsize; n++) up[n] = (byte)(buf[n] + lastlines[n]);
                            Array.Copy(up, lastlines, tempsize);
                            break;
                        case 3:
                            for (n = 0; n < numComponents; n++) up[n] = (byte)(buf[n] + lastlines[n] / 2);
                            for (n = numComponents; n < tempsize; n++) up[n] = (byte)(buf[n] + (up[n - numComponents] + lastlines[n]) / 2);
                            Array.Copy(up, lastlines, tempsize);
                            break;
                        case 4:
                            for (n = 0; n < numComponents; n++) up[n] = (byte)(buf[n] + PaethFunction(0, lastlines[n], 0));
                            for (n = numComponents; n < tempsize; n++) up[n] = (byte)(buf[n] + PaethFunction(up[n - numComponents], lastlines[n], lastlines[n - numComponents]));
                            Array.Copy(up, lastlines, tempsize);
                            break;
                    }

                    data.Write(up, 0, tempsize);
                }
            }

            data.Position = 0;

            PdfBlockStream outputData = new PdfBlockStream();
            outputData.SetLength(width * height * numComponents);
            Byte[] sUTF = new Byte[numComponents];

            int InPosition = 0;
            int OutPosition = 0;

            for (int lk = 0; lk < 7; lk++)
            {

                for (int kr = 0; kr < passHeight[lk]; kr++)
                {

                    for (int by = 0; by < passWidth[lk]; by++)
                    {

                        data.Read(sUTF, 0, sUTF.Length);
                        // InPosition is the column and OutPosition the row for pass lk. Each case
                        // repeats the start offsets and steps from the tables above.
                        switch (lk)
                        {
                            case 0:
                                InPosition = 8 * by;
                                OutPosition = 8 * kr;
                                break;
                            case 1:
                                InPosition = 8 * by + 4;
                                OutPosition = 8 * kr;
                                break;
                            case 2:
                                InPosition = 4 * by;
                                OutPosition = 8 * kr + 4;
                                break;
                            case 3:
                                InPosition = 4 * by + 2;
                                OutPosition = 4 * kr;
                                break;
                            case 4:
                                InPosition = 2 * by;
                                OutPosition = 4 * kr + 2;
                                break;
                            case 5:
                                InPosition = 2 * by + 1;
                                OutPosition = 2 * kr;
                                break;
                            case 6:
                                InPosition = by;
                                OutPosition = 2 * kr + 1;
                                break;
                        }
                        // Example: pass index 3, row kr 1, column by 2 lands at column 10 and row
                        // 4, so at byte (4 × width + 10) × numComponents.
                        outputData.Position = ((OutPosition * width) + InPosition) * numComponents;
                        outputData.Write(sUTF, 0, sUTF.Length);
                    }
                }

            }
            return outputData;
        }
        /// <summary>
        /// Returns whichever of left, above or upperLeft is closest to left + above − upperLeft,
        /// preferring left, then above, on ties. p is the estimate's distance from above, pa its
        /// distance from left, and pc its distance from upperLeft. Example: left 10, above 20,
        /// upperLeft 15 gives an estimate of 15, so upperLeft is returned.
        /// </summary>
        private static int PaethFunction(int left, int above, int upperLeft)
        {
            int p = left - upperLeft;
            int pa = above - upperLeft;
            int pc = p + pa;
            if (p < 0) p = -p;
            if (pa < 0) pa = -pa;
            if (pc < 0) pc = -pc;
            if (pa <= p && pa <= pc) return (left);
            else if (p <= pc) return (above);
            else return (upperLeft);
        }
    }
}
