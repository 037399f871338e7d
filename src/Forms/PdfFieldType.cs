using System.Collections.Generic;

namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Specifies PDF interactive form field type.
    /// </summary>
    public enum PdfFieldType
    {
        /// <summary>
        /// Text box.
        /// </summary>
        TextBox,

        /// <summary>
        /// Push button.
        /// </summary>
        PushButton,

        /// <summary>
        /// Checkbox.
        /// </summary>
        CheckBox,

        /// <summary>
        /// Radio button.
        /// </summary>
        RadioButton,

        /// <summary>
        /// Combobox.
        /// </summary>
        ComboBox,

        /// <summary>
        /// List box.
        /// </summary>
        ListBox,

        /// <summary>
        /// Signature.
        /// </summary>
        Signature,

        /// <summary>
        /// Unknown form field type.
        /// </summary>
        Unknown,
    }
}
