/*
 * Models a PDF optional content properties dictionary: the list of all optional content groups
 * plus a default configuration whose ON, OFF and Locked arrays and Order array drive the group
 * states and the display tree. The public constructor builds a fresh dictionary whose arrays come
 * from new collections. The internal constructor wraps an existing dictionary, creating any
 * missing default-configuration entries in place. It then stamps each group's default state and
 * lock flag from array membership, and builds the display tree from the Order array.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.OptionalContent
{
	/// <summary>
	/// Represents optional content properties dictionary.
	/// </summary>
	public class PdfOptionalContentProperties
	{
		#region Members

		PdfCosDictionary propertiesDictionary;
		/// <summary>
		/// Groups taken from the properties dictionary; onGroups, offGroups and lockedGroups below
		/// wrap the ON, OFF and Locked arrays of the D sub-dictionary.
		/// </summary>
		TemplateCollection groups;
		TemplateCollection onGroups;
		TemplateCollection offGroups;
		TemplateCollection lockedGroups;
		PdfOptionalContentDisplayTree displayTree;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfOptionalContentProperties"/> class. 
		/// </summary>
		public PdfOptionalContentProperties()
		{
			propertiesDictionary = new PdfCosDictionaryContainer();
			groups = new TemplateCollection();
			propertiesDictionary[PdfNames.OCGs] = groups.CosArray;
			PdfCosDictionary defaultConfig = new PdfCosDictionary();
			defaultConfig[PdfNames.Name] = new PdfCosString(XmlFileSite.SaveToolbox(274737));
			onGroups = new TemplateCollection();
			defaultConfig[PdfNames.ON] = onGroups.CosArray;
			offGroups = new TemplateCollection();
			defaultConfig[PdfNames.OFF] = offGroups.CosArray;
			lockedGroups = new TemplateCollection();
			defaultConfig[PdfNames.Locked] = lockedGroups.CosArray;
			propertiesDictionary[PdfNames.D] = defaultConfig;
			displayTree = new PdfOptionalContentDisplayTree();
		}

		internal PdfOptionalContentProperties(PdfCosDictionary propertiesDictionary)
		{
			this.propertiesDictionary = propertiesDictionary;
			groups = new TemplateCollection(propertiesDictionary);
			PdfCosDictionary defaultConfig = propertiesDictionary[PdfNames.D] as PdfCosDictionary;
			if (defaultConfig == null)
			{
				defaultConfig = new PdfCosDictionary();
				propertiesDictionary[PdfNames.D] = defaultConfig;
			}

			// Set only when the ON array is absent, in which case every group is treated as on.
			bool allOn = false;
			PdfCosArray onArray = defaultConfig[PdfNames.ON] as PdfCosArray;
			if (onArray == null)
			{
				onArray = new PdfCosArray();
				defaultConfig[PdfNames.ON] = onArray;
				allOn = true;
			}

			onGroups = new TemplateCollection();
			onGroups.CosArray = onArray;
			PdfCosArray offArray = defaultConfig[PdfNames.OFF] as PdfCosArray;
			if (offArray == null)
			{
				offArray = new PdfCosArray();
				defaultConfig[PdfNames.OFF] = offArray;
			}

			offGroups = new TemplateCollection();
			offGroups.CosArray = offArray;
			PdfCosArray lockedArray = defaultConfig[PdfNames.Locked] as PdfCosArray;
			if (lockedArray == null)
			{
				lockedArray = new PdfCosArray();
				defaultConfig[PdfNames.Locked] = lockedArray;
			}

			lockedGroups = new TemplateCollection();
			lockedGroups.CosArray = lockedArray;
			int i;
			// The OFF check runs after the ON check, so a group listed in both arrays ends with
			// DefaultState Off, though it was also added to onGroups.
			for (i = 0; i < groups.Count; i++)
			{
				if (onArray.IndexOf(groups[i].CosDictionary) != -1 || allOn)
				{
					groups[i].DefaultState = PdfOptionalContentGroupDefaultState.On;
					onGroups.Add(groups[i]);
				}

				if (offArray.IndexOf(groups[i].CosDictionary) != -1)
				{
					groups[i].DefaultState = PdfOptionalContentGroupDefaultState.Off;
					offGroups.Add(groups[i]);
				}

				if (lockedArray.IndexOf(groups[i].CosDictionary) != -1)
				{
					groups[i].Locked = true;
					lockedGroups.Add(groups[i]);
				}
			}

			// A missing Order entry gets an empty array written back, so the display tree always
			// has an array to build from.
			PdfCosArray orderArray = defaultConfig[PdfNames.Order] as PdfCosArray;
			if (orderArray == null)
			{
				orderArray = new PdfCosArray();
				defaultConfig[PdfNames.Order] = orderArray;
			}
			
			displayTree = new PdfOptionalContentDisplayTree(orderArray, groups);
		}
		#endregion
		#region Properties

		/// <summary>
		/// Replacing the dictionary here does not rebuild the group collections or the display
		/// tree; they keep referring to the arrays read at construction.
		/// </summary>
		internal PdfCosDictionary CosDictionary
		{
			get { return propertiesDictionary; }
			set { propertiesDictionary = value; }
		}

		internal TemplateCollection OptionalContentGroups
		{
			get { return groups; }
		}

		internal TemplateCollection OnGroups
		{
			get { return onGroups; }
		}

		internal TemplateCollection OffGroups
		{
			get { return offGroups; }
		}

		internal TemplateCollection LockedGroups
		{
			get { return lockedGroups; }
		}

		/// <summary>
		/// Gets optional content group display tree.
		/// </summary>
		public PdfOptionalContentDisplayTree DisplayTree
		{
			get { return displayTree; }
		}
		#endregion
	}
}
