/*
 * Stores on/off switches for separate parts of a PDF document, with no logic beyond getting and
 * setting each one. What a switch does depends wholly on the code that reads these properties. The
 * public constructor starts with only pages enabled, while an internal constructor sets every
 * switch, including two internal-only ones, to a single shared value.
 */
namespace Mivoza.Pdf
{
    /// <summary>
    /// No property checks or changes another, so turning on page graphics or annotations does not
    /// turn on pages; callers must set related switches themselves.
    /// </summary>
    public class PdfDocumentFeatures
    {
        private bool pages;
        private bool pageGraphics;
        private bool pageAnnotations;
        private bool documentOutline;
        private bool documentFormFields;
        private bool documentJavaScriptFragments;
        private bool documentFileAttachments;
        private bool documentNamedDestinations;
        private bool listResource;
        private bool editBuilder;

        /// <summary>
        /// Leaves every switch false except pages; the two internal switches are set false
        /// explicitly, which is the same as their default value.
        /// </summary>
        public PdfDocumentFeatures()
        {
            this.listResource = false;
            this.editBuilder = false;
            this.pages = true;
        }

        /// <summary>
        /// Sets all ten switches to enableAll. True gives a fully enabled set; false turns pages
        /// off as well, unlike the public constructor.
        /// </summary>
        internal PdfDocumentFeatures(bool enableAll)
        {
            this.documentFileAttachments = enableAll;
            this.documentFormFields = enableAll;
            this.documentJavaScriptFragments = enableAll;
            this.documentNamedDestinations = enableAll;
            this.documentOutline = enableAll;
            this.editBuilder = enableAll;
            this.listResource = enableAll;
            this.pageAnnotations = enableAll;
            this.pageGraphics = enableAll;
            this.pages = enableAll;
        }

        /// <summary>
        /// The only switch the public constructor turns on.
        /// </summary>
        public bool EnablePages
        {
            get
            {
                return this.pages;
            }
            set
            {
                this.pages = value;
            }
        }

        public bool EnablePageGraphics
        {
            get
            {
                return this.pageGraphics;
            }
            set
            {
                this.pageGraphics = value;
            }
        }

        public bool EnablePageAnnotations
        {
            get
            {
                return this.pageAnnotations;
            }
            set
            {
                this.pageAnnotations = value;
            }
        }

        public bool EnableDocumentOutline
        {
            get
            {
                return this.documentOutline;
            }
            set
            {
                this.documentOutline = value;
            }
        }

        public bool EnableDocumentFormFields
        {
            get
            {
                return this.documentFormFields;
            }
            set
            {
                this.documentFormFields = value;
            }
        }

        public bool EnableDocumentJavaScriptFragments
        {
            get
            {
                return this.documentJavaScriptFragments;
            }
            set
            {
                this.documentJavaScriptFragments = value;
            }
        }

        public bool EnableDocumentFileAttachments
        {
            get
            {
                return this.documentFileAttachments;
            }
            set
            {
                this.documentFileAttachments = value;
            }
        }

        public bool EnableDocumentNamedDestinations
        {
            get
            {
                return this.documentNamedDestinations;
            }
            set
            {
                this.documentNamedDestinations = value;
            }
        }

        /// <summary>
        /// Internal, so code outside the assembly can neither read nor change it; it stays false
        /// unless set by the internal constructor or by code in the same assembly.
        /// </summary>
        internal bool ListResource
        {
            get
            {
                return this.listResource;
            }
            set
            {
                this.listResource = value;
            }
        }

        /// <summary>
        /// Internal like ListResource, with the same defaults.
        /// </summary>
        internal bool EditBuilder
        {
            get
            {
                return this.editBuilder;
            }
            set
            {
                this.editBuilder = value;
            }
        }
    }
}
