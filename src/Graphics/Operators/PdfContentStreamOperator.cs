/*
 * Maps each content stream operator kind to its PDF operator text and back again. A static table,
 * built once, gives the type-to-text direction for OpCode, GetOperatorText and WriteTo. The
 * reverse direction, from a string or from raw bytes, does not use the table: it packs the
 * characters into an integer and casts that to the enum. An instance holds only its operator kind
 * and the container it belongs to, and serializing it writes the table text for that kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
	/// <summary>
	/// Represents an operator that can be used in PdfContentStreamContainer.
	/// </summary>
	public class PdfContentStreamOperator
	{
		// ----------------------------------------------------------

		#region Constructor
		// ----------------------------------------------------------
		
		public PdfContentStreamOperator(PdfContentStreamOperatorType type)
		{
			// The type is not checked here, so a type missing from the table is accepted and fails
			// only when its text is asked for.
			operatorType = type;
		}

		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------
		

		// ----------------------------------------------------------
		#region Data
		// ----------------------------------------------------------
		
		static Dictionary<PdfContentStreamOperatorType, string> opCodes;
		/// <summary>
		/// Null until the owning container assigns it through the internal setter of Context.
		/// </summary>
		PdfContentStreamContainer context;
		/// <summary>
		/// Can change after construction through the public Type setter; OpCode and WriteTo read it
		/// at call time.
		/// </summary>
		PdfContentStreamOperatorType operatorType;
		
		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------
		
		
		// ----------------------------------------------------------
		#region Static
		// ----------------------------------------------------------

		static PdfContentStreamOperator()
		{
			// This table is filled once in the static constructor and is shared by all operators.
			// Any type not listed here throws KeyNotFoundException in GetOperatorText, OpCode and
			// WriteTo.
			opCodes = new Dictionary<PdfContentStreamOperatorType, string>();
			// Codes that differ only in case are separate entries keyed by distinct enum members;
			// their packed values differ too, since 'b' is 98 and 'B' is 66.
			opCodes[PdfContentStreamOperatorType.CloseFillNonZeroStroke] = "b";
			opCodes[PdfContentStreamOperatorType.FillNonZeroStroke] = "B";
			opCodes[PdfContentStreamOperatorType.CloseFillEvenOddStroke] = "b*";
			opCodes[PdfContentStreamOperatorType.FillEvenOddStroke] = "B*";
			opCodes[PdfContentStreamOperatorType.BeginMarkedContentPropertyList] = "BDC";
			opCodes[PdfContentStreamOperatorType.BeginImage] = "BI";
			opCodes[PdfContentStreamOperatorType.BeginMarkedContent] = "BMC";
			opCodes[PdfContentStreamOperatorType.BeginText] = "BT";
			opCodes[PdfContentStreamOperatorType.BeginCompatibilitySection] = "BX";
			opCodes[PdfContentStreamOperatorType.CCurveTo] = "c";
			opCodes[PdfContentStreamOperatorType.ConcatenateMatrix] = "cm";
			opCodes[PdfContentStreamOperatorType.SetFillColorSpace] = "cs";
			opCodes[PdfContentStreamOperatorType.SetStrokeColorSpace] = "CS";
			opCodes[PdfContentStreamOperatorType.SetLineDashPattern] = "d";
			opCodes[PdfContentStreamOperatorType.SetType3GlyphWidth] = "d0";
			opCodes[PdfContentStreamOperatorType.SetType3GlyphWidthAndBoundingBox] = "d1";
			opCodes[PdfContentStreamOperatorType.DisplayXObject] = "Do";
			opCodes[PdfContentStreamOperatorType.DefineMarkedContentPropertyList] = "DP";
			opCodes[PdfContentStreamOperatorType.EndImage] = "EI";
			opCodes[PdfContentStreamOperatorType.EndMarkedContent] = "EMC";
			opCodes[PdfContentStreamOperatorType.EndText] = "ET";
			opCodes[PdfContentStreamOperatorType.EndCompatibilitySection] = "EX";
			opCodes[PdfContentStreamOperatorType.FillNonZero] = "f";
			// "f" and "F" map to two distinct members, so a parsed "F" (70) stays distinguishable
			// from "f" (102).
			opCodes[PdfContentStreamOperatorType.FillNonZero2] = "F";
			opCodes[PdfContentStreamOperatorType.FillOddEven] = "f*";
			opCodes[PdfContentStreamOperatorType.SetGrayFill] = "g";
			opCodes[PdfContentStreamOperatorType.SetGrayStroke] = "G";
			opCodes[PdfContentStreamOperatorType.SetGraphicsState] = "gs";
			opCodes[PdfContentStreamOperatorType.CloseSubpath] = "h";
			opCodes[PdfContentStreamOperatorType.SetFlatnessTolerance] = "i";
			opCodes[PdfContentStreamOperatorType.BeginImageData] = "ID";
            opCodes[PdfContentStreamOperatorType.SetLineJoin] = "j";
			opCodes[PdfContentStreamOperatorType.SetLineCap] = "J";
			opCodes[PdfContentStreamOperatorType.SetCmykFill] = "k";
			opCodes[PdfContentStreamOperatorType.SetCmykStroke] = "K";
			opCodes[PdfContentStreamOperatorType.LineTo] = "l";
			opCodes[PdfContentStreamOperatorType.MoveTo] = "m";
			opCodes[PdfContentStreamOperatorType.SetMiterLimit] = "M";
			opCodes[PdfContentStreamOperatorType.DefineMarkedContent] = "MP";
			opCodes[PdfContentStreamOperatorType.EndPath] = "n";
			opCodes[PdfContentStreamOperatorType.SaveGraphicsState] = "q";
			opCodes[PdfContentStreamOperatorType.RestoreGraphicsState] = "Q";
			opCodes[PdfContentStreamOperatorType.Rectangle] = "re";
			opCodes[PdfContentStreamOperatorType.SetRgbFill] = "rg";
			opCodes[PdfContentStreamOperatorType.SetRgbStroke] = "RG";
			opCodes[PdfContentStreamOperatorType.SetRenderingIntent] = "ri";
			opCodes[PdfContentStreamOperatorType.CloseStroke] = "s";
			opCodes[PdfContentStreamOperatorType.Stroke] = "S";
			opCodes[PdfContentStreamOperatorType.SetFillColor] = "sc";
			opCodes[PdfContentStreamOperatorType.SetStrokeColor] = "SC";
			opCodes[PdfContentStreamOperatorType.SetFillColorN] = "scn";
			opCodes[PdfContentStreamOperatorType.SetStrokeColorN] = "SCN";
			opCodes[PdfContentStreamOperatorType.SetShading] = "sh";
			opCodes[PdfContentStreamOperatorType.MoveStartNextTextLine] = "T*";
			opCodes[PdfContentStreamOperatorType.SetCharacterSpacing] = "Tc";
			opCodes[PdfContentStreamOperatorType.MoveTextPosition] = "Td";
			opCodes[PdfContentStreamOperatorType.MoveTextPositionSetLeading] = "TD";
			opCodes[PdfContentStreamOperatorType.SetTextFontAndSize] = "Tf";
			opCodes[PdfContentStreamOperatorType.ShowText] = "Tj";
			opCodes[PdfContentStreamOperatorType.ShowText2] = "TJ";
			opCodes[PdfContentStreamOperatorType.SetTextLeading] = "TL";
			opCodes[PdfContentStreamOperatorType.SetTextMatrix] = "Tm";
			opCodes[PdfContentStreamOperatorType.SetTextRendering] = "Tr";
			opCodes[PdfContentStreamOperatorType.SetTextRise] = "Ts";
			opCodes[PdfContentStreamOperatorType.SetWordSpacing] = "Tw";
			opCodes[PdfContentStreamOperatorType.SetTextHorizontalScaling] = "Tz";
			opCodes[PdfContentStreamOperatorType.VCurveTo] = "v";
			opCodes[PdfContentStreamOperatorType.SetLineWidth] = "w";
			opCodes[PdfContentStreamOperatorType.SetClipNonZero] = "W";
			opCodes[PdfContentStreamOperatorType.SetClipEvenOdd] = "W*";
			opCodes[PdfContentStreamOperatorType.YCurveTo] = "y";
			// Single-character codes include the apostrophe here and, on the next line, a double
			// quote written with an escape.
			opCodes[PdfContentStreamOperatorType.ShowText3] = "'";
			opCodes[PdfContentStreamOperatorType.ShowText4] = "\"";
		}
		
		/// <summary>
		/// Reads characters from last to first with weights 1, 256, 65536 and so on, so the first
		/// character is the most significant. For example "cm" gives 'm' 109 × 1 + 'c' 99 × 256 =
		/// 25453, and an empty string gives 0.
		/// </summary>
		internal static PdfContentStreamOperatorType GetOperatorType(string opCode)
		{
			int value = 0;
			int multiplier = 1;
			// A three-character code such as "BDC" gives 66 × 65536 + 68 × 256 + 67 = 4342851,
			// which is still below 2^24.
			for (int i = opCode.Length - 1; i >= 0; i--)
			{
				// A character above 255 spills into the next position's weight, so the packing is
				// one-to-one only for single-byte characters.
				value += opCode[i] * multiplier;
				multiplier = multiplier * 256;
			}
			// The cast never fails; a value that matches no member gives an unnamed enum value
			// instead of an error.
			return (PdfContentStreamOperatorType)value;
		}
		
		/// <summary>
		/// Unlike text-to-type, this direction goes through the table; the two round-trip only when
		/// a member's value equals the packed number of its code.
		/// </summary>
		internal static string GetOperatorText(PdfContentStreamOperatorType type)
		{
			return opCodes[type];
		}
		
		/// <summary>
		/// This is the same packing as GetOperatorType, but it works on raw bytes, reading only the
		/// first length bytes of the buffer.
		/// </summary>
		internal static PdfContentStreamOperatorType GetOperatorType(byte[] bytes, int length)
		{
			// length must not exceed bytes.Length; bytes past length are ignored, so a reused
			// buffer needs no clearing.
			int value = 0;
			int multiplier = 1;
			for (int i = length - 1; i >= 0; i--)
			{
				// Each byte is 0 to 255, so unlike in the string version every position is exactly
				// one base-256 digit.
				value += bytes[i] * multiplier;
				multiplier = multiplier * 256;
			}
			return (PdfContentStreamOperatorType)value;
		}
		
		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------		
		
		
		// ----------------------------------------------------------
		#region Properties
		// ----------------------------------------------------------
		
		/// <summary>
		/// Gets or reference to the parent stream, which is PdfContentStreamContainer that owns this operator.
		/// </summary>
		public PdfContentStreamContainer Context
		{
			get
			{
				return context;
			}
			// Only code in this assembly, such as the owning container, can attach the operator;
			// public callers can only read it.
			internal set
			{
				context = value;
			}
		}
		
		/// <summary>
		/// Gets or sets operator type, type does not have to use standard PDF operator text representation.
		/// </summary>
		public PdfContentStreamOperatorType Type
		{
			get
			{
				return operatorType;
			}
			set
			{
				operatorType = value;
			}
		}
		
		/// <summary>
		/// Gets operator representation in pdf content stream.
		/// </summary>
		public string OpCode
		{
			get
			{
				// Follows the current Type, so reassigning Type changes the text returned here.
				return opCodes[operatorType];
			}
		}
		
		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------
		
		internal virtual void WriteTo(Stream stream)
		{
			// Writes only the operator text through TreeNodeSerializer; because the method is
			// virtual, a derived operator can write more.
			TreeNodeSerializer.WriteString(stream, opCodes[operatorType]);
		}
	}
}
