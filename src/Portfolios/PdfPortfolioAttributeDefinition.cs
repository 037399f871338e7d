/// PdfPortfolioAttributeDefinition.cs

using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Portfolios
{
    /// <summary>
    /// One field of a portfolio's schema (a collection field dictionary): the kind of value it
    /// holds and the name it is shown under.
    /// </summary>
    public class PdfPortfolioAttributeDefinition
    {
        #region Fields

        PdfCosDictionary container;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a definition of a text attribute with no name.
        /// </summary>
        public PdfPortfolioAttributeDefinition()
        {
            container = new PdfCosDictionary();
            container[PdfNames.Type] = PdfNames.CollectionField;
            Type = PdfPortfolioAttributeDefinitionType.String;
        }

        internal PdfPortfolioAttributeDefinition(PdfCosDictionary container)
        {
            this.container = container;
        }

        #endregion

        #region Properties

        internal PdfCosDictionary Container
        {
            get { return container; }
        }

        /// <summary>
        /// Gets or sets the kind of value the attribute holds; the Subtype entry. An absent entry
        /// reads as NoType, a subtype this class does not know as Unknown.
        /// </summary>
        public PdfPortfolioAttributeDefinitionType Type
        {
            get
            {
                PdfCosName subtype = container[PdfNames.Subtype] as PdfCosName;
                if (subtype == null)
                    return PdfPortfolioAttributeDefinitionType.NoType;

                int index = Array.FindIndex(SubtypeNames, subtype.Equals);
                return index < 0 ? PdfPortfolioAttributeDefinitionType.Unknown : (PdfPortfolioAttributeDefinitionType)index;
            }
            set
            {
                // NoType and Unknown have no subtype name, so they remove the entry.
                if (value < PdfPortfolioAttributeDefinitionType.String)
                    container[PdfNames.Subtype] = null;
                else
                    container[PdfNames.Subtype] = SubtypeNames[(int)value];
            }
        }

        /// <summary>
        /// Gets or sets the name shown for the attribute; the N entry.
        /// </summary>
        public string Name
        {
            get { return container.GetKeyValueAsString(PdfNames.N, null); }
            set { container[PdfNames.N] = value == null ? null : new PdfCosString(value); }
        }

        /// <summary>
        /// The subtype names, indexed by the PdfPortfolioAttributeDefinitionType values from
        /// String to Size.
        /// </summary>
        static readonly PdfCosName[] SubtypeNames = new PdfCosName[] { PdfNames.S, PdfNames.D, PdfNames.N, PdfNames.F, PdfNames.Desc, PdfNames.ModDate, PdfNames.CreationDate, PdfNames.Size };

        #endregion
    }
}
