namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Provides rubber stamp annotation standard names.
    /// </summary>
    public class PdfRubberStampAnnotationName
    {
        /// <summary>
        /// The private constructor means the class only holds the name constants and the name
        /// check.
        /// </summary>
        private PdfRubberStampAnnotationName() { }

        /// <summary>
        /// Marks the page as having been seen by the appropriate reviewer, such as a
        /// responsible legal, accounting, or other staff member.
        /// </summary>
        public const string Approved = "Approved";
        /// <summary>
        /// Indicates no specific approval status: the page has changed in some way.
        /// This name can be used for trial or informal markups.
        /// </summary>
        public const string AsIs = "AsIs";
        /// <summary>
        /// Alerts the recipient to the confidential nature of the document.
        /// </summary>
        public const string Confidential = "Confidential";
        /// <summary>
        /// Indicates approval by the departmental office, such as accounting or
        /// building services.
        /// </summary>
        public const string Departmental = "Departmental";
        /// <summary>
        /// Indicates that the document is a working copy. This name can be used for
        /// trial or informal markups.
        /// </summary>
        public const string Draft = "Draft";
        /// <summary>
        /// Marks the document as experimental.
        /// </summary>
        public const string Experimental = "Experimental";
        /// <summary>
        /// Indicates that the page marked has expired: for example, a catalog price sheet.
        /// </summary>
        public const string Expired = "Expired";
        /// <summary>
        /// Indicates final approval by the primary responsible party: for example,
        /// purchasing.
        /// </summary>
        public const string Final = "Final";
        /// <summary>
        /// Indicates that the page or pages are to be commented upon.
        /// </summary>
        public const string ForComment = "ForComment";
        /// <summary>
        /// Indicates that the document is not approved for public release.
        /// </summary>
        public const string ForPublicRelease = "ForPublicRelease";
        /// <summary>
        /// Marks the page as being not approved.
        /// </summary>
        public const string NotApproved = "NotApproved";
        /// <summary>
        /// Indicates that the document is not for public release and alerts the recipient
        /// to the confidential nature of the document.
        /// </summary>
        public const string NotForPublicRelease = "NotForPublicRelease";
        /// <summary>
        /// Indicates that the page has been sold.
        /// </summary>
        public const string Sold = "Sold";
        /// <summary>
        /// More stringent alert than Confidential, indicating an even greater need for
        /// control and limited exposure.
        /// </summary>
        public const string TopSecret = "TopSecret";

        /// <summary>
        /// Compares with exact, case-sensitive matches, so "draft" or a name with a leading slash
        /// is not standard.
        /// </summary>
        internal static bool IsStandardName(string name)
        {
            return (
                name == "Approved" ||
                name == "AsIs" ||
                name == "Confidential" ||
                name == "Departmental" ||
                name == "Draft" ||
                name == "Experimental" ||
                name == "Expired" ||
                name == "Final" ||
                name == "ForComment" ||
                name == "ForPublicRelease" ||
                name == "NotApproved" ||
                name == "NotForPublicRelease" ||
                name == "Sold" ||
                name == "TopSecret"
            );
        }

    }    
}
