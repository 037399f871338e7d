using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// The PDF list item class.
    /// </summary>
    public class PdfListItem
    {
        private string description;
        private string exportFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfListItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public PdfListItem(string name, string value)
        {
            // Only a null value is rejected here. An empty value is accepted by the constructor
            // but refused by the Value setter.
            if (value == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(226300));
            }

            // A missing display name is stored as an empty string, so Name never returns null.
            description = name ?? "";

            exportFormat = value;
        }

        /// <summary>
        /// Details the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>PdfListItem.</returns>
        internal static PdfListItem Create(string name, string value)
        {
            return new PdfListItem(name, value);
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return description; }
            set { description = value ?? ""; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        /// <exception cref="System.ArgumentNullException"></exception>
        public string Value
        {
            get { return exportFormat; }
            set
            {
                // Both null and empty export values are rejected.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(211652), XmlFileSite.SaveToolbox(36271));
                }

                exportFormat = value;
            }
        }
    }
}
