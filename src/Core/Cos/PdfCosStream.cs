/*
 * Holds a stream object's dictionary entries and its raw bytes, and yields those bytes decoded or
 * serialized. DecodedStream brings the Filter and DecodeParms entries into array form and decodes
 * a clone of the internal stream through ClientList.DecodeStream. IsObjectStream selects the start
 * point: off, every decode starts at byte zero; on, decoding starts at the current position and
 * moves that position forward. Write encrypts the bytes, records the object's output offset, and
 * emits the dictionary followed by the body.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a stream object.
    /// </summary>
    public class PdfCosStream : PdfCosDictionaryContainer
    {
        #region Private Members

        private bool detachFlag;

        /// <summary>
        /// When true, DecodedStream neither rewinds the internal stream nor decodes from byte zero;
        /// it starts at the current position and afterwards moves the internal stream to where the
        /// clone stopped.
        /// </summary>
        private bool isObjectStream;

        private long reduceValue;


        private PdfStream internalStream;


        #endregion Private Members

        #region Internal Members

        internal bool IsNewStream
        {
            get
            {
                return this.detachFlag;
            }
            set
            {
                this.detachFlag = value;
            }
        }

        #region PDF Stream Reader

        /// <summary>
        /// When set to true the internal stream keeps its current position while it is decoded.
        /// </summary>
        internal bool IsObjectStream
        {
            get
            {
                return this.isObjectStream;
            }
            set
            {
                this.isObjectStream = value;
            }
        }

        internal long DataOffset
        {
            get
            {
                return this.reduceValue;
            }
            set
            {
                this.reduceValue = value;
            }
        }
        #endregion PDF Stream Reader

        #endregion Internal Members

        #region Construction

        /// <summary>
        /// Initializes a new instance of the PdfCosStream class.
        /// </summary>
        public PdfCosStream()
        {
        }

        /// <summary>
        /// Initializes new instance of PdfCosStream class with specified entries.
        /// </summary>
        /// <param name="items"></param>
        internal PdfCosStream(Dictionary<PdfCosName, PdfCosObject> items)
            : base(items)
        {

        }

        #endregion Construction

        #region Public Properties

        /// <summary>
        /// Internal stream. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public PdfStream InternalStream
        {
            get
            {
                return internalStream;
            }
            set
            {
                internalStream = value;
            }
        }

        /// <summary>
        /// Decoded contents of the internal stream (InternalStream), produced by applying the stream filters.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public PdfStream DecodedStream
        {
            get
            {
                if (!isObjectStream)
                {
                    // Rewinding makes each normal decode read the whole body wherever the position
                    // was left; the Stream setter, for example, leaves it at the end of the bytes
                    // it wrote.
                    internalStream.Position = 0;
                }
                // Filter may be stored as an array or as a single name; a single name is wrapped
                // in a one-element array, and with neither form present filterArray stays empty.
                PdfCosArray filterArray = this[PdfNames.Filter] as PdfCosArray;
                if (filterArray == null)
                {
                    filterArray = new PdfCosArray();
                    PdfCosName xObjectFilterName = this[PdfNames.Filter] as PdfCosName;
                    if (xObjectFilterName != null)
                    {
                        filterArray.Add(xObjectFilterName);
                    }
                }
                // DecodeParms takes the same two forms as Filter: an array is copied element by
                // element, and a single dictionary is wrapped in a new array.
                PdfCosArray storedParamsArray = this[PdfNames.DecodeParms] as PdfCosArray;
                PdfCosArray paramsArray = null;
                if (storedParamsArray != null)
                {
                    // A working copy is used so the stored DecodeParms array is left as it is.
                    paramsArray = new PdfCosArray();
                    for (int i = 0; i < storedParamsArray.Length; i++)
                    {
                        paramsArray.Add(storedParamsArray[i]);
                    }
                }
                if (paramsArray == null)
                {
                    PdfCosDictionary paramsXObjectDictionary = this[PdfNames.DecodeParms] as PdfCosDictionary;
                    if (paramsXObjectDictionary != null)
                    {
                        paramsArray = new PdfCosArray();
                        paramsArray.Add(paramsXObjectDictionary);
                    }
                }

                if (paramsArray == null)
                {
                    paramsArray = new PdfCosArray();
                }
                // One null is appended per filter, so paramsArray is never shorter than
                // filterArray and paramsArray[i] below stays in range. Example: one filter name
                // and no DecodeParms gives [name] and [null]; one filter with a one-element
                // DecodeParms array gives [dict, null], so index 0 still pairs the filter with its
                // dictionary.
                for (int i = 0; i < filterArray.Length; i++)
                {
                    paramsArray.Add(PdfCosNull.Instance);
                }

                // For each filter whose name equals this SaveToolbox string, that filter's
                // parameter slot is replaced by this stream object, so the decoder receives the
                // stream with all its entries in that position.
                for (int i = 0; i < filterArray.Length; i++)
                {
                    string filterName = (filterArray[i] as PdfCosName).Value;
                    if (filterName == XmlFileSite.SaveToolbox(36491))
                    {
                        paramsArray[i] = this;

                    }
                }

                // Decoding reads a clone, and internalStream is not reassigned, so its bytes stay
                // available to later reads and to Write. In object-stream mode the position is set
                // on the clone before decoding and copied back afterwards.
                PdfStream internalDecodedStream = internalStream.Clone();
                if (isObjectStream)
                {
                    internalDecodedStream.Position = internalStream.Position;
                }
                PdfBlockStream decodedStream = ClientList.DecodeStream(internalDecodedStream, filterArray, paramsArray, isObjectStream);

                // Copying the position back moves the internal stream past the data just decoded,
                // so the next call in object-stream mode continues from there.
                if (isObjectStream)
                {
                    internalStream.Position = internalDecodedStream.Position;
                }

                return decodedStream;
            }
        }

        /// <summary>
        /// Stream contents.
        /// </summary>
        public byte[] Stream
        {
            get
            {
                if (internalStream == null)
                {
                    return null;
                }
                return (internalStream as PdfBlockStream).ToArray();
            }
            set
            {
                if (value != null)
                {
                    internalStream = new PdfBlockStream();
                    internalStream.Write(value, 0, value.Length);
                }
                else
                {
                    internalStream = null;
                }
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Returns a string representation of the PdfCosStream.
        /// </summary>
        /// <returns>String representation of the PdfCosStream.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(36512), ObjectNumber, GenerationNumber, base.ToString());
        }


        internal override void Write(MenuItemConverter writer, long ownerNumber)
        {
            // An incremental write emits only modified streams; a full write emits every stream.
            if (IsModified || !writer.IsIncremental)
            {
                // saveContextID holds the context of the last write, so a stream reached twice in
                // one write is emitted once; a new ContextId lets it be written again.
                if (writer.ContextId != this.saveContextID)
                {
                    saveContextID = writer.ContextId;

                    PdfStream stream = this.internalStream;
                    if (stream != null)
                    {
                        // The stream is rewound because the content passed to Encrypt
                        // has to start at its first byte.
                        stream.Position = 0;
                        // The result is held only in the local variable; internalStream is not
                        // reassigned and keeps the bytes it had before encryption.
                        stream = writer.SecurityHandler.StreamHandler(this).Encrypt(stream, (int)ObjectNumber, 0);
                        // This entry is set to the encrypted length before WriteDictionary runs,
                        // so the written dictionary carries the byte count of the body that
                        // follows it.
                        this[XmlFileSite.SaveToolbox(36609)] = new PdfCosNumber(stream.Length);
                    }

                    // The offset is taken before the object number is written, so ObjectOffsets
                    // points at this object's first byte.
                    writer.ObjectOffsets[ObjectNumber] = writer.OutputStream.Position;
                    TreeNodeSerializer.WriteIntegers(writer.OutputStream, new long[] { ObjectNumber });


                    TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36106));
                    WriteDictionary(writer, ObjectNumber);
                    if (stream != null)
                    {
                        TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36624));

                        stream.WriteTo(writer.OutputStream);

                        TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36641));
                    }
                    TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36119));
                }
            }
        }



        #endregion Methods
    }
}
