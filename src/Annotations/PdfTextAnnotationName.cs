using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Задает стандартные имена иконок текстового примечания.
    /// </summary>
    public class PdfTextAnnotationName
    {
        /// <summary>
        /// Иконка комментария.
        /// </summary>
        public const string Comment = "Comment";

        /// <summary>
        /// Иконка галки.
        /// </summary>
        public const string Check = "Check";

        /// <summary>
        /// Иконка круга.
        /// </summary>
        public const string Circle = "Circle";

        /// <summary>
        /// Иконка крестика.
        /// </summary>
        public const string Cross = "Cross";

        /// <summary>
        /// Иконка вопроса.
        /// </summary>
        public const string Help = "Help";

        /// <summary>
        /// Иконка вставки.
        /// </summary>
        public const string Insert = "Insert";

        /// <summary>
        /// Иконка ключа.
        /// </summary>
        public const string Key = "Key";

        /// <summary>
        /// Иконка нового абзаца.
        /// </summary>
        public const string NewParagraph = "NewParagraph";

        /// <summary>
        /// Иконка заметки.
        /// </summary>
        public const string Note = "Note";

        /// <summary>
        /// Иконка абзаца.
        /// </summary>
        public const string Paragraph = "Paragraph";

        /// <summary>
        /// Иконка стрелки вправо.
        /// </summary>
        public const string RightArrow = "RightArrow";

        /// <summary>
        /// Иконка указателя вправо.
        /// </summary>
        public const string RightPointer = "RightPointer";

        /// <summary>
        /// Иконка звезды.
        /// </summary>
        public const string Star = "Star";

        /// <summary>
        /// Иконка стрелки вверх.
        /// </summary>
        public const string UpArrow = "UpArrow";

        /// <summary>
        /// Иконка стрелки вверх- влево.
        /// </summary>
        public const string UpLeftArrow = "UpLeftArrow";

        /// <summary>
        /// Создает экземпляр PdfTextAnnotationName класса (Конструктор).
        /// </summary>
        public PdfTextAnnotationName()
        { }

        /// <summary>
        /// Returns true for the 15 icon names that have generated appearances. The list must match
        /// the name tests in PdfTextAnnotation.BuildAppearance. A name accepted here but absent there
        /// would get a regenerated appearance that contains no icon.
        /// </summary>
        internal static bool IsStandardIconName(string optionsSet)
        {
            // Comparison is exact and case-sensitive, so a name that differs only in case counts
            // as non-standard and is stored in encoded form.
            return (optionsSet == XmlFileSite.SaveToolbox(14516) ||
                optionsSet == XmlFileSite.SaveToolbox(14492) ||
                optionsSet == XmlFileSite.SaveToolbox(14503) ||
                optionsSet == XmlFileSite.SaveToolbox(14531) ||
                optionsSet == XmlFileSite.SaveToolbox(14542) ||
                optionsSet == XmlFileSite.SaveToolbox(14551) ||
                optionsSet == XmlFileSite.SaveToolbox(14564) ||
                optionsSet == XmlFileSite.SaveToolbox(14571) ||
                optionsSet == XmlFileSite.SaveToolbox(14596) ||
                optionsSet == XmlFileSite.SaveToolbox(14605) ||
                optionsSet == XmlFileSite.SaveToolbox(14624) ||
                optionsSet == XmlFileSite.SaveToolbox(14645) ||
                optionsSet == XmlFileSite.SaveToolbox(14670) ||
                optionsSet == XmlFileSite.SaveToolbox(14679) ||
                optionsSet == XmlFileSite.SaveToolbox(14694));
        }
    }
}
