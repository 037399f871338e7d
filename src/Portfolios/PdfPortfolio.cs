/// PdfPortfolio.cs

using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Portfolios
{
    /// <summary>
    /// A PDF portfolio: the catalog's collection dictionary with its folder tree, attribute
    /// definitions and sort information, and the embedded files that are its items.
    /// </summary>
    public class PdfPortfolio
    {
        #region Fields

        PdfPortfolioPersistence persistence;
        PdfPortfolioItemCollection items;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty portfolio with a root folder and no items.
        /// </summary>
        public PdfPortfolio()
            : this(new PdfCosDictionary())
        {
        }

        /// <summary>
        /// Reads the portfolio of a catalog: its collection dictionary, or a new one when there is
        /// none, and its embedded files. An item whose name starts with &lt;ID&gt; is placed in
        /// the folder with that ID.
        /// </summary>
        internal PdfPortfolio(PdfCosDictionary catalog)
        {
            PdfCosDictionary collection = catalog[PdfNames.Collection] as PdfCosDictionary;
            persistence = collection != null ? new PdfPortfolioPersistence(collection) : new PdfPortfolioPersistence();
            persistence.Folders.Folders.Document = this;
            items = new PdfPortfolioItemCollection(catalog);

            for (int i = 0; i < items.Count; i++)
            {
                int folderID = GetFolderID(items[i].EmbeddedFileName.Value);
                if (folderID >= 0)
                    items[i].Folder = persistence.Folders.FindFolderByID(folderID);
            }

            string initialName = collection != null ? collection.GetKeyValueAsString(PdfNames.D, null) : null;
            if (initialName != null)
                persistence.InitialFile = items[initialName];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the files of the portfolio.
        /// </summary>
        public PdfPortfolioItemCollection Items
        {
            get { return items; }
        }

        /// <summary>
        /// Gets the root folder; its Folders are the portfolio's top-level folders.
        /// </summary>
        public PdfPortfolioFolder RootFolder
        {
            get { return persistence.Folders; }
        }

        /// <summary>
        /// Gets or sets the attribute definitions (the schema) of the portfolio.
        /// </summary>
        public PdfPortfolioAttributeDefinitions AttributeDefinitions
        {
            get { return persistence.Attributes; }
            set { persistence.Attributes = value; }
        }

        /// <summary>
        /// Gets or sets how the items are sorted.
        /// </summary>
        public PdfPortfolioSortInformation SortInformation
        {
            get { return persistence.Sort; }
            set { persistence.Sort = value; }
        }

        /// <summary>
        /// Gets or sets how a viewer first shows the portfolio.
        /// </summary>
        public PdfPortfolioDisplayMode DisplayMode
        {
            get { return persistence.ViewMode; }
            set { persistence.ViewMode = value; }
        }

        /// <summary>
        /// Gets or sets the item shown first.
        /// </summary>
        public PdfPortfolioItem InitialItem
        {
            get { return persistence.InitialFile; }
            set { persistence.InitialFile = value; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Writes the portfolio into a catalog: numbers the folders, names each item in a folder
        /// &lt;ID&gt; followed by its file name, sorts the items by name and stores the collection
        /// dictionary. The items go into the embedded files name tree through MergeNames.
        /// </summary>
        internal void Update(PdfCosDictionary catalog)
        {
            int id = 0;
            persistence.Folders.FillFolderID(ref id);

            for (int i = 0; i < items.Count; i++)
            {
                PdfPortfolioItem item = items[i];
                if (item.Folder != null)
                    item.EmbeddedFileName.Value = "<" + item.Folder.FolderID.ToString() + ">" + item.FileName;
            }

            items.SortByName();

            PdfCosDictionary collection = persistence.Container;
            collection[PdfNames.D] = persistence.InitialFile != null ? new PdfCosString(persistence.InitialFile.EmbeddedFileName.Value) : null;
            catalog[PdfNames.Collection] = collection;
        }

        /// <summary>
        /// Merges two name arrays of name and value pairs, each sorted by name, into one sorted
        /// array, as the document's attachments and the portfolio's items share one embedded files
        /// name tree. A pair whose value is the one just taken (a file loaded into both lists) is
        /// taken once.
        /// </summary>
        internal static PdfCosArray MergeNames(PdfCosArray first, PdfCosArray second)
        {
            PdfCosArray merged = new PdfCosArray();
            int i = 0;
            int j = 0;

            while (i < first.Length || j < second.Length)
            {
                PdfCosArray source = second;
                int index = j;

                // On equal names the first array goes first, so a shared pair follows itself.
                if (j >= second.Length || (i < first.Length && string.CompareOrdinal(((PdfCosString)first[i]).Value, ((PdfCosString)second[j]).Value) <= 0))
                {
                    source = first;
                    index = i;
                    i += 2;
                }
                else
                {
                    j += 2;
                }

                if (merged.Length == 0 || !object.ReferenceEquals(merged[merged.Length - 1], source[index + 1]))
                {
                    merged.Add(source[index]);
                    merged.Add(source[index + 1]);
                }
            }

            return merged;
        }

        /// <summary>
        /// Returns the folder ID that prefixes an item name as &lt;ID&gt;, or -1 when the name has
        /// no such prefix.
        /// </summary>
        internal static int GetFolderID(string name)
        {
            int id;
            int end = name != null && name.StartsWith("<") ? name.IndexOf('>') : -1;
            if (end > 1 && int.TryParse(name.Substring(1, end - 1), out id) && id >= 0)
                return id;

            return -1;
        }

        #endregion
    }
}
