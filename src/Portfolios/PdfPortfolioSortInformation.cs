namespace Mivoza.Pdf.Portfolios
{
	using System;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Core.Cos;
	using Mivoza.Pdf.Pcl;

	/// <summary>
	/// Describes information about portfolio sorting.
	/// </summary>
	public class PdfPortfolioSortInformation
	{
		PdfCosDictionary sortDictionary;

        /// <summary>
        /// Describes information about portfolio sorting.
        /// </summary>
		public PdfPortfolioSortInformation()
		{
			this.sortDictionary = new PdfCosDictionary();
			this.sortDictionary[PdfNames.Type] = PdfNames.CollectionSort;
		}

		/// <summary>
		/// Describes information about portfolio sorting.
		/// </summary>
		internal PdfPortfolioSortInformation(PdfCosDictionary sortDictionary)
		{
			this.sortDictionary = sortDictionary;
		}

		/// <summary>
		/// Gets the collection sort dictionary.
		/// </summary>
		internal PdfCosDictionary CosDictionary
		{
			get { return this.sortDictionary; }
		}

		/// <summary>
		/// Gets or sets the Boolean value specifying the sort order for the values 
		/// in each field specified by the PdfPortfolioSortInformation.SortFields.
		/// </summary>
		public bool[] Ascending
		{
			get
			{
				bool[] ascending = null;

				// A may hold a single boolean or an array of them. A single value is wrapped so
				// that both forms are read as an array.
				PdfCosArray ascendingArray = this.sortDictionary[PdfNames.A] as PdfCosArray;

				if (ascendingArray == null)
				{
					PdfCosBoolean ascendingItem = this.sortDictionary[PdfNames.A] as PdfCosBoolean;

					if (ascendingItem != null)
					{
						ascendingArray = new PdfCosArray();
						ascendingArray.Add(ascendingItem);
					}
				}

				if (ascendingArray != null)
				{
					ascending = new bool[ascendingArray.Length];

					for (int i = 0; i < ascending.Length; i++)
					{
						PdfCosBoolean ascendingItem = ascendingArray[i] as PdfCosBoolean;

						if (ascendingItem != null)
						{
							ascending[i] = ascendingItem.Value;
						}
						else
						{
                            // An entry that is not a boolean is read as ascending.
                            ascending[i] = true;
						}
					}
				}

				// Null when A is absent or holds another type.
				return ascending;
			}

			set
			{
				if (value == null || value.Length == 0)
				{
					// A null or empty array removes A instead of storing an empty array.
					this.sortDictionary[PdfNames.A] = null;
					return;
				}

				PdfCosArray ascendingArray = new PdfCosArray();

				for (int i = 0; i < value.Length; i++)
				{
					ascendingArray.Add(new PdfCosBoolean(value[i]));
				}

				this.sortDictionary[PdfNames.A] = ascendingArray;
			}
		}

		/// <summary>
		/// Gets or sets the names of the fields that define the sort order of the collection.
		/// </summary>
		public string[] SortFields
		{
			get
			{
				string[] sortFields = null;

				// S may hold a single name or an array of names. Both forms are read as an array.
				PdfCosArray sortArray = this.sortDictionary[PdfNames.S] as PdfCosArray;

				if (sortArray == null)
				{
					PdfCosName sortItem = this.sortDictionary[PdfNames.S] as PdfCosName;

					if (sortItem != null)
					{
						sortArray = new PdfCosArray();
						sortArray.Add(sortItem);
					}
				}

				if (sortArray != null)
				{
					sortFields = new string[sortArray.Length];

					for (int i = 0; i < sortFields.Length; i++)
					{
						string sortField = sortArray.GetElementAsString(i);
						// The prefix is stripped only when it is present, and the name is then
						// mapped back by UnescapeName.
						if (sortField.StartsWith(XmlFileSite.SaveToolbox(330)))
						{
							sortField = sortField.Substring(1);
						}
						sortField = DirectoryDictionary.UnescapeName(sortField);

						sortFields[i] = sortField;
					}
				}

				return sortFields;
			}

			set
			{
				// An empty field list is rejected, unlike Ascending, so S cannot be removed
				// through this setter.
				if (value == null || value.Length == 0)
				{
					throw new ArgumentNullException(XmlFileSite.SaveToolbox(285505), XmlFileSite.SaveToolbox(285526));
				}

				PdfCosArray sortArray = new PdfCosArray();

				for (int i = 0; i < value.Length; i++)
				{
					// Field names get the same prefix and EscapeName encoding as item attribute
					// keys, so a sort field names the same key that the attributes store.
					string fieldName = XmlFileSite.SaveToolbox(330) + DirectoryDictionary.EscapeName(value[i]);
					sortArray.Add(new PdfCosName(fieldName));
				}

				this.sortDictionary[PdfNames.S] = sortArray;
			}
		}
	}
}
