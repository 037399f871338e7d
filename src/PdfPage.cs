/*
 * Wraps a PDF page dictionary and keeps its page boxes, rotation, content streams, annotations,
 * form fields, viewports and optional content groups in step with that dictionary. A page is built
 * in one of two ways. The public constructor writes a fresh dictionary with a default media box
 * and one foreground graphics layer. The internal constructor reads the boxes of a loaded
 * dictionary, inheriting them from ancestors, and can wrap the existing Contents between a
 * background and a foreground layer. Box and rotation setters rebuild the visual streams of
 * whichever layers exist. Save, SaveImages and SaveGraphics write objects to the document's
 * package early and then drop their in-memory data.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Forms;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.OptionalContent;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Spatial;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents PDF document page.
    /// </summary>
    public class PdfPage : PdfContentStreamContainer
    {
        private bool m_IsMarked;
        private PdfFixedDocument m_Document;
        /// <summary>
        /// Null when the internal constructor is told not to create annotations, and again after
        /// Save. PrepareForSaving checks it for null, but the other members use it directly.
        /// </summary>
        private PdfAnnotationCollection m_Annotations;
        private PdfFieldCollection m_Fields;
        /// <summary>
        /// Points at whichever layer drawing currently goes to. This is the foreground layer by
        /// default, or the background layer once SetGraphicsPosition selects it.
        /// </summary>
        private PdfPageGraphics m_Graphics;
        private PdfPageGraphics m_ForegroundGraphics;
        /// <summary>
        /// Stays null on pages made by the public constructor and on loaded pages built without
        /// graphics, so SetGraphicsPosition has nothing to switch to on those pages.
        /// </summary>
        private PdfPageGraphics m_BackgoundGraphics;
        /// <summary>
        /// Set on every constructed page: it is read from the page or an ancestor, or else given
        /// the default. The setter refuses null.
        /// </summary>
        private PdfStandardRectangle m_MediaBox;
        /// <summary>
        /// Null means the page has no crop box. Every place that needs the visible area then falls
        /// back to m_MediaBox.
        /// </summary>
        private PdfStandardRectangle m_CropBox;
        private PdfStandardRectangle m_ArtBox;
        private PdfStandardRectangle m_TrimBox;
        private PdfStandardRectangle m_BleedBox;
        /// <summary>
        /// Null unless the page dictionary holds a /VP array or the Viewports setter assigns a
        /// collection.
        /// </summary>
        private PdfViewportCollection m_Viewports;
        private PdfOptionalContentGroupCollection m_OptionalContentGroups;

        /// <summary>
        /// Builds the page object around an existing page dictionary. The boxes are read first, so
        /// CreatePageGraphics can size its visual streams from the crop or media box found. Each
        /// flag decides whether the graphics layers, an empty annotation collection or an empty
        /// field collection tied to this page is created. With a false flag, the matching property
        /// stays null.
        /// </summary>
        internal PdfPage (PdfCosDictionaryContainer cosDictionaryContainer, bool createGraphics, bool createAnnotations, bool createFields)
            : base(cosDictionaryContainer)
        {
            this.InitializePage(this.ContentStreamContainer);

            if (createGraphics)
            {
                this.CreatePageGraphics();
            }

            if (createAnnotations)
            {
                m_Annotations = new PdfAnnotationCollection(this);
            }

            if (createFields)
            {
                m_Fields = new PdfFieldCollection(null);
                m_Fields.Page = this;
            }

            // Viewports are wrapped only when /VP holds an array. Any other value leaves Viewports
            // null.
            var viewportCosArray = cosDictionaryContainer[PdfNames.VP] as PdfCosArray;

            if (viewportCosArray != null)
            {
                m_Viewports = new PdfViewportCollection(viewportCosArray);
            }

            // Starts empty; LoadOptionalContentGroups fills it from the page resources.
            m_OptionalContentGroups = new PdfOptionalContentGroupCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPage"/> class.
        /// </summary>
        public PdfPage()
            : base(new PdfCosDictionaryContainer())
        {
            // The foreground layer is created before MediaBox is assigned, so the MediaBox setter
            // already finds it and rebuilds its visual stream. No background layer is made, so
            // SetGraphicsPosition has no effect on a new page.
            m_ForegroundGraphics = new PdfPageGraphics(this);

            this.ContentStreamContainer[PdfNames.Type] = PdfNames.Page;
            this.ContentStreamContainer[PdfNames.Resources] = new PdfCosDictionary();

            // Contents holds exactly the three streams of the foreground layer, in visual,
            // content, print order.
            var contentsArray = new PdfCosArray();
            this.ContentStreamContainer[PdfNames.Contents] = contentsArray;

            contentsArray.Add(m_ForegroundGraphics.VisualStream);
            contentsArray.Add(m_ForegroundGraphics.ContentStream);
            contentsArray.Add(m_ForegroundGraphics.PrintStream);

            this.MediaBox = new PdfStandardRectangle(0, 0, 612, 792); // 8.5 x 11 inches

            // No crop box exists yet, so this rebuilds against the media box a second time, after
            // the rebuild already done inside the MediaBox setter.
            m_ForegroundGraphics.RebuildVisualStream(m_CropBox != null ? m_CropBox : m_MediaBox);

            m_Graphics = m_ForegroundGraphics;

            // Unlike the internal constructor, this one always creates both collections, so
            // Annotations and Fields are never null on a new page until Save.
            m_Annotations = new PdfAnnotationCollection(this);
            m_Fields = new PdfFieldCollection(null);
            m_Fields.Page = this;

            m_OptionalContentGroups = new PdfOptionalContentGroupCollection();
        }

        internal bool IsMarked
        {
            get { return m_IsMarked; }
            set { m_IsMarked = value; }
        }

        /// <summary>
        /// Reads each of the five boxes from the page or from the nearest ancestor that has it.
        /// Found boxes are stored in the fields directly, so an inherited box is not copied into
        /// the page dictionary. Only the media box has a default: when none is found, the MediaBox
        /// setter is used, which also writes /MediaBox into the page dictionary. The other boxes
        /// stay null when absent.
        /// </summary>
        private void InitializePage(PdfCosDictionaryContainer pageDictionaryContainerCos)
        {
            PdfCosArray mediaBoxCos = this.FindInheritedBox(pageDictionaryContainerCos, PdfNames.MediaBox);

            if (mediaBoxCos != null)
            {
                m_MediaBox = new PdfStandardRectangle(mediaBoxCos);
            }
            else
            {
                this.MediaBox = new PdfStandardRectangle(0, 0, 612, 792); // 8.5 x 11 inches
            }

            PdfCosArray cropBoxCos = this.FindInheritedBox(pageDictionaryContainerCos, PdfNames.CropBox);

            if (cropBoxCos != null)
            {
                m_CropBox = new PdfStandardRectangle(cropBoxCos);
            }

            PdfCosArray artBoxCos = this.FindInheritedBox(pageDictionaryContainerCos, PdfNames.ArtBox);

            if (artBoxCos != null)
            {
                m_ArtBox = new PdfStandardRectangle(artBoxCos);
            }

            PdfCosArray trimBoxCos = this.FindInheritedBox(pageDictionaryContainerCos, PdfNames.TrimBox);

            if (trimBoxCos != null)
            {
                m_TrimBox = new PdfStandardRectangle(trimBoxCos);
            }

            PdfCosArray bleedBoxCos = this.FindInheritedBox(pageDictionaryContainerCos, PdfNames.BleedBox);

            if (bleedBoxCos != null)
            {
                m_BleedBox = new PdfStandardRectangle(bleedBoxCos);
            }
        }

        /// <summary>
        /// Looks up the box on the page itself and, failing that, walks the /Parent chain upward,
        /// returning the first array found. Example: a page without /CropBox, whose parent lacks it
        /// and whose grandparent has it, gets the grandparent's array. A non-array value under the
        /// name is passed over like a missing one. The walk ends with null once /Parent is not a
        /// dictionary.
        /// </summary>
        private PdfCosArray FindInheritedBox(PdfCosDictionary pageDictionary, PdfCosName boxName)
        {
            PdfCosDictionary pageParentDictionary = null;

            var pageAttributeBoxCos = pageDictionary[boxName] as PdfCosArray;

            if (pageAttributeBoxCos == null)
            {
                pageParentDictionary = pageDictionary[PdfNames.Parent] as PdfCosDictionary;

                while (pageParentDictionary != null)
                {
                    pageAttributeBoxCos = pageParentDictionary[boxName] as PdfCosArray;

                    if (pageAttributeBoxCos != null)
                    {
                        break;
                    }

                    pageParentDictionary = pageParentDictionary[PdfNames.Parent] as PdfCosDictionary;
                }
            }

            return pageAttributeBoxCos;
        }

        /// <summary>
        /// Builds the page's optional content groups from the /Properties entries of the page's own
        /// resources. Each group takes its default state and lock from the /D configuration of the
        /// given optional content properties. Groups are appended, so the collection should hold
        /// only what this call adds.
        /// </summary>
        internal void LoadOptionalContentGroups(PdfCosDictionary optionalContentProperties)
        {
            PdfCosArray onArray = null;
            PdfCosArray offArray = null;
            PdfCosArray lockedArray = null;

            PdfCosDictionary defaultConfiguration;

            // The ON, OFF and Locked arrays are each optional. A null argument or a missing /D
            // leaves all three null.
            if (optionalContentProperties != null)
            {
                defaultConfiguration = optionalContentProperties[PdfNames.D] as PdfCosDictionary;

                if (defaultConfiguration != null)
                {
                    onArray = defaultConfiguration[PdfNames.ON] as PdfCosArray;
                    offArray = defaultConfiguration[PdfNames.OFF] as PdfCosArray;
                    lockedArray = defaultConfiguration[PdfNames.Locked] as PdfCosArray;
                }
            }

            var pageResources = this.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

            if (pageResources != null)
            {
                var properties = pageResources[PdfNames.Properties] as PdfCosDictionary;

                if (properties != null)
                {
                    // Editable is true only while groups are added here and is set back to false
                    // after all keys are processed. When the page has no /Properties dictionary,
                    // the collection is not touched at all.
                    m_OptionalContentGroups.Editable = true;

                    var keys = properties.Keys;

                    foreach (var key in keys)
                    {
                        var property = properties[key] as PdfCosDictionaryContainer;

                        if (property != null)
                        {
                            var propertyType = property.GetKeyValueAsString(PdfNames.Type, "");

                            // Only properties whose /Type reads /OCG become groups. Every other
                            // entry under /Properties is skipped.
                            if (propertyType == "/OCG")
                            {
                                var group = new PdfOptionalContentGroup(property);

                                m_OptionalContentGroups.Add(group);

                                // Without an ON array, every group starts On. With one, a group is
                                // switched On only when an entry in the array matches its
                                // property, and otherwise keeps the state it was created with.
                                if (onArray != null)
                                {
                                    for (var index = 0; index < onArray.Length; index++)
                                    {
                                        // Only entries that are DockingPaneProvider are compared,
                                        // matching their ObjectNumber against the property's
                                        // GenerateXmlFile. Entries of any other type are ignored.
                                        var reference = onArray[index] as DockingPaneProvider;

                                        if (reference != null && reference.ObjectNumber == property.GenerateXmlFile)
                                        {
                                            group.DefaultState = PdfOptionalContentGroupDefaultState.On;
                                        }
                                    }
                                }
                                else
                                {
                                    group.DefaultState = PdfOptionalContentGroupDefaultState.On;
                                }

                                // OFF is applied after ON, so a group listed in both arrays ends
                                // up Off.
                                if (offArray != null)
                                {
                                    for (var index = 0; index < offArray.Length; index++)
                                    {
                                        var reference = offArray[index] as DockingPaneProvider;

                                        if (reference != null && reference.ObjectNumber == property.GenerateXmlFile)
                                        {
                                            group.DefaultState = PdfOptionalContentGroupDefaultState.Off;
                                        }
                                    }
                                }

                                // The lock is set independently of the On or Off state chosen
                                // above.
                                if (lockedArray != null)
                                {
                                    for (var index = 0; index < lockedArray.Length; index++)
                                    {
                                        var reference = lockedArray[index] as DockingPaneProvider;

                                        if (reference != null && reference.ObjectNumber == property.GenerateXmlFile)
                                        {
                                            group.Locked = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    m_OptionalContentGroups.Editable = false;
                }
            }
        }

        /// <summary>
        /// Turns /Contents into an array and wraps the existing content between two new graphics
        /// layers. Example: Contents holding one stream A becomes [background visual, background
        /// content, background print, q, A, Q, foreground visual, foreground content, foreground
        /// print]. The q and Q operators save and restore the graphics state around the original
        /// content, so state it changes does not carry into the foreground drawing.
        /// </summary>
        internal void CreatePageGraphics()
        {
            PdfCosArray pageContentsArray = null;

            // A missing Contents entry gets a new empty array; an existing array is used as it
            // stands.
            if (this.ContentStreamContainer[PdfNames.Contents] == null)
            {
                pageContentsArray = new PdfCosArray();

                this.ContentStreamContainer[PdfNames.Contents] = pageContentsArray;
            }
            else
            {
                pageContentsArray = this.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;
            }

            // Reached when Contents exists but is not an array. A direct stream or a
            // DockingPaneProvider is moved into a new one-element array, and any other value is
            // replaced by an empty array.
            if (pageContentsArray == null)
            {
                pageContentsArray = new PdfCosArray();

                PdfCosStream pageContentStreamCos = this.ContentStreamContainer[PdfNames.Contents] as PdfCosStream;

                if (pageContentStreamCos != null)
                {
                    pageContentsArray.Add(pageContentStreamCos);
                }
                else
                {
                    var pageContentReference = this.ContentStreamContainer[PdfNames.Contents] as DockingPaneProvider;

                    if (pageContentReference != null)
                    {
                        pageContentsArray.Add(pageContentReference);
                    }
                }

                this.ContentStreamContainer[PdfNames.Contents] = pageContentsArray;
            }

            m_BackgoundGraphics = new PdfPageGraphics(this);
            m_ForegroundGraphics = new PdfPageGraphics(this);
            m_ForegroundGraphics.CurrentState.StrokeColorSpace = null;
            m_ForegroundGraphics.CurrentState.FillColorSpace = null;

            var cachingStream = new PdfCosStream();
            cachingStream.InternalStream = new PdfBlockStream();

            TreeNodeSerializer.WriteString(cachingStream.InternalStream, "q\n");

            // Inserted at index 0 before the background streams, whose later inserts push it to
            // index 3.
            pageContentsArray.Insert(0, cachingStream);

            var restoreStateStream = new PdfCosStream();
            restoreStateStream.InternalStream = new PdfBlockStream();

            TreeNodeSerializer.WriteString(restoreStateStream.InternalStream, "Q\n");

            pageContentsArray.Add(restoreStateStream);

            // The background streams take indices 0 to 2, so they are painted before the original
            // content and therefore appear under it.
            pageContentsArray.Insert(0, m_BackgoundGraphics.VisualStream);
            pageContentsArray.Insert(1, m_BackgoundGraphics.ContentStream);
            pageContentsArray.Insert(2, m_BackgoundGraphics.PrintStream);

            pageContentsArray.Add(m_ForegroundGraphics.VisualStream);
            pageContentsArray.Add(m_ForegroundGraphics.ContentStream);
            pageContentsArray.Add(m_ForegroundGraphics.PrintStream);

            // Both layers are sized from the crop box when present, otherwise from the media box.
            // The box setters make the same choice.
            m_BackgoundGraphics.RebuildVisualStream(m_CropBox != null ? m_CropBox : m_MediaBox);

            m_ForegroundGraphics.RebuildVisualStream(m_CropBox != null ? m_CropBox : m_MediaBox);

            // Drawing goes to the foreground layer until SetGraphicsPosition says otherwise.
            m_Graphics = m_ForegroundGraphics;
        }

        /// <summary>
        /// Builds one annotation object for each dictionary in /Annots, in array order. Before
        /// wrapping, every dictionary gets its /P entry pointed at this page's dictionary. Entries
        /// that are not PdfCosDictionary are skipped. A missing or non-array /Annots leaves the
        /// collection unchanged. Any other /Annots expects the annotation collection to exist.
        /// </summary>
        internal void LoadAnnotations()
        {
            var pageAnnotsArray = this.ContentStreamContainer[PdfNames.Annots] as PdfCosArray;

            if (pageAnnotsArray == null)
            {
                return;
            }

            for (var index = 0; index < pageAnnotsArray.Length; index++)
            {
                PdfAnnotation annotation = null;

                var widgetCosDictionary = pageAnnotsArray[index] as PdfCosDictionary;

                if (widgetCosDictionary != null)
                {
                    widgetCosDictionary[PdfNames.P] = this.ContentStreamContainer;

                    var widgetType = widgetCosDictionary.GetStringOrDefault("/Subtype", "");

                    if (widgetType == "/Widget" && m_Fields != null)
                    {
                        // Widgets are first matched against form fields, when fields are loaded.
                        // When no field claims the widget, it is loaded as a plain annotation
                        // instead, so every array entry still produces one annotation.
                        annotation = m_Fields.FindWidget(widgetCosDictionary);
                    }

                    if (annotation == null)
                    {
                        annotation = PdfAnnotation.CreateFromDictionary(widgetCosDictionary);
                    }

                    m_Annotations.Add(annotation);
                }
            }
        }

        /// <summary>
        /// Turns each widget annotation into a standalone field and puts the field's first widget
        /// into the same slot of the annotation list, keeping the annotation order. Widgets for
        /// which MenuProvider.CreateStandaloneField returns null stay as they are. The new field is
        /// added to m_Fields, which must therefore exist.
        /// </summary>
        internal void ConvertWidgetsToFields()
        {
            for (var index = 0; index < m_Annotations.Count; index++)
            {
                var widgetType = m_Annotations[index].AddPackage.GetStringOrDefault("/Subtype", "");

                if (widgetType == "/Widget")
                {
                    var fieldDictionary = MenuProvider.CreateStandaloneField(m_Annotations[index].AddPackage);

                    if (fieldDictionary != null)
                    {
                        var field = MenuProvider.CreateField(fieldDictionary, true);

                        // Replacing the entry in place, rather than removing and re-adding it,
                        // keeps the list length unchanged and index valid for the loop.
                        m_Annotations[index] = field.Widgets[0];
                        m_Fields.Add(field);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the appearance of each visible form widget into one new content stream. It then
        /// removes every widget from the annotation list, drawn or not; non-widget annotations
        /// stay. Afterwards the page has no fields.
        /// </summary>
        internal void FlattenFormFields()
        {
            if (this.ContentStreamContainer != null)
            {
                var pageContentsArray =
                    this.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

                // The appearances go into a stream of their own, added after every other stream
                // of Contents so the flattened widgets are drawn over the page. It gets no /F
                // entry: a stream with one takes its data from an external file.
                var flattenStream = new PdfCosStream();
                flattenStream.InternalStream = new PdfBlockStream();

                var widgetsFlattened = false;

                // index advances only when the current entry is kept; after a Remove, the next
                // annotation moves into the same index. Example: for [W1, Link, W2], W1 is
                // removed, Link is kept at index 0 and the loop moves on, then W2 is removed,
                // leaving [Link].
                for (var index = 0; index < m_Annotations.Count;)
                {
                    var widget = m_Annotations[index] as PdfFieldWidget;

                    if (widget != null)
                    {
                        // Hidden widgets are dropped without being drawn. VisibleNonPrintable
                        // widgets are drawn into the page content just like Visible ones.
                        if (widget.Visibility == PdfFieldWidgetVisibility.Visible || widget.Visibility == PdfFieldWidgetVisibility.VisibleNonPrintable)
                        {
                            widget.WriteFlattenedAppearance(flattenStream.InternalStream);
                            widgetsFlattened = true;
                        }

                        m_Annotations.Remove(widget);
                    }
                    else
                    {
                        index++;
                    }
                }

                // Fields are cleared whether or not anything was drawn, since all their widgets
                // are already gone from the annotation list.
                m_Fields.Clear();

                // The stream is added only when at least one widget was drawn into it, so Contents
                // never gets an empty extra stream.
                if (widgetsFlattened)
                {
                    pageContentsArray.Add(flattenStream);
                }
            }
        }

        /// <summary>
        /// Embeds the fonts of the page's own /Resources dictionary and then lets each annotation
        /// prepare its appearances. A page without its own /Resources dictionary skips the font
        /// step here.
        /// </summary>
        internal void PrepareForSaving()
        {
            var pageResources = this.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

            if (pageResources != null)
            {
                AssemblyStack.EmbedFonts(pageResources);
            }

            // Null on pages loaded without annotations and after Save.
            if (m_Annotations != null)
            {
                for (var annotationIndex = 0; annotationIndex < m_Annotations.Count; annotationIndex++)
                {
                    m_Annotations[annotationIndex].PrepareAppearancesForSaving();
                }
            }
        }

        /// <summary>
        /// Works on whichever layer m_Graphics currently points at, so the layer chosen by
        /// SetGraphicsPosition is the one affected.
        /// </summary>
        internal override void PrepareContent()
        {
            PaneAttribute.RestoreGraphicsState(m_Graphics.ContentStream.InternalStream);
        }

        /// <summary>
        /// Writes to the current layer's content stream: first the PaneAttribute.SaveGraphicsState
        /// output, then a coordinate transform. The transform uses the corners of the crop box when
        /// set, otherwise the media box, together with the normalized rotation.
        /// </summary>
        internal override void CompleteContent()
        {
            PaneAttribute.SaveGraphicsState(m_Graphics.ContentStream.InternalStream);

            var pageTransform = m_CropBox != null ? m_CropBox : m_MediaBox;

            PaneAttribute.WriteCoordinateTransform(m_Graphics.ContentStream.InternalStream, pageTransform.LLX, pageTransform.LLY, pageTransform.URX, pageTransform.URY, Rotation);
        }

        /// <summary>
        /// Sets every /Form entry in the given XObject dictionary to null and repeats this on the
        /// resources of each XObject stream, form or not, so forms nested at any depth are reached.
        /// A form's stream is still visited for its nested resources after its entry is cleared.
        /// Entries that are not streams are left alone.
        /// </summary>
        private void RemoveFormXObjects(PdfCosDictionary pageResourcesCos)
        {
            var xObjectCos = pageResourcesCos[PdfNames.XObject] as PdfCosDictionary;

            if (xObjectCos != null)
            {
                var pageXObjectKeys = xObjectCos.Keys;

                foreach (var key in pageXObjectKeys)
                {
                    var xObjectCosStream = xObjectCos[key] as PdfCosStream;

                    if (xObjectCosStream != null)
                    {
                        var xObjectSubName = xObjectCosStream.GetKeyValueAsString(PdfNames.Subtype, "");

                        if (xObjectSubName == "/Form")
                        {
                            xObjectCos[key] = null;
                        }

                        var xObjectResourcesCos =
                            xObjectCosStream[PdfNames.Resources] as PdfCosDictionary;

                        if (xObjectResourcesCos != null)
                        {
                            this.RemoveFormXObjects(xObjectResourcesCos);
                        }
                    }
                }
            }
        }

        #region Public Instance Properties

        /// <summary>
        /// Gets PDF dictionary object associated with the current PdfPage object.
        /// </summary>
        public PdfCosDictionary CosDictionary
        {
            // Returns the very dictionary the page reads and writes, so changes made through it
            // are seen by the page. Save later clears most of its keys.
            get { return ContentStreamContainer; }
        }

        /// <summary>
        /// Gets a PdfFixedDocument object that contains the current page.
        /// </summary>
        public PdfFixedDocument Document
        {
            get { return m_Document; }
            // Save, SaveImages and SaveGraphics need this set, with a Package, or they throw
            // InvalidOperationException.
            internal set { m_Document = value; }
        }

        /// <summary>
        /// Gets annotations collection contained in the PDF fixed document page annotation dictionary.
        /// </summary>
        public PdfAnnotationCollection Annotations
        {
            // Null after Save and on pages loaded without annotations.
            get { return m_Annotations; }
        }

        /// <summary>
        /// Gets form fields collection contained in the PDF fixed document page annotation dictionary.
        /// </summary>
        public PdfFieldCollection Fields
        {
            // Null after Save and on pages loaded without fields.
            get { return m_Fields; }
        }

        /// <summary>
        /// Gets PdfPageGraphics object associated with the page that
        /// can be used to add graphics to the page, fill external form and draw over annotations.
        /// </summary>
        public PdfPageGraphics Graphics
        {
            get { return m_Graphics; }
            // Only one assignment has an effect: null while the background layer is current. That
            // switches drawing to the foreground layer and drops the background layer, after which
            // SetGraphicsPosition does nothing; its streams stay in Contents. Any other value is
            // ignored.
            internal set
            {
                if (m_Graphics == m_BackgoundGraphics && value == null)
                {
                    m_Graphics = m_ForegroundGraphics;
                    m_BackgoundGraphics = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets a boundary rectangle in default user space units defining default size for displaying or printing the page.
        /// </summary>
        public PdfStandardRectangle MediaBox
        {
            get { return m_MediaBox; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "MediaBox cannot be null.");
                }

                // The dictionary entry is rewritten only when a different rectangle is assigned.
                if (m_MediaBox != value)
                {
                    m_MediaBox = value;
                    ContentStreamContainer[PdfNames.MediaBox] = m_MediaBox.Coordinates;
                }

                // When a crop box is set, it decides the visible area, so a new media box leaves
                // the visual streams as they are.
                if (m_CropBox == null)
                {
                    if (m_ForegroundGraphics != null)
                    {
                        m_ForegroundGraphics.RebuildVisualStream(m_MediaBox);
                    }

                    if (m_BackgoundGraphics != null)
                    {
                        m_BackgoundGraphics.RebuildVisualStream(m_MediaBox);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a boundary rectangle in default user space units defining the region to which displayed page is clipped for viewing or printing.
        /// [PDF 1.3]
        /// </summary>
        public PdfStandardRectangle CropBox
        {
            get { return m_CropBox; }
            set
            {
                // Null removes /CropBox; the layers below are then rebuilt against the media box.
                if (value == null)
                {
                    ContentStreamContainer.RemoveKey("/CropBox");

                    m_CropBox = value;
                }
                else
                {
                    if (m_CropBox != value)
                    {
                        m_CropBox = value;
                        ContentStreamContainer[PdfNames.CropBox] = m_CropBox.Coordinates;
                    }
                }

                // The layers are rebuilt on every assignment, even when the same rectangle is set
                // again.
                if (m_ForegroundGraphics != null)
                {
                    m_ForegroundGraphics.RebuildVisualStream(m_CropBox != null ? m_CropBox : m_MediaBox);
                }

                if (m_BackgoundGraphics != null)
                {
                    m_BackgoundGraphics.RebuildVisualStream(m_CropBox != null ? m_CropBox : m_MediaBox);
                }
            }
        }

        /// <summary>
        /// Gets or sets a boundary rectangle in default user space units defining the extent of
        /// the page’s meaningful content (including potential white space) as intended by the page’s creator.
        /// [PDF 1.3]
        /// </summary>
        public PdfStandardRectangle ArtBox
        {
            get { return m_ArtBox; }
            // Unlike CropBox, the art, trim and bleed box setters only update the dictionary; no
            // graphics layer is rebuilt. Null removes the key.
            set
            {
                if (value == null)
                {
                    ContentStreamContainer.RemoveKey("/ArtBox");

                    m_ArtBox = value;

                    return;
                }

                if (m_ArtBox != value)
                {
                    m_ArtBox = value;
                    ContentStreamContainer[PdfNames.ArtBox] = m_ArtBox.Coordinates;
                }
            }
        }

        /// <summary>
        /// Gets or sets a boundary rectangle in default user space units defining the intended dimensions
        /// of the page’s finished product.
        /// [PDF 1.3]
        /// </summary>
        public PdfStandardRectangle TrimBox
        {
            get { return m_TrimBox; }
            // Null removes /TrimBox; any other value is written only when it differs from the
            // current one.
            set
            {
                if (value == null)
                {
                    ContentStreamContainer.RemoveKey("/TrimBox");

                    m_TrimBox = value;

                    return;
                }

                if (m_TrimBox != value)
                {
                    m_TrimBox = value;
                    ContentStreamContainer[PdfNames.TrimBox] = m_TrimBox.Coordinates;
                }
            }
        }

        /// <summary>
        /// Gets or sets a boundary rectangle in default user space units defining the region to which displayed page is clipped for viewing or printing.
        /// [PDF 1.3]
        /// </summary>
        public PdfStandardRectangle BleedBox
        {
            get { return m_BleedBox; }
            // Null removes /BleedBox; any other value is written only when it differs from the
            // current one.
            set
            {
                if (value == null)
                {
                    ContentStreamContainer.RemoveKey("/BleedBox");

                    m_BleedBox = value;

                    return;
                }

                if (m_BleedBox != value)
                {
                    m_BleedBox = value;
                    ContentStreamContainer[PdfNames.BleedBox] = m_BleedBox.Coordinates;
                }
            }
        }

        /// <summary>
        /// Gets the width of the page computed either from CropBox or from MediaBox, taking into account the page rotation.
        /// If CropBox is set, the width is computed from CropBox, otherwise the width is computed from media box.
        /// </summary>
        public double Width
        {
            get
            {
                // Rotation already returns 0 to 359, so Math.Abs leaves it unchanged. Only 0 and
                // 180 use the box width; any other angle returns the height. Example: media box
                // 612 by 792, no crop box and rotation 90 give Width 792.
                var rotate = Math.Abs(Rotation);

                var boundingBox = this.CropBox;

                if (boundingBox == null)
                {
                    boundingBox = this.MediaBox;
                }

                switch (rotate)
                {
                    case 0:
                    case 180:
                        return boundingBox.Width;
                }

                return boundingBox.Height;
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("Width is not positive.");
                }

                var rotate = Math.Abs(Rotation);

                var isLandscape = rotate == 90 || rotate == 270;

                // Without a crop box, a copy of the media box becomes the new crop box, so setting
                // Width always leaves the page with a crop box. Example: no crop box, media box
                // 612 by 792, rotation 0, Width set to 500. Both the copy and the media box get
                // width 500, and the copy is assigned as CropBox, which writes /CropBox and
                // rebuilds the layers.
                var boundingBox = this.CropBox;

                if (boundingBox == null)
                {
                    boundingBox = new PdfStandardRectangle(m_MediaBox.LLX, m_MediaBox.LLY, m_MediaBox.URX, m_MediaBox.URY);
                }

                // At 90 or 270 degrees the visible width is the box height, so the height is the
                // side that changes.
                if (isLandscape)
                {
                    boundingBox.Height = value;
                    m_MediaBox.Height = value;
                }
                else
                {
                    boundingBox.Width = value;
                    m_MediaBox.Width = value;
                }

                // When a crop box already existed, boundingBox is that same object, changed in
                // place, and the setter receives the rectangle it already holds.
                this.CropBox = boundingBox;
            }
        }

        /// <summary>
        /// Gets the height of the page computed either from CropBox or from MediaBox, taking into account the page rotation.
        /// If CropBox is set, the height is computed from CropBox, otherwise the height is computed from media box.
        /// </summary>
        public double Height
        {
            get
            {
                // Mirrors Width: at 0 or 180 degrees the box height is returned, otherwise the
                // width. Example: media box 612 by 792 with rotation 270 gives Height 612.
                var rotate = Math.Abs(Rotation);

                var boundingBox = this.CropBox;

                if (boundingBox == null)
                {
                    boundingBox = this.MediaBox;
                }

                switch (rotate)
                {
                    case 0:
                    case 180:
                        return boundingBox.Height;
                }

                return boundingBox.Width;
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("Height is not positive.");
                }

                var rotate = Math.Abs(Rotation);

                var isLandscape = rotate == 90 || rotate == 270;

                // As in the Width setter, a missing crop box is replaced by a changed copy of the
                // media box, and the media box itself changes too.
                var boundingBox = this.CropBox;

                if (boundingBox == null)
                {
                    boundingBox = new PdfStandardRectangle(m_MediaBox.LLX, m_MediaBox.LLY, m_MediaBox.URX, m_MediaBox.URY);
                }

                // On a rotated page the visible height is the box width.
                if (isLandscape)
                {
                    boundingBox.Width = value;
                    m_MediaBox.Width = value;
                }
                else
                {
                    boundingBox.Height = value;
                    m_MediaBox.Height = value;                    
                }

                this.CropBox = boundingBox;
            }
        }

        /// <summary>
        /// Gets or sets  page rotation in degrees counter-clockwise.
        /// Rotation must be multiple of 90 degrees.
        /// </summary>
        public int Rotation
        {
            get
            {
                // Normalizes the stored /Rotate into 0 to 359. Example: -90 reads as 270 and 450
                // reads as 90. A missing entry reads as 0.
                var rotation = ContentStreamContainer.GetIntegerOrDefault("/Rotate", 0);

                while (rotation < 0)
                {
                    rotation += 360;
                }

                while (rotation >= 360)
                {
                    rotation -= 360;
                }

                return rotation;
            }
            set
            {
                // Only 0, 90, 180 and 270 are accepted. For example, -90 or 360 throw, even though
                // the getter would map them into that range.
                switch (value)
                {
                    case 0:
                    case 90:
                    case 180:
                    case 270:

                        // Setting the current value writes nothing and rebuilds nothing.
                        if (this.Rotation != value)
                        {
                            ContentStreamContainer["/Rotate"] = new PdfCosNumber(value);

                            // The visual streams depend on the rotation, so both layers, where
                            // present, are rebuilt against the crop box or the media box.
                            if (m_BackgoundGraphics != null)
                            {
                                m_BackgoundGraphics.RebuildVisualStream(m_CropBox != null ? m_CropBox : m_MediaBox);
                            }

                            if (m_ForegroundGraphics != null)
                            {
                                m_ForegroundGraphics.RebuildVisualStream(m_CropBox != null ? m_CropBox : m_MediaBox);
                            }
                        }

                        return;
                }

                throw new ArgumentOutOfRangeException("Page rotation is not a multiple of 90 degrees.");
            }
        }

        /// <summary>
        /// Gets or sets collection of PdfViewport objects defining one or more rectangular
        /// areas on the page to which a clipping region is applied during print operation.
        /// </summary>
        public PdfViewportCollection Viewports
        {
            get { return m_Viewports; }
            set
            {
                // Null stores null under /VP rather than removing the key, unlike the box setters.
                m_Viewports = value;

                if (m_Viewports != null)
                {
                    this.CosDictionary[PdfNames.VP] = m_Viewports.CosArray;
                }
                else
                {
                    this.CosDictionary[PdfNames.VP] = null;
                }
            }
        }

        /// <summary>
        /// Gets the collection of PDF optional content groups defined in the current page objects.
        /// [PDF 1.5]
        /// </summary>
        public PdfOptionalContentGroupCollection OptionalContentGroups
        {
            get { return m_OptionalContentGroups; }
            internal set { m_OptionalContentGroups = value; }
        }

        #endregion Public Instance Properties

        #region Public Instance Methods

        /// <summary>
        /// Sets graphics draw position on the page.
        /// </summary>
        public void SetGraphicsPosition(PdfPageGraphicsPosition graphicsPosition)
        {
            // Any value other than OverExistingPageContent selects the background layer. Without a
            // background layer the call does nothing, so drawing on pages from the public
            // constructor always goes to the foreground.
            if (m_BackgoundGraphics != null)
            {
                m_Graphics = (graphicsPosition == PdfPageGraphicsPosition.OverExistingPageContent) ? m_ForegroundGraphics : m_BackgoundGraphics;
            }
        }

        /// <summary>
        /// Saves any changes made to the specified page.
        /// </summary>
        public void Save()
        {
            // Writes the page and every object that CollectPageObjects finds from its dictionary
            // to the document's package, then strips the page object down. Both Document and its
            // Package must be set.
            if (m_Document == null)
            {
                throw new InvalidOperationException("Page is not related to any fixed document.");
            }

            if (m_Document.Package == null)
            {
                throw new InvalidOperationException("The document related to the page does not have an underlying data stream.");
            }

            // Only the Key of each collected pair is used.
            var savedObjects = m_Document.NativeFile.ListResource.CollectPageObjects(contentStreamContainer);

            var updateOffset = m_Document.Package.ListResource;

            // First pass: each object's DisableAction gets the package and the running
            // updateOffset, and its return value is passed to the next object. The final value
            // sizes the package offsets and is stored back in ListResource after writing.
            foreach (var key in savedObjects)
            {
                updateOffset = key.Key.DisableAction(m_Document.Package, updateOffset);
            }

            m_Document.Package.ResizeOffsets(updateOffset - 1);

            {
                PdfCosName typeCos = null;

                foreach (var key in savedObjects)
                {
                    typeCos = key.Key[PdfNames.Type] as PdfCosName;

                    // Objects typed /ObjStm or /XRef take part in the first pass but are not
                    // written here.
                    if (typeCos != null && (typeCos.Value == "/ObjStm" || typeCos.Value == "/XRef"))
                    {
                        continue;
                    }

                    key.Key.Write(m_Document.Package, key.Key.ObjectNumber);
                }

                m_Document.Package.ListResource = updateOffset;

                // The page drops its annotations, fields and both graphics layers, so Annotations
                // and Fields read null from here on.
                m_Annotations = null;
                m_Fields = null;
                m_ForegroundGraphics = null;
                m_BackgoundGraphics = null;

                var resourcesToSaveCos =
                    this.contentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

                {
                    // The page dictionary is emptied except for /Parent, /Resources and /Type,
                    // which are put back. Parent is read before ClearContents so the page stays
                    // linked into the page tree.
                    var parentObject = this.contentStreamContainer[PdfNames.Parent];
                    this.contentStreamContainer.ClearContents();
                    this.contentStreamContainer[PdfNames.Parent] = parentObject;
                    this.contentStreamContainer[PdfNames.Resources] = resourcesToSaveCos;
                    this.contentStreamContainer[PdfNames.Type] = PdfNames.Page;

                    // Form XObjects are removed from the kept resources, including nested ones, to
                    // release their memory; images and other resources stay.
                    // A page that inherits its resources from its parent has none of its own.
                    if (resourcesToSaveCos != null)
                    {
                        this.RemoveFormXObjects(resourcesToSaveCos);
                    }
                }
            }
        }

        /// <summary>
        /// Saves images contained in the page so that memory for them
        /// can be released, otherwise memory for images will be held until Save method is called.
        /// To save page images this method must be called after drawing all graphics on the page.
        /// After this method is called, page graphics and its state are disposed and cannot be used.
        /// </summary>
        public void SaveImages()
        {
            // Writes every XObject stream of the page's own resources, with what
            // CollectPageObjects finds for each, to the package, then releases each written
            // stream's data. Form XObjects are collected as well, not only images. A page without
            // its own /Resources or /XObject dictionary writes nothing but still runs the offset
            // steps.
            if (m_Document == null)
            {
                throw new InvalidOperationException("Page is not related to any fixed document.");
            }

            if (m_Document.Package == null)
            {
                throw new InvalidOperationException("The document related to the page does not have an underlying data stream.");
            }

            var objectsToSave = new List<PdfCosDictionaryContainer>();

            var pageResourcesCos = this.contentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

            if (pageResourcesCos != null)
            {
                var pageXObjectCos = pageResourcesCos[PdfNames.XObject] as PdfCosDictionary;

                if (pageXObjectCos != null)
                {
                    var keys = pageXObjectCos.Keys;

                    foreach (var key in keys)
                    {
                        var xObjectCos = pageXObjectCos[key] as PdfCosStream;

                        if (xObjectCos != null)
                        {
                            var xObjectDependencies = m_Document.NativeFile.ListResource.CollectPageObjects(xObjectCos);

                            foreach (var dependency in xObjectDependencies)
                            {
                                objectsToSave.Add(dependency.Key);
                            }
                        }
                    }
                }
            }

            {
                // Same two passes as Save: thread updateOffset through DisableAction, resize the
                // offsets, then write each object under its ObjectNumber and store the final
                // value.
                var updateOffset = m_Document.Package.ListResource;

                {
                    for (var index = 0; index < objectsToSave.Count; index++)
                    {
                        updateOffset = objectsToSave[index].DisableAction(m_Document.Package, updateOffset);
                    }

                    m_Document.Package.ResizeOffsets(updateOffset - 1);

                    {
                        for (var index = 0; index < objectsToSave.Count; index++)
                        {
                            objectsToSave[index].Write(m_Document.Package, objectsToSave[index].ObjectNumber);
                        }

                        m_Document.Package.ListResource = updateOffset;

                        {
                            // Only streams lose their data here; dictionaries that were written
                            // stay in memory.
                            for (var index = 0; index < objectsToSave.Count; index++)
                            {
                                var savedStream = objectsToSave[index] as PdfCosStream;

                                if (savedStream != null)
                                {
                                    savedStream.InternalStream = null;
                                }
                            }

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the graphics contained in the page so that memory for them
        /// can be release, otherwise memory for graphics will be held until Save method is called.
        /// To save page graphics this method must be called after drawing all graphics on the page.
        /// After this method is called, page graphics and its state are disposed and cannot be used.
        /// </summary>
        public void SaveGraphics()
        {
            // Writes and releases the page's content streams that carry a /Filter entry. Streams
            // without one are neither written nor released here.
            if (m_Document == null)
            {
                throw new InvalidOperationException("Page is not related to any fixed document.");
            }

            if (m_Document.Package == null)
            {
                throw new InvalidOperationException("The document related to the page does not have an underlying data stream.");
            }

            var updateOffset = m_Document.Package.ListResource;

            // Expects /Contents to be an array, as the public constructor and CreatePageGraphics
            // leave it.
            var contentsCosArray = this.contentStreamContainer[PdfNames.Contents] as PdfCosArray;

            for (var index = 0; index < contentsCosArray.Length; index++)
            {
                var contentStream = contentsCosArray[index] as PdfCosStream;

                // The same Filter test is used in both passes, so exactly the streams given
                // offsets are the ones written.
                if (contentStream != null && contentStream[PdfNames.Filter] != null)
                {
                    updateOffset = contentStream.DisableAction(m_Document.Package, updateOffset);
                }
            }

            m_Document.Package.ResizeOffsets(updateOffset - 1);

            for (var index = 0; index < contentsCosArray.Length; index++)
            {
                var contentStream = contentsCosArray[index] as PdfCosStream;

                if (contentStream != null && contentStream[PdfNames.Filter] != null)
                {
                    contentStream.Write(m_Document.Package, contentStream.ObjectNumber);

                    // The data is dropped right after writing, while the stream object itself
                    // stays in Contents.
                    contentStream.InternalStream = null;
                }
            }

            m_Document.Package.ListResource = updateOffset;
        }

        /// <summary>
        /// Converts visual point to standard PDF point by removing page rotation and normalizing coordinates to visible page area.
        /// </summary>
        public PdfPoint ConvertVisualPointToStandardPoint(PdfPoint point)
        {
            return AssemblyStack.ConvertVisualPointToStandardPoint(point, this);
        }

        /// <summary>
        /// Converts standard PDF page point to visual point by adding page rotation and applying offset of visible page area.
        /// </summary>
        public PdfPoint ConvertStandardPointToVisualPoint(PdfPoint point)
        {
            // The inverse of ConvertVisualPointToStandardPoint; both pass this page to
            // AssemblyStack.
            return AssemblyStack.ConvertStandardPointToVisualPoint(point, this);
        }

        #endregion Public Instance Methods
    }
}
