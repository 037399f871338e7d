/*
 * Reads an XML stream into a flat list of name and value pairs. TreeNodeResolver parses the
 * stream. XfaTemplateReader then takes an optional root attribute and walks the field nodes
 * recursively into a tree, which Flatten turns into leaf entries whose names join each ancestor's
 * name with a separator string. XfaDocument keeps the resulting Fields and RootAttribute. Fields
 * stays null when the fields node is absent.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Forms;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// A group node has Children set, while a leaf node carries Value, which is empty when no value
	/// node was found.
	/// </summary>
	internal class XfaFieldValue
	{
		private string name;
		private string value;

		private XfaFieldValueCollection children;

		internal XfaFieldValue(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		public string Name
		{
			get
			{
				return name;
			}

			internal set
			{
				name = value;
			}
		}

		public string Value
		{
			get
			{
				return value;
			}

			internal set
			{
				this.value = value;
			}
		}

		internal XfaFieldValueCollection Children
		{
			get
			{
				return children;
			}

			set
			{
				children = value;
			}
		}
	}

	internal sealed class XfaFieldValueCollection : List<XfaFieldValue>
	{
		internal XfaFieldValueCollection(XfaDocument owner)
			: base()
		{
		}
	}

	internal class XfaDocument
	{
		private string path;
		private string rootAttribute;

		private XfaFieldValueCollection fields;

		private bool committed = true;

		internal XfaDocument()
		{
			path = "";
		}

		internal XfaDocument(Stream stream)
		{
			path = "";

			Parse(stream);
		}

		internal string Path
		{
			get
			{
				return path;
			}

			set
			{
				path = value;
			}
		}

		internal string RootAttribute
		{
			get
			{
				return rootAttribute;
			}
		}

		internal XfaFieldValueCollection Fields
		{
			get
			{
				return fields;
			}
		}

		internal static XfaDocument Load(Stream stream)
		{
			return Load("", stream);
		}

		/// <summary>
		/// The stream is disposed after parsing, even when parsing throws, whenever path is
		/// non-null; this includes the empty path passed by Load(stream).
		/// </summary>
		internal static XfaDocument Load(string path, Stream stream)
		{
			XfaDocument document = new XfaDocument();

			try
			{
				document.Parse(stream);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (path != null)
				{
					stream.Dispose();
				}
			}

			return document;
		}

		public void Commit()
		{
			Commit(true);
		}

		protected void Commit(bool force)
		{
			if (!committed && path != "")
			{
				committed = true;
			}
		}

		/// <summary>
		/// Each call replaces the Fields and RootAttribute taken from an earlier parse.
		/// </summary>
		protected void Parse(Stream stream)
		{
			TreeNodeResolver parser = new TreeNodeResolver();
			parser.Load(stream);

			XfaTemplateReader builder = new XfaTemplateReader(parser);
			builder.Read();

			fields = builder.Fields;
			rootAttribute = builder.RootAttribute;

			parser = null;
		}
	}

	internal class XfaTemplateReader
	{
		private TreeNodeResolver parser;

		private XfaFieldValueCollection fields;
		private string rootAttribute;

		internal XfaTemplateReader(TreeNodeResolver parser)
		{
			this.parser = parser;
		}

		internal XfaFieldValueCollection Fields
		{
			get
			{
				return fields;
			}
		}

		internal string RootAttribute
		{
			get
			{
				return rootAttribute;
			}
		}

		internal void Read()
		{
			XmlTreeNode root = parser.Root;

			// RootAttribute stays null unless both the node and a non-null attribute are present,
			// and the value is trimmed.
			XmlTreeNode attributeNode = root.SelectNode(new string[] { XmlFileSite.SaveToolbox(3209) });

			Deployment attribute = new Deployment(XmlFileSite.SaveToolbox(226211));

			if (attributeNode != null && attributeNode.Attributes.TryGetValue(attribute, out string attributeValue) && attributeValue != null)
			{
				rootAttribute = attributeValue.Trim();
			}

			XmlTreeNode fieldsNode = root.SelectNode(new string[] { XmlFileSite.SaveToolbox(225968) });

			if (fieldsNode != null)
			{
				fields = ReadFields(fieldsNode.Children);
			}
		}

		private XfaFieldValueCollection ReadFields(List<XmlTreeNode> nodes)
		{
			XfaFieldValueCollection childStubs = ReadFieldTree(nodes);
			childStubs = Flatten(childStubs);

			return childStubs;
		}

		/// <summary>
		/// Nodes whose trimmed name attribute is missing or empty are skipped together with their
		/// whole subtree. A named node with matching child nodes becomes a group, and otherwise
		/// takes its value from the text of the leaf node.
		/// </summary>
		private XfaFieldValueCollection ReadFieldTree(List<XmlTreeNode> nodes)
		{
			XfaFieldValueCollection childStubs = new XfaFieldValueCollection(null);
			Deployment nameAttribute = new Deployment(XmlFileSite.SaveToolbox(211717));

			for (int i = 0; i < nodes.Count; i++)
			{
				string name = "";
				string value = "";

				XmlTreeNode node = nodes[i];

				if (node.Attributes.TryGetValue(nameAttribute, out string nameValue) && nameValue != null)
				{
					name = nameValue.Trim();
				}

				if (name.Length > 0)
				{
					XfaFieldValue stub = new XfaFieldValue(name, value);
					childStubs.Add(stub);

					List<XmlTreeNode> children = node.SelectNodes(new string[] { XmlFileSite.SaveToolbox(226261) });

					if (children.Count > 0)
					{
						stub.Children = ReadFieldTree(children);
					}
					else
					{
						XmlTreeNode leafNode = node.SelectNode(new string[] { XmlFileSite.SaveToolbox(226272) });

						if (leafNode != null)
						{
							stub.Value = leafNode.Text;
						}
					}
				}
			}

			return childStubs;
		}

		/// <summary>
		/// Returns a new collection holding only leaves, in depth-first document order, and leaves
		/// the tree unchanged.
		/// </summary>
		private XfaFieldValueCollection Flatten(XfaFieldValueCollection stubs)
		{
			XfaFieldValueCollection newStubs = new XfaFieldValueCollection(null);

			for (int i = 0; i < stubs.Count; i++)
			{
				FlattenField(newStubs, stubs[i].Name, stubs[i]);
			}

			return newStubs;
		}

		/// <summary>
		/// A group "a" with child "b" yields a single entry named "a", then the separator, then
		/// "b". Entries with the same name are kept as separate entries.
		/// </summary>
		private void FlattenField(XfaFieldValueCollection target, string fullName, XfaFieldValue stub)
		{
			if (stub.Children != null && stub.Children.Count > 0)
			{
				for (int i = 0; i < stub.Children.Count; i++)
				{
					FlattenField(target, fullName + XmlFileSite.SaveToolbox(145939) + stub.Children[i].Name, stub.Children[i]);
				}
			}
			else
			{
				XfaFieldValue flatStub = new XfaFieldValue(fullName, stub.Value);
				target.Add(flatStub);
			}
		}
	}
}
