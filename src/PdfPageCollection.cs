using System.Collections.Generic;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Forms;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents the pages of a fixed document, in the order of the document's page tree.
    /// </summary>
    public class PdfPageCollection
    {
        private PdfFixedDocument document;

        private List<PdfPage> pages;

        /// <summary>
        /// The root Pages node of the catalog; a changed collection is written back to it as one
        /// flat Kids array.
        /// </summary>
        private PdfCosDictionaryContainer pagesDictionary;

        /// <summary>
        /// Initializes the collection of a document; a loaded document's pages are built from the
        /// page dictionaries the reader found, in page tree order.
        /// </summary>
        /// <param name="document">Document that owns the pages.</param>
        /// <param name="createGraphics">Whether loaded pages get graphics.</param>
        /// <param name="createAnnotations">Whether loaded pages get an annotation collection.</param>
        /// <param name="createFields">Whether loaded pages get a field collection.</param>
        internal PdfPageCollection(PdfFixedDocument document, bool createGraphics, bool createAnnotations, bool createFields)
        {
            this.document = document;
            this.pages = new List<PdfPage>();
            this.pagesDictionary = document.NativeFile.ListResource[PdfNames.Pages] as PdfCosDictionaryContainer;

            ConnectionDesigner parser = document.NativeFile.FileReader;
            if (parser != null)
            {
                for (int i = 0; i < parser.PageList.Count; i++)
                {
                    var pageDictionary = parser.PageList[i] as PdfCosDictionaryContainer;
                    if (pageDictionary != null)
                    {
                        var page = new PdfPage(pageDictionary, createGraphics, createAnnotations, createFields);
                        page.Document = document;
                        this.pages.Add(page);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        public int Count
        {
            get { return this.pages.Count; }
        }

        /// <summary>
        /// Gets the page at the specified index.
        /// </summary>
        /// <param name="index">Zero-based page index.</param>
        public PdfPage this[int index]
        {
            get { return this.pages[index]; }
        }

        /// <summary>
        /// Creates a new page and adds it at the end of the document.
        /// </summary>
        /// <returns>The new page.</returns>
        public PdfPage Add()
        {
            PdfPage page = new PdfPage();
            Insert(this.pages.Count, page);
            return page;
        }

        /// <summary>
        /// Inserts a page at the specified index.
        /// </summary>
        /// <param name="index">Zero-based index the page takes.</param>
        /// <param name="page">Page to insert.</param>
        public void Insert(int index, PdfPage page)
        {
            this.pages.Insert(index, page);
            page.Document = this.document;
            UpdatePageTree();

            // The page's fields join the document's form as a field added to a page of the
            // document does; a field merged into the form's field of its name is replaced by it.
            if (this.document.Form != null && page.Fields != null)
            {
                for (int i = 0; i < page.Fields.Count; i++)
                {
                    PdfField field = page.Fields[i];
                    if (this.document.Form.Fields.IndexOf(field) == -1)
                    {
                        PdfField joined = page.Fields.JoinForm(field);
                        if (joined != field)
                        {
                            page.Fields.RemoveFromList(field);
                            page.Fields.InsertIntoList(i, joined);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the page at the specified index.
        /// </summary>
        /// <param name="index">Zero-based page index.</param>
        public void RemoveAt(int index)
        {
            PdfPage page = this.pages[index];
            LeaveForm(page);
            this.pages.RemoveAt(index);
            page.Document = null;
            UpdatePageTree();
        }

        /// <summary>
        /// Returns the index of a page, or -1 when the page is not in the collection.
        /// </summary>
        /// <param name="page">Page to look for.</param>
        public int IndexOf(PdfPage page)
        {
            return this.pages.IndexOf(page);
        }

        /// <summary>
        /// Returns the index of the page whose dictionary is the given one, or -1.
        /// </summary>
        internal int FindPageIndex(PdfCosDictionary pageDictionary)
        {
            for (int i = 0; i < this.pages.Count; i++)
            {
                if (this.pages[i].ContentStreamContainer == pageDictionary)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Writes the pages, in collection order, as the Kids of the root Pages node. A page that
        /// hung under another node first takes over the attributes it inherited from there.
        /// </summary>
        private void UpdatePageTree()
        {
            PdfCosArray kids = new PdfCosArray();
            for (int i = 0; i < this.pages.Count; i++)
            {
                PdfCosDictionaryContainer pageDictionary = this.pages[i].ContentStreamContainer;
                if (pageDictionary[PdfNames.Parent] != this.pagesDictionary)
                {
                    InheritAttribute(pageDictionary, PdfNames.Resources);
                    InheritAttribute(pageDictionary, PdfNames.MediaBox);
                    InheritAttribute(pageDictionary, PdfNames.CropBox);
                    InheritAttribute(pageDictionary, PdfNames.Rotate);
                    pageDictionary[PdfNames.Parent] = this.pagesDictionary;
                }
                kids.Add(pageDictionary);
            }
            this.pagesDictionary[PdfNames.Kids] = kids;
            this.pagesDictionary[PdfNames.Count] = new PdfCosNumber(this.pages.Count);
        }

        /// <summary>
        /// Takes the fields of a page that leaves the document out of the document's form. A field
        /// with widgets on other pages stays and loses this page's widgets, as when it is removed
        /// from the page's fields; a field wholly on this page is detached from the form and keeps
        /// its widgets on the page.
        /// </summary>
        private void LeaveForm(PdfPage page)
        {
            PdfForm form = this.document.Form;
            if (form == null || page.Fields == null)
            {
                return;
            }

            for (int i = page.Fields.Count - 1; i >= 0; i--)
            {
                PdfField field = page.Fields[i];
                if (form.Fields.IndexOf(field) == -1)
                {
                    continue;
                }

                bool onOtherPages = false;
                for (int j = 0; j < field.Widgets.Count; j++)
                {
                    onOtherPages |= field.Widgets[j].Page != page;
                }

                if (onOtherPages)
                {
                    page.Fields.RemoveAt(i);
                }
                else
                {
                    form.Fields.RemoveFromList(field);
                    form.UpdateAcroForm(field);
                }
            }
        }

        private static void InheritAttribute(PdfCosDictionary page, PdfCosName key)
        {
            if (page[key] != null)
            {
                return;
            }
            // A visited list stops at a Parent chain that loops.
            List<PdfCosDictionary> visited = new List<PdfCosDictionary>();
            PdfCosDictionary parent = page[PdfNames.Parent] as PdfCosDictionary;
            while (parent != null && !visited.Contains(parent))
            {
                visited.Add(parent);
                if (parent[key] != null)
                {
                    page[key] = parent[key];
                    return;
                }
                parent = parent[PdfNames.Parent] as PdfCosDictionary;
            }
        }
    }
}
