/*
 * Makes a dictionary that is written as a numbered indirect object, while parent dictionaries and
 * arrays write it by its object number instead of inline. DisableAction assigns the number. Write
 * then emits the object and records its stream offset in context.ObjectOffsets under that number,
 * so numbering must run before writing within a context. Each step keeps its own context id and
 * acts at most once per context.
 */
using System.Collections.Generic;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a dictionary container.
    /// </summary>
    public class PdfCosDictionaryContainer : PdfCosDictionary
    {
        #region Fields

        private long objectNumber;

        private long disposeSelection;

        /// <summary>
        /// Fallback number. ToString shows it when ObjectNumber is 0, and incremental numbering
        /// reuses it when it is not 0.
        /// </summary>
        private long disconnectPane;

        private long generateXmlFile;

        /// <summary>
        /// Context id of the last numbering pass. When it matches the current context,
        /// DisableAction changes nothing.
        /// </summary>
        protected int setObjectNumberContextID;

        /// <summary>
        /// Context id of the last Write that emitted this object, so repeated Write calls in one
        /// context output it only once.
        /// </summary>
        protected int saveContextID;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfCosDictionaryContainer object.
        /// </summary>
        public PdfCosDictionaryContainer()
        {
            disconnectPane = 0;
            optionsSet = PdfCosObjectType.Cos;
        }

        internal PdfCosDictionaryContainer(Dictionary<PdfCosName, PdfCosObject> entries)
            : base(entries)
        {
            disconnectPane = 0;
            this.optionsSet = PdfCosObjectType.Cos;
        }

        /// <summary>
        /// Initializes a new instance of the PdfCosDictionaryContainer class from a PdfCosDictionary.
        /// </summary>
        /// <param name="dictionary">Source dictionary.</param>
        public PdfCosDictionaryContainer(PdfCosDictionary dictionary)
        {
            disconnectPane = 0;
            optionsSet = PdfCosObjectType.Cos;

            string[] keys = dictionary.Keys;

            foreach (string key in keys)
            {
                this[key] = dictionary[key];
            }

            // Copying entries through the indexer sets the modified flag. Clearing it here keeps a
            // fresh copy from counting as edited, although IsModified still reports true if a
            // nested dictionary or array is modified.
            IsModified = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the dictionary container object number.
        /// </summary>
        public long ObjectNumber
        {
            get { return objectNumber; }
            internal set { objectNumber = value; }
        }

        internal long GenerationNumber
        {
            get
            {
                return disposeSelection;
            }
            set
            {
                disposeSelection = value;
            }
        }

        internal long DisconnectPane
        {
            get
            {
                return disconnectPane;
            }
            set
            {
                disconnectPane = value;
            }
        }

        internal long GenerateXmlFile
        {
            get
            {
                return generateXmlFile;
            }
            set
            {
                generateXmlFile = value;
            }
        }

        #endregion

        #region Methods

        internal override void ClearContents()
        {
            // Empties the entry map only. Unlike PdfCosArray.ClearContents, it does not call
            // ClearContents on the values.
            DisposeMemory.Clear();
        }

        /// <summary>
        /// Example: with nextObjectNumber 5 in a non-incremental context, objectNumber becomes 5
        /// and 6 is returned, while a second call in the same context returns 5 unchanged. In an
        /// incremental context with disconnectPane 12, objectNumber becomes 12 and 5 is returned.
        /// </summary>
        internal virtual long DisableAction(MenuItemConverter context, long nextObjectNumber)
        {
            if (context.ContextId != setObjectNumberContextID)
            {
                setObjectNumberContextID = context.ContextId;

                if (!context.IsIncremental)
                {
                    objectNumber = nextObjectNumber;
                    nextObjectNumber += 1;
                }
                else
                {
                    if (disconnectPane == 0)
                    {
                        // direct object wasn't added to reference dictionary

                        objectNumber = nextObjectNumber;
                        nextObjectNumber += 1;
                    }
                    else
                    {
                        objectNumber = disconnectPane;
                    }
                }
            }

            return nextObjectNumber;
        }

        internal override void Write(MenuItemConverter context, long objectNumber)
        {
            // An incremental save skips an unmodified container, but a full save writes it
            // whatever the flag says.
            if (IsModified || !context.IsIncremental)
            {
                if (context.ContextId != saveContextID)
                {
                    saveContextID = context.ContextId;

                    context.ObjectOffsets[this.objectNumber] = context.OutputStream.Position;

                    TreeNodeSerializer.WriteIntegers(context.OutputStream, this.objectNumber);
                    TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(36106));


                    base.Write(context, this.objectNumber);

                    TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(36119));
                }
            }
        }

        #endregion
    }
}
