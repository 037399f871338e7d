namespace Mivoza.Pdf.Graphics.Operators
{
    using System.IO;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Represents the Tc operator.
    /// </summary>
    public class PdfSetCharacterSpacingOperator : PdfContentStreamOperator
    {
        #region fields
        private double characterSpacing; 
        #endregion

        #region initialization
        /// <summary>
        /// Initializes new instance of Tc operator.
        /// </summary>
        public PdfSetCharacterSpacingOperator()
            : base(PdfContentStreamOperatorType.SetCharacterSpacing)
        {
        }

        /// <summary>
        /// Initializes new instance of Tc operator with the specified character spacing.
        /// </summary>
        /// <param name="characterSpacing">Character spacing.</param>
        public PdfSetCharacterSpacingOperator(double characterSpacing)
            : base(PdfContentStreamOperatorType.SetCharacterSpacing)
        {
            this.characterSpacing = characterSpacing;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets character spacing.
        /// </summary>
        public double CharacterSpacing
        {
            get
            {
                return this.characterSpacing;
            }

            set
            {
                this.characterSpacing = value;
            }
        } 
        #endregion

        #region methods
        /// <summary>
        /// Writes a single operand followed by the keyword. The spacing is in unscaled text space
        /// units, and negative values are written as given.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new[] { this.characterSpacing });

            base.WriteTo(stream);
        } 
        #endregion
    }
}
