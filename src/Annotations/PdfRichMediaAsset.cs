/*
 * Exposes rich-media assets as a list of named embedded files while keeping a PDF name-tree-style
 * Names array in step with it. Each PdfRichMediaAsset wraps a file specification whose embedded
 * file carries the raw bytes. The collection stores every asset as a key/value pair in the Names
 * array of its owning dictionary: a string name at even index 2i and the file specification
 * dictionary at 2i+1. Its overridden insert, set, remove and clear methods edit that array
 * together with the list.
 */
using System;
using System.Collections.ObjectModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{

	public class PdfRichMediaAsset
	{
		private PdfCosFileSpecification fileSpecification;

		private string assetName;

		/// <summary>
		/// Builds the full specification, embedded-file dictionary and embedded-file chain up
		/// front, so AssetData can be read or written without null checks.
		/// </summary>
		public PdfRichMediaAsset()
		{
			fileSpecification = new PdfCosFileSpecification();
			fileSpecification.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
			fileSpecification.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();
		}

		/// <summary>
		/// Chains to the parameterless constructor first so the embedded-file chain exists before
		/// AssetData is assigned.
		/// </summary>
		public PdfRichMediaAsset(string assetName, byte[] assetData) : this()
		{
			this.assetName = assetName;
			AssetData = assetData;
		}

		/// <summary>
		/// Wraps an existing file specification dictionary as loaded and adds no embedded-file
		/// objects.
		/// </summary>
		internal PdfRichMediaAsset(string assetName, PdfCosDictionary assetDictionary)
		{
			this.assetName = assetName;
			this.fileSpecification = new PdfCosFileSpecification(assetDictionary);
		}

		internal PdfCosFileSpecification FileSpecification
		{
			get { return fileSpecification; }
			set { fileSpecification = value; }
		}

		public string AssetName
		{
			get { return assetName; }
			set { assetName = value; }
		}

		public byte[] AssetData
		{
			get { return fileSpecification.EmbeddedFiles.EmbeddedFile.Data; }
			set 
			{ 
				// A null byte array is rejected with ArgumentNullException; any non-null array,
				// including an empty one, is stored.
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				fileSpecification.EmbeddedFiles.EmbeddedFile.Data = value; 
			}
		}
	}

	public class PdfRichMediaAssetCollection : Collection<PdfRichMediaAsset>
	{
		private PdfCosDictionary assetsDictionary;

		internal PdfRichMediaAssetCollection()
		{
			assetsDictionary = new PdfCosDictionaryContainer();
			assetsDictionary[PdfNames.Names] = new PdfCosArray();
		}

		/// <summary>
		/// Rebuilds the list from an existing Names array, creating and attaching an empty array
		/// when the key is absent or not an array. Entries are read in pairs: a length of 5 gives 2
		/// pairs, and the fifth element is ignored.
		/// </summary>
		internal PdfRichMediaAssetCollection(PdfCosDictionary assetsDictionary)
		{
			this.assetsDictionary = assetsDictionary;
			var names = assetsDictionary[PdfNames.Names] as PdfCosArray;
			if (names == null)
			{
				names = new PdfCosArray();
				assetsDictionary[PdfNames.Names] = names;
			}
			int count = 0;
			for (int i = 0; i < (names.Length / 2); i++)
			{
				var itemKey = names[2 * i] as PdfCosString;
				// A pair is skipped when its key is not a string or its value is not a dictionary;
				// count advances only for kept pairs.
				if (itemKey != null)
				{
					var itemValue = names[(2 * i) + 1] as PdfCosDictionary;
					if (itemValue != null)
					{
						var newItem = new PdfRichMediaAsset(itemKey.Value, itemValue);
						// The base insert is called directly because the override would find this
						// dictionary already in the Names array and add nothing to the list.
						base.InsertItem(count++, newItem);
					}
				}
			}
		}

		internal PdfCosDictionary CosDictionary
		{
			get
			{
				return assetsDictionary;
			}
		}

		protected override void InsertItem(int index, PdfRichMediaAsset newItem)
		{
			var names = assetsDictionary[PdfNames.Names] as PdfCosArray;
			// The asset's dictionary is looked up in the array first; if it is already present,
			// the call does nothing, so the same asset cannot appear twice. Index 1 becomes array
			// positions 2 (name) and 3 (dictionary).
			if (names.IndexOf(newItem.FileSpecification.CosDictionary) == -1)
			{
				names.Insert(2 * index, new PdfCosString(newItem.AssetName));
				names.Insert((2 * index) + 1, newItem.FileSpecification.CosDictionary);
				base.InsertItem(index, newItem);
			}
		}

		protected override void SetItem(int index, PdfRichMediaAsset newItem)
		{
			var names = assetsDictionary[PdfNames.Names] as PdfCosArray;
			// As with insert, a dictionary already in the array, even at this same index, leaves
			// both the array and the list unchanged.
			if (names.IndexOf(newItem.FileSpecification.CosDictionary) == -1)
			{
				names[2 * index] = new PdfCosString(newItem.AssetName);
				names[(2 * index) + 1] = newItem.FileSpecification.CosDictionary;
				base.SetItem(index, newItem);
			}
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			var names = assetsDictionary[PdfNames.Names] as PdfCosArray;
			// The value at 2i+1 is removed before the key at 2i, so the key's position is not
			// shifted. For index 1, position 3 is removed first and then position 2.
			names.RemoveAt((2 * index) + 1);
			names.RemoveAt(2 * index);
		}

		protected override void ClearItems()
		{
			var names = assetsDictionary[PdfNames.Names] as PdfCosArray;
			names.Clear();
			base.ClearItems();
		}
	}

}
