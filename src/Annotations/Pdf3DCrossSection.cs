/*
 * Wraps the COS dictionary of one 3D cross section and maps its entries to typed properties:
 * center of rotation, plane orientation, opacity, plane color, intersection visibility and
 * intersection color. Each getter reads the dictionary on every call. Each setter writes a fresh
 * entry, or removes the entry when given null. The dictionary is the only store, and
 * Pdf3DCrossSectionCollection places the same object in its parent's array. Colors are stored as
 * four-element arrays whose first element names the color space, and the getters read only the
 * three components after it.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents a 3D cross section object.
    /// </summary>
    public class Pdf3DCrossSection
    {
        #region Private Fields

        private PdfCosDictionary dictionary;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Creates a new instance of Pdf3DCrossSection.
        /// </summary>
        public Pdf3DCrossSection()
        {
            // New cross sections start half transparent with intersections hidden; both values
            // equal the getters' defaults, so these explicit entries change nothing on read.
            dictionary = new PdfCosDictionaryContainer();
            dictionary[PdfNames.PO] = new PdfCosNumber(0.5d);
            dictionary[PdfNames.IV] = new PdfCosBoolean(false);
        }

        #endregion Public Constructors

        #region Internal Constructors

        /// <summary>
        /// Takes the dictionary as it is, so missing entries fall back to getter defaults or to
        /// null.
        /// </summary>
        internal Pdf3DCrossSection(PdfCosDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        #endregion Internal Constructors

        #region Internal Properties

        internal PdfCosDictionary CosDictionary
        {
            get { return dictionary; }
            set { dictionary = value; }
        }

        #endregion Internal Properties

        #region Public Properties

        /// <summary>
        /// Gets or sets array of 3 values defining point which becomes cross section center of rotation after applying input values to cut cross section plane.
        /// </summary>
        public double[] CenterOfRotation
        {
            get
            {
                double[] value = null;

                // The array is converted as a whole with no length check on read, so a stored
                // array of another length comes back with that length.
                PdfCosArray PC = dictionary[PdfNames.C] as PdfCosArray;

                if (PC != null)
                {
                    value = PC.ListCommand();
                }

                return value;
            }
            set
            {
                if (value != null)
                {
                    // Only exactly three values are accepted; null removes the entry instead.
                    if (value.Length != 3)
                    {
                        throw new ArgumentOutOfRangeException("CenterOfRotation", "The center of rotation must contain 3 values.");
                    }

                    PdfCosArray PC = new PdfCosArray(value);
                    dictionary[PdfNames.C] = PC;
                }
                else
                {
                    dictionary[PdfNames.C] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets array of 3 values defining normal to cut cross section plane or NULL if plane is parallel to AVP (in that case normal might be defined by user using rotations).
        /// </summary>
        public object[] Orientation
        {
            get
            {
                object[] value = null;

                // Orientation elements can be null, so they come back as objects: each COS null
                // becomes null and every other element is read as a number, e.g. [null 0 1] gives
                // { null, 0.0, 1.0 }.
                PdfCosArray result = dictionary[PdfNames.O] as PdfCosArray;

                if (result != null)
                {
                    value = new object[result.Length];

                    for (int i1 = 0; i1 < value.Length; i1++)
                    {
                        PdfCosNull cosNull = result.PublishPane(i1) as PdfCosNull;
                        if (cosNull != null)
                        {
                            value[i1] = null;
                        }
                        else
                        {
                            value[i1] = result.GetElementAsNumber(i1);
                        }
                    }
                }

                return value;
            }
            set
            {
                if (value != null)
                {
                    // Exactly three entries are required, with null allowed in any of them.
                    if (value.Length != 3)
                    {
                        throw new ArgumentOutOfRangeException("Orientation", "The orientation must contain 3 values.");
                    }

                    PdfCosArray result = new PdfCosArray();

                    for (int i1 = 0; i1 < value.Length; i1++)
                    {
                        // Non-null entries are unboxed as double, so each must be a boxed double;
                        // a boxed int or any other type makes the cast throw InvalidCastException.
                        if (value[i1] == null)
                        {
                            result.Add(new PdfCosNull());
                        }
                        else
                        {
                            result.Add(new PdfCosNumber((double)value[i1]));
                        }
                    }

                    dictionary[PdfNames.O] = result;
                }
                else
                {
                    dictionary[PdfNames.O] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value between 0 and 1 that represents the opacity of the cross section.
        /// </summary>
        public double Opacity
        {
            get
            {
                // A missing entry reads as 0.5, the same value the public constructor writes.
                return dictionary.GetNumberOrDefault(PdfNames.PO, 0.5d);
            }
            set
            {
                // Out-of-range values are clamped rather than rejected: -0.2 is stored as 0 and
                // 1.7 as 1.
                if (value < 0) value = 0;
                if (value > 1) value = 1;
                dictionary[PdfNames.PO] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets cross section color.
        /// </summary>
        public PdfRgbColor Color
        {
            get
            {
                PdfRgbColor value = null;

                PdfCosArray color = dictionary[PdfNames.PC] as PdfCosArray;
                // The array holds a color space name and then the components, so only four-element
                // arrays are read, and the name at index 0 is skipped without being checked.
                if (color != null && color.Length == 4)
                {
                    // Components in the 0–1 range are scaled with rounding; a stored 1.0 gives
                    // 255.5, which truncates to 255.
                    byte r = (byte)(color.GetElementAsNumber(1) * 255 + 0.5);
                    byte g = (byte)(color.GetElementAsNumber(2) * 255 + 0.5);
                    byte b = (byte)(color.GetElementAsNumber(3) * 255 + 0.5);
                    value = new PdfRgbColor(r, g, b);
                }

                return value;
            }
            set
            {
                if (value != null)
                {
                    // The DeviceRGB name is written first so the layout matches what the getter
                    // expects; R=51 is stored as 0.2.
                    PdfCosArray PC = new PdfCosArray();
                    PC.Add(new PdfCosName("/DeviceRGB"));
                    PC.Add(new PdfCosNumber(value.R / 255d));
                    PC.Add(new PdfCosNumber(value.G / 255d));
                    PC.Add(new PdfCosNumber(value.B / 255d));
                    dictionary[PdfNames.PC] = PC;
                }
                else
                {
                    dictionary[PdfNames.PC] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the intersection artwork with the clipping volume (cross sections) shall be shown.
        /// </summary>
        public bool VisibleIntersection
        {
            get
            {
                // A missing entry reads as false, matching the constructor default.
                return dictionary.GetBooleanOrDefault(PdfNames.IV, false);
            }
            set
            {
                dictionary[PdfNames.IV] = new PdfCosBoolean(value);
            }
        }

        /// <summary>
        /// Gets or sets intersection artwork color.
        /// </summary>
        public PdfRgbColor IntersectionColor
        {
            get
            {
                PdfRgbColor value = null;

                PdfCosArray color = dictionary[PdfNames.IC] as PdfCosArray;
                // Same four-element layout as the plane color: the name at index 0 and the
                // components at indexes 1 to 3.
                if (color != null && color.Length == 4)
                {
                    byte r = (byte)(color.GetElementAsNumber(1) * 255 + 0.5);
                    byte g = (byte)(color.GetElementAsNumber(2) * 255 + 0.5);
                    byte b = (byte)(color.GetElementAsNumber(3) * 255 + 0.5);
                    value = new PdfRgbColor(r, g, b);
                }

                return value;
            }
            set
            {
                if (value != null)
                {
                    // Built the same way as the plane color, with the color space name ahead of
                    // the three scaled components.
                    PdfCosArray IC = new PdfCosArray();
                    IC.Add(new PdfCosName("/DeviceRGB"));
                    IC.Add(new PdfCosNumber(value.R / 255d));
                    IC.Add(new PdfCosNumber(value.G / 255d));
                    IC.Add(new PdfCosNumber(value.B / 255d));
                    dictionary[PdfNames.IC] = IC;
                }
                else
                {
                    dictionary[PdfNames.IC] = null;
                }
            }
        }

        #endregion Public Properties
    }
}
