namespace Mivoza.Pdf.Portfolios
{
	using System;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Core.Cos;
	using Mivoza.Pdf.Pcl;

	/// <summary>
	/// Describes information about portfolio item attributes. Portfolio item attributes 
	/// contain specific information about the items in the portfolio.
	/// </summary>
	public class PdfPortfolioItemAttributes
	{
		/// <summary>
		/// Wraps the collection item dictionary directly, so every change made here is written into
		/// that dictionary.
		/// </summary>
		PdfCosDictionary attributes;

		/// <summary>
		/// Describes information about portfolio item attributes.
		/// </summary>
		public PdfPortfolioItemAttributes()
		{
			this.attributes = new PdfCosDictionary();
			this.attributes[PdfNames.Type] = PdfNames.CollectionItem;
		}

		/// <summary>
		/// Describes information about portfolio item attributes.
		/// </summary>
		internal PdfPortfolioItemAttributes(PdfCosDictionary attributes)
		{
			this.attributes = attributes;
		}

		/// <summary>
		/// Gets the collection item attributes dictionary.
		/// </summary>
		internal PdfCosDictionary CosDictionary
		{
			get { return this.attributes; }
		}

		/// <summary>
		/// Gets or sets the specified attribute value.
		/// </summary>
		/// <param name="attributeKey">The attribute key part of key/value pair.</param>
		public PdfCosObject this[string attributeKey]
		{
			set
			{
				if (string.IsNullOrEmpty(attributeKey))
				{
					throw new ArgumentNullException(XmlFileSite.SaveToolbox(285273), XmlFileSite.SaveToolbox(285298));
				}

				// One reserved key name is rejected. All other non-empty names are accepted.
				if (attributeKey == XmlFileSite.SaveToolbox(212049))
				{
					throw new ArgumentException(XmlFileSite.SaveToolbox(285273), XmlFileSite.SaveToolbox(285375));
				}

				// The stored key is a fixed prefix plus the EscapeName form of the name. The
				// getter applies the same mapping so that both sides address the same entry.
				attributeKey = XmlFileSite.SaveToolbox(330) + DirectoryDictionary.EscapeName(attributeKey);

				// A null value removes the key rather than storing a null entry.
				if (value != null)
				{
					this.attributes[attributeKey] = value;
				}
				else
				{
					this.attributes.RemoveKey(attributeKey);
				}
			}

			get
			{
				if (string.IsNullOrEmpty(attributeKey))
				{
					throw new ArgumentNullException(XmlFileSite.SaveToolbox(285273), XmlFileSite.SaveToolbox(285298));
				}

				attributeKey = XmlFileSite.SaveToolbox(330) + DirectoryDictionary.EscapeName(attributeKey);

				return this.attributes[attributeKey];
			}
		}

		/// <summary>
		/// Gets the key names of the collection item attributes.
		/// </summary>
		public string[] Keys
		{
            get
            {
                var savedKeys = new System.Collections.Generic.List<string>();

                string[] keys = this.attributes.Keys;

                for (int i = 0; i < keys.Length; i++)
                {
                    // One stored key is left out. Every other key loses its first character, the
                    // prefix, and is mapped back by UnescapeName, undoing the setter's encoding.
                    if (keys[i] != XmlFileSite.SaveToolbox(36214))
                    {
                        string key = DirectoryDictionary.UnescapeName(keys[i].Substring(1));

                        savedKeys.Add(key);
                    }
                }

                return savedKeys.ToArray();
            }	
		}
	}
}
