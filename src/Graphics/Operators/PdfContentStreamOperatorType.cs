using System;
using System.Linq;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Defines list of available PDF operators.
    /// </summary>
    public enum PdfContentStreamOperatorType
    {
        /// <summary>
        /// Close, fill, then stroke the current path using the nonzero winding number rule.
        /// </summary>
        CloseFillNonZeroStroke = 0x62,

        /// <summary>
        /// Fill, then stroke the current path using the nonzero winding number rule.
        /// </summary>
        FillNonZeroStroke = 0x42,

        /// <summary>
        /// Close, fill, then stroke the current path using the even-odd rule.
        /// </summary>
        CloseFillEvenOddStroke = 0x622A,

        /// <summary>
        /// Fill, then stroke the current path using the even-odd rule.
        /// </summary>
        FillEvenOddStroke = 0x422A,

        /// <summary>
        /// BDC.
        /// </summary>
        BeginMarkedContentPropertyList = 0x424443,

        /// <summary>
        /// BI.
        /// </summary>
        BeginImage = 0x4249,

        /// <summary>
        /// BMC.
        /// </summary>
        BeginMarkedContent = 0x424D43,

        /// <summary>
        /// Begin a text object.
        /// </summary>
        BeginText = 0x4254,

        /// <summary>
        /// BX.
        /// </summary>
        BeginCompatibilitySection = 0x4258,

        /// <summary>
        /// Append a cubic Bézier curve to the current path. The curve shall extend from the current point to the point v3, using v1 and v2 as the Bézier control points.
        /// </summary>
        CCurveTo = 0x63,

        /// <summary>
        /// Modify the current transformation matrix (CTM) by concatenating the specified matrix.
        /// </summary>
        ConcatenateMatrix = 0x636D,

        /// <summary>
        /// Set the current color space to use for nonstroking operations.
        /// </summary>
        SetFillColorSpace = 0x6373,

        /// <summary>
        /// Set the current color space to use for stroking operations.
        /// </summary>
        SetStrokeColorSpace = 0x4353,

        /// <summary>
        /// Set the line dash pattern in the graphics state.
        /// </summary>
        SetLineDashPattern = 0x64,

        /// <summary>
        /// Set the glyph width in a Type 3 font. 
        /// </summary>
        SetType3GlyphWidth = 0x6430,

        /// <summary>
        /// Set the glyph width and bounding box in a Type 3 font. 
        /// </summary>
        SetType3GlyphWidthAndBoundingBox = 0x6431,

        /// <summary>
        /// Draw an object.
        /// </summary>
        DisplayXObject = 0x446F,

        /// <summary>
        /// DP.
        /// </summary>
        DefineMarkedContentPropertyList = 0x4450,

        /// <summary>
        /// EI.
        /// </summary>
        EndImage = 0x4549,

        /// <summary>
        /// EMC.
        /// </summary>
        EndMarkedContent = 0x454D43,

        /// <summary>
        /// End a text object.
        /// </summary>
        EndText = 0x4554,

        /// <summary>
        /// EX.
        /// </summary>
        EndCompatibilitySection = 0x4558,

        /// <summary>
        /// Fill the current path using the nonzero winding number rule.
        /// </summary>
        FillNonZero = 0x66,

        /// <summary>
        /// Fill the current path using the nonzero winding number rule.
        /// </summary>
        FillNonZero2 = 0x46,

        /// <summary>
        /// Fill the current path using the even-odd rule.
        /// </summary>
        FillOddEven = 0x662A,

        /// <summary>
        /// Set the gray level to use for nonstroking operations.
        /// </summary>
        SetGrayFill = 0x67,

        /// <summary>
        /// Set the gray level to use for stroking operations.
        /// </summary>
        SetGrayStroke = 0x47,

        /// <summary>
        /// Set the specified parameters in the graphics state.
        /// </summary>
        SetGraphicsState = 0x6773,

        /// <summary>
        /// Close the current subpath.
        /// </summary>
        CloseSubpath = 0x68,

        /// <summary>
        /// Set the flatness tolerance in the graphics state.
        /// </summary>
        SetFlatnessTolerance = 0x69,

        /// <summary>
        /// ID.
        /// </summary>
        BeginImageData = 0x4944,

        /// <summary>
        /// Set the line join style in the graphics state.
        /// </summary>
        SetLineJoin = 0x6A,

        /// <summary>
        /// Set the line cap style in the graphics state.
        /// </summary>
        SetLineCap = 0x4A,

        /// <summary>
        /// Set the CMYK color to use for nonstroking operations.
        /// </summary>
        SetCmykFill = 0x6B,

        /// <summary>
        /// Set the CMYK color to use for stroking operations.
        /// </summary>
        SetCmykStroke = 0x4B,

        /// <summary>
        /// Append a straight line segment from the current point to the point.
        /// </summary>
        LineTo = 0x6C,

        /// <summary>
        /// Begin a new subpath by moving the current point.
        /// </summary>
        MoveTo = 0x6D,

        /// <summary>
        /// Set the miter limit in the graphics state.
        /// </summary>
        SetMiterLimit = 0x4D,

        /// <summary>
        /// MP.
        /// </summary>
        DefineMarkedContent = 0x4D50,

        /// <summary>
        /// End the current path object.
        /// </summary>
        EndPath = 0x6E,

        /// <summary>
        /// Save the current graphics state on the graphics state stack.
        /// </summary>
        SaveGraphicsState = 0x71,

        /// <summary>
        /// Restore the graphics state by removing the most recently saved state from the stack and making it the current state.
        /// </summary>
        RestoreGraphicsState = 0x51,

        /// <summary>
        /// Append a rectangle to the current path as a complete subpath.
        /// </summary>
        Rectangle = 0x7265,

        /// <summary>
        /// Set the RGB color to use for nonstroking operations. 
        /// </summary>
        SetRgbFill = 0x7267,

        /// <summary>
        /// Set the RGB color to use for stroking operations.
        /// </summary>
        SetRgbStroke = 0x5247,

        /// <summary>
        /// Set the color rendering intent in the graphics state. 
        /// </summary>
        SetRenderingIntent = 0x7269,

        /// <summary>
        /// Close and stroke the current path.
        /// </summary>
        CloseStroke = 0x73, // s 

        /// <summary>
        /// Stroke the path.
        /// </summary>
        Stroke = 0x53, // S

        /// <summary>
        /// Set color.
        /// </summary>
        SetFillColor = 0x7363, // sc

        /// <summary>
        /// Set color.
        /// </summary>
        SetStrokeColor = 0x5343, // SC

        /// <summary>
        /// Set color with ICCBased or Pattern color space.
        /// </summary>
        SetFillColorN = 0x73636E, // scn
        /// <summary>
        /// Set color with ICCBased or Pattern color space.
        /// </summary>
        SetStrokeColorN = 0x53434E, // SCN

        /// <summary>
        /// Paint the shape and color shading described by a shading dictionary, subject to the current clipping path.
        /// </summary>
        SetShading = 0x7368, // sh

        /// <summary>
        /// Move to the start of next line.
        /// </summary>
        MoveStartNextTextLine = 0x542A, // T*

        /// <summary>
        /// Set character spacing.
        /// </summary>
        SetCharacterSpacing = 0x5463, // Tc

        /// <summary>
        /// Move text position.
        /// </summary>
        MoveTextPosition = 0x5464, // Td

        /// <summary>
        /// Move text position and set leading.
        /// </summary>
        MoveTextPositionSetLeading = 0x5444, // TD

        /// <summary>
        /// Set text font and size.
        /// </summary>
        SetTextFontAndSize = 0x5466, // Tf

        /// <summary>
        /// Show text.'
        /// </summary>
        ShowText = 0x546A,

        /// <summary>
        /// Show text, allowing individual glyph positioning.
        /// </summary>
        ShowText2 = 0x544A, // TJ
        
        /// <summary>
        /// Set text leading.
        /// </summary>
        SetTextLeading = 0x544C,

        /// <summary>
        /// Set text matrix.
        /// </summary>
        SetTextMatrix = 0x546D,

        /// <summary>
        /// Set text rendering mode.
        /// </summary>
        SetTextRendering = 0x5472, // Tr

        /// <summary>
        /// Set text rise.
        /// </summary>
        SetTextRise = 0x5473,

        /// <summary>
        /// Set word spacing.
        /// </summary>
        SetWordSpacing = 0x5477, // Tw

        /// <summary>
        /// Set text horizontal scaling.
        /// </summary>
        SetTextHorizontalScaling = 0x547A, // Tz

        /// <summary>
        /// Append a cubic Bézier curve to the current path.
        /// The curve shall extend from the current point to the point v3, using the current point and v2 as the Bézier control points. 
        /// </summary>
        VCurveTo = 0x76,

        /// <summary>
        /// Set the line width in the graphics state. 
        /// </summary>
        SetLineWidth = 0x77,

        /// <summary>
        /// Modify the current clipping path by intersecting it with the current path, using the nonzero winding number rule to determine which regions lie inside the clipping path.
        /// </summary>
        SetClipNonZero = 0x57,

        /// <summary>
        /// Modify the current clipping path by intersecting it with the current path, using the even-odd  rule to determine which regions lie inside the clipping path. 
        /// </summary>
        SetClipEvenOdd = 0x572A,

        /// <summary>
        /// Append a cubic Bézier curve to the current path.
        /// The curve shall extend from the current point to the point v3, using v1 and v3 as the Bézier control points. 
        /// </summary>
        YCurveTo = 0x79,

        /// <summary>
        /// Move to the next line and show text.
        /// </summary>
        ShowText3 = 0x27,

        /// <summary>
        /// Set word and character spacing, move to the next line and show text.
        /// </summary>
        ShowText4 = 0x22,
    }
}
