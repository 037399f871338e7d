/*
 * Wraps a 3D stream object: its dictionary entries, its compressed content and wrapper objects for
 * its views, default view, animation and start-up script. Setting a wrapper property keeps the
 * object in a field and also writes its dictionary, or null, into the stream dictionary. Views
 * wraps the /VA array, which both constructors make sure exists. DefaultView, DefaultViewIndex and
 * DefaultViewName all write /DV, so whichever is set last replaces the others. Content compresses
 * bytes with Flate on set and returns decoded bytes on get.
 */
using System;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents 3D PDF content.
    /// </summary>
    public class Pdf3DStream
    {
        private PdfCosDictionary optionsSet;
        /// <summary>
        /// Set only through OnInstantiate; neither constructor fills it from the dictionary.
        /// </summary>
        private PdfJavaScriptBlock managerInstance;
        /// <summary>
        /// Created in both constructors over the /VA array, so Views never returns null.
        /// </summary>
        private Pdf3DViewCollection timerCount;
        /// <summary>
        /// Set only through DefaultView; the internal constructor does not read /DV into it.
        /// </summary>
        private Pdf3DView handlerSet;
        /// <summary>
        /// Filled by the internal constructor only when /AN holds a dictionary.
        /// </summary>
        private Pdf3DAnimation namesList;

        /// <summary>
        /// Initializes a new instance of Pdf3DStream class.
        /// </summary>
        public Pdf3DStream()
        {
            // A stream object is needed because Content casts the dictionary to PdfCosStream.
            optionsSet = new PdfCosStream();
            optionsSet[PdfNames.Type] = PdfNames._3D;
            optionsSet[PdfNames.Subtype] = PdfNames.U3D;

            // The collection is given the same array instance that is stored under /VA.
            PdfCosArray views = new PdfCosArray();
            optionsSet[PdfNames.VA] = views;
            timerCount = new Pdf3DViewCollection(views);
        }

        internal Pdf3DStream(PdfCosDictionary optionsSet)
        {
            this.optionsSet = optionsSet;

            // An existing /VA that is not an array is replaced by a new empty array.
            PdfCosArray va = optionsSet[PdfNames.VA] as PdfCosArray;

            if (va == null)
            {
                va = new PdfCosArray();
                optionsSet[PdfNames.VA] = va;
            }

            timerCount = new Pdf3DViewCollection(va);
            PdfCosDictionary an = optionsSet[PdfNames.AN] as PdfCosDictionary;

            if (an != null)
            {
                namesList = new Pdf3DAnimation(an);
            }
        }

        /// <summary>
        /// The setter does not rebuild the Views collection or Animation, which keep the objects
        /// they already hold.
        /// </summary>
        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return optionsSet;
            }
            set
            {
                optionsSet = value;
            }
        }

        /// <summary>
        /// Gets or sets stream contents. 
        /// </summary>
        public byte[] Content
        {
            get
            {
                // The decoded stream is cast to PdfBlockStream so its bytes can be copied out with
                // ToArray.
                return ((optionsSet as PdfCosStream).DecodedStream as PdfBlockStream).ToArray();
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Value can not be null.");
                }

                (optionsSet as PdfCosStream).InternalStream = ClientList.CompressFlate(new MemoryStream(value));
                // Marks the data as Flate-compressed so it matches the bytes stored just above.
                optionsSet[PdfNames.Filter] = PdfNames.FlateDecode;
            }
        }

        /// <summary>
        /// Gets or sets an action to be performed when 3D content is activated.
        /// </summary>
        public PdfJavaScriptBlock OnInstantiate
        {
            get
            {
                return managerInstance;
            }
            set
            {
                managerInstance = value;

                if (managerInstance != null)
                {
                    // The script's JS entry is taken as a dictionary; if it is not one, null is
                    // written under /OnInstantiate.
                    PdfCosDictionary js = managerInstance.CosDictionary[PdfNames.JS] as PdfCosDictionary;
                    optionsSet[PdfNames.OnInstantiate] = js;
                }
                else
                {
                    optionsSet[PdfNames.OnInstantiate] = null;
                }
            }
        }

        /// <summary>
        /// Gets list of stored 3D views.
        /// </summary>
        public Pdf3DViewCollection Views
        {
            get
            {
                return timerCount;
            }
        }

        /// <summary>
        /// Gets or sets reference to a default view.
        /// </summary>
        public Pdf3DView DefaultView
        {
            get
            {
                return handlerSet;
            }
            set
            {
                handlerSet = value;

                if (handlerSet != null)
                {
                    // Stores the view's own dictionary under /DV, replacing any index or name set
                    // there earlier.
                    optionsSet[PdfNames.DV] = handlerSet.CosDictionary;
                }
                else
                {
                    optionsSet[PdfNames.DV] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets index of a default view.
        /// </summary>
        public int DefaultViewIndex
        {
            get
            {
                // /DV is shared with DefaultView and DefaultViewName; -1 is the fallback passed
                // in.
                return optionsSet.GetIntegerOrDefault("/DV", -1);
            }
            set
            {
                optionsSet[PdfNames.DV] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets name of a default view.
        /// </summary>
        public string DefaultViewName
        {
            get
            {
                return optionsSet.GetStringOrDefault("/DV", null);
            }
            set
            {
                if (value != null)
                {
                    // Stored as a string under /DV, replacing any view or index set there.
                    optionsSet[PdfNames.DV] = new PdfCosString(value);
                }
                else
                {
                    optionsSet[PdfNames.DV] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets animations set for 3D content.
        /// </summary>
        public Pdf3DAnimation Animation
        {
            get
            {
                return namesList;
            }
            set
            {
                namesList = value;

                if (namesList != null)
                {
                    // The animation's dictionary is linked in directly, so later changes to it
                    // show in this stream.
                    optionsSet[PdfNames.AN] = namesList.CosDictionary;
                }
                else
                {
                    optionsSet[PdfNames.AN] = null;
                }
            }
        }
    }
}
