/*
 * Builds the operators that set graphics and text state in a PDF content stream, one class per
 * operator, each holding its own operands. Every WriteTo writes the operands first and then calls
 * base.WriteTo, following PDF's postfix order in which operands come before the operator. Some
 * setters clamp numeric values to a fixed range. Others reject a null name. Operators whose only
 * operand is a name write nothing at all when that name is null. The colour-space and font
 * operators can also store the object they carry in the Resources dictionary of the Context's
 * content stream container, once the operator text has been written.
 */
using System;
using System.IO;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
  public class PdfSetFlatnessToleranceOperator : PdfContentStreamOperator
  {
    private double flatness;

    public PdfSetFlatnessToleranceOperator()
      : base(PdfContentStreamOperatorType.SetFlatnessTolerance)
    {
    }

    public PdfSetFlatnessToleranceOperator(double i)
      : base(PdfContentStreamOperatorType.SetFlatnessTolerance)
    {
      this.flatness = i;
    }

    public double I
    {
      get { return this.flatness; }
      // Clamps into the range 0 to 100 with a nested conditional, so 150 is stored as 100 and -3
      // as 0. Values already inside the range pass through unchanged.
      set { this.flatness = value < 0 ? 0 : value > 100 ? 100 : value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The single operand is wrapped in a one-element array because WriteNumbers takes an array.
      // It must be written before base.WriteTo so that the operand comes before the operator.
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.flatness });
      base.WriteTo(stream);
    }
  }

  public class PdfSetGraphicsStateOperator : PdfContentStreamOperator
  {
    private Core.Cos.PdfCosName graphicsStateID;

    public PdfSetGraphicsStateOperator()
      : base(PdfContentStreamOperatorType.SetGraphicsState)
    {
    }

    public PdfSetGraphicsStateOperator(Core.Cos.PdfCosName graphicsStateID)
      : base(PdfContentStreamOperatorType.SetGraphicsState)
    {
      this.graphicsStateID = graphicsStateID;
    }

    public Core.Cos.PdfCosName GraphicsStateID
    {
      get { return this.graphicsStateID; }
      set
      {
        // Once a name has been stored, this setter cannot put the null back. The parameterless
        // constructor, however, leaves the name null until it is set.
        if (value == null)
        {
          throw new ArgumentNullException(XmlFileSite.SaveToolbox(274402));
        }
        this.graphicsStateID = value;
      }
    }

    internal override void WriteTo(Stream stream)
    {
      // With no name, neither the operand nor the operator is written, so the instance adds
      // nothing to the stream.
      if (this.graphicsStateID != null)
      {
        TreeNodeSerializer.WriteString(stream, this.graphicsStateID.Value);
        // The space keeps the name apart from whatever base.WriteTo writes next.
        stream.WriteByte((byte)' ');
        base.WriteTo(stream);
      }
    }
  }

  public class PdfSetGrayFillOperator : PdfContentStreamOperator
  {
    private double gray;

    public PdfSetGrayFillOperator()
      : base(PdfContentStreamOperatorType.SetGrayFill)
    {
    }

    public PdfSetGrayFillOperator(double g)
      : base(PdfContentStreamOperatorType.SetGrayFill)
    {
      // Assigns through the G property rather than the field, so the clamp applies here too:
      // passing 1.2 stores 1.
      G = g;
    }

    public double G
    {
      get { return this.gray; }
      // Clamps into 0 to 1, so -0.2 becomes 0 and 1.5 becomes 1.
      set { this.gray = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.gray });
      base.WriteTo(stream);
    }
  }

  public class PdfSetGrayStrokeOperator : PdfContentStreamOperator
  {
    private double gray;

    public PdfSetGrayStrokeOperator()
      : base(PdfContentStreamOperatorType.SetGrayStroke)
    {
    }

    public PdfSetGrayStrokeOperator(double g)
      : base(PdfContentStreamOperatorType.SetGrayStroke)
    {
      // Goes through the clamping setter, just as the fill operator does.
      G = g;
    }

    public double G
    {
      get { return this.gray; }
      set { this.gray = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.gray });
      base.WriteTo(stream);
    }
  }

  public class PdfSetLineCapOperator : PdfContentStreamOperator
  {
    private PdfLineCap lineCap;

    public PdfSetLineCapOperator()
      : base(PdfContentStreamOperatorType.SetLineCap)
    {
    }

    public PdfSetLineCapOperator(PdfLineCap lineCap)
      : base(PdfContentStreamOperatorType.SetLineCap)
    {
      this.lineCap = lineCap;
    }

    public PdfLineCap LineCap
    {
      get { return this.lineCap; }
      set { this.lineCap = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The enum is cast to int and then widened into the long array that WriteIntegers takes. Its
      // numeric value is what appears in the stream.
      TreeNodeSerializer.WriteIntegers(stream, new long[] { (int)this.lineCap });
      base.WriteTo(stream);
    }
  }

  public class PdfSetLineDashPatternOperator : PdfContentStreamOperator
  {
    private double[] dashArray;
    private double dashPhase;

    public PdfSetLineDashPatternOperator()
      : base(PdfContentStreamOperatorType.SetLineDashPattern)
    {
    }

    public PdfSetLineDashPatternOperator(double[] dashArray, double dashPhase)
      : base(PdfContentStreamOperatorType.SetLineDashPattern)
    {
      this.dashArray = dashArray;
      this.dashPhase = dashPhase;
    }

    public double[] DashArray
    {
      get { return this.dashArray; }
      set { this.dashArray = value; }
    }

    public double DashPhase
    {
      get { return this.dashPhase; }
      set { this.dashPhase = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The brackets and the separating space are written as raw bytes around the numbers. For the
      // array {3, 2} with phase 1, the output is '[', then 3 and 2, then ']', a space, 1, and
      // finally the operator.
      stream.WriteByte((byte)'[');
      // A null array still produces the empty brackets followed by the phase, so the operator
      // always has both of its operands.
      if (this.dashArray != null)
      {
        TreeNodeSerializer.WriteNumbers(stream, this.dashArray);
      }
      stream.WriteByte((byte)']');
      stream.WriteByte((byte)' ');
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.dashPhase });
      base.WriteTo(stream);
    }
  }

  public class PdfSetLineJoinOperator : PdfContentStreamOperator
  {
    private PdfLineJoin lineJoin;

    public PdfSetLineJoinOperator()
      : base(PdfContentStreamOperatorType.SetLineJoin)
    {
    }

    public PdfSetLineJoinOperator(PdfLineJoin lineJoin)
      : base(PdfContentStreamOperatorType.SetLineJoin)
    {
      this.lineJoin = lineJoin;
    }

    public PdfLineJoin LineJoin
    {
      get { return this.lineJoin; }
      set { this.lineJoin = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The same enum-to-integer path as the line cap: the enum's numeric value is written as a
      // single integer.
      TreeNodeSerializer.WriteIntegers(stream, new long[] { (int)this.lineJoin });
      base.WriteTo(stream);
    }
  }

  public class PdfSetLineWidthOperator : PdfContentStreamOperator
  {
    private double lineWidth;

    public PdfSetLineWidthOperator()
      : base(PdfContentStreamOperatorType.SetLineWidth)
    {
    }

    public PdfSetLineWidthOperator(double w)
      : base(PdfContentStreamOperatorType.SetLineWidth)
    {
      this.lineWidth = w;
    }

    public double W
    {
      get { return this.lineWidth; }
      // Unlike the gray and colour setters, this one has no range check and stores any value as
      // given.
      set { this.lineWidth = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.lineWidth });
      base.WriteTo(stream);
    }
  }

  public class PdfSetMiterLimitOperator : PdfContentStreamOperator
  {
    private double miterLimit;

    public PdfSetMiterLimitOperator()
      : base(PdfContentStreamOperatorType.SetMiterLimit)
    {
    }

    public PdfSetMiterLimitOperator(double m)
      : base(PdfContentStreamOperatorType.SetMiterLimit)
    {
      this.miterLimit = m;
    }

    public double M
    {
      get { return this.miterLimit; }
      set { this.miterLimit = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.miterLimit });
      base.WriteTo(stream);
    }
  }

  public class PdfSetRenderingIntentOperator : PdfContentStreamOperator
  {
    private Core.Cos.PdfCosName renderingIntent;

    public PdfSetRenderingIntentOperator()
      : base(PdfContentStreamOperatorType.SetRenderingIntent)
    {
    }

    public PdfSetRenderingIntentOperator(Core.Cos.PdfCosName renderingIntent)
      : base(PdfContentStreamOperatorType.SetRenderingIntent)
    {
      this.renderingIntent = renderingIntent;
    }

    public Core.Cos.PdfCosName RenderingIntent
    {
      get { return this.renderingIntent; }
      set
      {
        // Rejects null in the same way as the graphics-state name.
        if (value == null)
        {
          throw new ArgumentNullException(XmlFileSite.SaveToolbox(274433));
        }
        this.renderingIntent = value;
      }
    }

    internal override void WriteTo(Stream stream)
    {
      // When the intent name is null, this operator writes nothing, just like the other name-only
      // operators.
      if (this.renderingIntent != null)
      {
        TreeNodeSerializer.WriteString(stream, this.renderingIntent.Value);
        stream.WriteByte((byte)' ');
        base.WriteTo(stream);
      }
    }
  }

  public class PdfSetRgbFillOperator : PdfContentStreamOperator
  {
    private double red;
    private double green;
    private double blue;

    public PdfSetRgbFillOperator()
      : base(PdfContentStreamOperatorType.SetRgbFill)
    {
    }

    public PdfSetRgbFillOperator(double r, double g, double b)
      : base(PdfContentStreamOperatorType.SetRgbFill)
    {
      // Each component passes through its clamping setter. For example, (1.5, 0.5, -1) is stored
      // as (1, 0.5, 0).
      this.R = r;
      this.G = g;
      this.B = b;
    }

    public double R
    {
      get { return this.red; }
      set { this.red = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    public double G
    {
      get { return this.green; }
      set { this.green = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    public double B
    {
      get { return this.blue; }
      set { this.blue = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The components are written in red, green, blue order as three numbers, followed by the
      // operator.
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.red, this.green, this.blue });
      base.WriteTo(stream);
    }
  }

  public class PdfSetRgbStrokeOperator : PdfContentStreamOperator
  {
    private double red;
    private double green;
    private double blue;

    public PdfSetRgbStrokeOperator()
      : base(PdfContentStreamOperatorType.SetRgbStroke)
    {
    }

    public PdfSetRgbStrokeOperator(double r, double g, double b)
      : base(PdfContentStreamOperatorType.SetRgbStroke)
    {
      // The components are clamped exactly as in the fill variant.
      this.R = r;
      this.G = g;
      this.B = b;
    }

    public double R
    {
      get { return this.red; }
      set { this.red = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    public double G
    {
      get { return this.green; }
      set { this.green = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    public double B
    {
      get { return this.blue; }
      set { this.blue = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.red, this.green, this.blue });
      base.WriteTo(stream);
    }
  }

  public class PdfSetShadingOperator : PdfContentStreamOperator
  {
    /// <summary>
    /// The container is kept only so that Shading can build its object on first access. It is never
    /// written by WriteTo.
    /// </summary>
    private Core.Cos.PdfCosDictionaryContainer shadingContainer;
    private Core.Cos.PdfCosName shadingID;
    private PdfShading shading;

    public PdfSetShadingOperator()
      : base(PdfContentStreamOperatorType.SetShading)
    {
    }

    /// <summary>
    /// Passes a null container, so for instances made this way Shading returns null unless the
    /// field is set elsewhere.
    /// </summary>
    public PdfSetShadingOperator(Core.Cos.PdfCosName shadingID)
      : this(shadingID, null)
    {
    }

    internal PdfSetShadingOperator(Core.Cos.PdfCosName shadingID, Core.Cos.PdfCosDictionaryContainer shadingContainer)
      : base(PdfContentStreamOperatorType.SetShading)
    {
      this.shadingID = shadingID;
      this.shadingContainer = shadingContainer;
    }

    public Core.Cos.PdfCosName ShadingID
    {
      get { return this.shadingID; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(XmlFileSite.SaveToolbox(274464));
        }
        this.shadingID = value;
      }
    }

    public PdfShading Shading
    {
      get
      {
        // The shading is built lazily. The first read with a container creates it and caches it,
        // and later reads return that same object. With no container the result stays null.
        if (this.shading == null && this.shadingContainer != null)
        {
          this.shading = PdfShading.CreateFromDictionary(this.shadingContainer);
        }

        return this.shading;
      }
    }

    internal override void WriteTo(Stream stream)
    {
      // Only the shading name is written. The cached shading object has no part in the output.
      if (this.shadingID != null)
      {
        TreeNodeSerializer.WriteString(stream, this.shadingID.Value);
        stream.WriteByte((byte)' ');
        base.WriteTo(stream);
      }
    }
  }

  public class PdfSetStrokeColorNOperator : PdfContentStreamOperator
  {
    private double[] colorComponents;
    private Core.Cos.PdfCosName patternID;

    public PdfSetStrokeColorNOperator()
      : base(PdfContentStreamOperatorType.SetStrokeColorN)
    {
    }

    public PdfSetStrokeColorNOperator(double[] colorComponents, Core.Cos.PdfCosName patternID)
      : base(PdfContentStreamOperatorType.SetStrokeColorN)
    {
      this.colorComponents = colorComponents;
      this.patternID = patternID;
    }

    public double[] ColorComponents
    {
      get { return this.colorComponents; }
      set { this.colorComponents = value; }
    }

    public Core.Cos.PdfCosName PatternID
    {
      get { return this.patternID; }
      set { this.patternID = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // Both operand groups are optional. The numbers come first, then the name followed by a
      // space. If both are null, only the operator is written.
      if (this.colorComponents != null)
      {
        TreeNodeSerializer.WriteNumbers(stream, this.colorComponents);
      }
      if (this.patternID != null)
      {
        TreeNodeSerializer.WriteString(stream, this.patternID.Value);
        stream.WriteByte((byte)' ');
      }
      base.WriteTo(stream);
    }
  }

  public class PdfSetStrokeColorOperator : PdfContentStreamOperator
  {
    private double[] colorComponents;

    public PdfSetStrokeColorOperator()
      : base(PdfContentStreamOperatorType.SetStrokeColor)
    {
    }

    public PdfSetStrokeColorOperator(double[] colorComponents)
      : base(PdfContentStreamOperatorType.SetStrokeColor)
    {
      this.colorComponents = colorComponents;
    }

    public double[] ColorComponents
    {
      get { return this.colorComponents; }
      set
      {
        // After a set the components can never be null again. They are written without a check in
        // WriteTo.
        if (value == null)
        {
          throw new ArgumentNullException(XmlFileSite.SaveToolbox(233848));
        }
        this.colorComponents = value;
      }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, this.colorComponents);
      base.WriteTo(stream);
    }
  }

  public class PdfSetStrokeColorSpaceOperator : PdfContentStreamOperator
  {
    private Core.Cos.PdfCosName colorSpaceID;
    /// <summary>
    /// True only when the most recent ColorSpace assignment replaced a different instance. WriteTo
    /// uses it to decide whether to register the colour space as a resource.
    /// </summary>
    private bool colorSpaceChanged;
    private PdfColorSpace currentColorSpace;

    public PdfSetStrokeColorSpaceOperator()
      : base(PdfContentStreamOperatorType.SetStrokeColorSpace)
    {
    }

    public PdfSetStrokeColorSpaceOperator(Core.Cos.PdfCosName colorSpaceID)
      : base(PdfContentStreamOperatorType.SetStrokeColorSpace)
    {
      this.colorSpaceID = colorSpaceID;
    }

    /// <summary>
    /// Stores the colour space directly, without raising colorSpaceChanged. WriteTo therefore does
    /// not register it unless ColorSpace is later assigned a different instance.
    /// </summary>
    internal PdfSetStrokeColorSpaceOperator(Core.Cos.PdfCosName colorSpaceID, PdfColorSpace colorSpace)
      : this(colorSpaceID)
    {
      this.currentColorSpace = colorSpace;
    }

    public Core.Cos.PdfCosName ColorSpaceID
    {
      get { return this.colorSpaceID; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(XmlFileSite.SaveToolbox(274377));
        }
        this.colorSpaceID = value;
      }
    }

    public PdfColorSpace ColorSpace
    {
      get { return this.currentColorSpace; }
      set
      {
        // This compares references, not contents. Assigning A sets the flag to true, assigning A
        // again sets it to false, and assigning B sets it to true. Assigning null after A also
        // sets it to true, but WriteTo skips a null colour space.
        this.colorSpaceChanged = !object.ReferenceEquals(value, this.currentColorSpace);
        this.currentColorSpace = value;
      }
    }

    internal override void WriteTo(Stream stream)
    {
      if (this.colorSpaceID != null)
      {
        TreeNodeSerializer.WriteString(stream, this.colorSpaceID.Value);
        stream.WriteByte((byte)' ');
        base.WriteTo(stream);
        // Registration happens only after the operator text has been written. It needs three
        // things: a changed flag, a non-null colour space, and a Context. Without a Context, the
        // operator is still written but no resource is stored.
        if (colorSpaceChanged && this.currentColorSpace != null)
        {
          if (Context != null)
          {
            // The as cast gives null both for a missing entry and for an entry that is not a
            // dictionary. In either case a fresh, empty dictionary is stored in its place.
            Core.Cos.PdfCosDictionary resources = Context.ContentStreamContainer[Core.PdfNames.Resources] as Core.Cos.PdfCosDictionary;
            if (resources == null)
            {
              resources = new Core.Cos.PdfCosDictionary();
              Context.ContentStreamContainer[Core.PdfNames.Resources] = resources;
            }

            // The ColorSpace sub-dictionary is found or created the same way, inside the Resources
            // dictionary.
            Core.Cos.PdfCosDictionary colorSpace = resources[Core.PdfNames.ColorSpace] as Core.Cos.PdfCosDictionary;
            if (colorSpace == null)
            {
              colorSpace = new Core.Cos.PdfCosDictionary();
              resources[Core.PdfNames.ColorSpace] = colorSpace;
            }

            // Any existing entry with this name is overwritten by the colour space's object. The
            // flag is not cleared here, so every later WriteTo stores it again.
            colorSpace[this.colorSpaceID] = this.currentColorSpace.ColorSpaceObject;
          }
        }
      }
    }
  }

  public class PdfSetTextFontAndSizeOperator : PdfContentStreamOperator
  {
    private Core.Cos.PdfCosName fontID;
    private double fontSize;
    /// <summary>
    /// Set by the Font setter and read by WriteTo, mirroring colorSpaceChanged in the colour-space
    /// operator.
    /// </summary>
    private bool fontChanged;
    private PdfFont font;

    public PdfSetTextFontAndSizeOperator()
      : base(PdfContentStreamOperatorType.SetTextFontAndSize)
    {
    }

    public PdfSetTextFontAndSizeOperator(Core.Cos.PdfCosName fontID, double fontSize)
      : base(PdfContentStreamOperatorType.SetTextFontAndSize)
    {
      this.fontID = fontID;
      this.fontSize = fontSize;
    }

    /// <summary>
    /// Stores the font without setting fontChanged, so the font is not added to the resources until
    /// Font is assigned a different instance.
    /// </summary>
    internal PdfSetTextFontAndSizeOperator(Core.Cos.PdfCosName fontID, double fontSize, PdfFont font)
      : this(fontID, fontSize)
    {
      this.font = font;
    }

    public Core.Cos.PdfCosName FontID
    {
      get { return this.fontID; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(XmlFileSite.SaveToolbox(274483));
        }
        this.fontID = value;
      }
    }

    public double FontSize
    {
      get { return this.fontSize; }
      set { this.fontSize = value; }
    }

    public PdfFont Font
    {
      get { return this.font; }
      set
      {
        // This is a reference comparison, so assigning the font that is already held clears the
        // flag and stops it from being registered.
        this.fontChanged = !object.ReferenceEquals(value, this.font);
        this.font = value;
      }
    }

    internal override void WriteTo(Stream stream)
    {
      if (this.fontID != null)
      {
        TreeNodeSerializer.WriteString(stream, this.fontID.Value);
        stream.WriteByte((byte)' ');
        // For name F1 and size 12, the output is the name, a space, 12, and then the operator.
        TreeNodeSerializer.WriteNumbers(stream, new double[] { this.fontSize });
        base.WriteTo(stream);
        // The font is registered after the operator text, under the same conditions as the colour
        // space: changed flag, non-null font, and a Context.
        if (this.fontChanged && this.font != null)
        {
          if (Context != null)
          {
            Core.Cos.PdfCosDictionary resources = Context.ContentStreamContainer[Core.PdfNames.Resources] as Core.Cos.PdfCosDictionary;
            if (resources == null)
            {
              resources = new Core.Cos.PdfCosDictionary();
              Context.ContentStreamContainer[Core.PdfNames.Resources] = resources;
            }
            // A missing Font entry, or one that is not a dictionary, is replaced with an empty
            // dictionary.
            Core.Cos.PdfCosDictionary fonts = resources[Core.PdfNames.Font] as Core.Cos.PdfCosDictionary;
            if (fonts == null)
            {
              fonts = new Core.Cos.PdfCosDictionary();
              resources[Core.PdfNames.Font] = fonts;
            }
            // Maps the font name to the font's FontDictionary, overwriting any earlier entry with
            // that name.
            fonts[this.fontID] = this.font.FontDictionary;
          }
        }
      }
    }
  }

  public class PdfSetTextHorizontalScalingOperator : PdfContentStreamOperator
  {
    private double horizontalScaling;

    public PdfSetTextHorizontalScalingOperator()
      : base(PdfContentStreamOperatorType.SetTextHorizontalScaling)
    {
    }

    public PdfSetTextHorizontalScalingOperator(double horizontalScaling)
      : base(PdfContentStreamOperatorType.SetTextHorizontalScaling)
    {
      this.horizontalScaling = horizontalScaling;
    }

    public double HorizontalScaling
    {
      get { return this.horizontalScaling; }
      // No range is enforced; any double is stored as given.
      set { this.horizontalScaling = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.horizontalScaling });
      base.WriteTo(stream);
    }
  }

  public class PdfSetTextLeadingOperator : PdfContentStreamOperator
  {
    private double textLeading;

    public PdfSetTextLeadingOperator()
      : base(PdfContentStreamOperatorType.SetTextLeading)
    {
    }

    public PdfSetTextLeadingOperator(double textLeading)
      : base(PdfContentStreamOperatorType.SetTextLeading)
    {
      this.textLeading = textLeading;
    }

    public double TextLeading
    {
      get { return this.textLeading; }

      set { this.textLeading = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.textLeading });
      base.WriteTo(stream);
    }
  }

  public class PdfSetTextMatrixOperator : PdfContentStreamOperator
  {
    private double m11;
    private double m12;
    private double m21;
    private double m22;
    private double dx;
    private double dy;

    public PdfSetTextMatrixOperator()
      : base(PdfContentStreamOperatorType.SetTextMatrix)
    {
    }

    public PdfSetTextMatrixOperator(double m11, double m12, double m21, double m22, double dx, double dy)
      : base(PdfContentStreamOperatorType.SetTextMatrix)
    {
      this.m11 = m11;
      this.m12 = m12;
      this.m21 = m21;
      this.m22 = m22;
      this.dx = dx;
      this.dy = dy;
    }

    public double M11
    {
      get { return this.m11; }
      set { this.m11 = value; }
    }

    public double M12
    {
      get { return this.m12; }
      set { this.m12 = value; }
    }

    public double M21
    {
      get { return this.m21; }
      set { this.m21 = value; }
    }

    public double M22
    {
      get { return this.m22; }

      set { this.m22 = value; }
    }

    public double DX
    {
      get { return this.dx; }
      set { this.dx = value; }
    }

    public double DY
    {
      get { return this.dy; }
      set { this.dy = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The six values are written in the order m11, m12, m21, m22, dx, dy, which is the a b c d e
      // f order of a PDF affine matrix.
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.m11, this.m12, this.m21, this.m22, this.dx, this.dy });
      base.WriteTo(stream);
    }
  }

  public class PdfSetTextRenderingOperator : PdfContentStreamOperator
  {
    private int textRendering;

    public PdfSetTextRenderingOperator()
      : base(PdfContentStreamOperatorType.SetTextRendering)
    {
    }

    public PdfSetTextRenderingOperator(int textRendering)
      : base(PdfContentStreamOperatorType.SetTextRendering)
    {
      this.textRendering = textRendering;
    }

    public int TextRendering
    {
      get { return this.textRendering; }
      // Clamps into 0 to 7: 9 is stored as 7 and -1 as 0.
      set { this.textRendering = value < 0 ? 0 : value > 7 ? 7 : value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The mode is written as an integer rather than a real number, using the long-array
      // overload.
      TreeNodeSerializer.WriteIntegers(stream, new long[] { this.textRendering });
      base.WriteTo(stream);
    }
  }

  public class PdfSetTextRiseOperator : PdfContentStreamOperator
  {
    private double textRise;

    public PdfSetTextRiseOperator()
      : base(PdfContentStreamOperatorType.SetTextRise)
    {
    }

    public PdfSetTextRiseOperator(double textRise)
      : base(PdfContentStreamOperatorType.SetTextRise)
    {
      this.textRise = textRise;
    }

    /// <summary>
    /// Reads and writes the textRise field, the value that WriteTo outputs.
    /// </summary>
    public double TextRendering
    {
      get { return this.textRise; }
      set { this.textRise = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.textRise });
      base.WriteTo(stream);
    }
  }

  public class PdfSetType3GlyphWidthAndBoundingBoxOperator : PdfContentStreamOperator
  {
    private double wx;
    private double wy;
    private double llx;
    private double lly;
    private double urx;
    private double ury;

    public PdfSetType3GlyphWidthAndBoundingBoxOperator()
      : base(PdfContentStreamOperatorType.SetType3GlyphWidthAndBoundingBox)
    {
    }

    public PdfSetType3GlyphWidthAndBoundingBoxOperator(double wx, double wy, double llx, double lly, double urx, double ury)
      : base(PdfContentStreamOperatorType.SetType3GlyphWidthAndBoundingBox)
    {
      this.wx = wx;
      this.wy = wy;
      this.llx = llx;
      this.lly = lly;
      this.urx = urx;
      this.ury = ury;
    }

    public double WX
    {
      get { return this.wx; }
      set { this.wx = value; }
    }

    public double WY
    {
      get { return this.wy; }
      set { this.wy = value; }
    }

    public double LLX
    {
      get { return this.llx; }
      set { this.llx = value; }
    }

    public double LLY
    {
      get { return this.lly; }
      set { this.lly = value; }
    }

    public double URX
    {
      get { return this.urx; }
      set { this.urx = value; }
    }

    public double URY
    {
      get { return this.ury; }
      set { this.ury = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The glyph width pair comes first, then the lower-left and upper-right corners of the
      // bounding box, giving six numbers before the operator.
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.wx, this.wy, this.llx, this.lly, this.urx, this.ury });
      base.WriteTo(stream);
    }
  }

  public class PdfSetType3GlyphWidthOperator : PdfContentStreamOperator
  {
    private double wx;
    private double wy;

    public PdfSetType3GlyphWidthOperator()
      : base(PdfContentStreamOperatorType.SetType3GlyphWidth)
    {
    }

    public PdfSetType3GlyphWidthOperator(double wx, double wy)
      : base(PdfContentStreamOperatorType.SetType3GlyphWidth)
    {
      this.wx = wx;
      this.wy = wy;
    }

    public double WX
    {
      get { return this.wx; }
      set { this.wx = value; }
    }

    public double WY
    {
      get { return this.wy; }
      set { this.wy = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // Only the width pair is written, with no bounding box.
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.wx, this.wy });
      base.WriteTo(stream);
    }
  }

  public class PdfSetWordSpacingOperator : PdfContentStreamOperator
  {
    private double wordSpacing;

    public PdfSetWordSpacingOperator()
      : base(PdfContentStreamOperatorType.SetWordSpacing)
    {
    }

    public PdfSetWordSpacingOperator(double wordSpacing)
      : base(PdfContentStreamOperatorType.SetWordSpacing)
    {
      this.wordSpacing = wordSpacing;
    }

    public double WordSpacing
    {
      get { return this.wordSpacing; }
      // No range is enforced; negative spacing is stored as given.
      set { this.wordSpacing = value; }
    }

    internal override void WriteTo(Stream stream)
    {
      // The spacing is written as one number, followed by the operator.
      TreeNodeSerializer.WriteNumbers(stream, new double[] { this.wordSpacing });
      base.WriteTo(stream);
    }
  }
}
