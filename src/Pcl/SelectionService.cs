/*
 * Turns the attributes and style data of an XML node tree into PDF drawing values: colours, pens
 * and brushes, lengths, transforms, gradient shading patterns and elliptical arc parameters.
 * GetPenAndBrush is the main path that joins the parts: it reads the paint through
 * GetInheritedAttribute, sends gradient references to GetGradientColor, and sends plain values to
 * ParseColor. GetGradientColor resolves the gradient with FindGradient, which may follow links
 * between gradients, and then builds an axial or radial shading whose colour function comes from
 * the gradient's stops. The Find methods strip a prefix from an attribute value and search the
 * children of each ancestor, and of container elements among them, for an element with the
 * matching id. The class keeps no state of its own; the only writes are the attributes
 * FindGradient copies onto linked gradient nodes in the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.PdfFunctions;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Holds no fields, and every method works only on the nodes and values passed in. The one
    /// exception is FindGradient, which writes attributes into the shared tree.
    /// </summary>
    internal class SelectionService
    {
        #region Constructors

        /// <summary>
        /// Nothing to set up, since all members are static and an instance carries no data.
        /// </summary>
        public SelectionService()
        {

        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Resolves a reference held in node's own attribute to a definition element; styles and
        /// ancestors are not consulted for the reference itself. The search starts at the parent
        /// and climbs the tree. At each ancestor it looks inside every child whose name equals the
        /// fixed container name and compares each grandchild's id with the reference, so node's own
        /// children are never searched. Returns null when the attribute is absent or nothing
        /// matches.
        /// </summary>
        internal static XmlTreeNode FindDefinition(XmlTreeNode node, Deployment referenceAttribute)
        {
            XmlTreeNode result = null;

            // This is the id attribute every candidate is compared against. A candidate without it
            // yields a null id, which never equals the non-null reference.
            Deployment idAttribute = new Deployment(XmlFileSite.SaveToolbox(280311));
            string reference = null;

            // TryGetValue leaves reference null when the attribute is missing, so all of the
            // search sits inside this branch.
            if (node.Attributes.TryGetValue(referenceAttribute, out reference))
            {
                if (reference.StartsWith(XmlFileSite.SaveToolbox(280316)))
                {
                    // One prefix form is unwrapped by dropping its first four characters and its
                    // last one, so an attribute of length 10 keeps the five characters at
                    // positions 4 to 8. The one-character check below then runs on the unwrapped
                    // value, so both forms can apply in turn.
                    reference = reference.Substring(4, reference.Length - 5);
                }

                if (reference.StartsWith(XmlFileSite.SaveToolbox(172309)))
                {
                    // The single prefix character is dropped so that only the bare id is compared.
                    reference = reference.Substring(1);
                }

                // The walk goes nearest ancestor first, so when the same id sits at several levels
                // the closest level decides the result.
                for (XmlTreeNode ancestor = node.Parent; ancestor != null; ancestor = ancestor.Parent)
                {
                    for (int i = 0; i < ancestor.Children.Count; i++)
                    {
                        // Only children with the fixed container name are searched here.
                        // Definitions placed directly under an ancestor are not found, unlike in
                        // FindClipPath and FindGradient.
                        if (ancestor.Children[i].Name.Name == XmlFileSite.SaveToolbox(279557))
                        {
                            XmlTreeNode container = ancestor.Children[i];

                            for (int j = 0; j < container.Children.Count; j++)
                            {
                                string childId = null;
                                container.Children[j].Attributes.TryGetValue(idAttribute, out childId);

                                // This is ordinal string equality, so ids that differ only in case
                                // do not match.
                                if (childId == reference)
                                {
                                    result = container.Children[j];
                                    // This leaves only the scan of this container; the result
                                    // check after the child loop is what ends the ancestor walk.
                                    break;
                                }
                            }
                        }
                    }

                    if (result != null)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Handles the reference and the ancestor walk the same way as FindDefinition, but a
        /// candidate must also carry the fixed element name compared below. Such an element is
        /// found either directly among an ancestor's children or inside a container child. Returns
        /// null when the attribute is absent or no element of that name has the id.
        /// </summary>
        internal static XmlTreeNode FindClipPath(XmlTreeNode node, Deployment referenceAttribute)
        {
            XmlTreeNode result = null;

            Deployment idAttribute = new Deployment(XmlFileSite.SaveToolbox(280311));
            string reference = null;

            if (node.Attributes.TryGetValue(referenceAttribute, out reference))
            {
                if (reference.StartsWith(XmlFileSite.SaveToolbox(280316)))
                {
                    reference = reference.Substring(4, reference.Length - 5);
                }

                if (reference.StartsWith(XmlFileSite.SaveToolbox(172309)))
                {
                    reference = reference.Substring(1);
                }

                for (XmlTreeNode ancestor = node.Parent; ancestor != null; ancestor = ancestor.Parent)
                {
                    for (int i = 0; i < ancestor.Children.Count; i++)
                    {
                        // Direct children of the ancestor are checked in document order, and a
                        // match here breaks out of the child loop at once.
                        if (ancestor.Children[i].Name.Name == XmlFileSite.SaveToolbox(279566))
                        {
                            string childId = null;
                            ancestor.Children[i].Attributes.TryGetValue(idAttribute, out childId);

                            if (childId == reference)
                            {
                                result = ancestor.Children[i];
                                break;
                            }
                        }

                        // Inside a container the name and the id must both match, so an element
                        // with the same id but another name is passed over.
                        if (ancestor.Children[i].Name.Name == XmlFileSite.SaveToolbox(279557))
                        {
                            XmlTreeNode container = ancestor.Children[i];

                            for (int j = 0; j < container.Children.Count; j++)
                            {
                                string childId = null;
                                container.Children[j].Attributes.TryGetValue(idAttribute, out childId);

                                if (container.Children[j].Name.Name == XmlFileSite.SaveToolbox(279566) && childId == reference)
                                {
                                    result = container.Children[j];
                                    break;
                                }
                            }
                        }
                    }

                    // The climb stops at the first ancestor level that produced a result.
                    if (result != null)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works like FindClipPath, but it accepts either of two element names, the two gradient
        /// kinds GetGradientColor tells apart. It also reads the reference through
        /// GetInheritedAttribute. The visited set is shared across the recursive calls made for
        /// links, and outside callers leave it null. The node returned is the end of the link
        /// chain, not necessarily the gradient first referenced.
        /// </summary>
        internal static XmlTreeNode FindGradient(XmlTreeNode node, Deployment referenceAttribute, HashSet<XmlTreeNode> visited = null)
        {
            XmlTreeNode result = null;

            Deployment idAttribute = new Deployment(XmlFileSite.SaveToolbox(280311));

            // The reference is read the way GetPenAndBrush reads the paint, so one given in the
            // style or by an ancestor is found as well as the node's own attribute.
            string reference = GetInheritedAttribute(node, referenceAttribute);

            // GetInheritedAttribute returns an empty string rather than null when nothing is set,
            // so this length test takes the place of the TryGetValue guard used by the other Find
            // methods.
            if (reference.Length > 0)
            {
                if (reference.StartsWith(XmlFileSite.SaveToolbox(280316)))
                {
                    reference = reference.Substring(4, reference.Length - 5);
                }

                if (reference.StartsWith(XmlFileSite.SaveToolbox(172309)))
                {
                    reference = reference.Substring(1);
                }

                for (XmlTreeNode ancestor = node.Parent; ancestor != null; ancestor = ancestor.Parent)
                {
                    for (int i = 0; i < ancestor.Children.Count; i++)
                    {
                        // A direct child bearing either gradient name is tried before the
                        // container at the same ancestor is searched.
                        if (ancestor.Children[i].Name.Name == XmlFileSite.SaveToolbox(280325) ||
                            ancestor.Children[i].Name.Name == XmlFileSite.SaveToolbox(280354))
                        {
                            string childId = null;
                            ancestor.Children[i].Attributes.TryGetValue(idAttribute, out childId);

                            if (childId == reference)
                            {
                                result = ancestor.Children[i];
                                break;
                            }
                        }

                        // Children of a container child are searched after the direct check, and
                        // they too must bear one of the two gradient names as well as the id.
                        if (ancestor.Children[i].Name.Name == XmlFileSite.SaveToolbox(279557))
                        {
                            XmlTreeNode container = ancestor.Children[i];

                            for (int j = 0; j < container.Children.Count; j++)
                            {
                                string childId = null;
                                container.Children[j].Attributes.TryGetValue(idAttribute, out childId);

                                if (container.Children[j].Name.Name == XmlFileSite.SaveToolbox(280325) ||
                                    container.Children[j].Name.Name == XmlFileSite.SaveToolbox(280354))
                                {
                                    if (childId == reference)
                                    {
                                        result = container.Children[j];
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (result != null)
                    {
                        break;
                    }
                }
            }

            // A found gradient may link to another one through the fixed link attribute. In that
            // case the linked gradient becomes the result, carrying values copied from the linking
            // one.
            if (result != null)
            {
                Deployment linkAttribute = new Deployment(XmlFileSite.SaveToolbox(279590));

                // Each gradient on the chain is followed once, so a link back to one already
                // visited ends the chain at that gradient.
                if (visited == null)
                {
                    visited = new HashSet<XmlTreeNode>();
                }

                if (!visited.Add(result))
                {
                    return result;
                }

                // Worked chain where A links to B and B links to C. The call for A finds A and
                // recurses with A as the node. That call finds B and recurses to find C, copies
                // B's listed attributes onto C and returns C. Back in the first call, A's listed
                // attributes are copied onto C last, so values nearer the start of the chain win,
                // while the stops come from C's children.
                if (result.Attributes.ContainsKey(linkAttribute))
                {
                    // The recursive call starts its search from result's parent, so the linked
                    // gradient is located relative to the linking gradient rather than to the
                    // painted node. The link value itself is read through GetInheritedAttribute.
                    XmlTreeNode linkedDefinition = FindGradient(result, linkAttribute, visited);

                    if (linkedDefinition != null)
                    {
                        // The linked node's Attributes dictionary is written in place. The copied
                        // values therefore stay on that element for every later lookup that
                        // reaches it, not only for this call.
                        XmlTreeNode linkingDefinition = result;

                        // These ten names are the units, axis end point, centre, radius and focus
                        // attributes read by CreateAxialGradientColor and
                        // CreateRadialGradientColor. Only those the linking gradient sets are
                        // copied, so the linked gradient keeps its own values for the rest.
                        string[] list = new string[] {
                            XmlFileSite.SaveToolbox(280383),
                            XmlFileSite.SaveToolbox(279977),
                            XmlFileSite.SaveToolbox(279982),
                            XmlFileSite.SaveToolbox(279987),
                            XmlFileSite.SaveToolbox(279992),
                            XmlFileSite.SaveToolbox(279967),
                            XmlFileSite.SaveToolbox(279972),
                            XmlFileSite.SaveToolbox(111032),
                            XmlFileSite.SaveToolbox(280410),
                            XmlFileSite.SaveToolbox(280415),
                            };

                        CopyAttributes(linkingDefinition, linkedDefinition, list);
                    }

                    result = linkedDefinition;
                }
            }

            return result;
        }

        /// <summary>
        /// Each named attribute that source has overwrites the one on target. Names that source
        /// lacks leave target unchanged, and nothing is ever removed from target.
        /// </summary>
        private static void CopyAttributes(XmlTreeNode source, XmlTreeNode target, string[] attributeNames)
        {
            for (int i = 0; i < attributeNames.Length; i++)
            {
                Deployment attribute = new Deployment(attributeNames[i]);

                if (source.Attributes.ContainsKey(attribute))
                {
                    target.Attributes[attribute] = source.Attributes[attribute];
                }
            }
        }

        /// <summary>
        /// Returns defaultColor when no gradient is found or its designation is neither gradient
        /// kind.
        /// A gradient with no stops gives null, which paints nothing, as "none" does.
        /// </summary>
        internal static PdfColor GetGradientColor(XmlTreeNode node, Deployment attribute, PdfVisualRectangle bounds, PdfColor defaultColor, PdfGraphics graphics)
        {
            PdfColor color = defaultColor;

            // FindGradient returns the end of any link chain, so the kind tested below is that of
            // the final gradient, not of the one the node refers to.
            XmlTreeNode definition = FindGradient(node, attribute);

            if (definition != null)
            {
                if (definition.Name.Name == XmlFileSite.SaveToolbox(280325))
                {
                    color = CreateAxialGradientColor(definition, bounds, graphics);
                }

                // Both tests run in turn; a node has one name, so at most one of them replaces the
                // default.
                if (definition.Name.Name == XmlFileSite.SaveToolbox(280354))
                {
                    color = CreateRadialGradientColor(definition, bounds, graphics);
                }
            }

            return color;
        }

        /// <summary>
        /// Coordinates default to a start of (0,0) and an end of (1,0), a horizontal axis. In the
        /// default unit mode these are fractions of the bounds. For example, with bounds Left 10
        /// and Width 200, a startX of 0.25 maps to 10 + 200 × 0.25 = 60.
        /// </summary>
        private static PdfColor CreateAxialGradientColor(XmlTreeNode gradient, PdfVisualRectangle bounds, PdfGraphics graphics)
        {
            double startX = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(279977)), 0);
            double startY = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(279982)), 0);
            double endX = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(279987)), 1);
            double endY = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(279992)), 0);

            // TryGetValue overwrites units with null when the attribute is missing, which is why
            // the value is reset below. Only an absent attribute, or one equal to the fixed
            // default mode, maps the coordinates into bounds. Any other value leaves them as
            // given, in user space.
            string units = XmlFileSite.SaveToolbox(280420);

            if (!gradient.Attributes.TryGetValue(new Deployment(XmlFileSite.SaveToolbox(280383)), out units))
            {
                units = XmlFileSite.SaveToolbox(280420);
            }

            // Worked defaults with bounds Left 10, Top 20, Width 200 and Height 100. The start (0,
            // 0) becomes (10, 20) and the end (1, 0) becomes (210, 20), a horizontal axis along
            // the top edge.
            if (units == XmlFileSite.SaveToolbox(280420))
            {
                startX = bounds.Left + bounds.Width * startX;
                startY = bounds.Top + bounds.Height * startY;

                endX = bounds.Left + bounds.Width * endX;
                endY = bounds.Top + bounds.Height * endY;
            }

            PdfFunction function = CreateGradientFunction(gradient);

            // This is checked before any shading object is built, so a gradient without stops
            // allocates nothing further.
            if (function == null)
            {
                return null;
            }

            PdfAxialShading shading = new PdfAxialShading();
            // Extending both ends keeps the end colours beyond the axis end points. The whole
            // painted area is then covered, not only the band between the two points.
            shading.ExtendStart = true;
            shading.ExtendEnd = true;
            // The function's C0 and C1 values come from stop colours built by ParseColor, which
            // creates PdfRgbColor values.
            shading.ColorSpace = new PdfRgbColorSpace();
            shading.Function = function;
            shading.StartPoint = new PdfPoint(startX, startY);
            shading.EndPoint = new PdfPoint(endX, endY);

            // The shading is wrapped in a pattern, and that in a pattern colour space.
            // GetPenAndBrush checks the colour space type for Pattern to choose a pattern pen or
            // brush for the result.
            PdfShadingPattern pattern = new PdfShadingPattern((PdfShading)shading);
            // The matrix ties the shading's coordinates, given in the drawing user space, to the
            // pattern's space.
            pattern.Matrix = GetUserSpaceMatrix(graphics);

            PdfPatternColorSpace colorSpace = new PdfPatternColorSpace(pattern);

            PdfPatternColor color = new PdfPatternColor(colorSpace);

            return color;
        }

        private static PdfColor CreateRadialGradientColor(XmlTreeNode gradient, PdfVisualRectangle bounds, PdfGraphics graphics)
        {
            // With bounds Left 10, Top 20, Width 200 and Height 100, the defaults give the centre
            // (110, 70) and radius 100. The circle then reaches x = 10 and x = 210, the side edges
            // of the bounds.
            double centerX = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(279967)), 0.5);
            double centerY = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(279972)), 0.5);

            double radius = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(111032)), 0.5);

            // The focus defaults to the centre when the focus attributes are absent.
            double focusX = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(280410)), centerX);
            double focusY = GetFractionAttribute(gradient, new Deployment(XmlFileSite.SaveToolbox(280415)), centerY);

            string units = XmlFileSite.SaveToolbox(280420);
            
            if (!gradient.Attributes.TryGetValue(new Deployment(XmlFileSite.SaveToolbox(280383)), out units))
            {
                units = XmlFileSite.SaveToolbox(280420);
            }

            // The focus defaults were taken from the unconverted centre fractions, so they go
            // through the same mapping below. In any other unit mode all five values stay as
            // given.
            if (units == XmlFileSite.SaveToolbox(280420))
            {
                centerX = bounds.Left + bounds.Width * centerX;
                centerY = bounds.Top + bounds.Height * centerY;

                // The radius is a length, scaled by the width only. With Width 200 and radius 0.5
                // this gives 100.
                radius = bounds.Width * radius;

                focusX = bounds.Left + bounds.Width * focusX;
                focusY = bounds.Top + bounds.Height * focusY;
            }

            PdfFunction function = CreateGradientFunction(gradient);

            if (function == null)
            {
                return null;
            }

            // The colour runs from the first stop at the focus, a circle of radius 0, out to the
            // last stop on the circle of the given radius about the centre. With both ends
            // extended, points outside that circle keep the last stop's colour.
            PdfRadialShading shading = new PdfRadialShading();
            shading.ExtendStart = true;
            shading.ExtendEnd = true;
            shading.ColorSpace = new PdfRgbColorSpace();
            shading.Function = function;
            shading.StartCircleCenter = new PdfPoint(focusX, focusY);
            shading.StartCircleRadius = 0;
            shading.EndCircleCenter = new PdfPoint(centerX, centerY);
            shading.EndCircleRadius = radius;

            PdfShadingPattern pattern = new PdfShadingPattern((PdfShading)shading);
            pattern.Matrix = GetUserSpaceMatrix(graphics);

            PdfPatternColorSpace colorSpace = new PdfPatternColorSpace(pattern);

            PdfPatternColor color = new PdfPatternColor(colorSpace);

            return color;
        }

        /// <summary>
        /// The shading's coordinates are in the user space the graphics draws in, while a pattern
        /// is read in its form's own space. This maps the one to the other: the transforms written
        /// through the graphics, then the mirror a form's content starts with, which puts the
        /// origin at the top left with y growing downward.
        /// </summary>
        private static PdfMatrix GetUserSpaceMatrix(PdfGraphics graphics)
        {
            // The cast requires graphics.Container to be a PdfFormXObject, and any other container
            // makes it throw InvalidCastException. With a form Height of 500, this matrix alone
            // takes y = 0 to 500 and y = 100 to 400, leaving x unchanged.
            PdfMatrix matrix = new PdfMatrix(1, 0, 0, -1, 0, ((PdfFormXObject)graphics.Container).Height);
            // The current transform is read at call time. A gradient colour must therefore be
            // created after the transforms it should follow have been applied to graphics.
            matrix.Multiply(graphics.CurrentState.CTM);
            return matrix;
        }

        /// <summary>
        /// A percentage is read as a fraction, so "50%" and "0.5" both give 0.5.
        /// </summary>
        private static double GetFractionAttribute(XmlTreeNode node, Deployment attribute, double defaultValue)
        {
            bool isPercent = false;

            // When the attribute is absent, isPercent stays false and defaultValue comes back
            // unchanged. A default of 0.5 therefore means 0.5 and is never divided by 100.
            double value = GetLengthAttribute(node, attribute, defaultValue, out isPercent);

            return isPercent ? value / 100 : value;
        }

        /// <summary>
        /// Builds the colour function from the child stops. A gradient with no stops gives no
        /// function, since it paints nothing.
        /// </summary>
        private static PdfFunction CreateGradientFunction(XmlTreeNode gradient)
        {
            PdfFunction function = null;

            List<double> numbers = new List<double>();

            List<PdfColor> colors = new List<PdfColor>();

            // Every child is taken as a stop whatever its name, in document order. The offsets and
            // colours at each index belong together through the padding steps below.
            for (int i = 0; i < gradient.Children.Count; i++)
            {
                XmlTreeNode childSet = gradient.Children[i];

                // A stop offset is read as a fraction, so "50%" and "0.5" both give 0.5.
                double number = GetFractionAttribute(childSet, new Deployment(XmlFileSite.SaveToolbox(142881)), 0);

                numbers.Add(number);

                // The stop colour is read like the other style values, from the attribute or the
                // style. A stop with no colour falls back to black. When ParseColor returns null for
                // a stop, colors[i].SplitCommand would throw later.
                PdfColor color = ParseColor(GetInheritedAttribute(childSet, new Deployment(XmlFileSite.SaveToolbox(280455))), PdfRgbColor.Black);
                colors.Add(color);
            }

            // No children means no stops. Returning null here is what lets both Create methods
            // return null.
            if (numbers.Count == 0)
            {
                return null;
            }

            // The function domain runs from 0 to 1, so the ends are padded. A first offset above 0
            // gets a copy of the first stop's colour at 0, and a last offset below 1 gets a copy
            // of the last stop's colour at 1. This keeps the end colours flat out to the ends.
            if (numbers[0] > 0)
            {
                numbers.Insert(0, 0);
                colors.Insert(0, colors[0]);
            }

            // Worked: stops at 0.2 (red) and 0.8 (blue) become offsets 0, 0.2, 0.8 and 1 with
            // colours red, red, blue and blue. A single stop at 0.5 becomes 0, 0.5 and 1 with one
            // colour three times. A single stop at 0 becomes 0 and 1, two copies of that colour.
            if (numbers[numbers.Count - 1] < 1)
            {
                numbers.Add(1);
                colors.Add(colors[colors.Count - 1]);
            }

            // Two entries need only one segment. An exponential function with exponent 1
            // interpolates linearly from C0 at 0 to C1 at 1.
            if (numbers.Count == 2)
            {
                var exponential = new PdfExponentialFunction();
                exponential.Exponent = 1;
                exponential.Domain = new double[2] { 0, 1 };
                exponential.C0 = colors[0].SplitCommand;
                exponential.C1 = colors[1].SplitCommand;
                function = exponential;
            }
            else
            {
                // More entries are joined by a stitching function with one linear segment between
                // each neighbouring pair of colours, so n entries give n − 1 segments. The
                // four-entry example above gives three segments: red to red, red to blue, and blue
                // to blue.
                var stitching = new PdfStitchingFunction();
                stitching.Domain = new double[2] { 0, 1 };
                var encode = new List<double>();

                for (var i = 0; i < colors.Count - 1; i++)
                {
                    var exponential = new PdfExponentialFunction();
                    exponential.Exponent = 1;
                    exponential.Domain = new double[2] { 0, 1 };
                    exponential.C0 = colors[i].SplitCommand;
                    exponential.C1 = colors[i + 1].SplitCommand;
                    stitching.Functions.Add(exponential);

                    // Each 0, 1 pair maps that segment's slice of the domain onto the full 0 to 1
                    // of its own function. Each segment therefore runs from its start colour to
                    // its end colour.
                    encode.Add(0);
                    encode.Add(1);
                }

                stitching.Encode = encode.ToArray();

                // A stitching function with k segments takes k − 1 inner bounds, so the padded
                // first and last offsets are dropped. The offsets 0, 0.2, 0.8 and 1 leave Bounds
                // 0.2 and 0.8 for three segments. Removing the last entry first keeps index 0
                // valid for the second removal.
                numbers.RemoveAt(numbers.Count - 1);
                numbers.RemoveAt(0);
                stitching.Bounds = numbers.ToArray();

                function = stitching;
            }

            return function;
        }

        /// <summary>
        /// Resolves the stroke and fill paint of node into pen and brush. Either may come back
        /// null, meaning that paint is not drawn. Both paints and the stroke width are read through
        /// GetInheritedAttribute, so they can come from the node, its style, the style rules or an
        /// ancestor. bounds is used only when a paint refers to a gradient.
        /// </summary>
        internal static void GetPenAndBrush(PdfGraphics graphics, XmlTreeNode node, Deployment strokeAttribute, Deployment fillAttribute, PdfVisualRectangle bounds, out PdfPen pen, out PdfBrush brush)
        {
            PdfColor penColor = null;
            // An absent stroke reads as an empty string, which ParseColor turns into its null
            // default. Without a stroke anywhere up the tree there is therefore no pen.
            string color = GetInheritedAttribute(node, strokeAttribute);
            // A value starting with this fixed prefix is taken as a gradient reference, and the
            // gradient lookup reads the same attribute again. The null default means a reference
            // that finds no gradient gives no paint rather than a fallback colour.
            if (color.StartsWith(XmlFileSite.SaveToolbox(280476)))
            {
                penColor = GetGradientColor(node, strokeAttribute, bounds, null, graphics);
            }
            else
            {
                penColor = ParseColor(color, null);
            }

            string penWidth = GetInheritedAttribute(node, new Deployment(XmlFileSite.SaveToolbox(280483)));

            // A width of 1 applies when no width is set anywhere up the tree.
            double width = 1;

            if (penWidth.Length > 0)
            {
                // A width that parses to 0 later suppresses the pen, even when a stroke colour is
                // set.
                width = ParseLength(penWidth, width);
            }

            // Fill defaults to black, so an absent fill parses to this default. The one keyword
            // that ParseColor maps to null leaves no brush.
            PdfColor brushColor = PdfRgbColor.Black;
            string fill = GetInheritedAttribute(node, fillAttribute);
            if (fill.StartsWith(XmlFileSite.SaveToolbox(280476)))
            {
                brushColor = GetGradientColor(node, fillAttribute, bounds, null, graphics);
            }
            else
            {
                brushColor = ParseColor(fill, PdfRgbColor.Black);
            }

            // Pattern colours, which gradient lookups return, need the pattern brush, and any
            // other colour space gets a plain brush. A null colour leaves brush null.
            brush = brushColor != null ?
                brushColor.ColorSpace.Type != PdfColorSpaceType.Pattern ?
                new PdfBrush(brushColor)
                : new PdfPatternBrush(brushColor as PdfPatternColor)
                : null;

            // The pen needs both a colour and a non-zero width; otherwise pen is null. A pattern
            // colour gets a pattern pen of the same width.
            pen = penColor != null && width != 0 ?
                penColor.ColorSpace.Type != PdfColorSpaceType.Pattern ?
                new PdfPen(penColor, width)
                : new PdfPatternPen(penColor as PdfPatternColor, width)
                : null;
        }

        /// <summary>
        /// Discards the percent flag, so a percentage comes back unscaled, as the bare number in
        /// front of the percent suffix.
        /// </summary>
        internal static double ParseLength(string value, double defaultValue)
        {
            bool isPercent;

            return ParseLength(value, 0, out isPercent);
        }

        /// <summary>
        /// Strips an optional percent suffix, then at most one two-character unit suffix, and
        /// multiplies the remaining number by that unit's factor. The percent check runs first, so
        /// that suffix must be the outermost one to be seen. A value carrying both suffixes is
        /// scaled by the unit and also flagged as a percent.
        /// </summary>
        internal static double ParseLength(string value, double defaultValue, out bool isPercent)
        {
            isPercent = false;

            double number = defaultValue;
            double unitFactor = 1;

            // value must not be null, and surrounding whitespace is ignored.
            value = value.Trim();

            if (value.EndsWith(XmlFileSite.SaveToolbox(172327)))
            {
                isPercent = true;
                value = value.Substring(0, value.Length - 1);
            }

            if (value.EndsWith(XmlFileSite.SaveToolbox(168649)))
            {
                // For example, a value of 2 with this suffix gives 2 × 28.346456692913385, about
                // 56.69.
                unitFactor = 28.346456692913385;
                value = value.Substring(0, value.Length - 2);
            }
            else if (value.EndsWith(XmlFileSite.SaveToolbox(168644)))
            {
                unitFactor = 2.834645669291339;
                value = value.Substring(0, value.Length - 2);
            }
            else if (value.EndsWith(XmlFileSite.SaveToolbox(168934)))
            {
                // For example, a value of 3 with this suffix gives 216.
                unitFactor = 72.0;
                value = value.Substring(0, value.Length - 2);
            }
            else if (value.EndsWith(XmlFileSite.SaveToolbox(280508)) || value.EndsWith(XmlFileSite.SaveToolbox(280513)) || value.EndsWith(XmlFileSite.SaveToolbox(280518)))
            {
                // These three suffixes are removed with a factor of 1, so the number is taken as
                // it is.
                value = value.Substring(0, value.Length - 2);
            }

            // Float style with the invariant culture accepts a sign, a decimal point and an
            // exponent whatever the machine's culture, so 1.5e2 gives 150. A comma used as the
            // decimal separator does not parse, and TryParse then sets number to 0.
            double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);

            return number * unitFactor;
        }

        /// <summary>
        /// Reads only node's own attribute. Styles and ancestors are not consulted, unlike in
        /// GetInheritedAttribute.
        /// </summary>
        internal static double GetLengthAttribute(XmlTreeNode node, Deployment attribute, double defaultValue)
        {
            bool isPercent = false;

            return GetLengthAttribute(node, attribute, defaultValue, out isPercent);
        }

        internal static double GetLengthAttribute(XmlTreeNode node, Deployment attribute, double defaultValue, out bool isPercent)
        {
            isPercent = false;

            double length = defaultValue;

            string value = null;

            // An absent attribute returns defaultValue with isPercent false. A present one goes
            // through ParseLength, which may set the flag.
            if (node.Attributes.TryGetValue(attribute, out value))
            {
                length = ParseLength(value, defaultValue, out isPercent);
            }

            return length;
        }

        /// <summary>
        /// Like GetLengthAttribute, this reads only node's own attribute. When present, the value
        /// goes through ParseColor with defaultColor as the fallback, so the result can also be
        /// null.
        /// </summary>
        internal static PdfColor GetColorAttribute(XmlTreeNode node, Deployment attribute, PdfColor defaultColor)
        {
            PdfColor color = defaultColor;

            string value = null;

            if (node.Attributes.TryGetValue(attribute, out value))
            {
                color = ParseColor(value, color);
            }

            return color;
        }

        /// <summary>
        /// Returns null for one fixed keyword, and defaultColor for an empty or unrecognised value.
        /// Otherwise it returns a new RGB colour from a hex form, a three-number form or a fixed
        /// name. value must not be null, since it is trimmed first.
        /// </summary>
        internal static PdfColor ParseColor(string value, PdfColor defaultColor)
        {
            PdfColor color = defaultColor;

            value = value.Trim();

            if (value == XmlFileSite.SaveToolbox(279753))
            {
                // Here null means paint nothing; GetPenAndBrush turns it into a missing pen or
                // brush.
                color = null;
            }
            else if (value != "")
            {
                if (value.StartsWith(XmlFileSite.SaveToolbox(172309)))
                {
                    int r = 0;
                    int g = 0;
                    int b = 0;

                    // In the hex form, a total length of 7 means two digits per channel, and any
                    // other length means one digit per channel. The digits start right after the
                    // one-character prefix.
                    int step = (value.Length == 7) ? 2 : 1;

                    // AllowHexSpecifier parses bare hex digits without any prefix. A channel that
                    // fails to parse stays 0.
                    int.TryParse(value.Substring(1, step), System.Globalization.NumberStyles.AllowHexSpecifier | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out r);

                    int.TryParse(value.Substring(1 + step, step), System.Globalization.NumberStyles.AllowHexSpecifier | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out g);

                    int.TryParse(value.Substring(1 + 2 * step, step), System.Globalization.NumberStyles.AllowHexSpecifier | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out b);

                    // A single digit is doubled into both halves of the byte. A digit a (10)
                    // becomes 10 << 4 | 10 = 0xAA, which is 170, so the one-digit form still spans
                    // 0 to 255.
                    if (step == 1)
                    {
                        r = ((r << 4) | r);
                        g = ((g << 4) | g);
                        b = ((b << 4) | b);
                    }

                    // Each channel is at most 255 here, so the byte casts keep the values.
                    color = new PdfRgbColor((byte)r, (byte)g, (byte)b);
                }
                else if (value.StartsWith(XmlFileSite.SaveToolbox(280523)))
                {
                    // In the three-number form, the first three characters are dropped and the two
                    // fixed strings are removed, leaving integers separated by commas.
                    value = value.Substring(3);
                    value = value.Replace(XmlFileSite.SaveToolbox(146731), "");
                    value = value.Replace(XmlFileSite.SaveToolbox(146734), "");

                    string[] parts = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // Anything other than exactly three numbers leaves the default colour. Empty
                    // pieces from doubled commas are dropped first, so 1,,2,3 still counts as
                    // three.
                    if (parts.Length == 3)
                    {
                        int r = 0;
                        int g = 0;
                        int b = 0;
                        // Each number is read as an integer, so a fractional value fails to parse
                        // and gives 0 for that channel.
                        int.TryParse(parts[0], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out r);
                        int.TryParse(parts[1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out g);
                        int.TryParse(parts[2], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out b);

                        // The byte casts truncate in the default unchecked context, so 300 becomes
                        // 44 and −1 becomes 255.
                        color = new PdfRgbColor((byte)r, (byte)g, (byte)b);
                    }
                }
                else if (value == XmlFileSite.SaveToolbox(280530))
                {
                    // From here on, each branch compares the whole trimmed value with one fixed
                    // string and builds the RGB colour given. The comparison is ordinal and
                    // case-sensitive. The branches run in order, the first equal string decides,
                    // and a value that matches none keeps defaultColor.
                    color = new PdfRgbColor(0xF0, 0xF8, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(280549))
                {
                    color = new PdfRgbColor(0xFA, 0xEB, 0xD7);
                }
                else if (value == XmlFileSite.SaveToolbox(280574))
                {
                    color = new PdfRgbColor(0x00, 0xFF, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(280583))
                {
                    color = new PdfRgbColor(0x7F, 0xFF, 0xD4);
                }
                else if (value == XmlFileSite.SaveToolbox(280604))
                {
                    color = new PdfRgbColor(0xF0, 0xFF, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(280615))
                {
                    color = new PdfRgbColor(0xF5, 0xF5, 0xDC);
                }
                else if (value == XmlFileSite.SaveToolbox(280626))
                {
                    color = new PdfRgbColor(0xFF, 0xE4, 0xC4);
                }
                else if (value == XmlFileSite.SaveToolbox(280639))
                {
                    color = new PdfRgbColor(0x00, 0x00, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(280650))
                {
                    color = new PdfRgbColor(0xFF, 0xEB, 0xCD);
                }
                else if (value == XmlFileSite.SaveToolbox(280679))
                {
                    color = new PdfRgbColor(0x00, 0x00, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(280688))
                {
                    color = new PdfRgbColor(0x8A, 0x2B, 0xE2);
                }
                else if (value == XmlFileSite.SaveToolbox(280709))
                {
                    color = new PdfRgbColor(0xA5, 0x2A, 0x2A);
                }
                else if (value == XmlFileSite.SaveToolbox(280720))
                {
                    color = new PdfRgbColor(0xDE, 0xB8, 0x87);
                }
                else if (value == XmlFileSite.SaveToolbox(280739))
                {
                    color = new PdfRgbColor(0x5F, 0x9E, 0xA0);
                }
                else if (value == XmlFileSite.SaveToolbox(280758))
                {
                    color = new PdfRgbColor(0x7F, 0xFF, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(280779))
                {
                    color = new PdfRgbColor(0xD2, 0x69, 0x1E);
                }
                else if (value == XmlFileSite.SaveToolbox(280798))
                {
                    color = new PdfRgbColor(0xFF, 0x7F, 0x50);
                }
                else if (value == XmlFileSite.SaveToolbox(280809))
                {
                    color = new PdfRgbColor(0x64, 0x95, 0xED);
                }
                else if (value == XmlFileSite.SaveToolbox(280838))
                {
                    color = new PdfRgbColor(0xFF, 0xF8, 0xDC);
                }
                else if (value == XmlFileSite.SaveToolbox(280855))
                {
                    color = new PdfRgbColor(0xDC, 0x14, 0x3C);
                }
                else if (value == XmlFileSite.SaveToolbox(280870))
                {
                    // Several branches give the same bytes under different strings; this one
                    // repeats an earlier branch's colour.
                    color = new PdfRgbColor(0x00, 0xFF, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(280879))
                {
                    color = new PdfRgbColor(0x00, 0x00, 0x8B);
                }
                else if (value == XmlFileSite.SaveToolbox(280896))
                {
                    color = new PdfRgbColor(0x00, 0x8B, 0x8B);
                }
                else if (value == XmlFileSite.SaveToolbox(280913))
                {
                    color = new PdfRgbColor(0xB8, 0x86, 0x0B);
                }
                else if (value == XmlFileSite.SaveToolbox(280940))
                {
                    color = new PdfRgbColor(0xA9, 0xA9, 0xA9);
                }
                else if (value == XmlFileSite.SaveToolbox(280957))
                {
                    color = new PdfRgbColor(0x00, 0x64, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(280976))
                {
                    color = new PdfRgbColor(0xA9, 0xA9, 0xA9);
                }
                else if (value == XmlFileSite.SaveToolbox(280993))
                {
                    color = new PdfRgbColor(0xBD, 0xB7, 0x6B);
                }
                else if (value == XmlFileSite.SaveToolbox(281012))
                {
                    color = new PdfRgbColor(0x8B, 0x00, 0x8B);
                }
                else if (value == XmlFileSite.SaveToolbox(281035))
                {
                    color = new PdfRgbColor(0x55, 0x6B, 0x2F);
                }
                else if (value == XmlFileSite.SaveToolbox(281064))
                {
                    color = new PdfRgbColor(0xFF, 0x8C, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(281085))
                {
                    color = new PdfRgbColor(0x99, 0x32, 0xCC);
                }
                else if (value == XmlFileSite.SaveToolbox(281106))
                {
                    color = new PdfRgbColor(0x8B, 0x00, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(281121))
                {
                    color = new PdfRgbColor(0xE9, 0x96, 0x7A);
                }
                else if (value == XmlFileSite.SaveToolbox(281142))
                {
                    color = new PdfRgbColor(0x8F, 0xBC, 0x8F);
                }
                else if (value == XmlFileSite.SaveToolbox(281167))
                {
                    color = new PdfRgbColor(0x48, 0x3D, 0x8B);
                }
                else if (value == XmlFileSite.SaveToolbox(281194))
                {
                    color = new PdfRgbColor(0x2F, 0x4F, 0x4F);
                }
                else if (value == XmlFileSite.SaveToolbox(281221))
                {
                    // This one gives the same bytes as the branch just before it.
                    color = new PdfRgbColor(0x2F, 0x4F, 0x4F);
                }
                else if (value == XmlFileSite.SaveToolbox(281248))
                {
                    color = new PdfRgbColor(0x00, 0xCE, 0xD1);
                }
                else if (value == XmlFileSite.SaveToolbox(281275))
                {
                    color = new PdfRgbColor(0x94, 0x00, 0xD3);
                }
                else if (value == XmlFileSite.SaveToolbox(281296))
                {
                    color = new PdfRgbColor(0xFF, 0x14, 0x93);
                }
                else if (value == XmlFileSite.SaveToolbox(281313))
                {
                    color = new PdfRgbColor(0x00, 0xBF, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(281336))
                {
                    color = new PdfRgbColor(0x69, 0x69, 0x69);
                }
                else if (value == XmlFileSite.SaveToolbox(281351))
                {
                    color = new PdfRgbColor(0x69, 0x69, 0x69);
                }
                else if (value == XmlFileSite.SaveToolbox(281366))
                {
                    color = new PdfRgbColor(0x1E, 0x90, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(281387))
                {
                    color = new PdfRgbColor(0xB2, 0x22, 0x22);
                }
                else if (value == XmlFileSite.SaveToolbox(281406))
                {
                    color = new PdfRgbColor(0xFF, 0xFA, 0xF0);
                }
                else if (value == XmlFileSite.SaveToolbox(281429))
                {
                    color = new PdfRgbColor(0x22, 0x8B, 0x22);
                }
                else if (value == XmlFileSite.SaveToolbox(281452))
                {
                    color = new PdfRgbColor(0xFF, 0x00, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(281467))
                {
                    color = new PdfRgbColor(0xDC, 0xDC, 0xDC);
                }
                else if (value == XmlFileSite.SaveToolbox(281486))
                {
                    color = new PdfRgbColor(0xF8, 0xF8, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(281507))
                {
                    color = new PdfRgbColor(0xFF, 0xD7, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(281516))
                {
                    color = new PdfRgbColor(0xDA, 0xA5, 0x20);
                }
                else if (value == XmlFileSite.SaveToolbox(281535))
                {
                    color = new PdfRgbColor(0x80, 0x80, 0x80);
                }
                else if (value == XmlFileSite.SaveToolbox(281544))
                {
                    color = new PdfRgbColor(0x00, 0x80, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(281555))
                {
                    color = new PdfRgbColor(0xAD, 0xFF, 0x2F);
                }
                else if (value == XmlFileSite.SaveToolbox(281578))
                {
                    color = new PdfRgbColor(0x80, 0x80, 0x80);
                }
                else if (value == XmlFileSite.SaveToolbox(281587))
                {
                    color = new PdfRgbColor(0xF0, 0xFF, 0xF0);
                }
                else if (value == XmlFileSite.SaveToolbox(281604))
                {
                    color = new PdfRgbColor(0xFF, 0x69, 0xB4);
                }
                else if (value == XmlFileSite.SaveToolbox(281619))
                {
                    color = new PdfRgbColor(0xCD, 0x5C, 0x5C);
                }
                else if (value == XmlFileSite.SaveToolbox(281638))
                {
                    color = new PdfRgbColor(0x4B, 0x00, 0x82);
                }
                else if (value == XmlFileSite.SaveToolbox(281651))
                {
                    color = new PdfRgbColor(0xFF, 0xFF, 0xF0);
                }
                else if (value == XmlFileSite.SaveToolbox(281662))
                {
                    color = new PdfRgbColor(0xF0, 0xE6, 0x8C);
                }
                else if (value == XmlFileSite.SaveToolbox(281673))
                {
                    color = new PdfRgbColor(0xE6, 0xE6, 0xFA);
                }
                else if (value == XmlFileSite.SaveToolbox(281690))
                {
                    color = new PdfRgbColor(0xFF, 0xF0, 0xF5);
                }
                else if (value == XmlFileSite.SaveToolbox(281717))
                {
                    color = new PdfRgbColor(0x7C, 0xFC, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(281736))
                {
                    color = new PdfRgbColor(0xFF, 0xFA, 0xCD);
                }
                else if (value == XmlFileSite.SaveToolbox(281761))
                {
                    color = new PdfRgbColor(0xAD, 0xD8, 0xE6);
                }
                else if (value == XmlFileSite.SaveToolbox(281780))
                {
                    color = new PdfRgbColor(0xF0, 0x80, 0x80);
                }
                else if (value == XmlFileSite.SaveToolbox(281801))
                {
                    color = new PdfRgbColor(0xE0, 0xFF, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(281820))
                {
                    color = new PdfRgbColor(0xFA, 0xFA, 0xD2);
                }
                else if (value == XmlFileSite.SaveToolbox(281861))
                {
                    color = new PdfRgbColor(0xD3, 0xD3, 0xD3);
                }
                else if (value == XmlFileSite.SaveToolbox(281880))
                {
                    color = new PdfRgbColor(0x90, 0xEE, 0x90);
                }
                else if (value == XmlFileSite.SaveToolbox(281901))
                {
                    color = new PdfRgbColor(0xD3, 0xD3, 0xD3);
                }
                else if (value == XmlFileSite.SaveToolbox(281920))
                {
                    color = new PdfRgbColor(0xFF, 0xB6, 0xC1);
                }
                else if (value == XmlFileSite.SaveToolbox(281939))
                {
                    color = new PdfRgbColor(0xFF, 0xA0, 0x7A);
                }
                else if (value == XmlFileSite.SaveToolbox(281962))
                {
                    color = new PdfRgbColor(0x20, 0xB2, 0xAA);
                }
                else if (value == XmlFileSite.SaveToolbox(281989))
                {
                    color = new PdfRgbColor(0x87, 0xCE, 0xFA);
                }
                else if (value == XmlFileSite.SaveToolbox(282014))
                {
                    color = new PdfRgbColor(0x77, 0x88, 0x99);
                }
                else if (value == XmlFileSite.SaveToolbox(282043))
                {
                    // This one gives the same bytes as the branch just before it.
                    color = new PdfRgbColor(0x77, 0x88, 0x99);
                }
                else if (value == XmlFileSite.SaveToolbox(282072))
                {
                    color = new PdfRgbColor(0xB0, 0xC4, 0xDE);
                }
                else if (value == XmlFileSite.SaveToolbox(282101))
                {
                    color = new PdfRgbColor(0xFF, 0xFF, 0xE0);
                }
                else if (value == XmlFileSite.SaveToolbox(282124))
                {
                    color = new PdfRgbColor(0x00, 0xFF, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(282133))
                {
                    color = new PdfRgbColor(0x32, 0xCD, 0x32);
                }
                else if (value == XmlFileSite.SaveToolbox(282152))
                {
                    color = new PdfRgbColor(0xFA, 0xF0, 0xE6);
                }
                else if (value == XmlFileSite.SaveToolbox(282163))
                {
                    color = new PdfRgbColor(0xFF, 0x00, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(282178))
                {
                    color = new PdfRgbColor(0x80, 0x00, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(282191))
                {
                    color = new PdfRgbColor(0x66, 0xCD, 0xAA);
                }
                else if (value == XmlFileSite.SaveToolbox(282224))
                {
                    color = new PdfRgbColor(0x00, 0x00, 0xCD);
                }
                else if (value == XmlFileSite.SaveToolbox(282245))
                {
                    color = new PdfRgbColor(0xBA, 0x55, 0xD3);
                }
                else if (value == XmlFileSite.SaveToolbox(282270))
                {
                    color = new PdfRgbColor(0x93, 0x70, 0xDB);
                }
                else if (value == XmlFileSite.SaveToolbox(282295))
                {
                    color = new PdfRgbColor(0x3C, 0xB3, 0x71);
                }
                else if (value == XmlFileSite.SaveToolbox(282324))
                {
                    color = new PdfRgbColor(0x7B, 0x68, 0xEE);
                }
                else if (value == XmlFileSite.SaveToolbox(282355))
                {
                    color = new PdfRgbColor(0x00, 0xFA, 0x9A);
                }
                else if (value == XmlFileSite.SaveToolbox(282390))
                {
                    color = new PdfRgbColor(0x48, 0xD1, 0xCC);
                }
                else if (value == XmlFileSite.SaveToolbox(282421))
                {
                    color = new PdfRgbColor(0xC7, 0x15, 0x85);
                }
                else if (value == XmlFileSite.SaveToolbox(282452))
                {
                    color = new PdfRgbColor(0x19, 0x19, 0x70);
                }
                else if (value == XmlFileSite.SaveToolbox(282477))
                {
                    color = new PdfRgbColor(0xF5, 0xFF, 0xFA);
                }
                else if (value == XmlFileSite.SaveToolbox(282496))
                {
                    color = new PdfRgbColor(0xFF, 0xE4, 0xE1);
                }
                else if (value == XmlFileSite.SaveToolbox(282515))
                {
                    color = new PdfRgbColor(0xFF, 0xE4, 0xB5);
                }
                else if (value == XmlFileSite.SaveToolbox(282532))
                {
                    color = new PdfRgbColor(0xFF, 0xDE, 0xAD);
                }
                else if (value == XmlFileSite.SaveToolbox(282555))
                {
                    color = new PdfRgbColor(0x00, 0x00, 0x80);
                }
                else if (value == XmlFileSite.SaveToolbox(282564))
                {
                    color = new PdfRgbColor(0xFD, 0xF5, 0xE6);
                }
                else if (value == XmlFileSite.SaveToolbox(282579))
                {
                    color = new PdfRgbColor(0x80, 0x80, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(282590))
                {
                    color = new PdfRgbColor(0x6B, 0x8E, 0x23);
                }
                else if (value == XmlFileSite.SaveToolbox(282609))
                {
                    color = new PdfRgbColor(0xFF, 0xA5, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(282622))
                {
                    color = new PdfRgbColor(0xFF, 0x45, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(282641))
                {
                    color = new PdfRgbColor(0xDA, 0x70, 0xD6);
                }
                else if (value == XmlFileSite.SaveToolbox(282654))
                {
                    color = new PdfRgbColor(0xEE, 0xE8, 0xAA);
                }
                else if (value == XmlFileSite.SaveToolbox(282681))
                {
                    color = new PdfRgbColor(0x98, 0xFB, 0x98);
                }
                else if (value == XmlFileSite.SaveToolbox(282700))
                {
                    color = new PdfRgbColor(0xAF, 0xEE, 0xEE);
                }
                else if (value == XmlFileSite.SaveToolbox(282727))
                {
                    color = new PdfRgbColor(0xDB, 0x70, 0x93);
                }
                else if (value == XmlFileSite.SaveToolbox(282754))
                {
                    color = new PdfRgbColor(0xFF, 0xEF, 0xD5);
                }
                else if (value == XmlFileSite.SaveToolbox(282775))
                {
                    color = new PdfRgbColor(0xFF, 0xDA, 0xB9);
                }
                else if (value == XmlFileSite.SaveToolbox(282794))
                {
                    color = new PdfRgbColor(0xCD, 0x85, 0x3F);
                }
                else if (value == XmlFileSite.SaveToolbox(282803))
                {
                    color = new PdfRgbColor(0xFF, 0xC0, 0xCB);
                }
                else if (value == XmlFileSite.SaveToolbox(282812))
                {
                    color = new PdfRgbColor(0xDD, 0xA0, 0xDD);
                }
                else if (value == XmlFileSite.SaveToolbox(282821))
                {
                    color = new PdfRgbColor(0xB0, 0xE0, 0xE6);
                }
                else if (value == XmlFileSite.SaveToolbox(282842))
                {
                    color = new PdfRgbColor(0x80, 0x00, 0x80);
                }
                else if (value == XmlFileSite.SaveToolbox(282855))
                {
                    color = new PdfRgbColor(0xFF, 0x00, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(282862))
                {
                    color = new PdfRgbColor(0xBC, 0x8F, 0x8F);
                }
                else if (value == XmlFileSite.SaveToolbox(282881))
                {
                    color = new PdfRgbColor(0x41, 0x69, 0xE1);
                }
                else if (value == XmlFileSite.SaveToolbox(282900))
                {
                    color = new PdfRgbColor(0x8B, 0x45, 0x13);
                }
                else if (value == XmlFileSite.SaveToolbox(282923))
                {
                    color = new PdfRgbColor(0xFA, 0x80, 0x72);
                }
                else if (value == XmlFileSite.SaveToolbox(282936))
                {
                    color = new PdfRgbColor(0xF4, 0xA4, 0x60);
                }
                else if (value == XmlFileSite.SaveToolbox(282957))
                {
                    color = new PdfRgbColor(0x2E, 0x8B, 0x57);
                }
                else if (value == XmlFileSite.SaveToolbox(282974))
                {
                    color = new PdfRgbColor(0xFF, 0xF5, 0xEE);
                }
                else if (value == XmlFileSite.SaveToolbox(282991))
                {
                    color = new PdfRgbColor(0xA0, 0x52, 0x2D);
                }
                else if (value == XmlFileSite.SaveToolbox(283004))
                {
                    color = new PdfRgbColor(0xC0, 0xC0, 0xC0);
                }
                else if (value == XmlFileSite.SaveToolbox(283017))
                {
                    color = new PdfRgbColor(0x87, 0xCE, 0xEB);
                }
                else if (value == XmlFileSite.SaveToolbox(283032))
                {
                    color = new PdfRgbColor(0x6A, 0x5A, 0xCD);
                }
                else if (value == XmlFileSite.SaveToolbox(283051))
                {
                    color = new PdfRgbColor(0x70, 0x80, 0x90);
                }
                else if (value == XmlFileSite.SaveToolbox(283070))
                {
                    color = new PdfRgbColor(0x70, 0x80, 0x90);
                }
                else if (value == XmlFileSite.SaveToolbox(283089))
                {
                    color = new PdfRgbColor(0xFF, 0xFA, 0xFA);
                }
                else if (value == XmlFileSite.SaveToolbox(283098))
                {
                    color = new PdfRgbColor(0x00, 0xFF, 0x7F);
                }
                else if (value == XmlFileSite.SaveToolbox(283121))
                {
                    color = new PdfRgbColor(0x46, 0x82, 0xB4);
                }
                else if (value == XmlFileSite.SaveToolbox(283140))
                {
                    color = new PdfRgbColor(0xD2, 0xB4, 0x8C);
                }
                else if (value == XmlFileSite.SaveToolbox(283147))
                {
                    color = new PdfRgbColor(0x00, 0x80, 0x80);
                }
                else if (value == XmlFileSite.SaveToolbox(283156))
                {
                    color = new PdfRgbColor(0xD8, 0xBF, 0xD8);
                }
                else if (value == XmlFileSite.SaveToolbox(283171))
                {
                    color = new PdfRgbColor(0xFF, 0x63, 0x47);
                }
                else if (value == XmlFileSite.SaveToolbox(283184))
                {
                    color = new PdfRgbColor(0x40, 0xE0, 0xD0);
                }
                else if (value == XmlFileSite.SaveToolbox(283203))
                {
                    color = new PdfRgbColor(0xEE, 0x82, 0xEE);
                }
                else if (value == XmlFileSite.SaveToolbox(283216))
                {
                    color = new PdfRgbColor(0xF5, 0xDE, 0xB3);
                }
                else if (value == XmlFileSite.SaveToolbox(283227))
                {
                    color = new PdfRgbColor(0xFF, 0xFF, 0xFF);
                }
                else if (value == XmlFileSite.SaveToolbox(283238))
                {
                    color = new PdfRgbColor(0xF5, 0xF5, 0xF5);
                }
                else if (value == XmlFileSite.SaveToolbox(283259))
                {
                    color = new PdfRgbColor(0xFF, 0xFF, 0x00);
                }
                else if (value == XmlFileSite.SaveToolbox(283272))
                {
                    color = new PdfRgbColor(0x9A, 0xCD, 0x32);
                }
            }

            // Every path ends here, and color is still defaultColor unless a branch above replaced
            // it.
            return color;
        }

        /// <summary>
        /// Each declaration is split at its first colon, so a value may itself hold a colon. A
        /// non-empty name with no colon makes splitedStyle[1] throw.
        /// </summary>
        internal static Dictionary<string, string> ParseStyle(string style)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            // Worked: "a: 1; b: x:y;" splits into three pieces. The last piece is empty, gives an
            // empty name and is skipped, which leaves a = 1 and b = x:y.
            string[] declarations = style.Split(';');

            string name = "";

            for (int i = 0; i < declarations.Length; i++)
            {
                string[] splitedStyle = declarations[i].Split(new char[] { ':' }, 2);
                name = splitedStyle[0].Trim();

                if (name != "")
                {
                    // A repeated name keeps its last value, since the indexer overwrites earlier
                    // entries.
                    result[name] = splitedStyle[1].Trim();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when the attribute is absent. Otherwise it returns a new PdfMatrix to which
        /// each recognised function is applied in written order. Functions with other names are
        /// skipped along with their arguments.
        /// </summary>
        internal static PdfMatrix ParseTransform(XmlTreeNode node, Deployment attribute)
        {
            PdfMatrix activeTransform = null;

            string transform = null;
            if (node.Attributes.TryGetValue(attribute, out transform))
            {
                activeTransform = new PdfMatrix();

                // Splitting at both brackets and dropping empty pieces alternates names and
                // argument lists. For f(1 2) g(3) the pieces are f, 1 2, g with a leading space,
                // and 3. The loop reads them in pairs, and Trim removes the space.
                string[] resourceTransforms = transform.Split(new char[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);

                // The condition i < Length − 1 makes sure each name has a following argument
                // piece, so a trailing name without one is ignored.
                for (int i = 0; i < resourceTransforms.Length - 1; i += 2)
                {
                    string tranformFunction = resourceTransforms[i].Trim();

                    if (tranformFunction == XmlFileSite.SaveToolbox(283295))
                    {
                        // Arguments may be separated by spaces, commas or both, and the empty
                        // pieces between them are dropped.
                        string[] parameters = resourceTransforms[i + 1].Trim().Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

                        double cx = 0;
                        double.TryParse(parameters[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out cx);

                        double cy = 0;
                        // With a single argument the move is along x only, and cy stays 0.
                        if (parameters.Length > 1)
                        {
                            double.TryParse(parameters[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out cy);
                        }

                        activeTransform.Translate(cx, cy);
                    }
                    else if (tranformFunction == XmlFileSite.SaveToolbox(283314))
                    {
                        string[] parameters = resourceTransforms[i + 1].Trim().Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

                        double angle = 0;
                        double.TryParse(parameters[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out angle);

                        // With a centre the turn is about that point: translate(cx, cy), rotate,
                        // translate(-cx, -cy).
                        double cx = 0;
                        double cy = 0;
                        // The centre is used only when both of its numbers follow the angle. With
                        // just two arguments the second is ignored and the turn is about the
                        // origin, because translating by 0 changes nothing.
                        if (parameters.Length > 2)
                        {
                            double.TryParse(parameters[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out cx);
                            double.TryParse(parameters[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out cy);
                        }

                        activeTransform.Translate(cx, cy);
                        activeTransform.Rotate(angle);
                        activeTransform.Translate(-cx, -cy);
                    }
                    else if (tranformFunction == XmlFileSite.SaveToolbox(283327))
                    {
                        string[] parameters = resourceTransforms[i + 1].Trim().Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        double sx = 0;
                        double.TryParse(parameters[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sx);
                        // With one argument both axes are scaled by it, so 2 gives (2, 2).
                        double sy = sx;
                        if (parameters.Length > 1)
                        {
                            double.TryParse(parameters[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sy);
                        }

                        activeTransform.Scale(sx, sy);
                    }
                    else if (tranformFunction == XmlFileSite.SaveToolbox(283338))
                    {
                        // Six numbers are read, in the order they are passed to the PdfMatrix
                        // constructor.
                        string[] parameters = resourceTransforms[i + 1].Trim().Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

                        double m11 = 0;
                        double.TryParse(parameters[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out m11);

                        double m21 = 0;
                        double.TryParse(parameters[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out m21);

                        double m12 = 0;
                        double.TryParse(parameters[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out m12);

                        double m22 = 0;
                        double.TryParse(parameters[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out m22);

                        double dx = 0;
                        double.TryParse(parameters[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dx);

                        double dy = 0;
                        double.TryParse(parameters[5], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dy);

                        // This matrix is combined with the one built so far through Multiply, the
                        // same call GetUserSpaceMatrix uses.
                        activeTransform.Multiply(new PdfMatrix(m11, m21, m12, m22, dx, dy));
                    }
                }
            }

            return activeTransform;
        }

        /// <summary>
        /// Finds the value of attribute for node the way paint and widths are inherited. The walk
        /// starts at node itself, climbs through its ancestors, and stops at the first level where
        /// the name is found. At each level the element's own attribute comes first, then its
        /// inline styles, then the style rule for its class, then the rule for its element name.
        /// Returns an empty string, never null, when no level sets the value.
        /// </summary>
        internal static string GetInheritedAttribute(XmlTreeNode node, Deployment attribute)
        {
            string value = "";

            // Keys gathered at lower levels stay in this dictionary as the walk climbs. Only
            // attribute.Name is ever read from it, and an entry for that name ends the walk at the
            // level where it appears.
            Dictionary<string, string> inherited = new Dictionary<string, string>();

            Deployment classAttribute = new Deployment(XmlFileSite.SaveToolbox(283351));

            for (XmlTreeNode ancestor = node; ancestor != null; ancestor = ancestor.Parent)
            {
                // This is set with the indexer, so the element's attribute beats any style value
                // at the same level. The style loops below only add keys that are missing.
                if (ancestor.Attributes.TryGetValue(attribute, out value))
                {
                    inherited[attribute.Name] = value;
                }

                if (ancestor.Styles != null)
                {
                    foreach (var item in ancestor.Styles)
                    {
                        if (!inherited.ContainsKey(item.Key))
                        {
                            inherited[item.Key] = item.Value;
                        }
                    }
                }

                // Style rules are looked up on each level's Owner, which must not be null for any
                // level the walk reaches.
                if (ancestor.Owner.StyleRules != null)
                {
                    string className = null;

                    // The whole class value is appended to the fixed prefix to form a single rule
                    // key.
                    if (ancestor.Attributes.TryGetValue(classAttribute, out className) &&
                        ancestor.Owner.StyleRules.ContainsKey(XmlFileSite.SaveToolbox(145939) + className))
                    {
                        var resourceValues = ancestor.Owner.StyleRules[XmlFileSite.SaveToolbox(145939) + className];

                        foreach (var item in resourceValues)
                        {
                            if (!inherited.ContainsKey(item.Key))
                            {
                                inherited[item.Key] = item.Value;
                            }
                        }
                    }

                    // Element rules are keyed by the bare element name and are applied after class
                    // rules, so a class rule wins over an element rule on the same element.
                    if (ancestor.Owner.StyleRules.ContainsKey(ancestor.Name.Name))
                    {
                        var resourceValues = ancestor.Owner.StyleRules[ancestor.Name.Name];

                        foreach (var item in resourceValues)
                        {
                            if (!inherited.ContainsKey(item.Key))
                            {
                                inherited[item.Key] = item.Value;
                            }
                        }
                    }
                }

                // The walk stops at the first level that supplies the name, so a value on a nearer
                // element hides those of its ancestors.
                if (inherited.TryGetValue(attribute.Name, out value))
                {
                    break;
                }
            }

            // When no level matched, the last TryGetValue left value null. Callers rely on getting
            // the empty string instead, for example the StartsWith and Length checks in
            // GetPenAndBrush and FindGradient.
            if (value == null)
            {
                value = "";
            }

            return value;
        }

        /// <summary>
        /// Converts an elliptical arc, given by its end points, radii, x-axis rotation in degrees
        /// and the two flags, into centre form. The result holds radiusX, radiusY, the centre x,
        /// the centre y, the start angle and the angle extent. The angles are in degrees and
        /// measured in the ellipse's own frame before rotation. The rotation itself is not part of
        /// the result.
        /// </summary>
        internal static double[] ComputeArc(PdfPoint startPoint, PdfPoint endPoint, double radiusX, double radiusY, double rotation, bool largeArc, bool sweep)
        {
            double[] result = new double[6];

            double x1 = startPoint.X;
            double y1 = startPoint.Y;
            double x2 = endPoint.X;
            double y2 = endPoint.Y;

            // Half the chord, rotated by −rotation just below, gives the start point relative to
            // the chord midpoint in the ellipse's own axes.
            double dx2 = (x1 - x2) / 2d;
            double dy2 = (y1 - y2) / 2d;

            double angle = rotation * System.Math.PI / 180.0;
            double cos = System.Math.Cos(angle);
            double sin = System.Math.Sin(angle);
            double x1p = cos * dx2 + sin * dy2;
            double y1p = -sin * dx2 + cos * dy2;

            // Negative radii are taken by their size.
            radiusX = System.Math.Abs(radiusX);
            radiusY = System.Math.Abs(radiusY);

            double rx2 = radiusX * radiusX;
            double ry2 = radiusY * radiusY;

            double x1p2 = x1p * x1p;
            double y1p2 = y1p * y1p;

            // A value above 1 means the radii are too small to reach both points. Both radii are
            // then scaled up by its square root, which makes the ellipse just large enough and
            // puts its centre on the chord midpoint.
            double radiiCheck = (x1p2 / rx2) + (y1p2 / ry2);
            if (radiiCheck > 1)
            {
                radiusX = (System.Math.Sqrt(radiiCheck) * radiusX);
                radiusY = (System.Math.Sqrt(radiiCheck) * radiusY);
                rx2 = radiusX * radiusX;
                ry2 = radiusY * radiusY;
            }

            // The two flags pick one of the two centres that fit: equal flags give the negative
            // root.
            double sign = (largeArc == sweep) ? -1d : 1d;
            double sqr = ((rx2 * ry2) - (rx2 * y1p2) - (ry2 * x1p2)) / ((rx2 * y1p2) + (ry2 * x1p2));
            // The numerator reaches zero when the radii were just scaled up, and rounding can push
            // it slightly below zero. Clamping it to 0 avoids taking the square root of a negative
            // number.
            sqr = sqr < 0 ? 0 : sqr;
            double coef = (sign * System.Math.Sqrt(sqr));
            double cpx = coef * ((radiusX * y1p) / radiusY);
            double cpy = coef * -((radiusY * x1p) / radiusX);

            double centerx = (x1 + x2) / 2d;
            double centery = (y1 + y2) / 2d;
            // Rotating the centre offset back and adding the chord midpoint gives the centre in
            // the original coordinates.
            double cx = centerx + ((cos * cpx) - (sin * cpy));
            double cy = centery + ((sin * cpx) + (cos * cpy));

            // u and v are the directions from the centre to the start point and the end point,
            // with the radii divided out so that they lie on a unit circle.
            double ux = (x1p - cpx) / radiusX;
            double uy = (y1p - cpy) / radiusY;
            double vx = (-x1p - cpx) / radiusX;
            double vy = (-y1p - cpy) / radiusY;
            double p, n;

            // Compute the angle start
            n = System.Math.Sqrt((ux * ux) + (uy * uy));
            p = ux; // (1 * ux) + (0 * uy)

            sign = (uy < 0) ? -1d : 1d;
            // Acos gives 0 to 180 degrees, and the sign of uy extends that to the lower half. The
            // start angle therefore lies between −180 and 180.
            double angleStart = sign * System.Math.Acos(p / n);

            angleStart = angleStart * 180 / System.Math.PI;

            // Compute the angle extent
            n = System.Math.Sqrt((ux * ux + uy * uy) * (vx * vx + vy * vy));
            p = ux * vx + uy * vy;
            // The sign of the cross product of u and v shows which way round the turn from u to v
            // goes.
            sign = (ux * vy - uy * vx < 0) ? -1d : 1d;
            double angleExtent = sign * System.Math.Acos(p / n);
            angleExtent = angleExtent * 180 / System.Math.PI;

            // The extent is made to match sweep: negative when sweep is false and positive when it
            // is true, by adding or taking away 360.
            if (!sweep && angleExtent > 0)
            {
                angleExtent -= 360;
            }
            else if (sweep && angleExtent < 0)
            {
                angleExtent += 360;
            }

            // In C# the % operator keeps the sign of its left operand, so a negative extent stays
            // negative: −450 % 360 is −90.
            angleExtent %= 360;
            angleStart %= 360;

            // Worked: start (0, 0), end (10, 0), both radii 2, rotation 0, both flags false. x1p
            // is −5 and radiiCheck is 6.25, so both radii become 5. sqr is 0, so the centre is the
            // midpoint (5, 0). u is (−1, 0) and v is (1, 0), giving a start angle of 180 and an
            // extent of 180, which becomes −180 because sweep is false. The result is 5, 5, 5, 0,
            // 180, −180.
            result[0] = radiusX;
            result[1] = radiusY;
            result[2] = cx;
            result[3] = cy;
            result[4] = angleStart;
            result[5] = angleExtent;

            return result;
        }

        #endregion
    }
}
