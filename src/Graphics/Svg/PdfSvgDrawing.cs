/*
 * Reads an SVG drawing from a stream into an XML tree at construction, then renders it once into
 * this PDF form XObject's content stream. RenderSvgDrawing hands the root to RenderRoot, which
 * sizes the form's bounding box from the root's width, height and viewBox, then sends each child
 * to RenderElement. RenderElement walks the tree depth first, calling the Begin, Draw and End
 * methods chosen by the element's local name. Begin and End wrap the children in saved graphics
 * state, transforms and clips, while Draw turns geometry, path data and text into PDF drawing
 * calls. Attribute lookups, pens, brushes, transforms, clip paths, referenced definitions and arc
 * geometry all come from SelectionService helpers. The savedStates and usedDefinitions fields
 * carry state through this recursion, and the default fonts can be replaced before rendering
 * because text drawing reads them only then.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using System.IO;
using System.Globalization;

namespace Mivoza.Pdf.Graphics.Svg
{
	/// <summary>
	/// SVG drawing visual element. 
	/// </summary>
	public class PdfSvgDrawing : PdfFormXObject
	{
		/// <summary>
		/// Holds the parsed tree. LoadSvg fills it and RenderSvgDrawing reads its Root, so the tree
		/// read from the stream stays in memory until rendering.
		/// </summary>
		private TreeNodeResolver svgParser;
		/// <summary>
		/// Supplies the attribute keys. Every attribute lookup in this class goes through GetToken
		/// on this set rather than using a name string directly.
		/// </summary>
		private NodeSet svgNames;
		private bool isRendered;
		/// <summary>
		/// Records the shapes for which BeginShape saved the graphics state, keyed by node.
		/// EndShape restores only for these, which keeps the save and restore calls balanced.
		/// </summary>
		private Dictionary<XmlTreeNode, bool> savedStates;
		/// <summary>
		/// Holds the definitions being drawn through a referring element. RenderElement adds one
		/// before descending into it and removes it afterwards, so the set holds only the chain
		/// along the current walk.
		/// </summary>
		private HashSet<XmlTreeNode> usedDefinitions = new HashSet<XmlTreeNode>();

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfSvgDrawing"/> class from a stream that contains an SVG drawing.
		/// </summary>
		/// <param name="stream">Stream with the SVG drawing.</param>
		public PdfSvgDrawing(Stream stream)
			: base(1, 1)
		{
			// Parsing happens here, so a stream without the expected root fails in the constructor
			// with an ArgumentException rather than at render time.
			this.LoadSvg(stream);
		}

		internal bool IsRendered
		{
			get { return this.isRendered; }
		}

		/// <summary>
		/// Sets up the four default fonts at size 10, resets the rendered flag and the per-render
		/// state, then parses the stream. The root check comes last, after the whole stream has
		/// been read.
		/// </summary>
		private void LoadSvg(Stream svgStream)
		{
			this.defaultRegularFont = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
			this.defaultBoldFont = new PdfStandardFont(PdfStandardFontFace.HelveticaBold, 10);
			this.defaultItalicFont = new PdfStandardFont(PdfStandardFontFace.HelveticaItalic, 10);
			this.defaultBoldItalicFont = new PdfStandardFont(PdfStandardFontFace.HelveticaBoldItalic, 10);

			this.isRendered = false;

			this.svgParser = new TreeNodeResolver();
			this.svgParser.Load(svgStream);

			this.svgNames = new NodeSet();
			this.savedStates = new Dictionary<XmlTreeNode, bool>();

			// The root must exist, and its local name must equal the name that BeginElement routes
			// to BeginSvg. Any other root rejects the stream.
			if (this.svgParser.Root == null || this.svgParser.Root.Name.LocalName != XmlFileSite.SaveToolbox(279480))
			{
				throw new ArgumentException(XmlFileSite.SaveToolbox(279487));
			}
		}

		/// <summary>
		/// DrawTextSpan reads each default font field and changes the chosen font's Size, Underline
		/// and Strikethrough while it draws a span. Afterwards it sets Size back and both flags to
		/// false, so a font assigned through these properties is changed in the same way.
		/// </summary>
		private PdfFont defaultRegularFont;
		/// <summary>
		/// Gets or sets the default regular <see cref="Mivoza.Pdf.Graphics.PdfFont"/> that is used to draw SVG text.
		/// </summary>
		public PdfFont DefaultRegularFont
		{
			get { return this.defaultRegularFont; }
			set { this.defaultRegularFont = value; }
		}

		private PdfFont defaultBoldFont;
		/// <summary>
		/// Gets or sets the default bold <see cref="Mivoza.Pdf.Graphics.PdfFont"/> that is used to draw bold SVG text.
		/// </summary>
		public PdfFont DefaultBoldFont
		{
			get { return this.defaultBoldFont; }
			set { this.defaultBoldFont = value; }
		}

		private PdfFont defaultItalicFont;
		/// <summary>
		/// Gets or sets the default italic <see cref="Mivoza.Pdf.Graphics.PdfFont"/> that is used to draw italic SVG text.
		/// </summary>
		public PdfFont DefaultItalicFont
		{
			get { return this.defaultItalicFont; }
			set { this.defaultItalicFont = value; }
		}

		private PdfFont defaultBoldItalicFont;
		/// <summary>
		/// Gets or sets the default bold italic <see cref="Mivoza.Pdf.Graphics.PdfFont"/> that is used to draw SVG text that is both bold and italic.
		/// </summary>
		public PdfFont DefaultBoldItalicFont
		{
			get { return this.defaultBoldItalicFont; }
			set { this.defaultBoldItalicFont = value; }
		}

		/// <summary>
		/// Renders the SVG drawing into the content of this form XObject.
		/// The drawing is rendered only once; further calls have no effect.
		/// </summary>
		public void RenderSvgDrawing()
		{
			if (!this.isRendered)
			{
				this.isRendered = true;
				this.RenderRoot(this.svgParser.Root);
			}
		}

		/// <summary>
		/// Sizes the form from the root's width, height and viewBox, starts a new content stream,
		/// and draws the root's children. The root itself is never passed to RenderElement; only
		/// its children are.
		/// </summary>
		private void RenderRoot(XmlTreeNode root)
		{
			double viewBoxX = 0;
			double viewBoxX2 = 0;
			double viewBoxY = 0;
			double viewBoxY2 = 0;

			bool widthIsPercent = false, heightIsPercent = false;

			// The out flags tell whether each value was given as a percentage. Percentages are
			// resolved further down against the viewBox size.
			double width = SelectionService.GetLengthAttribute(root, this.svgNames.GetToken(XmlFileSite.SaveToolbox(276286)), 0, out widthIsPercent);
			double height = SelectionService.GetLengthAttribute(root, this.svgNames.GetToken(XmlFileSite.SaveToolbox(276297)), 0, out heightIsPercent);

			string viewBox = "";
			// The out argument always replaces the empty string, so only the null test below
			// decides whether a viewBox is used.
			root.Attributes.TryGetValue(this.svgNames.GetToken(XmlFileSite.SaveToolbox(279542)), out viewBox);

			string[] viewBoxParts;

			if (viewBox != null)
			{
				// Spaces and commas both separate the numbers and empty entries are dropped, so
				// "0,0 200 100" and "0 0 200 100" read the same. A number that fails to parse
				// stays 0, because TryParse writes 0 on failure.
				viewBoxParts = viewBox.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

				if (viewBoxParts.Length >= 4)
				{
					double.TryParse(viewBoxParts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out viewBoxX);
					double.TryParse(viewBoxParts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out viewBoxY);
					double.TryParse(viewBoxParts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out viewBoxX2);
					double.TryParse(viewBoxParts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out viewBoxY2);

					// The last two numbers are the width and height, so the far corner is the
					// origin plus them.
					viewBoxX2 += viewBoxX;
					viewBoxY2 += viewBoxY;
				}
			}

			// A missing or non-positive size falls back to the viewBox size, and a percentage is
			// taken of that size. For example, width 50% with viewBox "0 0 200 100" gives 50 * 200
			// / 100 = 100. Without a viewBox, both fallbacks are 0.
			if (width <= 0)
			{
				width = viewBoxX2 - viewBoxX;
			}
			else if (widthIsPercent)
			{
				width = width * (viewBoxX2 - viewBoxX) / 100;
			}
			if (height <= 0)
			{
				height = viewBoxY2 - viewBoxY;
			}
			else if (heightIsPercent)
			{
				height = height * (viewBoxY2 - viewBoxY) / 100;
			}

			// If either size is still not positive, nothing below runs: no BBox entry is written
			// and no child is drawn.
			if (width > 0 && height > 0)
			{
				// The BBox uses the resolved size, not the 1 by 1 passed to the base constructor.
				PdfCosArray boundingBox = new PdfCosArray(new double[] { 0, 0, width, height });
				this.contentStreamContainer[PdfNames.BBox] = boundingBox;

				// A fresh block stream replaces the content stream, and the coordinate transform
				// for the width by height box is written into it before any drawing.
				this.Graphics.ContentStream.InternalStream = new PdfBlockStream();
				PaneAttribute.WriteCoordinateTransform(this.Graphics.ContentStream.InternalStream, 0, 0, width, height, 0);

				// Children draw into this form's own graphics unless a usable viewBox swaps in the
				// nested form below.
				PdfGraphics targetGraphics = this.Graphics;

				// With a usable viewBox, the outer graphics are scaled so the viewBox fills the
				// box on each axis independently, and the children draw into a nested form of
				// viewBox size. For width 400, height 100 and viewBox "0 0 200 100", the scale is
				// 2 by 1.
				if ((viewBoxX2 - viewBoxX > 0) && (viewBoxY2 - viewBoxY > 0))
				{
					this.Graphics.ScaleTransform(width / (viewBoxX2 - viewBoxX), height / (viewBoxY2 - viewBoxY));
					PdfFormXObject viewBoxForm = new PdfFormXObject(viewBoxX2 - viewBoxX, viewBoxY2 - viewBoxY);
					this.Graphics.DrawFormXObject(viewBoxForm, 0, 0, viewBoxForm.Width, viewBoxForm.Height);
					// From here the children draw into the nested form, so all element coordinates
					// are in viewBox units.
					targetGraphics = viewBoxForm.Graphics;
					// The viewBox origin is moved to the corner of the nested form.
					targetGraphics.TranslateTransform(-viewBoxX, -viewBoxY);
				}

				for (int i = 0; i < root.Children.Count; i++)
				{
					this.RenderElement(targetGraphics, root.Children[i]);
				}
			}
		}

		/// <summary>
		/// Renders one node and its subtree depth first: Begin, Draw, each child, then End, all on
		/// the same graphics. State saved in Begin is therefore still in effect while the children
		/// draw, and End undoes it.
		/// </summary>
		private void RenderElement(PdfGraphics graphics, XmlTreeNode element)
		{
			// Nodes with this NodeType are dropped along with everything under them.
			if (element.NodeType == StoreResolver.managerInstance)
			{
				return;
			}

			// Elements with either of these two names are skipped together with their whole
			// subtree in the normal walk.
			if (element.Name.Name == XmlFileSite.SaveToolbox(279557) || element.Name.Name == XmlFileSite.SaveToolbox(279566))
			{
				return;
			}

			XmlTreeNode definition = null;

			// For a referring element, the node that FindDefinition returns stands in from here
			// on. Begin, Draw, End and the child walk all run on that node.
			if (element.Name.Name == XmlFileSite.SaveToolbox(279583))
			{
				// This element is replaced by the node that FindDefinition returns. A null result
				// skips it.
				element = SelectionService.FindDefinition(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279590)));

				// A definition that is already being drawn through a use further up is skipped,
				// so uses that refer back to it end there.
				if (element != null && !this.usedDefinitions.Add(element))
				{
					return;
				}

				definition = element;
			}

			// An element whose name matches none of the Begin, Draw or End cases passes through
			// those calls unchanged, but its children are still walked.
			if (element != null)
			{
				this.BeginElement(graphics, element);
				this.DrawElement(graphics, element);

				for (int i = 0; i < element.Children.Count; i++)
				{
					this.RenderElement(graphics, element.Children[i]);
				}

				this.EndElement(graphics, element);
			}

			// Removing the definition once its subtree is done lets a sibling refer to the same
			// definition again. Two sibling references both draw, while a reference inside the
			// definition back to itself stops at the check above.
			if (definition != null)
			{
				this.usedDefinitions.Remove(definition);
			}
		}

		/// <summary>
		/// Begin, Draw and End dispatch on the same local names. The Begin and End lists must stay
		/// in step, because each Begin that saves graphics state relies on the matching End to
		/// restore it.
		/// </summary>
		private void BeginElement(PdfGraphics graphics, XmlTreeNode element)
		{
			string elementName = element.Name.LocalName;

			if (elementName == XmlFileSite.SaveToolbox(279480))
			{
				this.BeginSvg(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(11251))
			{
				this.BeginGroup(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279611))
			{
				this.BeginRectangle(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(66665))
			{
				this.BeginCircle(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279620))
			{
				this.BeginEllipse(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279635))
			{
				this.BeginLine(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279644) || elementName == XmlFileSite.SaveToolbox(279661))
			{
				this.BeginPolyline(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(275709))
			{
				this.BeginPath(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(146746))
			{
				this.BeginText(graphics, element);
			}
		}

		/// <summary>
		/// Draws the element's own geometry after Begin has applied its transform and clip.
		/// </summary>
		private void DrawElement(PdfGraphics graphics, XmlTreeNode element)
		{
			string elementName = element.Name.LocalName;

			if (elementName == XmlFileSite.SaveToolbox(279480))
			{
				this.DrawSvg(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279611))
			{
				this.DrawRectangle(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(66665))
			{
				this.DrawCircle(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279620))
			{
				this.DrawEllipse(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279635))
			{
				this.DrawLine(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279644))
			{
				this.DrawPolyline(graphics, element, false);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279661))
			{
				this.DrawPolyline(graphics, element, true);
			}
			else if (elementName == XmlFileSite.SaveToolbox(275709))
			{
				this.DrawPath(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(146746))
			{
				this.DrawText(graphics, element);
			}
		}

		private void EndElement(PdfGraphics graphics, XmlTreeNode element)
		{
			string elementName = element.Name.LocalName;

			if (elementName == XmlFileSite.SaveToolbox(279480))
			{
				this.EndSvg(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(11251))
			{
				this.EndGroup(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279611))
			{
				this.EndRectangle(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(66665))
			{
				this.EndCircle(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279620))
			{
				this.EndEllipse(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279635))
			{
				this.EndLine(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(279644) || elementName == XmlFileSite.SaveToolbox(279661))
			{
				this.EndPolyline(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(275709))
			{
				this.EndPath(graphics, element);
			}
			else if (elementName == XmlFileSite.SaveToolbox(146746))
			{
				this.EndText(graphics, element);
			}
		}

		/// <summary>
		/// Always saves the graphics state, unlike BeginShape, so EndGroup can restore without
		/// checking. The transform is multiplied in before the clip, so the clip path is read in
		/// the transformed coordinates.
		/// </summary>
		private void BeginGroup(PdfGraphics graphics, XmlTreeNode element)
		{
			graphics.SaveGraphicsState();

			PdfMatrix transform = SelectionService.ParseTransform(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279676)));

			if (transform != null)
			{
				graphics.MultiplyTransform(transform.M11, transform.M12, transform.M21, transform.M22, transform.TX, transform.TY);
			}

			XmlTreeNode clipPath = SelectionService.FindClipPath(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279695)));

			if (clipPath != null)
			{
				this.ApplyClipPath(graphics, element, clipPath);
			}
		}

		private void EndGroup(PdfGraphics graphics, XmlTreeNode element)
		{
			graphics.RestoreGraphicsState();
		}

		/// <summary>
		/// Saves the state unconditionally so EndSvg can restore it. That restore also undoes the
		/// viewport clip and viewBox mapping that DrawSvg sets later.
		/// </summary>
		private void BeginSvg(PdfGraphics graphics, XmlTreeNode element)
		{
			graphics.SaveGraphicsState();

			XmlTreeNode clipPath = SelectionService.FindClipPath(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279695)));

			if (clipPath != null)
			{
				this.ApplyClipPath(graphics, element, clipPath);
			}
		}

		/// <summary>
		/// Clips to the element's width by height box at the current origin, then maps its viewBox
		/// into that box. A viewBox with fewer than four numbers, or with a non-positive size,
		/// leaves only the clip.
		/// </summary>
		private void DrawSvg(PdfGraphics graphics, XmlTreeNode element)
		{
			double width = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(276286)), 0);
			double height = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(276297)), 0);

			PdfPath viewport = new PdfPath();
			viewport.AddRectangle(0, 0, width, height);
			graphics.SetClip(viewport);

			string viewBox = "";

			element.Attributes.TryGetValue(this.svgNames.GetToken(XmlFileSite.SaveToolbox(279542)), out viewBox);

			if (viewBox != null)
			{
				string[] viewBoxParts = viewBox.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

				if (viewBoxParts.Length < 4)
				{
					return;
				}

				double viewBoxX = 0;
				double.TryParse(viewBoxParts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out viewBoxX);
				double viewBoxY = 0;
				double.TryParse(viewBoxParts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out viewBoxY);
				double viewBoxX2 = 0;
				double.TryParse(viewBoxParts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out viewBoxX2);
				double viewBoxY2 = 0;
				double.TryParse(viewBoxParts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out viewBoxY2);
				viewBoxX2 += viewBoxX;
				viewBoxY2 += viewBoxY;

				if ((viewBoxX2 - viewBoxX > 0) && (viewBoxY2 - viewBoxY > 0))
				{
					double viewBoxWidth = viewBoxX2 - viewBoxX;
					double viewBoxHeight = viewBoxY2 - viewBoxY;

					bool useNonUniformScale = true;

					string aspectRatio = "";
					element.Attributes.TryGetValue(this.svgNames.GetToken(XmlFileSite.SaveToolbox(279714)), out aspectRatio);

					if (aspectRatio != null)
					{
						// The attribute is split on single spaces only. With three parts, the
						// first is skipped. With two parts, the first is skipped if it equals the
						// marker from SaveToolbox(279771); otherwise the two parts are align and
						// meet-or-slice. With one part, only align is set.
						string[] aspectRatioParts = aspectRatio.Split(' ');

						string align = XmlFileSite.SaveToolbox(279753);
						string meetOrSlice = XmlFileSite.SaveToolbox(279762);

						if (aspectRatioParts.Length >= 3)
						{
							align = aspectRatioParts[1].Trim();
							meetOrSlice = aspectRatioParts[2].Trim();
						}
						else if (aspectRatioParts.Length == 2)
						{
							if (aspectRatioParts[0].Trim() == XmlFileSite.SaveToolbox(279771))
							{
								align = aspectRatioParts[1].Trim();
							}
							else
							{
								align = aspectRatioParts[0].Trim();
								meetOrSlice = aspectRatioParts[1].Trim();
							}
						}
						else if (aspectRatioParts.Length == 1)
						{
							align = aspectRatioParts[0].Trim();
						}

						// The default align value, or an empty one, keeps the independent per-axis
						// scale applied below. Any other value switches to a single scale for both
						// axes.
						if ((align != XmlFileSite.SaveToolbox(279753)) && (align != ""))
						{
							useNonUniformScale = false;

							double viewportRatio = width / height;
							double viewBoxRatio = viewBoxWidth / viewBoxHeight;

							// Example: width 100 and height 50 give a viewport ratio of 2. A
							// viewBox of "0 0 300 100" has ratio 3, so the next branch runs, with
							// scaleX 1/3 and scaleY 0.5.
							double scaleX = width / viewBoxWidth;
							double scaleY = height / viewBoxHeight;
							// When the viewBox is relatively wider, the smaller scale leaves spare
							// height and the larger one overflows the width. The shift therefore
							// goes on the y axis in the first case and on the x axis in the
							// second.
							if (viewBoxRatio > viewportRatio)
							{
								if (meetOrSlice == XmlFileSite.SaveToolbox(279762))
								{
									// Continuing the example, scale 1/3 makes the content 100/3
									// tall, leaving 50 - 33.3 = 16.7 of spare height. The middle
									// group of align values shifts down by half of that, 8.3, the
									// last group by all of it, and the first group not at all.
									double scale = Math.Min(scaleX, scaleY);

									if (!(align == XmlFileSite.SaveToolbox(279782) || align == XmlFileSite.SaveToolbox(279799) || align == XmlFileSite.SaveToolbox(279816)))
									{
										if (align == XmlFileSite.SaveToolbox(279833) || align == XmlFileSite.SaveToolbox(279850) || align == XmlFileSite.SaveToolbox(279867))
										{
											graphics.TranslateTransform(0, (height - (scale * viewBoxHeight)) / 2);
										}
										else if (align == XmlFileSite.SaveToolbox(279884) || align == XmlFileSite.SaveToolbox(279901) || align == XmlFileSite.SaveToolbox(279918))
										{
											graphics.TranslateTransform(0, height - (scale * viewBoxHeight));
										}
									}

									// The shift is applied before the scale and measured in
									// viewport units, so the scale does not multiply it.
									graphics.ScaleTransform(scale, scale);
								}
								else
								{
									// With the larger scale, 0.5 in the example, the content is
									// 150 wide in a 100-wide box. The shift is then negative: -25
									// for the middle group and -50 for the last.
									double scale = Math.Max(scaleX, scaleY);

									if (!(align == XmlFileSite.SaveToolbox(279782) || align == XmlFileSite.SaveToolbox(279833) || align == XmlFileSite.SaveToolbox(279884)))
									{
										if (align == XmlFileSite.SaveToolbox(279799) || align == XmlFileSite.SaveToolbox(279850) || align == XmlFileSite.SaveToolbox(279901))
										{
											graphics.TranslateTransform((width - (scale * viewBoxWidth)) / 2, 0);
										}
										else if (align == XmlFileSite.SaveToolbox(279816) || align == XmlFileSite.SaveToolbox(279867) || align == XmlFileSite.SaveToolbox(279918))
										{
											graphics.TranslateTransform(width - (scale * viewBoxWidth), 0);
										}
									}

									graphics.ScaleTransform(scale, scale);
								}
							}
							else if (meetOrSlice == XmlFileSite.SaveToolbox(279762))
							{
								double scale = Math.Min(scaleX, scaleY);

								if (!(align == XmlFileSite.SaveToolbox(279782) || align == XmlFileSite.SaveToolbox(279833) || align == XmlFileSite.SaveToolbox(279884)))
								{
									if (align == XmlFileSite.SaveToolbox(279799) || align == XmlFileSite.SaveToolbox(279850) || align == XmlFileSite.SaveToolbox(279901))
									{
										graphics.TranslateTransform((width - (scale * viewBoxWidth)) / 2, 0);
									}
									else if (align == XmlFileSite.SaveToolbox(279816) || align == XmlFileSite.SaveToolbox(279867) || align == XmlFileSite.SaveToolbox(279918))
									{
										graphics.TranslateTransform(width - (scale * viewBoxWidth), 0);
									}
								}

								graphics.ScaleTransform(scale, scale);
							}
							else
							{
								double scale = Math.Max(scaleX, scaleY);

								if (!(align == XmlFileSite.SaveToolbox(279782) || align == XmlFileSite.SaveToolbox(279799) || align == XmlFileSite.SaveToolbox(279816)))
								{
									if (align == XmlFileSite.SaveToolbox(279833) || align == XmlFileSite.SaveToolbox(279850) || align == XmlFileSite.SaveToolbox(279867))
									{
										graphics.TranslateTransform(0, (height - (scale * viewBoxHeight)) / 2);
									}
									else if (align == XmlFileSite.SaveToolbox(279884) || align == XmlFileSite.SaveToolbox(279901) || align == XmlFileSite.SaveToolbox(279918))
									{
										graphics.TranslateTransform(0, height - (scale * viewBoxHeight));
									}
								}

								graphics.ScaleTransform(scale, scale);
							}
						}
					}

					// Reached when the aspect ratio attribute is missing, or its align value is
					// the default or empty; each axis then gets its own scale.
					if (useNonUniformScale)
					{
						graphics.ScaleTransform(width / (viewBoxX2 - viewBoxX), height / (viewBoxY2 - viewBoxY));
					}

					// This translate comes after the scale, so it moves in viewBox units and puts
					// the viewBox origin at the viewport corner.
					graphics.TranslateTransform(-viewBoxX, -viewBoxY);
				}
			}
		}

		private void EndSvg(PdfGraphics graphics, XmlTreeNode element)
		{
			graphics.RestoreGraphicsState();
		}

		private void BeginRectangle(PdfGraphics graphics, XmlTreeNode element)
		{
			this.BeginShape(graphics, element);
		}

		private void DrawRectangle(PdfGraphics graphics, XmlTreeNode element)
		{
			double x = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(134025)), 0);
			double y = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(134202)), 0);
			double width = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(276286)), 0);
			double height = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(276297)), 0);
			double radiusX = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279935)), 0);
			double radiusY = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279940)), 0);

			PdfPen pen = null;
			PdfBrush brush = null;

			// Pen and brush come from the stroke and fill lookups and are resolved against the
			// element's box, even when the size check below then draws nothing.
			SelectionService.GetPenAndBrush(graphics, element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279945)), this.svgNames.GetToken(XmlFileSite.SaveToolbox(279958)), new PdfVisualRectangle(x, y, width, height), out pen, out brush);

			if (width > 0 && height > 0)
			{
				// A corner radius given on one axis only is copied to the other, and each is
				// capped at half its side. For example, width 40, height 10 and rx 8 give ry 8,
				// which is capped to 5, so the call gets diameters 16 and 10.
				if (radiusX > 0 || radiusY > 0)
				{
					if (radiusX <= 0)
					{
						radiusX = radiusY;
					}
					if (radiusY <= 0)
					{
						radiusY = radiusX;
					}
					if (radiusX > width / 2)
					{
						radiusX = width / 2;
					}
					if (radiusY > height / 2)
					{
						radiusY = height / 2;
					}

					graphics.DrawRoundRectangle(pen, brush, x, y, width, height, radiusX * 2, radiusY * 2);
					return;
				}

				// Without positive radii a plain rectangle is drawn. A zero or negative width or
				// height draws nothing at all.
				graphics.DrawRectangle(pen, brush, x, y, width, height);
			}
		}

		private void EndRectangle(PdfGraphics graphics, XmlTreeNode element)
		{
			this.EndShape(graphics, element);
		}

		private void BeginCircle(PdfGraphics graphics, XmlTreeNode element)
		{
			this.BeginShape(graphics, element);
		}

		private void DrawCircle(PdfGraphics graphics, XmlTreeNode element)
		{
			double centerX = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279967)), 0);
			double centerY = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279972)), 0);
			double radius = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(111032)), 0);

			PdfPen pen = null;
			PdfBrush brush = null;

			// The box passed to the pen and brush lookup is the circle's square, cornered at the
			// center minus the radius. For example, cx 10, cy 10 and r 5 give a 10 by 10 box at 5,
			// 5.
			SelectionService.GetPenAndBrush(graphics, element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279945)), this.svgNames.GetToken(XmlFileSite.SaveToolbox(279958)), new PdfVisualRectangle(centerX - radius, centerY - radius, 2 * radius, 2 * radius), out pen, out brush);

			// A radius of 0 or less draws nothing.
			if (radius > 0)
			{
				graphics.DrawEllipse(pen, brush, centerX - radius, centerY - radius, 2 * radius, 2 * radius);
			}
		}

		private void EndCircle(PdfGraphics graphics, XmlTreeNode element)
		{
			this.EndShape(graphics, element);
		}

		private void BeginEllipse(PdfGraphics graphics, XmlTreeNode element)
		{
			this.BeginShape(graphics, element);
		}

		private void DrawEllipse(PdfGraphics graphics, XmlTreeNode element)
		{
			double centerX = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279967)), 0);
			double centerY = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279972)), 0);
			double radiusX = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279935)), 0);
			double radiusY = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279940)), 0);

			PdfPen pen = null;
			PdfBrush brush = null;

			// As for the circle, the ellipse is given by its bounding box: cornered at the center
			// minus each radius, and sized twice each radius.
			SelectionService.GetPenAndBrush(graphics, element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279945)), this.svgNames.GetToken(XmlFileSite.SaveToolbox(279958)), new PdfVisualRectangle(centerX - radiusX, centerY - radiusY, 2 * radiusX, 2 * radiusY), out pen, out brush);

			if (radiusX > 0)
			{
				graphics.DrawEllipse(pen, brush, centerX - radiusX, centerY - radiusY, 2 * radiusX, 2 * radiusY);
			}
		}

		private void EndEllipse(PdfGraphics graphics, XmlTreeNode element)
		{
			this.EndShape(graphics, element);
		}

		private void BeginLine(PdfGraphics graphics, XmlTreeNode element)
		{
			this.BeginShape(graphics, element);
		}

		private void DrawLine(PdfGraphics graphics, XmlTreeNode element)
		{
			double x1 = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279977)), 0);
			double y1 = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279982)), 0);
			double x2 = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279987)), 0);
			double y2 = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279992)), 0);

			// The line's box is built from the smaller and larger ends. For example, (10, 5) to
			// (2, 8) gives an 8 by 3 box at 2, 5. Only the pen is used to draw.
			double left = Math.Min(x1, x2);
			double right = Math.Max(x1, x2);
			double top = Math.Min(y1, y2);
			double bottom = Math.Max(y1, y2);

			PdfPen pen = null;
			PdfBrush brush = null;

			SelectionService.GetPenAndBrush(graphics, element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279945)), this.svgNames.GetToken(XmlFileSite.SaveToolbox(279958)), new PdfVisualRectangle(left, top, right - left, bottom - top), out pen, out brush);

			graphics.DrawLine(pen, x1, y1, x2, y2);
		}

		private void EndLine(PdfGraphics graphics, XmlTreeNode element)
		{
			this.EndShape(graphics, element);
		}

		private void BeginPolyline(PdfGraphics graphics, XmlTreeNode element)
		{
			this.BeginShape(graphics, element);
		}

		private void DrawPolyline(PdfGraphics graphics, XmlTreeNode element, bool closed)
		{
			PdfPath path = new PdfPath();

			string points = "";

			// A missing points attribute leaves the empty string, so no point is added and an
			// empty path is still passed to DrawPath.
			if (element.Attributes.ContainsKey(this.svgNames.GetToken(XmlFileSite.SaveToolbox(273727))))
			{
				points = element.Attributes[this.svgNames.GetToken(XmlFileSite.SaveToolbox(273727))];
			}

			// The numbers are separated by whitespace or commas and taken in x, y pairs, so
			// "1,2 3,4" and "1 2 3 4" give the same points. An odd last number is ignored.
			string[] coordinates = points.Split(new char[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

			bool isFirstPoint = true;

			for (int i = 0; i < coordinates.Length - 1; i += 2)
			{
				double x = 0;

				double.TryParse(coordinates[i], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
				double y = 0;

				double.TryParse(coordinates[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);

				// The first pair starts the subpath, and every later pair adds a straight segment
				// from the previous point.
				if (isFirstPoint)
				{
					path.StartSubpath(x, y);
					isFirstPoint = false;
				}
				else
				{
					path.AddLineTo(x, y);
				}
			}

			// Closing adds the segment from the last point back to the first; this is the only
			// difference between the two element names that reach here.
			if (closed)
			{
				path.CloseSubpath();
			}

			PdfPen pen = null;
			PdfBrush brush = null;

			// The bounds are taken after all points are added, so the pen and brush see the box of
			// the whole shape.
			SelectionService.GetPenAndBrush(graphics, element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279945)), this.svgNames.GetToken(XmlFileSite.SaveToolbox(279958)), path.Bounds, out pen, out brush);

			graphics.DrawPath(pen, brush, path);
		}

		private void EndPolyline(PdfGraphics graphics, XmlTreeNode element)
		{
			this.EndShape(graphics, element);
		}

		private void BeginPath(PdfGraphics graphics, XmlTreeNode element)
		{
			this.BeginShape(graphics, element);
		}

		private void DrawPath(PdfGraphics graphics, XmlTreeNode element)
		{
			string pathData = "";

			if (element.Attributes.ContainsKey(this.svgNames.GetToken(XmlFileSite.SaveToolbox(69150))))
			{
				pathData = element.Attributes[this.svgNames.GetToken(XmlFileSite.SaveToolbox(69150))];
			}

			// An absent or empty path attribute draws nothing; unlike the polyline case, DrawPath
			// is not called.
			if (pathData.Length == 0)
			{
				return;
			}

			PdfPath path = new PdfPath();

			this.ParsePathData(path, pathData);

			PdfPen pen = null;
			PdfBrush brush = null;

			SelectionService.GetPenAndBrush(graphics, element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279945)), this.svgNames.GetToken(XmlFileSite.SaveToolbox(279958)), path.Bounds, out pen, out brush);

			graphics.DrawPath(pen, brush, path);
		}

		/// <summary>
		/// Scans the data one character at a time, building numbers digit by digit into a growing
		/// buffer. Each command letter or Z hands the numbers gathered since the previous command
		/// to AddPathSegments, and the last batch is handed over after the loop. The same method
		/// fills clip paths, adding to whatever the given path already holds.
		/// </summary>
		private void ParsePathData(PdfPath path, string pathData)
		{
			// The command starts as the null character, which AddPathSegments ignores. Numbers
			// that come before the first command letter are therefore dropped when that letter is
			// reached.
			char command = new char();
			// The buffer starts at 1024 values and grows through AppendPathValue, so long runs of
			// numbers for one command are kept.
			double[] values = new double[1024];
			int valueCount = 0;
			bool hasNumber = false;
			// A number is built as an integer plus a divisor: "12.5" gives number 125 and divisor
			// 10, so 12.5. The sign is applied when the number is flushed.
			double number = 0;
			int sign = 1;
			double divisor = 1;
			bool hasDecimalPoint = false;
			// The start of the current subpath, where Z leaves the current point.
			PdfPoint subpathStart = new PdfPoint(path.CurrentPoint.X, path.CurrentPoint.Y);

			// Completes the number in progress: its value is appended to the buffer and the
			// number, sign, divisor and decimal point start over.
			void FlushNumber()
			{
				values = AppendPathValue(values, valueCount, (sign * number) / divisor);
				valueCount++;
				number = 0;
				sign = 1;
				divisor = 1;
				hasDecimalPoint = false;
			}

			for (int i = 0; i < pathData.Length; i++)
			{
				if (pathData[i] == 'M' || pathData[i] == 'm' ||
					pathData[i] == 'L' || pathData[i] == 'l' ||
					pathData[i] == 'H' || pathData[i] == 'h' ||
					pathData[i] == 'V' || pathData[i] == 'v' ||
					pathData[i] == 'C' || pathData[i] == 'c' ||
					pathData[i] == 'S' || pathData[i] == 's' ||
					pathData[i] == 'Q' || pathData[i] == 'q' ||
					pathData[i] == 'T' || pathData[i] == 't' ||
					pathData[i] == 'A' || pathData[i] == 'a')
				{
					if (hasNumber)
					{
						FlushNumber();
					}
					hasNumber = false;

					// Segments for the previous command are emitted before the new letter is
					// stored, because that command's numbers are complete only once the next
					// letter or the end of the data arrives.
					this.AddPathSegments(path, command, values, valueCount, subpathStart);
					command = pathData[i];
					valueCount = 0;
				}

				if (pathData[i] == 'Z' || pathData[i] == 'z')
				{
					if (hasNumber)
					{
						FlushNumber();
					}
					hasNumber = false;

					// Pending numbers go to the previous command first; then the subpath is closed
					// and the command cleared. Numbers after Z and before the next letter are
					// therefore dropped.
					this.AddPathSegments(path, command, values, valueCount, subpathStart);
					valueCount = 0;

					command = new char();
					path.CloseSubpath();
					// Setting the current point back to the subpath start lets a relative command
					// after Z start from there.
					path.CurrentPoint.X = subpathStart.X;
					path.CurrentPoint.Y = subpathStart.Y;
				}

				// Separators only end a number and never change the command, so repeated groups
				// such as "L 1 2 3 4" all belong to one L.
				if (pathData[i] == ' ' || pathData[i] == ',' || pathData[i] == '\t' || pathData[i] == '\n' || pathData[i] == '\r')
				{
					if (hasNumber)
					{
						FlushNumber();
					}
					hasNumber = false;
				}

				if (pathData[i] >= '0' && pathData[i] <= '9')
				{
					hasNumber = true;
					// Subtracting 48 turns a digit's character code into its value.
					number = (number * 10) + ((pathData[i]) - 48);

					if (hasDecimalPoint)
					{
						// Only digits after the point raise the divisor.
						divisor *= 10;
					}
				}

				// A minus sign ends any number in progress, so "10-5" reads as 10 and -5 without a
				// separator. It then marks the next number as negative.
				if (pathData[i] == '-')
				{
					if (hasNumber)
					{
						FlushNumber();
					}
					hasNumber = false;
					sign = -1;
				}
				// A point before any digit starts a fraction, so ".5" reads as 0.5.
				if (pathData[i] == '.')
				{
					if (hasDecimalPoint && hasNumber)
					{
						// A second point starts the next number, so ".5.5" gives 0.5 and 0.5.
						FlushNumber();
					}
					hasDecimalPoint = true;
				}
			}

			// The last number has no separator after it, so it is flushed here before the final
			// command gets its values.
			if (hasNumber)
			{
				FlushNumber();
			}

			if (valueCount > 0)
			{
				this.AddPathSegments(path, command, values, valueCount, subpathStart);
			}
		}

		/// <summary>
		/// Writes the value at index count and returns the array. A full array is first resized to
		/// double its length, so a call at count 1024 on a 1024-element array returns a
		/// 2048-element one. Callers must keep the returned array.
		/// </summary>
		private static double[] AppendPathValue(double[] values, int count, double value)
		{
			if (count >= values.Length)
			{
				Array.Resize(ref values, Math.Max(values.Length * 2, count + 1));
			}
			values[count] = value;
			return values;
		}

		/// <summary>
		/// Turns the numbers gathered for one command into path segments. Uppercase letters take
		/// absolute coordinates and lowercase ones take offsets from the current point. Each case
		/// consumes only full groups of its size, so leftover values at the end are ignored.
		/// </summary>
		private void AddPathSegments(PdfPath path, char command, double[] values, int count, PdfPoint subpathStart)
		{
			switch (command)
			{
				case 'M':
					// Pairs are consumed two at a time. An odd trailing value is ignored because
					// the loop bound is count - 1. The first pair starts a subpath and the pairs
					// after it are implicit line segments.
					for (int i = 0; i < count - 1; i += 2)
					{
						if (i == 0)
						{
							path.StartSubpath(values[i], values[i + 1]);
							subpathStart.X = values[i];
							subpathStart.Y = values[i + 1];
						}
						else
						{
							path.AddLineTo(values[i], values[i + 1]);
						}
					}
					break;
				// The relative move is taken from the current point, so the subpath start is read
				// back from the path after the move rather than from the values.
				case 'm':
					for (int i = 0; i < count - 1; i += 2)
					{
						if (i == 0)
						{
							path.StartRelativeSubpath(values[i], values[i + 1]);
							subpathStart.X = path.CurrentPoint.X;
							subpathStart.Y = path.CurrentPoint.Y;
						}
						else
						{
							path.AddRelativeLineTo(values[i], values[i + 1]);
						}
					}
					break;
				case 'L':
					for (int i = 0; i < count - 1; i += 2)
					{
						path.AddLineTo(values[i], values[i + 1]);
					}
					break;
				case 'l':
					for (int i = 0; i < count - 1; i += 2)
					{
						path.AddRelativeLineTo(values[i], values[i + 1]);
					}
					break;
				case 'H':
					// H and V keep the current point's other coordinate.
					for (int i = 0; i < count; i++)
					{
						path.AddLineTo(values[i], path.CurrentPoint.Y);
					}
					break;
				case 'h':
					for (int i = 0; i < count; i++)
					{
						path.AddRelativeLineTo(values[i], 0);
					}
					break;
				case 'V':
					for (int i = 0; i < count; i++)
					{
						path.AddLineTo(path.CurrentPoint.X, values[i]);
					}
					break;
				case 'v':
					for (int i = 0; i < count; i++)
					{
						path.AddRelativeLineTo(0, values[i]);
					}
					break;
				// Cubic segments take six values each: two control points and an end point. With
				// 13 values, two segments are drawn and the last value is unused.
				case 'C':
					for (int i = 0; i < count - 5; i += 6)
					{
						path.AddBezierTo(values[i], values[i + 1], values[i + 2], values[i + 3], values[i + 4], values[i + 5]);
					}
					break;
				case 'c':
					for (int i = 0; i < count - 5; i += 6)
					{
						path.AddRelativeBezierTo(values[i], values[i + 1], values[i + 2], values[i + 3], values[i + 4], values[i + 5]);
					}
					break;
				// The smooth cubic and both quadratic forms take four values per segment, and the
				// T forms below take two.
				case 'S':
					for (int i = 0; i < count - 3; i += 4)
					{
						path.AddSmoothBezierTo(values[i], values[i + 1], values[i + 2], values[i + 3]);
					}
					break;
				case 's':
					for (int i = 0; i < count - 3; i += 4)
					{
						path.AddRelativeSmoothBezierTo(values[i], values[i + 1], values[i + 2], values[i + 3]);
					}
					break;
				case 'Q':
					for (int i = 0; i < count - 3; i += 4)
					{
						path.AddQuadraticCurveTo(values[i], values[i + 1], values[i + 2], values[i + 3]);
					}
					break;
				case 'q':
					for (int i = 0; i < count - 3; i += 4)
					{
						path.AddRelativeQuadraticCurveTo(values[i], values[i + 1], values[i + 2], values[i + 3]);
					}
					break;
				case 'T':
					for (int i = 0; i < count - 1; i += 2)
					{
						path.AddSmoothQuadraticCurveTo(values[i], values[i + 1]);
					}
					break;
				case 't':
					for (int i = 0; i < count - 1; i += 2)
					{
						path.AddRelativeSmoothQuadraticCurveTo(values[i], values[i + 1]);
					}
					break;

				// Each arc takes seven values: two radii, a rotation, the large-arc and sweep
				// flags (where any nonzero value counts as true), and the end point. The code
				// draws count / 7 arcs, so 15 values give two arcs.
				case 'A':
					for (int arcCount = count / 7, index = 0; index < arcCount; index++)
					{
						double radiusX = values[7 * index];
						double radiusY = values[(7 * index) + 1];
						double rotation = values[(7 * index) + 2];
						bool largeArc = (values[(7 * index) + 3] == 0) ? false : true;
						bool sweep = (values[(7 * index) + 4] == 0) ? false : true;
						double endX = values[(7 * index) + 5];
						double endY = values[(7 * index) + 6];

						// A zero radius draws a straight line to the end point instead of an arc.
						if (radiusX == 0 || radiusY == 0)
						{
							path.AddLineTo(endX, endY);
						}
						else
						{
							PdfPoint endPoint = new PdfPoint(endX, endY);

							// The code treats the result as half the width and height in arc[0]
							// and arc[1], the center in arc[2] and arc[3], and the start and sweep
							// angles in arc[4] and arc[5]. The two angles are negated before use.
							double[] arc = SelectionService.ComputeArc(path.CurrentPoint, endPoint, radiusX, radiusY, rotation, largeArc, sweep);
							double arcX = arc[2] - arc[0];
							double arcY = arc[3] - arc[1];

							// The box is built around the center. For example, center (50, 40)
							// with half sizes 20 and 10 gives left 30, top 30, width 40 and height
							// 20.
							double arcWidth = arc[0] * 2;
							double arcHeight = arc[1] * 2;

							double startAngle = -arc[4];
							double sweepAngle = -arc[5];

							double[] arcPoints = PaneAttribute.ComputeArcBezierPoints(arcX, arcY, arcWidth, arcHeight, startAngle, sweepAngle);

							// The curve points are made for an unrotated ellipse. They are moved
							// so the center sits at the origin, rotated by the arc's rotation, and
							// moved back, which turns them about the center.
							PdfMatrix matrix = new PdfMatrix();
							matrix.Translate(-arc[2], -arc[3]);
							matrix.TransformPoints(arcPoints);
							matrix = new PdfMatrix();
							matrix.Rotate(rotation);
							matrix.TransformPoints(arcPoints);
							matrix = new PdfMatrix();
							matrix.Translate(arc[2], arc[3]);
							matrix.TransformPoints(arcPoints);

							// Each group of eight values is a start point, joined by a line,
							// followed by the three points of a cubic curve. The line keeps the
							// path connected to the curve.
							for (int k = 0; k < arcPoints.Length; k += 8)
							{
								path.AddLineTo(arcPoints[k], arcPoints[k + 1]);
								path.AddBezierTo(arcPoints[k + 2], arcPoints[k + 3], arcPoints[k + 4], arcPoints[k + 5], arcPoints[k + 6], arcPoints[k + 7]);
							}
						}
					}
					break;
				// Same as A, except that a zero radius adds a relative line, and the end offset is
				// made absolute by adding the current point before the arc is computed.
				case 'a':
					for (int arcCount = count / 7, index = 0; index < arcCount; index++)
					{
						double radiusX = values[7 * index];
						double radiusY = values[(7 * index) + 1];
						double rotation = values[(7 * index) + 2];
						bool largeArc = (values[(7 * index) + 3] == 0) ? false : true;
						bool sweep = (values[(7 * index) + 4] == 0) ? false : true;
						double endX = values[(7 * index) + 5];
						double endY = values[(7 * index) + 6];

						if (radiusX == 0 || radiusY == 0)
						{
							path.AddRelativeLineTo(endX, endY);
						}
						else
						{
							PdfPoint endPoint = new PdfPoint(endX, endY);
							endPoint.X = path.CurrentPoint.X + endPoint.X;
							endPoint.Y = path.CurrentPoint.Y + endPoint.Y;

							double[] arc = SelectionService.ComputeArc(path.CurrentPoint, endPoint, radiusX, radiusY, rotation, largeArc, sweep);

							double arcX = arc[2] - arc[0];
							double arcY = arc[3] - arc[1];

							double arcWidth = arc[0] * 2;
							double arcHeight = arc[1] * 2;

							double startAngle = -arc[4];
							double sweepAngle = -arc[5];
							double[] arcPoints = PaneAttribute.ComputeArcBezierPoints(arcX, arcY, arcWidth, arcHeight, startAngle, sweepAngle);

							PdfMatrix matrix = new PdfMatrix();
							matrix.Translate(-arc[2], -arc[3]);
							matrix.TransformPoints(arcPoints);
							matrix = new PdfMatrix();
							matrix.Rotate(rotation);
							matrix.TransformPoints(arcPoints);
							matrix = new PdfMatrix();
							matrix.Translate(arc[2], arc[3]);
							matrix.TransformPoints(arcPoints);

							for (int k = 0; k < arcPoints.Length; k += 8)
							{
								path.AddLineTo(arcPoints[k], arcPoints[k + 1]);
								path.AddBezierTo(arcPoints[k + 2], arcPoints[k + 3], arcPoints[k + 4], arcPoints[k + 5], arcPoints[k + 6], arcPoints[k + 7]);
							}
						}
					}
					break;
				// The null command and any letter without a case add nothing.
				default:
					break;
			}
		}

		private void EndPath(PdfGraphics graphics, XmlTreeNode element)
		{
			this.EndShape(graphics, element);
		}

		private void BeginText(PdfGraphics graphics, XmlTreeNode element)
		{
			this.BeginShape(graphics, element);
		}

		/// <summary>
		/// Draws each child as a span, starting from the element's x and y and moving on by each
		/// span's returned advance. For example, with x 10 and a first span that returns width 30,
		/// the next span starts at 40.
		/// </summary>
		private void DrawText(PdfGraphics graphics, XmlTreeNode element)
		{
			double x = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(134025)), 0);
			double y = SelectionService.GetLengthAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(134202)), 0);

			PdfSize spanSize = new PdfSize(0, 0);

			for (int i = 0; i < element.Children.Count; i++)
			{
				spanSize = this.DrawTextSpan(graphics, element.Children[i], x, y);

				x = x + spanSize.Width;
				y = y + spanSize.Height;
			}
		}

		private void EndText(PdfGraphics graphics, XmlTreeNode element)
		{
			this.EndShape(graphics, element);
		}

		/// <summary>
		/// Draws one span and returns how far the position moved on both axes. A span with no
		/// usable font size draws nothing and returns 0 by 0, so the next span starts at the same
		/// place.
		/// </summary>
		private PdfSize DrawTextSpan(PdfGraphics graphics, XmlTreeNode span, double x, double y)
		{
			PdfMatrix transform = SelectionService.ParseTransform(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279676)));

			if (transform != null)
			{
				graphics.SaveGraphicsState();
				graphics.MultiplyTransform(transform.M11, transform.M12, transform.M21, transform.M22, transform.TX, transform.TY);
			}

			PdfSize spanSize = new PdfSize(0, 0);

			// The size returned is the advance from the given position, so the next span follows
			// this one also where its own x or y moves it.
			double startX = x;
			double startY = y;

			// The incoming position is passed as the third argument here, where the other calls
			// pass 0; dx and dy are then added on top.
			x = SelectionService.GetLengthAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(134025)), x);
			y = SelectionService.GetLengthAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(134202)), y);
			double offsetX = SelectionService.GetLengthAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279997)), 0);
			double offsetY = SelectionService.GetLengthAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(280002)), 0);

			x += offsetX;
			y += offsetY;

			// The font size is read through the inherited lookup, so it may come from a parent. An
			// empty result leaves it at 0.
			string fontSizeText = SelectionService.GetInheritedAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(280007)));

			double fontSize = 0;
			if (fontSizeText.Length > 0)
			{
				fontSize = SelectionService.ParseLength(fontSizeText, fontSize);
			}

			if (fontSize > 0)
			{
				// Left stays in place when the anchor matches none of the three values.
				PdfStringHorizontalAlign horizontalAlign = PdfStringHorizontalAlign.Left;

				string textAnchor = SelectionService.GetInheritedAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(280026)));
				if (textAnchor == XmlFileSite.SaveToolbox(280049))
				{
					horizontalAlign = PdfStringHorizontalAlign.Left;
				}
				else if (textAnchor == XmlFileSite.SaveToolbox(280060))
				{
					horizontalAlign = PdfStringHorizontalAlign.Center;
				}
				else if (textAnchor == XmlFileSite.SaveToolbox(280073))
				{
					horizontalAlign = PdfStringHorizontalAlign.Right;
				}

				// Style and weight pick one of the four default fonts. The regular font is used
				// when neither test holds, and six weight values count as bold.
				PdfFont font = this.defaultRegularFont;

				string fontStyle = SelectionService.GetInheritedAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(280080)));

				bool isItalic = fontStyle == XmlFileSite.SaveToolbox(280101) || fontStyle == XmlFileSite.SaveToolbox(280114);

				string fontWeight = SelectionService.GetInheritedAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(280129)));

				bool isBold = fontWeight == XmlFileSite.SaveToolbox(280152) || fontWeight == XmlFileSite.SaveToolbox(280161) || fontWeight == XmlFileSite.SaveToolbox(280174) || fontWeight == XmlFileSite.SaveToolbox(280181) || fontWeight == XmlFileSite.SaveToolbox(280188) || fontWeight == XmlFileSite.SaveToolbox(280195);

				if (isBold && isItalic)
				{
					font = this.defaultBoldItalicFont;
				}
				else if (isBold)
				{
					font = this.defaultBoldFont;
				}
				else if (isItalic)
				{
					font = this.defaultItalicFont;
				}

				// The chosen default font is shared between spans, so its size is set for this
				// span and set back further down.
				double originalSize = font.Size;

				font.Size = fontSize;

				string textDecoration = SelectionService.GetInheritedAttribute(span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(280202)));

				if (textDecoration == XmlFileSite.SaveToolbox(280233))
				{
					font.Underline = true;
				}
				else if (textDecoration == XmlFileSite.SaveToolbox(280252))
				{
					font.Strikethrough = true;
				}

				PdfPen pen = null;
				PdfBrush brush = null;

				// The box given to the pen and brush lookup uses the span's position, its text
				// width at the new size, and the font size as its height.
				SelectionService.GetPenAndBrush(graphics, span, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279945)), this.svgNames.GetToken(XmlFileSite.SaveToolbox(279958)), new PdfVisualRectangle(x, y, font.GetTextWidth(span.Text), fontSize), out pen, out brush);

				PdfStringLayoutOptions layout = new PdfStringLayoutOptions();
				layout.X = x;
				layout.Y = y;
				layout.HorizontalAlign = horizontalAlign;
				layout.VerticalAlign = PdfStringVerticalAlign.Bottom;
				PdfStringAppearanceOptions appearance = new PdfStringAppearanceOptions();
				appearance.Font = font;
				appearance.Brush = brush;
				appearance.Pen = pen;

				// The text is drawn with the string from SaveToolbox(13304) appended. The width
				// below is measured on the same joined text, so the advance includes it.
				graphics.DrawString(span.Text + XmlFileSite.SaveToolbox(13304), appearance, layout);

				double textWidth = font.GetTextWidth(span.Text + XmlFileSite.SaveToolbox(13304));

				// Example: starting at x 10 with dx 5, the span is placed at 15. With a measured
				// width of 20, the advance is 15 - 10 + 20 = 25, so the next span starts at 35.
				// The height is only the vertical move from y or dy.
				spanSize.Width = x - startX + textWidth;
				spanSize.Height = y - startY;

				// Size goes back to the saved value, but underline and strikethrough are set to
				// false rather than to their earlier values.
				font.Size = originalSize;
				font.Underline = false;
				font.Strikethrough = false;
			}

			if (span.Attributes.ContainsKey(this.svgNames.GetToken(XmlFileSite.SaveToolbox(279676))))
			{
				graphics.RestoreGraphicsState();
			}

			return spanSize;
		}

		/// <summary>
		/// Saves the graphics state only when a transform or clip must be applied, and records the
		/// node in savedStates so EndShape knows to restore. Plain shapes leave the state
		/// untouched.
		/// </summary>
		private void BeginShape(PdfGraphics graphics, XmlTreeNode element)
		{
			PdfMatrix transform = SelectionService.ParseTransform(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279676)));
			XmlTreeNode clipPath = SelectionService.FindClipPath(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279695)));

			if (transform != null || clipPath != null)
			{
				graphics.SaveGraphicsState();
				this.savedStates[element] = true;
			}

			// The transform is applied before the clip, so the clip coordinates are read in the
			// element's transformed space.
			if (transform != null)
			{
				graphics.MultiplyTransform(transform.M11, transform.M12, transform.M21, transform.M22, transform.TX, transform.TY);
			}

			if (clipPath != null)
			{
				this.ApplyClipPath(graphics, element, clipPath);
			}
		}

		/// <summary>
		/// Restores only for nodes that BeginShape marked, and removes the mark, so a node drawn
		/// again later starts unmarked.
		/// </summary>
		private void EndShape(PdfGraphics graphics, XmlTreeNode element)
		{
			if (this.savedStates.ContainsKey(element))
			{
				graphics.RestoreGraphicsState();
				this.savedStates.Remove(element);
			}
		}

		/// <summary>
		/// Builds one clip path from the clip element's path and rect children, in child order, and
		/// sets it as the clip. Other children are not added.
		/// </summary>
		private void ApplyClipPath(PdfGraphics graphics, XmlTreeNode element, XmlTreeNode clipPathElement)
		{
			XmlTreeNode child = null;
			PdfPath clipPath = new PdfPath();

			for (int i = 0; i < clipPathElement.Children.Count; i++)
			{
				child = clipPathElement.Children[i];

				if (child.Name.Name == XmlFileSite.SaveToolbox(275709))
				{
					string pathData = null;
					child.Attributes.TryGetValue(this.svgNames.GetToken(XmlFileSite.SaveToolbox(69150)), out pathData);

					if (pathData != null)
					{
						// Several path children all append to the same clip path, each parsed as
						// in DrawPath.
						this.ParsePathData(clipPath, pathData);
					}
				}

				// Rect children follow the same radius rules as DrawRectangle, and a zero or
				// negative size adds nothing.
				if (child.Name.Name == XmlFileSite.SaveToolbox(279611))
				{
					double x = SelectionService.GetLengthAttribute(child, this.svgNames.GetToken(XmlFileSite.SaveToolbox(134025)), 0);
					double y = SelectionService.GetLengthAttribute(child, this.svgNames.GetToken(XmlFileSite.SaveToolbox(134202)), 0);
					double width = SelectionService.GetLengthAttribute(child, this.svgNames.GetToken(XmlFileSite.SaveToolbox(276286)), 0);
					double height = SelectionService.GetLengthAttribute(child, this.svgNames.GetToken(XmlFileSite.SaveToolbox(276297)), 0);
					double radiusX = SelectionService.GetLengthAttribute(child, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279935)), 0);
					double radiusY = SelectionService.GetLengthAttribute(child, this.svgNames.GetToken(XmlFileSite.SaveToolbox(279940)), 0);

					if (width > 0 && height > 0)
					{
						if (radiusX > 0 || radiusY > 0)
						{
							if (radiusX <= 0)
							{
								radiusX = radiusY;
							}
							if (radiusY <= 0)
							{
								radiusY = radiusX;
							}
							if (radiusX > width / 2)
							{
								radiusX = width / 2;
							}
							if (radiusY > height / 2)
							{
								radiusY = height / 2;
							}

							clipPath.AddRoundRectangle(x, y, width, height, radiusX * 2, radiusY * 2);
						}
						else
						{
							clipPath.AddRectangle(x, y, width, height);
						}
					}
				}
			}

			// The clip rule is read first from the clip element itself, then from the clipped
			// element through the inherited lookup.
			string clipRule = null;

			clipPathElement.Attributes.TryGetValue(this.svgNames.GetToken(XmlFileSite.SaveToolbox(280277)), out clipRule);

			if (clipRule == null)
			{
				clipRule = SelectionService.GetInheritedAttribute(element, this.svgNames.GetToken(XmlFileSite.SaveToolbox(280277)));
			}

			// Only the value from SaveToolbox(280296) selects even-odd filling; any other value,
			// or none, uses nonzero winding.
			graphics.SetClip(clipPath, clipRule == XmlFileSite.SaveToolbox(280296) ? PdfFillMode.EvenOdd : PdfFillMode.NonZeroWinding);
		}
	}
}
