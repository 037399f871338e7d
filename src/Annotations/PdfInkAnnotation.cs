/*
 * Maps a PDF ink annotation between its COS dictionary and typed properties: paths of points,
 * stroke color and line width. Point coordinates are converted to and from the page's visual space
 * using the annotation's Page. The Points, InkColor and InkWidth setters write their entries into
 * the dictionary and then call BuildAppearance. BuildAppearance reads those entries back to render
 * a new Flate-compressed form XObject as the normal appearance. Setting Points requires Page to be
 * assigned first, and setting Points also recomputes Rect.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// Represents the Ink Annotation (see the PDF specification, 8.4.5 Annotation Types).
	/// </summary>
	public class PdfInkAnnotation : PdfMarkupAnnotation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PdfInkAnnotation"/> class.
		/// </summary>
		public PdfInkAnnotation()
		{
			// A new annotation starts with an empty InkList, a 1x1 Rect at the origin, and an RGB
			// color of 1,0,0.
			this.CosDictionary[PdfNames.Subtype] = PdfNames.Ink;
			this.CosDictionary[PdfNames.InkList] = new PdfCosArray();
			this.CosDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
			this.CosDictionary[PdfNames.C] = new PdfCosArray(new double[] { 1, 0, 0 });
			this.annotationType = PdfAnnotationType.Ink;
		}

		/// <summary>
		/// Wraps an existing dictionary as is and adds no default entries.
		/// </summary>
		internal PdfInkAnnotation(PdfCosDictionary optionsSet)
			: base(optionsSet)
		{
			this.annotationType = PdfAnnotationType.Ink;
		}

		/// <summary>
		/// Gets or sets the ink points. Contains a list of arrays. ach array is a path.
		/// Each path consists of points (pairs of x, y values).
		/// </summary>
		/// <exception cref="System.ArgumentException"> Thrown if the <see cref="PdfInkAnnotation.Page"/> property is null.</exception>
		public PdfPoint[][] Points
		{
			get
			{
				PdfPoint[][] points = null;

				PdfCosArray inkList = this.CosDictionary[PdfNames.InkList] as PdfCosArray;

				if (inkList != null && inkList.Length > 0)
				{
					points = new PdfPoint[inkList.Length][];

					for (int p = 0; p < points.Length; p++)
					{
						// An entry that is not an array leaves a null slot in the returned jagged
						// array.
						PdfCosArray path = inkList[p] as PdfCosArray;

						if (path != null)
						{
							// Integer division drops an unpaired trailing number: 5 numbers give 2
							// points.
							points[p] = new PdfPoint[path.Length / 2];

							for (int i = 0; i < points[p].Length; i++)
							{
								double x = path.GetElementAsNumber(2 * i);
								double y = path.GetElementAsNumber((2 * i) + 1);

								// Without a Page, the stored coordinates are returned unconverted.
								if (this.Page != null)
								{
									points[p][i] = AssemblyStack.ConvertStandardPointToVisualPoint(new PdfPoint(x, y), this.Page);
								}
								else
								{
									points[p][i] = new PdfPoint(x, y);
								}
							}
						}
					}
				}

				return points;
			}
			set
			{
				if (this.Page == null)
				{
					throw new ArgumentException(XmlFileSite.SaveToolbox(11731));
				}

				#region Reset points and return.

				if (value == null)
				{
					// Clearing returns early, so Rect and the appearance stream keep their old
					// values.
					this.CosDictionary[PdfNames.InkList] = null;

					return;
				}

				#endregion

				#region Update points.

				// These start values are replaced by the first non-null point's coordinates.
				double lowerX = 999999;
				double lowerY = 999999;
				double upperX = -999999;
				double upperY = -999999;

				bool update = false;

				PdfCosArray inkList = new PdfCosArray();
				// The previous InkList is replaced even if every input path turns out to be empty.
				this.CosDictionary[PdfNames.InkList] = inkList;

				for (int p = 0; p < value.Length; p++)
				{
					// Null or empty paths are skipped, so indexes in the stored InkList can shift
					// compared with the input array.
					if (value[p] != null && value[p].Length > 0)
					{
						PdfCosArray path = new PdfCosArray();

						for (int i = 0; i < value[p].Length; i++)
						{
							if (value[p][i] != null)
							{
								// Points are stored in standard coordinates, the inverse of the
								// conversion used by the getter.
								PdfPoint point = AssemblyStack.ConvertVisualPointToStandardPoint(value[p][i], this.Page);

								path.Add(new PdfCosNumber(point.X));
								path.Add(new PdfCosNumber(point.Y));

								// detect minimum and maximum.

								if (point.X < lowerX)
								{
									lowerX = point.X;
								}
								if (point.X > upperX)
								{
									upperX = point.X;
								}

								if (point.Y < lowerY)
								{
									lowerY = point.Y;
								}
								if (point.Y > upperY)
								{
									upperY = point.Y;
								}

								update = true;
							}
						}

						// A path whose points were all null is still added, as an empty array.
						inkList.Add(path);
					}
				}

				#endregion

				#region Update rectangle.

				// If no non-null point was seen, Rect keeps its previous value.
				if (update == true)
				{
					// Pads the bounds by 25 units on each side: points spanning x 10 to 110 and y
					// 20 to 80 give Rect [-15, -5, 135, 105].
					this.CosDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { lowerX - 25, lowerY - 25, upperX + 25, upperY + 25 });
				}

				#endregion

				this.BuildAppearance();
			}
		}

		/// <summary>
		/// Gets or sets the color used for drawing the ink paths.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">The specified color type is not supported.</exception>
		public PdfColor InkColor
		{
			get
			{
				PdfColor color = null;

				PdfCosArray colorArray = this.CosDictionary[PdfNames.C] as PdfCosArray;

				if (colorArray != null)
				{
					double[] colorComponents = colorArray.ListCommand();

					// Component count selects the color type; any other count, such as 2, returns
					// null.
					switch (colorComponents.Length)
					{
						case 1:
							color = new PdfGrayColor(colorComponents[0]);
							break;
						case 3:
							// Components in 0 to 1 are scaled to bytes with rounding: 0.5 gives
							// 127.5 + 0.5, which truncates to 128.
							color = new PdfRgbColor(
								(byte)((255 * colorComponents[0]) + 0.5),
								(byte)((255 * colorComponents[1]) + 0.5),
								(byte)((255 * colorComponents[2]) + 0.5));
							break;
						case 4:
							color = new PdfCmykColor(colorComponents[0], colorComponents[1], colorComponents[2], colorComponents[3]);
							break;
					}
				}

				return color;
			}
			set
			{
				// set null colors if required.

				if (value != null)
				{
					if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
					{
						throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(11879), XmlFileSite.SaveToolbox(11896));
					}

					// Components are stored unscaled, so an RGB color is written in the 0 to 1
					// range that the getter expects.
					double[] colorComponents = value.SplitCommand;

					this.CosDictionary[PdfNames.C] = new PdfCosArray(colorComponents);
				}
				else
				{
					// With no color, BuildAppearance later writes no stroke content.
					this.CosDictionary[PdfNames.C] = null;
				}

				this.BuildAppearance();
			}
		}

		/// <summary>
		/// Gets or sets the width of the ink lines.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">Value is negative.</exception>
		public double InkWidth
		{
			get
			{
				double borderWidth = 1;

				PdfCosDictionary bs = this.CosDictionary[PdfNames.BS] as PdfCosDictionary;

				if (bs != null)
				{
					// Defaults to 1 when the BS dictionary or its width entry is absent.
					borderWidth = bs.GetNumberOrDefault(XmlFileSite.SaveToolbox(1827), 1);
				}

				return borderWidth;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(3142));
				}

				// Assigning the current width skips the dictionary write and the appearance
				// rebuild.
				if (value != this.InkWidth)
				{
					PdfCosDictionary bs = this.CosDictionary[PdfNames.BS] as PdfCosDictionary;

					if (bs == null)
					{
						bs = new PdfCosDictionary();
						this.CosDictionary[PdfNames.BS] = bs;

						// A newly created BS dictionary gets its S entry set to the name S.
						bs[PdfNames.S] = PdfNames.S;
					}

					bs[PdfNames.W] = new PdfCosNumber(value);

					this.BuildAppearance();
				}
			}
		}

		/// <summary>
		/// Not supported property.
		/// </summary>
		/// <exception cref="System.InvalidOperationException"><see cref="PdfInkAnnotation.VisualRectangle"/> is not supported.</exception>
		public override PdfVisualRectangle VisualRectangle
		{
			get
			{
				return base.VisualRectangle;
			}
			set
			{
				// Rect is derived from the ink points in the Points setter, so it cannot be
				// assigned directly here.
				throw new InvalidOperationException(XmlFileSite.SaveToolbox(11967));
			}
		}

		internal override void BuildAppearance()
		{
			#region Create appearance stream.

			// A fresh stream is built on every call and fully replaces the previous appearance.
			PdfCosStream appearanceStream = new PdfCosStream();

			// used to represent the dimension of the visual representation of an annotation.

			appearanceStream[PdfNames.Type] = PdfNames.XObject;
			appearanceStream[PdfNames.Subtype] = PdfNames.Form;
			appearanceStream[PdfNames.FormType] = new PdfCosNumber(1);

			PdfCosArray procSet = new PdfCosArray();
			procSet.Add(PdfNames.PDF);

			PdfCosDictionary resources = new PdfCosDictionary();
			resources[PdfNames.ProcSet] = procSet;

			string af = string.Empty;

			// Only an opacity in [0, 1) adds a graphics state, with stroke and fill alpha both set
			// to Opacity.
			if (this.Opacity < 1 && this.Opacity >= 0)
			{
				PdfCosDictionaryContainer gs = new PdfCosDictionaryContainer();
				gs[PdfNames.Type] = PdfNames.ExtGState;
				gs[PdfNames.CA] = new PdfCosNumber(this.Opacity);
				gs[PdfNames.ca] = new PdfCosNumber(this.Opacity);

				PdfCosDictionary extGState = new PdfCosDictionary();
				extGState[XmlFileSite.SaveToolbox(3165)] = gs;

				resources[PdfNames.ExtGState] = extGState;

				// This string is written first into the content stream and stays empty when
				// opacity is not reduced.
				af = XmlFileSite.SaveToolbox(12153);
			}

			appearanceStream[PdfNames.Resources] = resources;

			appearanceStream.InternalStream = new PdfBlockStream();
			TreeNodeSerializer.WriteString(appearanceStream.InternalStream, af);

			#endregion

			// transform coordinate space for rotation.

			PdfStandardRectangle rect = this.Rectangle;

			double width = rect.Width;
			double height = rect.Height;
			int rotation = this.Rotation;

			// For quarter-turn rotations the box dimensions are swapped, and a scale matrix is
			// written ahead of the drawing.
			if (rotation == 90 || rotation == -90 || rotation == 270 || rotation == -270)
			{
				width = rect.Height;
				height = rect.Width;

				// scale.

				double scaleHeight = rect.Width / width;
				// For a 100x50 Rect, width becomes 50 and height 100, so the numbers written are
				// 0.5 0 0 2.
				double scaleWidth = rect.Height / height;

				TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { scaleWidth, 0, 0, scaleHeight });
				TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(12178));
			}

			double[] bbox = new double[] { 0, 0, width, height };

			appearanceStream[PdfNames.BBox] = new PdfCosArray(bbox);
			// The form Matrix is derived from the possibly swapped BBox and the rotation.
			double[] matrix = PaneAttribute.CreateRotationMatrix(bbox, rotation);

			appearanceStream[PdfNames.Matrix] = new PdfCosArray(matrix);

			double inkWidth = this.InkWidth;

			// Color operators and paths are written only with a color and a positive width; a zero
			// width leaves only the header content.
			if (this.InkColor != null && inkWidth > 0)
			{
				// Fills the shared doubleBuffer field with the color components and returns how
				// many were written.
				int length = this.InkColor.CopyComponents(this.doubleBuffer, 0);

				// set line color.

				TreeNodeSerializer.WriteColor(appearanceStream.InternalStream, this.doubleBuffer, 0, length, true);

				// set the line width.

				TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { inkWidth });
				TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(3218));

				// draw paths.

				PdfCosArray inkList = this.CosDictionary[PdfNames.InkList] as PdfCosArray;

				if (inkList != null)
				{
					for (int p = 0; p < inkList.Length; p++)
					{
						PdfCosArray path = inkList[p] as PdfCosArray;

						if (path != null && path.Length > 0)
						{
							double[] commands = path.ListCommand();

							if (commands.Length > 1)
							{
								// Coordinates are shifted by Rect's lower-left corner so that they
								// are relative to the form's BBox origin.
								double x = commands[0] - rect.LLX;
								double y = commands[1] - rect.LLY;

								// move to starting point of the path.

								TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { x, y });
								TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(3223));
							}

							// Each later point of the path is written with a different string than
							// the first point.
							for (int pt = 2; pt < commands.Length; pt += 2)
							{
								double x = commands[pt] - rect.LLX;
								double y = commands[pt + 1] - rect.LLY;

								TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { x, y });
								TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(12193));
							}

							// The closing string is written only for paths with at least two
							// points, which means four or more numbers.
							if (commands.Length > 3)
							{
								TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(12198));
							}
						}
					}
				}
			}

			// The content is compressed, and Filter must name FlateDecode so readers can decode
			// it.
			appearanceStream.InternalStream = ClientList.CompressFlate(appearanceStream.InternalStream);
			appearanceStream[PdfNames.Filter] = PdfNames.FlateDecode;

			// define the annotation apperance stream.

			PdfCosDictionary ap = new PdfCosDictionary();
			ap[PdfNames.N] = appearanceStream;

			// The appearance dictionary holds only the normal entry N and replaces any earlier AP.
			this.CosDictionary[PdfNames.AP] = ap;
		}
	}
}
