/*
 * Maps string names to integer values and looks them up by name. All entries live in one static
 * dictionary that Initialize builds on the first FromName call, with names taken from
 * XmlFileSite.SaveToolbox. An entry with several names is a single shared instance stored under
 * each name, and its GetName returns the first of them.
 */
using System;
using System.Collections.Generic;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Maps names to numeric values and looks them up by name.
	/// </summary>
	internal class NetworkDictionary
	{
		/// <summary>
		/// Filled on the first lookup through FromName.
		/// </summary>
		private static Dictionary<string, NetworkDictionary> valuesByName;
		private string name;
		private int value;

		private NetworkDictionary(int value, String name)
		{
			this.value = value;
			this.name = name;
		}

		private static void Initialize()
		{
			// Values 14 and 19 get no entry, so no name resolves to them.
			var networkDictionaryList = new Dictionary<string, NetworkDictionary>();
			AddEntry(0, XmlFileSite.SaveToolbox(229535), networkDictionaryList);
			AddEntry(1, new[] { XmlFileSite.SaveToolbox(229546), XmlFileSite.SaveToolbox(229565) }, networkDictionaryList);
			AddEntry(2, XmlFileSite.SaveToolbox(229535), networkDictionaryList);
			AddEntry(3, new[] { XmlFileSite.SaveToolbox(229546), XmlFileSite.SaveToolbox(229565) }, networkDictionaryList);
			AddEntry(4, new[] { XmlFileSite.SaveToolbox(229586), XmlFileSite.SaveToolbox(229605) }, networkDictionaryList);
			AddEntry(5, new[] { XmlFileSite.SaveToolbox(229626), XmlFileSite.SaveToolbox(229645) }, networkDictionaryList);
			AddEntry(6, new[] { XmlFileSite.SaveToolbox(229666), XmlFileSite.SaveToolbox(229685) }, networkDictionaryList);
			AddEntry(7, new[] { XmlFileSite.SaveToolbox(229706), XmlFileSite.SaveToolbox(229725) }, networkDictionaryList);
			AddEntry(8, new[] { XmlFileSite.SaveToolbox(229746), XmlFileSite.SaveToolbox(229765) }, networkDictionaryList);
			AddEntry(9, new[] { XmlFileSite.SaveToolbox(229786), XmlFileSite.SaveToolbox(229805) }, networkDictionaryList);
			AddEntry(10, new[] { XmlFileSite.SaveToolbox(229826), XmlFileSite.SaveToolbox(229845) }, networkDictionaryList);
			AddEntry(11, new[] { XmlFileSite.SaveToolbox(229866), XmlFileSite.SaveToolbox(229885) }, networkDictionaryList);
			AddEntry(12, new[] { XmlFileSite.SaveToolbox(229906), XmlFileSite.SaveToolbox(229927) }, networkDictionaryList);
			AddEntry(13, new[] { XmlFileSite.SaveToolbox(229950), XmlFileSite.SaveToolbox(229971) }, networkDictionaryList);
			AddEntry(15, new[] { XmlFileSite.SaveToolbox(229994), XmlFileSite.SaveToolbox(230015) }, networkDictionaryList);
			AddEntry(16, new[] { XmlFileSite.SaveToolbox(230038), XmlFileSite.SaveToolbox(230059) }, networkDictionaryList);
			AddEntry(17, new[] { XmlFileSite.SaveToolbox(230082), XmlFileSite.SaveToolbox(230103) }, networkDictionaryList);
			AddEntry(18, new[] { XmlFileSite.SaveToolbox(230126), XmlFileSite.SaveToolbox(230147) }, networkDictionaryList);
			AddEntry(20, new[] { XmlFileSite.SaveToolbox(230170), XmlFileSite.SaveToolbox(230179) }, networkDictionaryList);

			valuesByName = networkDictionaryList;
		}

		internal String GetName()
		{
			return name;
		}

		internal int GetValue()
		{
			return value;
		}

		private static void AddEntry(int value, String name, Dictionary<string, NetworkDictionary> entries)
		{
			var fieldMap = new NetworkDictionary(value, name);
			// Indexer assignment replaces any earlier entry under the same name instead of
			// throwing, so when two calls register one name, the later value wins.
			entries[name] = fieldMap;
		}

		private static void AddEntry(int value, String[] names, Dictionary<string, NetworkDictionary> entries)
		{
			// An empty names array makes names[0] throw IndexOutOfRangeException.
			NetworkDictionary first = new NetworkDictionary(value, names[0]);
			for (int i = 0; i < names.Length; i++)
			{
				entries[names[i]] = first;
			}
		}

		internal static NetworkDictionary FromName(System.String name)
		{
			// The table is built on demand and then reused; the null check is the only sign of
			// whether Initialize has run.
			if (NetworkDictionary.valuesByName == null) Initialize();
			// Unknown names give null rather than an exception; a null name makes ContainsKey
			// throw ArgumentNullException.
			if (!NetworkDictionary.valuesByName.ContainsKey(name))
			{
				return null;
			}
			return NetworkDictionary.valuesByName[name];
		}
	}
}
