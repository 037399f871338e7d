using System.Linq;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents RGB color.
    /// </summary>
    public class PdfRgbColor : PdfColor
    {
        /// <summary>
        /// Components are bytes, so every value is in 0..255 and no range check is needed.
        /// </summary>
        private byte _r;
        
        private byte _g;

        private byte _b;

        /// <summary>
        /// Initializes a new instance of the PdfRgbColor class.
        /// </summary>
        public PdfRgbColor() : base(new PdfRgbColorSpace())
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfRgbColor class. 
        /// </summary>
        /// <param name="r">Red.</param>
        /// <param name="g">Green.</param>
        /// <param name="b">Blue.</param>
        public PdfRgbColor(byte r, byte g, byte b) : this()
        {
            // The parameterless constructor runs first, so this color also gets its own new RGB
            // color space.
            this._r = r; 
            this._g = g;
            this._b = b;
        }

        /// <summary>
        /// Gets or sets red component.
        /// </summary>
        public byte R
        {
            // Setters change this instance in place; instances returned by ToRgbColor share these
            // changes.
            get { return _r; }
            set { _r = value; }
        }

        /// <summary>
        /// Gets or sets green component.
        /// </summary>
        public byte G
        {
            get { return _g; }
            set { _g = value; }
        }

        /// <summary>
        /// Gets or sets blue component.
        /// </summary>
        public byte B
        {
            get { return _b; }
            set { _b = value; }
        }

        /// <summary>
        /// Indicates whether the specified color is equal to the current one.
        /// </summary>
        /// <param name="obj">An object to compare.</param>
        /// <returns>True if the colors are equal; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // A null or a non-RGB object yields false. Only the three components are compared, not
            // the color space.
            PdfRgbColor rgb = obj as PdfRgbColor;

            if (rgb == null)
            {
                return false;
            }
            else
            {
                return rgb.R == _r && rgb.G == _g && rgb.B == _b;
            }
        }

        /// <summary>
        /// Gets hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Packs the components into 24 bits, e.g. (240, 248, 255) gives 0xF0F8FF = 15792383.
            // Distinct colors therefore always get distinct hash codes, consistent with Equals.
            return ((_r << 16) + (_g << 8) + _b).GetHashCode();
        }

        /// <summary>
        /// Gets copy of this object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public override PdfColor Copy()
        {
            // A new independent instance; changing its components leaves this one untouched.
            PdfRgbColor copy = new PdfRgbColor(_r, _g, _b);

            return copy;
        }

        /// <summary>
        /// Converts to an RGB color.
        /// </summary>
        /// <returns>An RGB color.</returns>
        public override PdfRgbColor ToRgbColor()
        {
            // Returns this same instance, not a copy, so setting R, G or B on the result changes
            // this color.
            return this;
        }

        /// <summary>
        /// The caller must provide at least offset + 3 slots; the return value is the number of
        /// slots written.
        /// </summary>
        internal override int CopyComponents(double[] colors, int offset)
        {
            // Scales each byte to 0..1, e.g. 128 becomes 128 / 255 = 0.50196 and 255 becomes 1.0.
            colors[offset] = _r / 255.0d; 
            colors[offset + 1] = _g / 255.0d;
            colors[offset + 2] = _b / 255.0d;

            return 3;
        }

        /// <summary>
        /// Gets the color AliceBlue from the list.
        /// </summary>
        public static PdfRgbColor AliceBlue
        {
            get
            {
                // Each named color getter builds a new instance on every call, so a caller may
                // change R, G or B without affecting other users. This one is 0xF0F8FF.
                return new PdfRgbColor(240, 248, 255);
            }
        }

        /// <summary>
        /// Gets the color AntiqueWhite from the list.
        /// </summary>
        public static PdfRgbColor AntiqueWhite
        {
            get
            {
                // Hex form 0xFAEBD7.
                return new PdfRgbColor(250, 235, 215);
            }
        }

        /// <summary>
        /// Gets the color Aqua from the list.
        /// </summary>
        public static PdfRgbColor Aqua
        {
            get
            {
                // Same components as Cyan, so the two compare equal through Equals and share a
                // hash code.
                return new PdfRgbColor(0, 255, 255);
            }
        }

        /// <summary>
        /// Gets the color Aquamarine from the list.
        /// </summary>
        public static PdfRgbColor Aquamarine
        {
            get
            {
                // Hex form 0x7FFFD4.
                return new PdfRgbColor(127, 255, 212);
            }
        }

        /// <summary>
        /// Gets the color Azure from the list.
        /// </summary>
        public static PdfRgbColor Azure
        {
            get
            {
                return new PdfRgbColor(240, 255, 255);
            }
        }

        /// <summary>
        /// Gets the color Beige from the list.
        /// </summary>
        public static PdfRgbColor Beige
        {
            get
            {
                return new PdfRgbColor(245, 245, 220);
            }
        }

        /// <summary>
        /// Gets the color Bisque from the list.
        /// </summary>
        public static PdfRgbColor Bisque
        {
            get
            {
                return new PdfRgbColor(255, 228, 196);
            }
        }

        /// <summary>
        /// Gets the color Black from the list.
        /// </summary>
        public static PdfRgbColor Black
        {
            get
            {
                // All components are zero, the same result CreateColor in the RGB color space
                // gives for a null or wrongly sized array.
                return new PdfRgbColor(0, 0, 0);
            }
        }

        /// <summary>
        /// Gets the color BlanchedAlmond from the list.
        /// </summary>
        public static PdfRgbColor BlanchedAlmond
        {
            get
            {
                return new PdfRgbColor(255, 235, 205);
            }
        }

        /// <summary>
        /// Gets the color Blue from the list.
        /// </summary>
        public static PdfRgbColor Blue
        {
            get
            {
                // Hex form 0x0000FF.
                return new PdfRgbColor(0, 0, 255);
            }
        }

        /// <summary>
        /// Gets the color BlueViolet from the list.
        /// </summary>
        public static PdfRgbColor BlueViolet
        {
            get
            {
                return new PdfRgbColor(138, 43, 226);
            }
        }

        /// <summary>
        /// Gets the color Brown from the list.
        /// </summary>
        public static PdfRgbColor Brown
        {
            get
            {
                return new PdfRgbColor(165, 42, 42);
            }
        }

        /// <summary>
        /// Gets the color BurlyWood from the list.
        /// </summary>
        public static PdfRgbColor BurlyWood
        {
            get
            {
                return new PdfRgbColor(222, 184, 135);
            }
        }

        /// <summary>
        /// Gets the color CadetBlue from the list.
        /// </summary>
        public static PdfRgbColor CadetBlue
        {
            get
            {
                return new PdfRgbColor(95, 158, 160);
            }
        }

        /// <summary>
        /// Gets the color Chartreuse from the list.
        /// </summary>
        public static PdfRgbColor Chartreuse
        {
            get
            {
                return new PdfRgbColor(127, 255, 0);
            }
        }

        /// <summary>
        /// Gets the color Chocolate from the list.
        /// </summary>
        public static PdfRgbColor Chocolate
        {
            get
            {
                return new PdfRgbColor(210, 105, 30);
            }
        }

        /// <summary>
        /// Gets the color Coral from the list.
        /// </summary>
        public static PdfRgbColor Coral
        {
            get
            {
                return new PdfRgbColor(255, 127, 80);
            }
        }

        /// <summary>
        /// Gets the color CornflowerBlue from the list.
        /// </summary>
        public static PdfRgbColor CornflowerBlue
        {
            get
            {
                return new PdfRgbColor(100, 149, 237);
            }
        }

        /// <summary>
        /// Gets the color Cornsilk from the list.
        /// </summary>
        public static PdfRgbColor Cornsilk
        {
            get
            {
                return new PdfRgbColor(255, 248, 220);
            }
        }

        /// <summary>
        /// Gets the color Crimson from the list.
        /// </summary>
        public static PdfRgbColor Crimson
        {
            get
            {
                return new PdfRgbColor(220, 20, 60);
            }
        }

        /// <summary>
        /// Gets the color Cyan from the list.
        /// </summary>
        public static PdfRgbColor Cyan
        {
            get
            {
                // Same components as Aqua; Equals treats them as the same color.
                return new PdfRgbColor(0, 255, 255);
            }
        }

        /// <summary>
        /// Gets the color DarkBlue from the list.
        /// </summary>
        public static PdfRgbColor DarkBlue
        {
            get
            {
                return new PdfRgbColor(0, 0, 139);
            }
        }

        /// <summary>
        /// Gets the color DarkCyan from the list.
        /// </summary>
        public static PdfRgbColor DarkCyan
        {
            get
            {
                return new PdfRgbColor(0, 139, 139);
            }
        }

        /// <summary>
        /// Gets the color DarkGoldenrod from the list.
        /// </summary>
        public static PdfRgbColor DarkGoldenrod
        {
            get
            {
                return new PdfRgbColor(184, 134, 11);
            }
        }

        /// <summary>
        /// Gets the color DarkGray from the list.
        /// </summary>
        public static PdfRgbColor DarkGray
        {
            get
            {
                // At 169 per component, DarkGray is lighter than Gray at 128.
                return new PdfRgbColor(169, 169, 169);
            }
        }

        /// <summary>
        /// Gets the color DarkGreen from the list.
        /// </summary>
        public static PdfRgbColor DarkGreen
        {
            get
            {
                return new PdfRgbColor(0, 100, 0);
            }
        }

        /// <summary>
        /// Gets the color DarkKhaki from the list.
        /// </summary>
        public static PdfRgbColor DarkKhaki
        {
            get
            {
                return new PdfRgbColor(189, 183, 107);
            }
        }

        /// <summary>
        /// Gets the color DarkMagenta from the list.
        /// </summary>
        public static PdfRgbColor DarkMagenta
        {
            get
            {
                return new PdfRgbColor(139, 0, 139);
            }
        }

        /// <summary>
        /// Gets the color DarkOliveGreen from the list.
        /// </summary>
        public static PdfRgbColor DarkOliveGreen
        {
            get
            {
                return new PdfRgbColor(85, 107, 47);
            }
        }

        /// <summary>
        /// Gets the color DarkOrange from the list.
        /// </summary>
        public static PdfRgbColor DarkOrange
        {
            get
            {
                return new PdfRgbColor(255, 140, 0);
            }
        }

        /// <summary>
        /// Gets the color DarkOrchid from the list.
        /// </summary>
        public static PdfRgbColor DarkOrchid
        {
            get
            {
                return new PdfRgbColor(153, 50, 204);
            }
        }

        /// <summary>
        /// Gets the color DarkRed from the list.
        /// </summary>
        public static PdfRgbColor DarkRed
        {
            get
            {
                return new PdfRgbColor(139, 0, 0);
            }
        }

        /// <summary>
        /// Gets the color DarkSalmon from the list.
        /// </summary>
        public static PdfRgbColor DarkSalmon
        {
            get
            {
                return new PdfRgbColor(233, 150, 122);
            }
        }

        /// <summary>
        /// Gets the color DarkSeaGreen from the list.
        /// </summary>
        public static PdfRgbColor DarkSeaGreen
        {
            get
            {
                return new PdfRgbColor(143, 188, 139);
            }
        }

        /// <summary>
        /// Gets the color DarkSlateBlue from the list.
        /// </summary>
        public static PdfRgbColor DarkSlateBlue
        {
            get
            {
                return new PdfRgbColor(72, 61, 139);
            }
        }

        /// <summary>
        /// Gets the color DarkSlateGray from the list.
        /// </summary>
        public static PdfRgbColor DarkSlateGray
        {
            get
            {
                return new PdfRgbColor(47, 79, 79);
            }
        }

        /// <summary>
        /// Gets the color DarkTurquoise from the list.
        /// </summary>
        public static PdfRgbColor DarkTurquoise
        {
            get
            {
                return new PdfRgbColor(0, 206, 209);
            }
        }

        /// <summary>
        /// Gets the color DarkViolet from the list.
        /// </summary>
        public static PdfRgbColor DarkViolet
        {
            get
            {
                return new PdfRgbColor(148, 0, 211);
            }
        }

        /// <summary>
        /// Gets the color DeepPink from the list.
        /// </summary>
        public static PdfRgbColor DeepPink
        {
            get
            {
                return new PdfRgbColor(255, 20, 147);
            }
        }

        /// <summary>
        /// Gets the color DeepSkyBlue from the list.
        /// </summary>
        public static PdfRgbColor DeepSkyBlue
        {
            get
            {
                return new PdfRgbColor(0, 191, 255);
            }
        }

        /// <summary>
        /// Gets the color DimGray from the list.
        /// </summary>
        public static PdfRgbColor DimGray
        {
            get
            {
                return new PdfRgbColor(105, 105, 105);
            }
        }

        /// <summary>
        /// Gets the color DodgerBlue from the list.
        /// </summary>
        public static PdfRgbColor DodgerBlue
        {
            get
            {
                return new PdfRgbColor(30, 144, 255);
            }
        }

        /// <summary>
        /// Gets the color Firebrick from the list.
        /// </summary>
        public static PdfRgbColor Firebrick
        {
            get
            {
                return new PdfRgbColor(178, 34, 34);
            }
        }

        /// <summary>
        /// Gets the color FloralWhite from the list.
        /// </summary>
        public static PdfRgbColor FloralWhite
        {
            get
            {
                return new PdfRgbColor(255, 250, 240);
            }
        }

        /// <summary>
        /// Gets the color ForestGreen from the list.
        /// </summary>
        public static PdfRgbColor ForestGreen
        {
            get
            {
                return new PdfRgbColor(34, 139, 34);
            }
        }

        /// <summary>
        /// Gets the color Fuchsia from the list.
        /// </summary>
        public static PdfRgbColor Fuchsia
        {
            get
            {
                // Same components as Magenta; Equals treats them as the same color.
                return new PdfRgbColor(255, 0, 255);
            }
        }

        /// <summary>
        /// Gets the color Gainsboro from the list.
        /// </summary>
        public static PdfRgbColor Gainsboro
        {
            get
            {
                return new PdfRgbColor(220, 220, 220);
            }
        }

        /// <summary>
        /// Gets the color GhostWhite from the list.
        /// </summary>
        public static PdfRgbColor GhostWhite
        {
            get
            {
                return new PdfRgbColor(248, 248, 255);
            }
        }

        /// <summary>
        /// Gets the color Gold from the list.
        /// </summary>
        public static PdfRgbColor Gold
        {
            get
            {
                return new PdfRgbColor(255, 215, 0);
            }
        }

        /// <summary>
        /// Gets the color Goldenrod from the list.
        /// </summary>
        public static PdfRgbColor Goldenrod
        {
            get
            {
                return new PdfRgbColor(218, 165, 32);
            }
        }

        /// <summary>
        /// Gets the color Gray from the list.
        /// </summary>
        public static PdfRgbColor Gray
        {
            get
            {
                // Half intensity, 0x808080. DarkGray (0xA9A9A9) is lighter than this.
                return new PdfRgbColor(128, 128, 128);
            }
        }

        /// <summary>
        /// Gets the color Green from the list.
        /// </summary>
        public static PdfRgbColor Green
        {
            get
            {
                // Green is half intensity, 0x008000. The full-intensity green is Lime.
                return new PdfRgbColor(0, 128, 0);
            }
        }

        /// <summary>
        /// Gets the color GreenYellow from the list.
        /// </summary>
        public static PdfRgbColor GreenYellow
        {
            get
            {
                return new PdfRgbColor(173, 255, 47);
            }
        }

        /// <summary>
        /// Gets the color Honeydew from the list.
        /// </summary>
        public static PdfRgbColor Honeydew
        {
            get
            {
                return new PdfRgbColor(240, 255, 240);
            }
        }

        /// <summary>
        /// Gets the color HotPink from the list.
        /// </summary>
        public static PdfRgbColor HotPink
        {
            get
            {
                return new PdfRgbColor(255, 105, 180);
            }
        }

        /// <summary>
        /// Gets the color IndianRed from the list.
        /// </summary>
        public static PdfRgbColor IndianRed
        {
            get
            {
                return new PdfRgbColor(205, 92, 92);
            }
        }

        /// <summary>
        /// Gets the color Indigo from the list.
        /// </summary>
        public static PdfRgbColor Indigo
        {
            get
            {
                return new PdfRgbColor(75, 0, 130);
            }
        }

        /// <summary>
        /// Gets the color Ivory from the list.
        /// </summary>
        public static PdfRgbColor Ivory
        {
            get
            {
                return new PdfRgbColor(255, 255, 240);
            }
        }

        /// <summary>
        /// Gets the color Khaki from the list.
        /// </summary>
        public static PdfRgbColor Khaki
        {
            get
            {
                return new PdfRgbColor(240, 230, 140);
            }
        }

        /// <summary>
        /// Gets the color Lavender from the list.
        /// </summary>
        public static PdfRgbColor Lavender
        {
            get
            {
                return new PdfRgbColor(230, 230, 250);
            }
        }

        /// <summary>
        /// Gets the color LavenderBlush from the list.
        /// </summary>
        public static PdfRgbColor LavenderBlush
        {
            get
            {
                return new PdfRgbColor(255, 240, 245);
            }
        }

        /// <summary>
        /// Gets the color LawnGreen from the list.
        /// </summary>
        public static PdfRgbColor LawnGreen
        {
            get
            {
                return new PdfRgbColor(124, 252, 0);
            }
        }

        /// <summary>
        /// Gets the color LemonChiffon from the list.
        /// </summary>
        public static PdfRgbColor LemonChiffon
        {
            get
            {
                return new PdfRgbColor(255, 250, 205);
            }
        }

        /// <summary>
        /// Gets the color LightBlue from the list.
        /// </summary>
        public static PdfRgbColor LightBlue
        {
            get
            {
                return new PdfRgbColor(173, 216, 230);
            }
        }

        /// <summary>
        /// Gets the color LightCoral from the list.
        /// </summary>
        public static PdfRgbColor LightCoral
        {
            get
            {
                return new PdfRgbColor(240, 128, 128);
            }
        }

        /// <summary>
        /// Gets the color LightCyan from the list.
        /// </summary>
        public static PdfRgbColor LightCyan
        {
            get
            {
                return new PdfRgbColor(224, 255, 255);
            }
        }

        /// <summary>
        /// Gets the color LightGoldenrodYellow from the list.
        /// </summary>
        public static PdfRgbColor LightGoldenrodYellow
        {
            get
            {
                return new PdfRgbColor(250, 250, 210);
            }
        }

        /// <summary>
        /// Gets the color LightGreen from the list.
        /// </summary>
        public static PdfRgbColor LightGreen
        {
            get
            {
                return new PdfRgbColor(144, 238, 144);
            }
        }

        /// <summary>
        /// Gets the color LightGray from the list.
        /// </summary>
        public static PdfRgbColor LightGray
        {
            get
            {
                return new PdfRgbColor(211, 211, 211);
            }
        }

        /// <summary>
        /// Gets the color LightPink from the list.
        /// </summary>
        public static PdfRgbColor LightPink
        {
            get
            {
                return new PdfRgbColor(255, 182, 193);
            }
        }

        /// <summary>
        /// Gets the color LightSalmon from the list.
        /// </summary>
        public static PdfRgbColor LightSalmon
        {
            get
            {
                return new PdfRgbColor(255, 160, 122);
            }
        }

        /// <summary>
        /// Gets the color LightSeaGreen from the list.
        /// </summary>
        public static PdfRgbColor LightSeaGreen
        {
            get
            {
                return new PdfRgbColor(32, 178, 170);
            }
        }

        /// <summary>
        /// Gets the color LightSkyBlue from the list.
        /// </summary>
        public static PdfRgbColor LightSkyBlue
        {
            get
            {
                return new PdfRgbColor(135, 206, 250);
            }
        }

        /// <summary>
        /// Gets the color LightSlateGray from the list.
        /// </summary>
        public static PdfRgbColor LightSlateGray
        {
            get
            {
                return new PdfRgbColor(119, 136, 153);
            }
        }

        /// <summary>
        /// Gets the color LightSteelBlue from the list.
        /// </summary>
        public static PdfRgbColor LightSteelBlue
        {
            get
            {
                return new PdfRgbColor(176, 196, 222);
            }
        }

        /// <summary>
        /// Gets the color LightYellow from the list.
        /// </summary>
        public static PdfRgbColor LightYellow
        {
            get
            {
                return new PdfRgbColor(255, 255, 224);
            }
        }

        /// <summary>
        /// Gets the color Lime from the list.
        /// </summary>
        public static PdfRgbColor Lime
        {
            get
            {
                // Full-intensity green, 0x00FF00, unlike Green.
                return new PdfRgbColor(0, 255, 0);
            }
        }

        /// <summary>
        /// Gets the color LimeGreen from the list.
        /// </summary>
        public static PdfRgbColor LimeGreen
        {
            get
            {
                return new PdfRgbColor(50, 205, 50);
            }
        }

        /// <summary>
        /// Gets the color Linen from the list.
        /// </summary>
        public static PdfRgbColor Linen
        {
            get
            {
                return new PdfRgbColor(250, 240, 230);
            }
        }

        /// <summary>
        /// Gets the color Magenta from the list.
        /// </summary>
        public static PdfRgbColor Magenta
        {
            get
            {
                // Same components as Fuchsia; Equals treats them as the same color.
                return new PdfRgbColor(255, 0, 255);
            }
        }

        /// <summary>
        /// Gets the color Maroon from the list.
        /// </summary>
        public static PdfRgbColor Maroon
        {
            get
            {
                // Hex form 0x800000, half-intensity red.
                return new PdfRgbColor(128, 0, 0);
            }
        }

        /// <summary>
        /// Gets the color MediumAquamarine from the list.
        /// </summary>
        public static PdfRgbColor MediumAquamarine
        {
            get
            {
                return new PdfRgbColor(102, 205, 170);
            }
        }

        /// <summary>
        /// Gets the color MediumBlue from the list.
        /// </summary>
        public static PdfRgbColor MediumBlue
        {
            get
            {
                return new PdfRgbColor(0, 0, 205);
            }
        }

        /// <summary>
        /// Gets the color MediumOrchid from the list.
        /// </summary>
        public static PdfRgbColor MediumOrchid
        {
            get
            {
                return new PdfRgbColor(186, 85, 211);
            }
        }

        /// <summary>
        /// Gets the color MediumPurple from the list.
        /// </summary>
        public static PdfRgbColor MediumPurple
        {
            get
            {
                return new PdfRgbColor(147, 112, 219);
            }
        }

        /// <summary>
        /// Gets the color MediumSeaGreen from the list.
        /// </summary>
        public static PdfRgbColor MediumSeaGreen
        {
            get
            {
                return new PdfRgbColor(60, 179, 113);
            }
        }

        /// <summary>
        /// Gets the color MediumSlateBlue from the list.
        /// </summary>
        public static PdfRgbColor MediumSlateBlue
        {
            get
            {
                return new PdfRgbColor(123, 104, 238);
            }
        }

        /// <summary>
        /// Gets the color MediumSpringGreen from the list.
        /// </summary>
        public static PdfRgbColor MediumSpringGreen
        {
            get
            {
                return new PdfRgbColor(0, 250, 154);
            }
        }

        /// <summary>
        /// Gets the color MediumTurquoise from the list.
        /// </summary>
        public static PdfRgbColor MediumTurquoise
        {
            get
            {
                return new PdfRgbColor(72, 209, 204);
            }
        }

        /// <summary>
        /// Gets the color MediumVioletRed from the list.
        /// </summary>
        public static PdfRgbColor MediumVioletRed
        {
            get
            {
                return new PdfRgbColor(199, 21, 133);
            }
        }

        /// <summary>
        /// Gets the color MidnightBlue from the list.
        /// </summary>
        public static PdfRgbColor MidnightBlue
        {
            get
            {
                return new PdfRgbColor(25, 25, 112);
            }
        }

        /// <summary>
        /// Gets the color MintCream from the list.
        /// </summary>
        public static PdfRgbColor MintCream
        {
            get
            {
                return new PdfRgbColor(245, 255, 250);
            }
        }

        /// <summary>
        /// Gets the color MistyRose from the list.
        /// </summary>
        public static PdfRgbColor MistyRose
        {
            get
            {
                return new PdfRgbColor(255, 228, 225);
            }
        }

        /// <summary>
        /// Gets the color Moccasin from the list.
        /// </summary>
        public static PdfRgbColor Moccasin
        {
            get
            {
                return new PdfRgbColor(255, 228, 181);
            }
        }

        /// <summary>
        /// Gets the color NavajoWhite from the list.
        /// </summary>
        public static PdfRgbColor NavajoWhite
        {
            get
            {
                return new PdfRgbColor(255, 222, 173);
            }
        }

        /// <summary>
        /// Gets the color Navy from the list.
        /// </summary>
        public static PdfRgbColor Navy
        {
            get
            {
                // Hex form 0x000080, half-intensity blue.
                return new PdfRgbColor(0, 0, 128);
            }
        }

        /// <summary>
        /// Gets the color OldLace from the list.
        /// </summary>
        public static PdfRgbColor OldLace
        {
            get
            {
                return new PdfRgbColor(253, 245, 230);
            }
        }

        /// <summary>
        /// Gets the color Olive from the list.
        /// </summary>
        public static PdfRgbColor Olive
        {
            get
            {
                return new PdfRgbColor(128, 128, 0);
            }
        }

        /// <summary>
        /// Gets the color OliveDrab from the list.
        /// </summary>
        public static PdfRgbColor OliveDrab
        {
            get
            {
                return new PdfRgbColor(107, 142, 35);
            }
        }

        /// <summary>
        /// Gets the color Orange from the list.
        /// </summary>
        public static PdfRgbColor Orange
        {
            get
            {
                return new PdfRgbColor(255, 165, 0);
            }
        }

        /// <summary>
        /// Gets the color OrangeRed from the list.
        /// </summary>
        public static PdfRgbColor OrangeRed
        {
            get
            {
                return new PdfRgbColor(255, 69, 0);
            }
        }

        /// <summary>
        /// Gets the color Orchid from the list.
        /// </summary>
        public static PdfRgbColor Orchid
        {
            get
            {
                return new PdfRgbColor(218, 112, 214);
            }
        }

        /// <summary>
        /// Gets the color PaleGoldenrod from the list.
        /// </summary>
        public static PdfRgbColor PaleGoldenrod
        {
            get
            {
                return new PdfRgbColor(238, 232, 170);
            }
        }

        /// <summary>
        /// Gets the color PaleGreen from the list.
        /// </summary>
        public static PdfRgbColor PaleGreen
        {
            get
            {
                return new PdfRgbColor(152, 251, 152);
            }
        }

        /// <summary>
        /// Gets the color PaleTurquoise from the list.
        /// </summary>
        public static PdfRgbColor PaleTurquoise
        {
            get
            {
                return new PdfRgbColor(175, 238, 238);
            }
        }

        /// <summary>
        /// Gets the color PaleVioletRed from the list.
        /// </summary>
        public static PdfRgbColor PaleVioletRed
        {
            get
            {
                return new PdfRgbColor(219, 112, 147);
            }
        }

        /// <summary>
        /// Gets the color PapayaWhip from the list.
        /// </summary>
        public static PdfRgbColor PapayaWhip
        {
            get
            {
                return new PdfRgbColor(255, 239, 213);
            }
        }

        /// <summary>
        /// Gets the color PeachPuff from the list.
        /// </summary>
        public static PdfRgbColor PeachPuff
        {
            get
            {
                return new PdfRgbColor(255, 218, 185);
            }
        }

        /// <summary>
        /// Gets the color Peru from the list.
        /// </summary>
        public static PdfRgbColor Peru
        {
            get
            {
                return new PdfRgbColor(205, 133, 63);
            }
        }

        /// <summary>
        /// Gets the color Pink from the list.
        /// </summary>
        public static PdfRgbColor Pink
        {
            get
            {
                return new PdfRgbColor(255, 192, 203);
            }
        }

        /// <summary>
        /// Gets the color Plum from the list.
        /// </summary>
        public static PdfRgbColor Plum
        {
            get
            {
                return new PdfRgbColor(221, 160, 221);
            }
        }

        /// <summary>
        /// Gets the color PowderBlue from the list.
        /// </summary>
        public static PdfRgbColor PowderBlue
        {
            get
            {
                return new PdfRgbColor(176, 224, 230);
            }
        }

        /// <summary>
        /// Gets the color Purple from the list.
        /// </summary>
        public static PdfRgbColor Purple
        {
            get
            {
                // Hex form 0x800080.
                return new PdfRgbColor(128, 0, 128);
            }
        }

        /// <summary>
        /// Gets the color Red from the list.
        /// </summary>
        public static PdfRgbColor Red
        {
            get
            {
                // Hex form 0xFF0000; CopyComponents writes 1, 0, 0 for it.
                return new PdfRgbColor(255, 0, 0);
            }
        }

        /// <summary>
        /// Gets the color RosyBrown from the list.
        /// </summary>
        public static PdfRgbColor RosyBrown
        {
            get
            {
                return new PdfRgbColor(188, 143, 143);
            }
        }

        /// <summary>
        /// Gets the color RoyalBlue from the list.
        /// </summary>
        public static PdfRgbColor RoyalBlue
        {
            get
            {
                return new PdfRgbColor(65, 105, 225);
            }
        }

        /// <summary>
        /// Gets the color SaddleBrown from the list.
        /// </summary>
        public static PdfRgbColor SaddleBrown
        {
            get
            {
                return new PdfRgbColor(139, 69, 19);
            }
        }

        /// <summary>
        /// Gets the color Salmon from the list.
        /// </summary>
        public static PdfRgbColor Salmon
        {
            get
            {
                return new PdfRgbColor(250, 128, 114);
            }
        }

        /// <summary>
        /// Gets the color SandyBrown from the list.
        /// </summary>
        public static PdfRgbColor SandyBrown
        {
            get
            {
                return new PdfRgbColor(244, 164, 96);
            }
        }

        /// <summary>
        /// Gets the color SeaGreen from the list.
        /// </summary>
        public static PdfRgbColor SeaGreen
        {
            get
            {
                return new PdfRgbColor(46, 139, 87);
            }
        }

        /// <summary>
        /// Gets the color SeaShell from the list.
        /// </summary>
        public static PdfRgbColor SeaShell
        {
            get
            {
                return new PdfRgbColor(255, 245, 238);
            }
        }

        /// <summary>
        /// Gets the color Sienna from the list.
        /// </summary>
        public static PdfRgbColor Sienna
        {
            get
            {
                return new PdfRgbColor(160, 82, 45);
            }
        }

        /// <summary>
        /// Gets the color Silver from the list.
        /// </summary>
        public static PdfRgbColor Silver
        {
            get
            {
                // Hex form 0xC0C0C0, lighter than both Gray and DarkGray.
                return new PdfRgbColor(192, 192, 192);
            }
        }

        /// <summary>
        /// Gets the color SkyBlue from the list.
        /// </summary>
        public static PdfRgbColor SkyBlue
        {
            get
            {
                return new PdfRgbColor(135, 206, 235);
            }
        }

        /// <summary>
        /// Gets the color SlateBlue from the list.
        /// </summary>
        public static PdfRgbColor SlateBlue
        {
            get
            {
                return new PdfRgbColor(106, 90, 205);
            }
        }

        /// <summary>
        /// Gets the color SlateGray from the list.
        /// </summary>
        public static PdfRgbColor SlateGray
        {
            get
            {
                return new PdfRgbColor(112, 128, 144);
            }
        }

        /// <summary>
        /// Gets the color Snow from the list.
        /// </summary>
        public static PdfRgbColor Snow
        {
            get
            {
                return new PdfRgbColor(255, 250, 250);
            }
        }

        /// <summary>
        /// Gets the color SpringGreen from the list.
        /// </summary>
        public static PdfRgbColor SpringGreen
        {
            get
            {
                return new PdfRgbColor(0, 255, 127);
            }
        }

        /// <summary>
        /// Gets the color SteelBlue from the list.
        /// </summary>
        public static PdfRgbColor SteelBlue
        {
            get
            {
                return new PdfRgbColor(70, 130, 180);
            }
        }

        /// <summary>
        /// Gets the color Tan from the list.
        /// </summary>
        public static PdfRgbColor Tan
        {
            get
            {
                return new PdfRgbColor(210, 180, 140);
            }
        }

        /// <summary>
        /// Gets the color Teal from the list.
        /// </summary>
        public static PdfRgbColor Teal
        {
            get
            {
                // Hex form 0x008080.
                return new PdfRgbColor(0, 128, 128);
            }
        }

        /// <summary>
        /// Gets the color Thistle from the list.
        /// </summary>
        public static PdfRgbColor Thistle
        {
            get
            {
                return new PdfRgbColor(216, 191, 216);
            }
        }

        /// <summary>
        /// Gets the color Tomato from the list.
        /// </summary>
        public static PdfRgbColor Tomato
        {
            get
            {
                return new PdfRgbColor(255, 99, 71);
            }
        }

        /// <summary>
        /// Gets the color Turquoise from the list.
        /// </summary>
        public static PdfRgbColor Turquoise
        {
            get
            {
                return new PdfRgbColor(64, 224, 208);
            }
        }

        /// <summary>
        /// Gets the color Violet from the list.
        /// </summary>
        public static PdfRgbColor Violet
        {
            get
            {
                return new PdfRgbColor(238, 130, 238);
            }
        }

        /// <summary>
        /// Gets the color Wheat from the list.
        /// </summary>
        public static PdfRgbColor Wheat
        {
            get
            {
                return new PdfRgbColor(245, 222, 179);
            }
        }

        /// <summary>
        /// Gets the color White from the list.
        /// </summary>
        public static PdfRgbColor White
        {
            get
            {
                // CopyComponents writes 1.0 for each of the three components of this color.
                return new PdfRgbColor(255, 255, 255);
            }
        }

        /// <summary>
        /// Gets the color WhiteSmoke from the list.
        /// </summary>
        public static PdfRgbColor WhiteSmoke
        {
            get
            {
                return new PdfRgbColor(245, 245, 245);
            }
        }

        /// <summary>
        /// Gets the color Yellow from the list.
        /// </summary>
        public static PdfRgbColor Yellow
        {
            get
            {
                return new PdfRgbColor(255, 255, 0);
            }
        }

        /// <summary>
        /// Gets the color YellowGreen from the list.
        /// </summary>
        public static PdfRgbColor YellowGreen
        {
            get
            {
                return new PdfRgbColor(154, 205, 50);
            }
        }
    }
}
