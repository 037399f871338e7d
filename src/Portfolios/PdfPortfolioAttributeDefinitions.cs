/// PdfPortfolioAttributeDefinitions.cs

using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Portfolios
{
    /// <summary>
    /// Holds a schema dictionary and a lookup of definition wrappers with matching keys. Both have
    /// to change together, and the indexer setter does that.
    /// </summary>
    public class PdfPortfolioAttributeDefinitions
    {
        #region Fields

        PdfCosDictionary _container;
        /// <summary>
        /// Keys here are in stored form, a leading "/" followed by the escaped name, the same as
        /// the keys in _container.
        /// </summary>
        Dictionary<string, PdfPortfolioAttributeDefinition> _collection;

        #endregion

        #region Constructors

        public PdfPortfolioAttributeDefinitions()
        {
            _container = new PdfCosDictionary();
            _container[PdfNames.Type] = PdfNames.CollectionSchema;

            _collection = new Dictionary<string, PdfPortfolioAttributeDefinition>();                   
        }

        /// <summary>
        /// Every entry whose value is a dictionary becomes a definition under its raw key. Other
        /// entries are skipped, so they never appear in Keys or the indexer.
        /// </summary>
        internal PdfPortfolioAttributeDefinitions(PdfCosDictionary container)
        {
            _container = container;
			_collection = new Dictionary<string, PdfPortfolioAttributeDefinition>();
            string[] keys = container.Keys;
			foreach (string key in keys)
			{
				PdfCosDictionary attrContainer = container[key] as PdfCosDictionary;
				if (attrContainer != null)
				{
					PdfPortfolioAttributeDefinition attribute = new PdfPortfolioAttributeDefinition(attrContainer);
					_collection[key] = attribute;				  
				}
			}
        }

        #endregion
        
        #region Methods

        #endregion

        #region Properties

        internal PdfCosDictionary Container
        {
            get
            {
                return _container;
            }
        }

        public PdfPortfolioAttributeDefinition this[string key]
        {
            get
            {
                // Both null and empty keys raise ArgumentNullException.
                if (key == null || key.Length == 0)
                    throw new ArgumentNullException(PdfResources.GetString("PdfPortfolioAttributeDefinitions.Exception.0"), PdfResources.GetString("PdfPortfolioAttributeDefinitions.Exception.1"));

                // Turns the caller's plain name into the stored form, so callers never add the
                // leading "/" themselves.
                key = "/"  +  DirectoryDictionary.EscapeName(key);
                
                if (_collection.ContainsKey(key))
                    return _collection[key];

                return null;
            }
            set
            {
                if (key == null || key.Length == 0)
                    throw new ArgumentNullException(PdfResources.GetString("PdfPortfolioAttributeDefinitions.Exception.0"), PdfResources.GetString("PdfPortfolioAttributeDefinitions.Exception.1"));

                // "@" is refused as a definition name, but only when setting; the getter accepts
                // it and finds nothing.
                if (key == "@") 
                    throw new ArgumentException(PdfResources.GetString("PdfPortfolioAttributeDefinitions.Exception.0"), PdfResources.GetString("PdfPortfolioAttributeDefinitions.Exception.2"));
 
                key = "/" + DirectoryDictionary.EscapeName(key);
                
                // A definition replaces any earlier one in both the schema dictionary and the
                // lookup. Null removes the key from both, and removing a key that is not there is
                // tolerated.
                if (value != null)
                {
                    _container[key] = value.Container;
                    _collection[key] = value;
                }
                else
                {
                    if (_collection.ContainsKey(key))
                        _collection.Remove(key);

                    _container.RemoveKey(key);
                }
            }
        }

        public string[] Keys
        {
            get
            {
                string[] names = new string[_collection.Count];
                _collection.Keys.CopyTo(names, 0);

                // Reverses the stored form by dropping the first character and unescaping the
                // rest, so a name set through the indexer comes back as the caller wrote it.
                for (int i = 0; i < names.Length; i++)
                    names[i] = DirectoryDictionary.UnescapeName(names[i].Substring(1));

                return names;
            }
        }

        #endregion
    }
}
