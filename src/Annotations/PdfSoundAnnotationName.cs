using Mivoza.Pdf.Core;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents standard sound annotation name.
    /// </summary>
    public class PdfSoundAnnotationName
    {
        #region public constructors


        #region public PdfSoundAnnotationName()

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSoundAnnotationName"/> class.
        /// </summary>
        public PdfSoundAnnotationName()
        {
        }

        #endregion


        #endregion


        #region public members

        /// <summary>
        /// Speaker sound annotation name.
        /// </summary>
        public const string Speaker = "Speaker";

        /// <summary>
        /// Microphone sound annotation name.
        /// </summary>
        public const string Microphone = "Microphone";

        #endregion


        #region internal methods


        #region internal static bool IsValidName(string name)

        /// <summary>
        /// Checks whether the given name is a standard sound annotation name.
        /// </summary>
        /// <param name="name">Name to check.</param>
        /// <returns>True if the name is a standard name.</returns>
        internal static bool IsValidName(string name)
        {
            return (name == Speaker) || (name == Microphone);
        }

        #endregion


        #endregion
    }
}
