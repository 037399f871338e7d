using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents the animation style dictionary of 3D content: how the keyframe animation of
    /// the artwork is driven.
    /// </summary>
    public class Pdf3DAnimation
    {
        private static readonly PdfCosName[] styles = { PdfNames.None, PdfNames.Linear, PdfNames.Oscillating };

        private PdfCosDictionary optionsSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="Pdf3DAnimation"/> class with no animation
        /// style.
        /// </summary>
        public Pdf3DAnimation()
        {
            optionsSet = new PdfCosDictionaryContainer();
            optionsSet[PdfNames.Type] = PdfNames._3DAnimationStyle;
            optionsSet[PdfNames.Subtype] = PdfNames.None;
        }

        /// <summary>
        /// Wraps an existing animation style dictionary as is.
        /// </summary>
        internal Pdf3DAnimation(PdfCosDictionary optionsSet)
        {
            this.optionsSet = optionsSet;
        }

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return optionsSet;
            }
        }

        /// <summary>
        /// Gets or sets the animation style (Subtype entry, none when absent or unknown).
        /// </summary>
        public Pdf3DAnimationStyle Style
        {
            get
            {
                PdfCosName name = optionsSet[PdfNames.Subtype] as PdfCosName;
                int index = name == null ? -1 : Array.FindIndex(styles, name.Equals);
                return index < 0 ? Pdf3DAnimationStyle.None : (Pdf3DAnimationStyle)index;
            }
            set
            {
                optionsSet[PdfNames.Subtype] = styles[(int)value];
            }
        }
    }
}
