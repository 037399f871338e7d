/*
 * Manages a document's interactive form by wrapping the catalog's AcroForm dictionary and keeping
 * a field collection in step with the field dictionaries under its Fields array.
 * InitializeFormObjects rebuilds that collection from the Fields tree and ties each widget to the
 * page whose annotation array holds it. AddField and UpdateAcroForm splice field dictionaries into
 * and out of the tree. Import looks fields up by full name in the collection, so names not in the
 * collection are skipped, while export walks the COS tree itself and writes FDF, XFDF or XML.
 * Flattening processes every page and then swaps in an empty AcroForm.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Actions;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	public class PdfForm
	{
		
		#region Private Fields

		/// <summary>
		/// Held only in this field; it is not kept in step with the dictionary entry that the
		/// public NeedAppearances property reads and writes.
		/// </summary>
		bool m_NeedAppearances;
		Dictionary<string, object> m_Resources;
		/// <summary>
		/// Live AcroForm dictionary; tree edits, import lookups after initialization and all
		/// exports go through its Fields array, and DestroyFormObjects replaces it wholesale.
		/// </summary>
		PdfCosDictionary m_AcroFormDictionary;
		PdfFixedDocument m_Document;
		PdfFieldCollection m_Fields;
		PdfCalculatedFieldCollection m_CalculatedFields;
		
		#endregion
		
		#region Constructor

		/// <summary>
		/// When the catalog has no AcroForm entry, or the entry is not a dictionary, a new one with
		/// an empty Fields array is created and stored back in the catalog, so later code can read
		/// Fields as an array.
		/// </summary>
		internal PdfForm (PdfFixedDocument document, PdfCosDictionary documentCatalogDictionary)
		{	
			m_Document = document;
			
			m_AcroFormDictionary = documentCatalogDictionary[PdfNames.AcroForm] as PdfCosDictionary;

			if (m_AcroFormDictionary == null)
			{
				m_AcroFormDictionary = new PdfCosDictionaryContainer();
				m_AcroFormDictionary[PdfNames.Fields] = new PdfCosArray();
				
				documentCatalogDictionary[PdfNames.AcroForm] = m_AcroFormDictionary;
			}

			// Built after m_AcroFormDictionary is set, because both collections receive this form.
			m_Fields = new PdfFieldCollection(this);
			m_CalculatedFields = new PdfCalculatedFieldCollection(this);
			
			m_Resources = new Dictionary<string, object>();
		}
		
		#endregion
		
		#region Internal Properties

		internal bool NeedAppearancesFlag
		{
			get
			{
				return m_NeedAppearances;
			}
			set
			{
				m_NeedAppearances = value;
			}
		}		
		
		internal Dictionary<string, object> Resources
		{
			get
			{
				return m_Resources;
			}
			set
			{
				m_Resources = value;
			}
		}
		
		internal PdfCosDictionary AcroFormDictionary
		{
			get
			{
				return m_AcroFormDictionary;
			}
			set
			{
				m_AcroFormDictionary = value;
			}
		}
		
		internal PdfFixedDocument Document
		{
			get
			{
				return m_Document;
			}
		}
		
		#endregion
		
		#region Public Properties

		public PdfFieldCollection Fields
		{
			get
			{
				return m_Fields;
			}
		}
		
		public PdfCalculatedFieldCollection CalculatedFields
		{
			get
			{
				return m_CalculatedFields;
			}
		}
		
		public bool NeedAppearances
		{
			get
			{
				// Returns false when the entry is absent.
				return m_AcroFormDictionary.GetBooleanOrDefault(XmlFileSite.SaveToolbox(180971), false);
			}
			set
			{
				// Always writes an explicit boolean entry, including for false.
				m_AcroFormDictionary[PdfNames.NeedAppearances] = new PdfCosBoolean(value);
			}
		}
		#endregion
		
		#region Internal Methods

		/// <summary>
		/// A duplicate full name merges instead of adding a second field: the new field's widgets
		/// are moved into the existing field. Otherwise the new field's DictionaryPath is matched
		/// level by level against the tree, starting at the top-level Fields array. Example: the
		/// tree holds a with kid b, and the path is a, c. The name a matches at the top, so the
		/// search moves to a's Kids. c is not found there, so it gets Parent a and is appended to
		/// a's Kids.
		/// </summary>
		internal void AddField (PdfField field, string fieldName)
		{
			if (m_Fields[fieldName] != null)
			{
				PdfField existingField = m_Fields[fieldName];
				
				existingField.SplitMergedWidget();
				field.SplitMergedWidget();

				for (int i = 0; i < field.Widgets.Count; i++)
				{
					field.Widgets[i].Field = null;
					existingField.Widgets.Add(field.Widgets[i]);
				}
			}
			else
			{
				PdfCosDictionary parent = null;
				
				PdfCosArray fields = m_AcroFormDictionary[PdfNames.Fields] as PdfCosArray;

				List<PdfCosDictionary> nodes = field.DictionaryPath;
				
				// The tree is left unchanged when the first path node is already a top-level
				// field.
				if (fields.IndexOf(nodes[0]) == -1)
				{
					for (int i = 0; i < nodes.Count; ++i)
					{
						bool found = false;
						// Names are compared using the string under this key, defaulting to empty,
						// so two unnamed nodes count as a match.
						string fullName = nodes[i].GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
						
						for (int j = 0; j < fields.Length; ++j)
						{
							PdfCosDictionary currentParent = fields[j] as PdfCosDictionary;
							string currentFullName = currentParent.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
							
							if (currentFullName == fullName)
							{
								found = true;
								parent = currentParent;
								fields = parent [PdfNames.Kids] as PdfCosArray;
								break;
							}
						}

						if (found)
						{
							// Only when every path node matched does the last node hand its Kids
							// over to the matched tree node.
							if (i + 1 == nodes.Count)
							{
								MenuProvider.GetWidgetDictionary(parent);
								
								MenuProvider.GetWidgetDictionary(nodes[i]);
								
								PdfCosArray parentKids = parent[PdfNames.Kids] as PdfCosArray;
								PdfCosArray fieldKids =  nodes[i][PdfNames.Kids] as PdfCosArray;
								
								for (int j = 0; j < fieldKids.Length; ++j)
								{
									PdfCosDictionary kidField = fieldKids[j] as PdfCosDictionary;
									parentKids.Add(kidField);
									
									// Each moved kid's Parent is repointed so an upward walk, as
									// in UpdateAcroForm, reaches the node that now holds it.
									kidField[PdfNames.Parent] = parent;
								}
							}
						}
						else
						{
							if (parent != null)
							{
								nodes[i][PdfNames.Parent] = parent;
							}
							else
							{
								nodes[i][PdfNames.Parent] = null;
							}
							
							fields.Add(nodes[i]);
							
							// Stops at the first unmatched level, so deeper path nodes are not
							// visited.
							return;
						}
						
					}
				}
			}
		}
		
		/// <summary>
		/// Detaches a field's dictionary and prunes ancestors left with empty Kids. Example: a has
		/// kids b and x, and b's only kid is the field. The field leaves b, b's Kids become empty,
		/// so b leaves a. Because a still holds x, the walk stops and Fields is untouched.
		/// </summary>
		internal void UpdateAcroForm (PdfField field)
		{
			PdfCosDictionary dic = field.FieldDictionary;
			
			PdfCosDictionary parent = dic[PdfNames.Parent] as PdfCosDictionary;

			while (parent != null)
			{
				PdfCosArray kids = parent[PdfNames.Kids] as PdfCosArray;
				
				// After InitializeFormObjects, a top-level field's Parent is the AcroForm
				// dictionary, which has no Kids array. The walk therefore ends here, and the
				// dictionary is removed from Fields below.
				if (kids == null)
				{
					break;
				}
				
				dic[PdfNames.Parent] = null;
				kids.Remove(dic);
	
				if (kids.Length > 0)
				{
					dic = null;
					break;
				}
				else
				{
					dic = parent;
					parent = dic[PdfNames.Parent] as PdfCosDictionary;
				}
			}
			
			// dic is null only when a non-empty Kids array ended the walk. Otherwise the last
			// detached dictionary is removed from the top-level Fields array.
			if (dic != null)
			{
				PdfCosArray fields = AcroFormDictionary[PdfNames.Fields] as PdfCosArray;
				
				fields.Remove(dic);
			}
		}
		
		/// <summary>
		/// The order matters: the collection is cleared, top-level Parent links are set, terminal
		/// fields are collected, widgets are resolved to pages, and finally modified flags are
		/// cleared.
		/// </summary>
		internal void InitializeFormObjects()
		{
			if (m_AcroFormDictionary == null)
			{
				return;
			}
			
			m_Fields.Clear();
			
			PdfCosArray fields = m_AcroFormDictionary[PdfNames.Fields] as PdfCosArray;
			
			for (int i = 0; i < fields.Length; ++i)
			{
				PdfCosDictionary dict = fields[i] as PdfCosDictionary;
				
				// Top-level fields with no Parent get the AcroForm dictionary as their parent.
				// This happens before MenuProvider.AddTerminalFields reads the tree.
				if (dict != null && dict[PdfNames.Parent] == null)
				{
					dict[PdfNames.Parent] = m_AcroFormDictionary;

					// Resetting the flag right after the Parent assignment keeps that link alone
					// from leaving the dictionary flagged as modified.
					dict.IsModified = false;
				}
			}
			
			if (fields != null)
			{
				MenuProvider.AddTerminalFields(fields, m_Fields);
			}
			
			// resolve widgets to pages
			for (int i = 0; i < m_Fields.Count; i++)
			{
				PdfField field = m_Fields[i];

				field.Form = this;
				
				for(int j = 0 ; j < field.Widgets.Count; j++)
				{
					int widgetPageIndex = -1;
					
					// This is a linear search over all pages for each widget, and the first page
					// whose annotation array holds the widget wins. A widget found on no page gets
					// no Page, and its field is not added to any page's Fields for it.
					for(int k = 0; k < m_Document.Pages.Count; k++)
					{
						PdfCosDictionary pageContentsDic = m_Document.Pages[k].ContentStreamContainer;
						PdfCosArray pageAnnotaitons = pageContentsDic[PdfNames.Annots] as PdfCosArray;
						
						if (pageAnnotaitons != null)
						{
							if (pageAnnotaitons.IndexOf(field.Widgets[j].AddPackage) != -1)
							{
								widgetPageIndex = k;
								break;
							}
						}
					}
					
					if (widgetPageIndex >= 0)
					{
						m_Document.Pages[widgetPageIndex].Fields.AddToList(field);
						field.Widgets[j].Page = m_Document.Pages[widgetPageIndex];
					}
				}
			}
			
			// The tree is re-read and its flags cleared, so a freshly loaded form does not appear
			// modified.
			fields = m_AcroFormDictionary[PdfNames.Fields] as PdfCosArray;
			
			SetAnnotationOutlines(fields, false);
		}
		
		/// <summary>
		/// Empties the collection and stores a fresh AcroForm with an empty Fields array in
		/// ListResource. After this, the previous dictionary is no longer referenced from that
		/// entry.
		/// </summary>
		internal void DestroyFormObjects()
		{
			m_Fields.Clear();
			
			m_AcroFormDictionary = new PdfCosDictionaryContainer();
			m_AcroFormDictionary[PdfNames.Fields] = new PdfCosArray();
			
			m_Document.NativeFile.ListResource[PdfNames.AcroForm] = m_AcroFormDictionary;
		}
		
		/// <summary>
		/// Sets the IsModified flag recursively on fields, their kids, their appearance
		/// dictionaries and the normal appearance.
		/// </summary>
		internal void SetAnnotationOutlines(PdfCosArray fields, bool InsertOutline)
		{
			for (int i = 0; i < fields.Length; ++i)
			{
				PdfCosDictionary field = fields[i] as PdfCosDictionary;

				if (field != null)
				{
					field.IsModified = InsertOutline;

					PdfCosArray kids = field[PdfNames.Kids] as PdfCosArray;
					if (kids != null)
					{
						SetAnnotationOutlines(kids, InsertOutline);
					}

					// For this entry, only SetModified is applied to the dictionary itself. Its N
					// entry gets both IsModified and SetModified.
					PdfCosDictionary ap = field[PdfNames.AP] as PdfCosDictionary;
					if (ap != null)
					{
						ap.SetModified(InsertOutline);
						
						PdfCosDictionary n = ap[PdfNames.N] as PdfCosDictionary;
						if (n != null)
						{
							n.IsModified = InsertOutline;
							n.SetModified(InsertOutline);
						}
					}
				}
			}
		}
		
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Each format is checked in its own if statement, so a value matching none of them imports
		/// nothing.
		/// </summary>
		public void ImportData(System.IO.Stream stream, PdfFormDataFormat dataFormat)
		{	
			if (dataFormat == PdfFormDataFormat.FDF)
			{
				ActivatorStream fdfDocument = ActivatorStream.Load(stream);
				
				SetFDFValues(fdfDocument);
			}
			if (dataFormat == PdfFormDataFormat.XFDF)
			{
				XfaDocument xfdfDocument = XfaDocument.Load(stream);
				
				SetXFDFValues(xfdfDocument);
			}
			if (dataFormat == PdfFormDataFormat.XML)
			{
				LoadXmlData(stream);
			}
		}

		/// <summary>
		/// Fields are matched by FullName, and unknown names are ignored. An exception from one
		/// field's import is caught, so the remaining fields still import.
		/// </summary>
		internal void SetFDFValues(ActivatorStream fdfDocument)
		{
			for (int i = 0; i < fdfDocument.Fields.Count; ++i)
			{
				StubManager fdfField = fdfDocument.Fields[i];
				
				PdfField field = m_Fields[fdfField.FullName];
				
				if (field != null)
				{
					try
					{
						field.ImportFdfField(fdfField);
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// A null Fields collection imports nothing. Matching uses each entry's Name.
		/// </summary>
		internal void SetXFDFValues(XfaDocument xfdfDocument)
		{
			XfaFieldValueCollection fields = xfdfDocument.Fields;

			if (fields != null)
			{
				for (int i = 0; i < fields.Count; ++i)
				{
					PdfField field = m_Fields[fields[i].Name];

					if (field != null)
					{
						try
						{
							field.ImportXfdfField(fields[i]);
						}
						catch
						{
						}
					}
				}
			}
		}

		private void LoadXmlData (System.IO.Stream stream)
		{
			TreeNodeResolver xmlDocument = new TreeNodeResolver();
			xmlDocument.Load(stream);
			
			// The root must carry the same element name that ExportXmlData writes as its root.
			// Otherwise ArgumentException is thrown.
			if (xmlDocument.Root.Name.Name != XmlFileSite.SaveToolbox(225968))
			{
				throw new ArgumentException(XmlFileSite.SaveToolbox(225981));
			}
			
			LoadXmlNodes(xmlDocument.Root.Children);
		}

		/// <summary>
		/// Every node, inner ones included, is tried as a field. Its full name comes from its
		/// ancestors, not from the node itself. Example: root &gt; a &gt; b, with the node under b.
		/// First fullName becomes b. Then the separator is prepended and a goes in front, giving a,
		/// separator, b. The walk stops at the first ancestor carrying the root name. An ancestor's
		/// attribute value, as written by GenXmlField, replaces its element name when that value is
		/// non-empty.
		/// </summary>
		void LoadXmlNodes (List<XmlTreeNode> xmlNodes)
		{
			Deployment xmlFullNameAttr = new Deployment(XmlFileSite.SaveToolbox(226056));
						
			for (int i = 0; i < xmlNodes.Count; ++i)
			{
				string value = xmlNodes[i].Text;
				
				XmlTreeNode currNode = xmlNodes[i].Parent;
				string fullName = "";
				
				while (currNode.Name.Name != XmlFileSite.SaveToolbox(225968))
				{
					if (fullName.Length > 0)
					{
						fullName = XmlFileSite.SaveToolbox(145939) + fullName;
					}
					
					if (currNode.Attributes.TryGetValue(xmlFullNameAttr, out string attributeValue) && attributeValue != null && attributeValue != "")
					{
						fullName = attributeValue + fullName;
					}
					else
					{
						fullName = currNode.Name.Name + fullName;
					}
					
					currNode = currNode.Parent;
				}
				
				PdfField field = m_Fields[fullName];
				
				if (field != null)
				{
					try
					{
						field.ImportXmlValue(value);
					}
					catch
					{
					}
				}
				
				// Children are handled after the node itself, so the walk is depth-first.
				if (xmlNodes[i].Children != null)
				{
					LoadXmlNodes(xmlNodes[i].Children);
				}
			}
		}
		
		/// <summary>
		/// pdfFileName is used only by the FDF and XFDF writers, and a format matching no branch
		/// writes nothing.
		/// </summary>
		public void ExportData (System.IO.Stream stream, PdfFormDataFormat format, string pdfFileName)
		{
			if (format == PdfFormDataFormat.FDF)
			{
				ExportFdfData(stream, pdfFileName);
			}
			if (format == PdfFormDataFormat.XFDF)
			{
				ExportXfdfData(stream, pdfFileName);
			}
			if (format == PdfFormDataFormat.XML)
			{
				ExportXmlData(stream);
			}
		}

		/// <summary>
		/// Writes a header string, one catalog object numbered 1, and a trailing string. The
		/// catalog's Fields array is built by GenFDFField from each top-level field.
		/// </summary>
		private void ExportFdfData(System.IO.Stream stream, string fileName)
		{
			MenuItemConverter fileWriter = new MenuItemConverter(0, stream, new RegistryTable(), false);
			
			TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(226083));
	
			PdfCosDictionaryContainer catalogDictionary = new PdfCosDictionaryContainer();
			catalogDictionary.DisableAction(fileWriter, 1L);

			PdfCosDictionary fdfRootDictionary = new PdfCosDictionary();
			fdfRootDictionary[PdfNames.F] = new PdfCosString(fileName);
			catalogDictionary[PdfNames.FDF] = fdfRootDictionary;
			
			PdfCosArray ids = new PdfCosArray();

			QueueSite idElem = new QueueSite(VectorDictionary.FormatBytes(m_Document.ID));

			// The same formatted document ID object fills both ID entries.
			ids.Add(idElem);
			ids.Add(idElem);
			
			fdfRootDictionary[PdfNames.ID] = ids;


			PdfCosArray fdfFields = new PdfCosArray();
			fdfRootDictionary[PdfNames.Fields] = fdfFields;

			PdfCosArray fields = m_AcroFormDictionary[PdfNames.Fields] as PdfCosArray;
			
			if (fields != null)
			{
				for (int i = 0; i < fields.Length; ++i)
				{
					PdfCosDictionary field = fields[i] as PdfCosDictionary;
					
					GenFDFField(fdfFields, field);
				}
			}
			
			catalogDictionary.Write(fileWriter, 1L);

			TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(226102));
			stream.Flush();
		}

		/// <summary>
		/// Only dictionaries with a T entry are written; an unnamed node is dropped together with
		/// its whole subtree. Kids are recursed into a new Kids array, and V is set only when
		/// present.
		/// </summary>
		private void GenFDFField(PdfCosArray fdfFields, PdfCosDictionary cosField)
		{
			PdfCosObject partialName = cosField[PdfNames.T];
			
			if (partialName != null)
			{
				PdfCosDictionary fdfField = new PdfCosDictionary();
				fdfField[PdfNames.T] = partialName;

				PdfCosArray fields = cosField[PdfNames.Kids] as PdfCosArray;
				
				if (fields != null)
				{
					PdfCosArray kids = new PdfCosArray();
					fdfField[PdfNames.Kids] = kids;
					
					for (int i = 0; i < fields.Length; ++i)
					{
						PdfCosDictionary field = fields[i] as PdfCosDictionary;
						
						GenFDFField(kids, field);
					}
				}

				if (cosField[PdfNames.V] != null)
				{
					fdfField[PdfNames.V] = cosField[PdfNames.V];
				}
				
				fdfFields.Add(fdfField);
			}
		}

		private void ExportXfdfData (System.IO.Stream stream, string fileName)
		{
			System.Xml.XmlWriterSettings writerSettings = new System.Xml.XmlWriterSettings();

			writerSettings.Encoding = System.Text.Encoding.UTF8;

			System.Xml.XmlWriter xfdf = System.Xml.XmlWriter.Create(stream, writerSettings);
			
			xfdf.WriteStartDocument();
			
			xfdf.WriteStartElement(XmlFileSite.SaveToolbox(226151));
			xfdf.WriteAttributeString(XmlFileSite.SaveToolbox(211663), XmlFileSite.SaveToolbox(226160));
			
			xfdf.WriteStartElement(XmlFileSite.SaveToolbox(3209));
			xfdf.WriteAttributeString(XmlFileSite.SaveToolbox(226211), fileName);
			xfdf.WriteEndElement();
			
			xfdf.WriteStartElement(XmlFileSite.SaveToolbox(226220));
			
			string documentId = VectorDictionary.FormatBytes(m_Document.ID);
			// The first and last characters of the formatted ID are dropped, and both attributes
			// below get this same value.
			documentId = documentId.Substring(1, documentId.Length - 2);

			xfdf.WriteAttributeString(XmlFileSite.SaveToolbox(226227), documentId);
			xfdf.WriteAttributeString(XmlFileSite.SaveToolbox(226244), documentId);
					
			xfdf.WriteEndElement();
			
			xfdf.WriteStartElement(XmlFileSite.SaveToolbox(225968));
			
			PdfCosArray fields = m_AcroFormDictionary[PdfNames.Fields] as PdfCosArray;
		
			if (fields != null)
			{
				for (int i = 0; i < fields.Length; ++i)
				{
					PdfCosDictionary field = fields[i] as PdfCosDictionary;
					
					GenXFDFField(xfdf, field);
				}
			}
			
			// These two end elements close the fields element and the root.
			xfdf.WriteEndElement();
			xfdf.WriteEndElement();
			
			xfdf.Flush();
		}
		
		/// <summary>
		/// A node is written when it has a name or a Kids array, so an unnamed parent appears with
		/// an empty name attribute. Its kids are nested inside it, and its value element follows
		/// them. When the value starts with the prefix string, that first character is removed and
		/// the rest is passed through UnescapeName.
		/// </summary>
		private void GenXFDFField(System.Xml.XmlWriter xfdf, PdfCosDictionary cosField)
		{
			string partialName = cosField.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
			string value = cosField.GetStringOrDefault(XmlFileSite.SaveToolbox(168), "");
			PdfCosArray fields = cosField[PdfNames.Kids] as PdfCosArray;
			
			if (partialName != "" || fields != null)
			{
				xfdf.WriteStartElement(XmlFileSite.SaveToolbox(226261));
				xfdf.WriteAttributeString(XmlFileSite.SaveToolbox(211717), partialName);
				
				if (fields != null)
				{
					for (int i = 0; i < fields.Length; ++i)
					{
						PdfCosDictionary field = fields[i] as PdfCosDictionary;
						
						GenXFDFField(xfdf, field);
					}
				}
				
				if (value != "")
				{
					xfdf.WriteStartElement(XmlFileSite.SaveToolbox(226272));
					
					if (value.StartsWith(XmlFileSite.SaveToolbox(330)))
					{
						value = value.Substring(1);
						value = DirectoryDictionary.UnescapeName(value);
					}
					
					xfdf.WriteString(value);
					xfdf.WriteEndElement();
				}
				
				xfdf.WriteEndElement();
			}
		}
		
		private void ExportXmlData (System.IO.Stream stream)
		{
			System.Xml.XmlWriterSettings writerSettings = new System.Xml.XmlWriterSettings();
			
			writerSettings.Encoding = System.Text.Encoding.UTF8;
			
			System.Xml.XmlWriter xml = System.Xml.XmlWriter.Create(stream, writerSettings);
			
			xml.WriteStartDocument();
			
			xml.WriteStartElement(XmlFileSite.SaveToolbox(225968));
			
			PdfCosArray fields = m_AcroFormDictionary[PdfNames.Fields] as PdfCosArray;
		
			if (fields != null)
			{
				for (int i = 0; i < fields.Length; ++i)
				{
					PdfCosDictionary field = fields[i] as PdfCosDictionary;
					
					GenXmlField(xml, field);
				}
			}

			xml.WriteEndElement();
			
			xml.Flush();
		}

		/// <summary>
		/// Unlike the XFDF writer, unnamed nodes are skipped together with their kids. A value is
		/// written as text directly inside the element, after any kid elements.
		/// </summary>
		void GenXmlField (System.Xml.XmlWriter xml, PdfCosDictionary cosField)
		{
			string partialName = cosField.GetStringOrDefault(XmlFileSite.SaveToolbox(198), "");
			string value = cosField.GetStringOrDefault(XmlFileSite.SaveToolbox(168), "");
			PdfCosArray fields = cosField[PdfNames.Kids] as PdfCosArray;
			
			if (partialName != "")
			{
				// A name that is not a valid XML element name, such as one starting with a digit,
				// is written as an attribute on a generic element instead. LoadXmlNodes reads that
				// attribute back.
				if (char.IsDigit(partialName[0]) || System.Xml.XmlConvert.EncodeLocalName(partialName) != partialName)
				{
					xml.WriteStartElement(XmlFileSite.SaveToolbox(226261));
					xml.WriteAttributeString(XmlFileSite.SaveToolbox(226056), partialName);
				}
				else
				{
					xml.WriteStartElement(partialName);
				}
				
				if (fields != null)
				{
					for (int i = 0; i < fields.Length; ++i)
					{
						PdfCosDictionary field = fields[i] as PdfCosDictionary;
						
						GenXmlField(xml, field);
					}
				}
				
				if (value != "")
				{
					if (value.StartsWith(XmlFileSite.SaveToolbox(330)))
					{
						value = value.Substring(1);
						value = DirectoryDictionary.UnescapeName(value);
					}
					
					xml.WriteString(value);
				}
				
				xml.WriteEndElement();
			}

		}
		
		/// <summary>
		/// Flattens every page first, then DestroyFormObjects empties the field collection and
		/// replaces the AcroForm.
		/// </summary>
		public void FlattenFields()
		{
			for (int i = 0; i < m_Document.Pages.Count; i++)
			{
				m_Document.Pages[i].FlattenFormFields();
			}
			
			DestroyFormObjects();
		}

		/// <summary>
		/// Runs from the last index down, so the loop stays valid if Flatten removes the widget
		/// from Widgets.
		/// </summary>
		public void FlattenField(PdfField field)
		{
			for (int i = field.Widgets.Count - 1; i >= 0 ; i--)
			{
				field.Widgets[i].Flatten();
			}
		}
		
		#endregion
	}
}
