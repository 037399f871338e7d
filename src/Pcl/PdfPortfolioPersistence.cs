/// PdfPortfolioPersistence.cs

using System;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Portfolios;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Wraps a portfolio's collection dictionary and keeps wrapper objects for its sort, schema and
    /// folder entries in step with it. Each setter that takes a wrapper also writes that wrapper's
    /// dictionary under the matching key, or sets the key to null when given null.
    /// </summary>
    internal class PdfPortfolioPersistence
    {
        #region Nested Types

        #endregion

        #region Fields

        /// <summary>
        /// The collection dictionary itself; all persisted state lives here, and the other fields
        /// are wrappers over its sub-dictionaries.
        /// </summary>
        PdfCosDictionary container;
        /// <summary>
        /// Kept only in this object; neither accessor of InitialFile reads or writes the collection
        /// dictionary.
        /// </summary>
        PdfPortfolioItem currentFile;
        PdfPortfolioSortInformation sort;
        PdfPortfolioAttributeDefinitions attributes;
        PdfPortfolioFolder folders;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts an empty collection of Type Collection with a fresh root folder. Assigning
        /// through the Folders property, not the field, is what stores that folder's dictionary
        /// under the Folders key.
        /// </summary>
        internal PdfPortfolioPersistence() // create new Persistence
        {
            container = new PdfCosDictionary();
            container[PdfNames.Type] = PdfNames.Collection;
            this.Folders = new PdfPortfolioFolder();                  
        }

        /// <summary>
        /// Loads from an existing dictionary. Sort and Schema wrappers are built only when those
        /// entries are dictionaries, so Sort and Attributes stay null otherwise.
        /// </summary>
        internal PdfPortfolioPersistence(PdfCosDictionary container)
        {
            this.container = container;

            PdfCosDictionary sortContainer = container[PdfNames.Sort] as PdfCosDictionary;   
            if(sortContainer != null)
                sort = new PdfPortfolioSortInformation(sortContainer);

            PdfCosDictionary schemaContainer = container[PdfNames.Schema] as PdfCosDictionary;
            if (schemaContainer != null)
                attributes = new PdfPortfolioAttributeDefinitions(schemaContainer);

            PdfCosDictionary folderContainer = container[PdfNames.Folders] as PdfCosDictionary;
            // An existing folder tree is wrapped through the field, so the dictionary is left as
            // it is. When the entry is absent the property is used instead, which adds a new root
            // folder under the Folders key.
            if (folderContainer != null)
                folders = new PdfPortfolioFolder(folderContainer);
            else
                this.Folders = new PdfPortfolioFolder();
        }

        #endregion

        #region Methods

        #endregion

        #region Properties

        internal PdfCosDictionary Container
        {
            get { return container; }
        }

        internal PdfPortfolioDisplayMode ViewMode
        {
            get
            {
                PdfPortfolioDisplayMode mode = PdfPortfolioDisplayMode.Details;
                // A missing View entry reads as "/D", and any value not matched below also falls
                // through to Details.
                string viewMode = container.GetKeyValueAsString(PdfNames.View, "/D");
                switch (viewMode)
                {
                    case "/D":
                        mode = PdfPortfolioDisplayMode.Details;
                        break;
                    case "/T":
                        mode = PdfPortfolioDisplayMode.Tile;
                        break;
                    case "/H":
                        mode = PdfPortfolioDisplayMode.Hidden;
                        break;
                    default:
                        break;
                }
                    
                return mode;
            }
            set
            {
                // Builds the name from the first letter of the enum value: Details gives "/D",
                // Tile gives "/T" and Hidden gives "/H", which are the names the getter maps back.
                string t = "/" + value.ToString().Substring(0, 1);
                container[PdfNames.View] = PdfNames.GetMatchingName(t);
            }
        }        

        internal PdfPortfolioItem InitialFile
        {
            get { return currentFile; }
            set {  currentFile = value; }
        }      

        internal PdfPortfolioSortInformation Sort
        {
            get { return sort; }
            set
            {
                // Assigning the instance already held is skipped, so the dictionary is not
                // rewritten.
                if (!object.ReferenceEquals(sort, value))
                {
                    sort = value;

                    if (sort != null)
                        container[PdfNames.Sort] = sort.CosDictionary;
                    else
                        container[PdfNames.Sort] = null;
                }
            }
        }

        internal PdfPortfolioAttributeDefinitions Attributes
        {
            get { return attributes; }
            set
            {
                if (!object.ReferenceEquals(attributes, value))
                {
                    attributes = value;

                    if (attributes != null)
                        container[PdfNames.Schema] = attributes.Container;
                    else
                        container[PdfNames.Schema] = null;
                }
            }
        }        

        internal PdfPortfolioFolder Folders
        {
            get { return folders; }
            set
            {
                if (!object.ReferenceEquals(folders, value))
                {
                    folders = value;

                    if(folders != null)
                        container[PdfNames.Folders] = folders.Container;
                    else
                        container[PdfNames.Folders] = null;
                }
            }
        }

        #endregion
    }
}
