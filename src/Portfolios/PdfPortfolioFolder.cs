/// PdfPortfolioFolder.cs

using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Portfolios
{
    /// <summary>
    /// Wraps one folder dictionary in a portfolio tree. The child collection loads subfolders
    /// eagerly and links them through Child and Next entries, and each folder's Parent entry points
    /// at its parent's dictionary.
    /// </summary>
    public class PdfPortfolioFolder
    {
        #region Nested Types

        #endregion

        #region Fields

        PdfCosDictionary container;
        /// <summary>
        /// Set by the owning collection. The internal setter keeps the Parent entry of the
        /// dictionary in step with this field.
        /// </summary>
        PdfPortfolioFolder parent;
        PdfPortfolioFolderCollection folders;
        PdfPortfolioItemAttributes attributes;
        PdfImage thumbnail;

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the loading constructor with a new dictionary that has no Child entry, so the
        /// child collection starts empty. It then sets the type and stamps both dates with the
        /// current time.
        /// </summary>
        public PdfPortfolioFolder()
            : this(new PdfCosDictionaryContainer())
        {
            container[PdfNames.Type] = PdfNames.Folder;
            CreationDate = DateTime.Now;
            ModifyDate = DateTime.Now;
        }

        /// <summary>
        /// The name must be non-empty, because the Name setter throws otherwise.
        /// </summary>
        public PdfPortfolioFolder(string name)
            : this()
        {
            Name = name;
        }

        /// <summary>
        /// Building the child collection here wraps the whole subtree below this dictionary
        /// recursively.
        /// </summary>
        internal PdfPortfolioFolder(PdfCosDictionary container)
        {
            this.container = container;
            folders = new PdfPortfolioFolderCollection(this);
        }

        #endregion

        #region Methods

        #endregion

        #region Properties

        internal PdfCosDictionary Container
        {
            get { return container; }
            set { container = value; }
        }

        internal int FolderID
        {
            get
            {
                // A folder without an ID entry reports -1, the same value GetMaxFolderID starts
                // from.
                return container.GetIntegerOrDefault(PdfNames.ID, -1);
            }
            set
            {
                container[PdfNames.ID] = new PdfCosNumber(value);
            }
        }

        public string Name
        {
            get
            {
                return container.GetKeyValueAsString(PdfNames.Name, "");
            }
            set
            {
                // Empty names are rejected as well as null, and both raise ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException(PdfResources.GetString("Common.Exception.9"));

                container[PdfNames.Name] = new PdfCosString(value);
            }
        }

        public string Description
        {
            get
            {
                return container.GetKeyValueAsString(PdfNames.Desc, "");
            }
            set
            {
                // Null sets the Desc entry to null, and after that the getter returns "".
                if (value != null)
                    container[PdfNames.Desc] = new PdfCosString(value);
                else
                    container[PdfNames.Desc] = null;
            }
        }

        public DateTime CreationDate
        {
            get
            {
                DateTime defaultDate = DateTime.MinValue;
                string val = container.GetKeyValueAsString(PdfNames.CreationDate, "");
                // An absent or empty date string gives DateTime.MinValue and is never parsed.
                if (val != "")
                    defaultDate = VectorDictionary.ParsePdfDate(val);                    

                return defaultDate;
            }
            set
            {
                container[PdfNames.CreationDate] = new PdfCosString(VectorDictionary.FormatPdfDate(value));               
            }
        }

        public DateTime ModifyDate
        {
            get
            {
                DateTime defaultDate = DateTime.MinValue;
                string val = container.GetKeyValueAsString(PdfNames.ModDate, "");
                if (val != "")
                    defaultDate = VectorDictionary.ParsePdfDate(val);                    

                return defaultDate;
            }
            set
            {
                container[PdfNames.ModDate] = new PdfCosString(VectorDictionary.FormatPdfDate(value));
            }
        }

        public PdfPortfolioFolder Parent
        {
            get
            {
                return parent;
            }
            internal set
            {
                // Reassigning the same parent is skipped. A new parent is linked by its
                // dictionary, and null sets the Parent entry to null.
                if (!object.ReferenceEquals(value, parent))
                {
                    parent = value;

                    if (parent != null)
                        container[PdfNames.Parent] = parent.Container;
                    else
                        container[PdfNames.Parent] = null;
                }
            }
        }

        public PdfPortfolioFolderCollection Folders
        {
            get { return folders; }
        }

        public PdfPortfolioItemAttributes PortfolioAttributes
        {
            get { return attributes; }
            set
            {
                if (!object.ReferenceEquals(attributes, value))
                {
                    attributes = value;

                    // The attributes are stored under the CI entry of this folder's dictionary.
                    if (attributes != null)
                        container[PdfNames.CI] = attributes.CosDictionary;
                    else
                        container[PdfNames.CI] = null;
                }              
            }
        }

        public PdfImage Thumbnail
        {
            get { return thumbnail; }
            set
            {
                if (!object.ReferenceEquals(thumbnail, value))
                {
                    thumbnail = value;

                    // The image is stored as its stream under the Thumb entry.
                    if (thumbnail != null)
                        container[PdfNames.Thumb] = thumbnail.CosStream;
                    else
                        container[PdfNames.Thumb] = null;
                }
            }
        }

        

        #endregion

        #region Internal Methods

        internal int GetMaxFolderID()
        {
            // Returns the largest ID in this subtree, or -1 when no folder has one. For example, a
            // root with ID 0 whose children hold 3 and 1 gives 3.
            int max = -1;
            if (max < FolderID)
                max = FolderID;

            for (int i = 0; i < folders.Count; i++)
            {
                int max2 = folders[i].GetMaxFolderID();
                if (max < max2)
                    max = max2;
            }

            return max;
        }

        internal void FillFolderID(ref int id)
        {
            // Numbers the subtree depth-first, parent before children, and leaves id one past the
            // last number used. A root with children A (which holds A1) and B, starting at 0, gets
            // root 0, A 1, A1 2 and B 3, and id ends at 4.
            this.FolderID = id;
            id = id + 1;

            for (int i = 0; i < folders.Count; i++)
                folders[i].FillFolderID(ref id);
        }

        internal PdfPortfolioFolder FindFolderByID(int id)
        {
            PdfPortfolioFolder result = null;

            // Searches depth-first in the same order FillFolderID assigns numbers. The first match
            // wins, so duplicate IDs resolve to the earliest folder in that order.
            if (FolderID == id)
                result = this;
            else
                for (int i = 0; i < folders.Count; i++)
                {
                    result = folders[i].FindFolderByID(id);
                    if (result != null)
                        break;
                }

            return result;
        }
		
		#endregion
    }
}
