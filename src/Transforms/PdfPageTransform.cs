using System.Collections.Generic;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Transforms
{
    /// <summary>
    /// Represents base class for page content stream transforms. Page content stream transforms can transform page content stream of any PDF page. Page content stream transform can work with re-applied PDF pages.
    /// </summary>
    public class PdfPageTransform
    {
        #region Protected fields

        /// <summary>
        /// List of output operators. List of operators that is returned by method PdfPageTransform.TransformOperator.
        /// </summary>
		protected List<PdfContentStreamOperator> outputOperators;

        /// <summary>
        /// Current PDF content stream container that is transformed. For re-applied PDF pages this container is clone of the original PDF page content stream container.
        /// </summary>
        protected PdfContentStreamContainer context;

        /// <summary>
        /// Stack of transformed PDF content streams. For multiple content streams this stack is required to transform content streams in correct order.
        /// </summary>
        protected Stack<PdfBlockStream> transformedStreams;

        /// <summary>
        /// Work buffer for cloning data.
        /// </summary>
        protected byte[] workBuffer;

        #endregion Protected fields

        /// <summary>
        /// Containers whose content streams are currently being transformed around the current context.
        /// </summary>
        private readonly List<PdfContentStreamContainer> enclosingContainers = new List<PdfContentStreamContainer>();

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the PdfPageTransform class.
        /// </summary>
        public PdfPageTransform()
        {
            // Holds one output stream per content being transformed; each form entered through Do
            // pushes its own.
            transformedStreams = new Stack<PdfBlockStream>();
            workBuffer = new byte[4096];
        }
        #endregion Public constructors

        #region Public properties

        /// <summary>
        /// Gets current PDF content stream container that is transformed. For re-applied PDF pages this container is clone of the original PDF page content stream container.
        /// </summary>
        public PdfContentStreamContainer Context
        {
            get { return context; }
            internal set { context = value; }
        }

        #endregion Public properties
        #region Internal methods

		internal virtual void TransformContent()
		{
			// A form reached from WriteOperator pushes its own stream here, so its output never
			// mixes with the stream of the content that drew it. The pop below returns to the
			// caller's stream.
			transformedStreams.Push(new PdfBlockStream());
			// A fresh list is made on each call, so a nested call replaces the caller's list.
			// WriteOperator then clears whichever list is current.
			outputOperators = new List<PdfContentStreamOperator>();

			// Setup and CleanUp run once per content, including each form drawn with Do.
			Setup();

			// A form XObject's own stream is written back below.
			PdfCosArray contents = ContentStreams();
			PdfContentStreamOperatorHandler operatorHandler;

            if (contents != null)
            {
                operatorHandler = new PdfContentStreamOperatorHandler(this);
                operatorHandler.Context = context;

                // All streams of the array are written into the single stream pushed above. The
                // output therefore replaces the array with one stream.
                for (int i = 0; i < contents.Length; i++)
                {
                    PdfCosStream contentStream = contents[i] as PdfCosStream;

                    if (contentStream != null)
                    {
						operatorHandler.ParseContent(contentStream.DecodedStream, false, false);
                    }
                }

				operatorHandler.HandleEndParsing();
            }

			var newStream = transformedStreams.Pop();

			PdfCosName flateDecode = null;

			// Output of 16 bytes or fewer is stored unfiltered. Filter is then set to null below,
			// so it never names a filter the data lacks.
			if (newStream.Length > 16)
			{
				newStream = ClientList.CompressFlate(newStream);

				flateDecode = PdfNames.FlateDecode;
			}

			// A page gets a new single Contents stream and its graphics are rebuilt over it.
			// Otherwise the container is a form's own stream, whose data is replaced in place.
			if (context.ContentStreamContainer[PdfNames.Contents] != null)
			{
				var newContents = new PdfCosStream();
				newContents[PdfNames.Filter] = flateDecode;
				newContents.InternalStream = newStream;

				context.ContentStreamContainer[PdfNames.Contents] = newContents;

                (context as PdfPage).CreatePageGraphics();
            }
			else
			{
				(context.ContentStreamContainer as PdfCosStream).InternalStream = newStream;
				context.ContentStreamContainer[PdfNames.Filter] = flateDecode;
			}

            CleanUp();
        }

		internal void WriteOperator(PdfContentStreamOperator inputOperator)
		{
			// Set before TransformOperator so an override sees the container now being
			// transformed, which is the form's own inside a Do.
			inputOperator.Context = context;

			TransformOperator(inputOperator, outputOperators);

			var currentTranformedStream = transformedStreams.Peek();

			foreach (var outputOperator in outputOperators)
			{
				outputOperator.WriteTo(currentTranformedStream);
				currentTranformedStream.WriteByte((byte)'\n');
			}

            PdfDisplayFormXObjectOperator displayFormXObjectOperator = inputOperator as PdfDisplayFormXObjectOperator;

            // Descends only when the Do was written. A transform that drops the Do leaves its form
            // untouched.
            if (displayFormXObjectOperator != null && outputOperators.Count > 0)
            {
                outputOperators.Clear();

                PdfContentStreamContainer oldContainer = context;
                PdfContentStreamContainer newContainer = displayFormXObjectOperator.FormXObject;

                // A Do whose form is found nowhere is written as it stands.
                if (newContainer != null && !IsEnclosingContainer(newContainer))
                {
                    // The caller's container is recorded before descending. A form that draws
                    // itself, directly or through others, is then written as a plain Do instead of
                    // recursing without end.
                    enclosingContainers.Add(oldContainer);
                    try
                    {
                        context = newContainer;

                        TransformContent();

                        context = oldContainer;
                    }
                    finally
                    {
                        // Removed in finally so the list stays matched to the nesting depth even
                        // when a nested transform throws.
                        enclosingContainers.RemoveAt(enclosingContainers.Count - 1);
                    }
                }
            }

			// After a nested call this is the list that call created.
			outputOperators.Clear();
		}

        /// <summary>
        /// Gets the content streams of the current context: its Contents array, or for a form
        /// XObject, which holds its content in its own stream, an array of that stream.
        /// </summary>
        /// <returns>The content streams, or null when the context has neither.</returns>
        internal PdfCosArray ContentStreams()
        {
            PdfCosArray contents = context.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;
            if (contents == null && context.ContentStreamContainer is PdfCosStream)
            {
                contents = new PdfCosArray();
                contents.Add(context.ContentStreamContainer);
            }
            return contents;
        }

        private bool IsEnclosingContainer(PdfContentStreamContainer container)
        {
            // Compared by the underlying dictionary or stream, because the handler wraps the same
            // form in a new PdfFormXObject at each Do.
            if (ReferenceEquals(container.ContentStreamContainer, context.ContentStreamContainer))
                return true;

            foreach (var enclosing in enclosingContainers)
            {
                if (ReferenceEquals(container.ContentStreamContainer, enclosing.ContentStreamContainer))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Gives an image converted to another colour space the source's soft mask and stencil
        /// mask, which go with the converted samples.
        /// </summary>
        /// <param name="target">The stream of the converted image.</param>
        /// <param name="source">The decoded source image.</param>
        internal static void KeepMasks(PdfCosStream target, PdfVisualImage source)
        {
            target[PdfNames.SMask] = source.ImageObject[PdfNames.SMask];
            // Only a stream Mask is carried over. A colour-key array, whose ranges are given in
            // the source space's components, gives null.
            target[PdfNames.Mask] = source.ImageObject[PdfNames.Mask] as PdfCosStream;
        }

        /// <summary>
        /// Ends a colour conversion of the container: its ColorSpace resource entry keeps only the
        /// spaces that the output still names, those selected by the colour space operators left
        /// as written (pattern spaces and spaces that can't be read); with none left, the entry
        /// goes. Runs after all operators have been handled, because they look names up in it.
        /// </summary>
        internal void KeepNamedColorSpaces()
        {
            PdfCosDictionary resources = Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
            if (resources == null)
            {
                return;
            }

            PdfCosDictionary colorSpaces = resources[PdfNames.ColorSpace] as PdfCosDictionary;
            // Built anew instead of removing entries from the dictionary being iterated.
            PdfCosDictionary kept = new PdfCosDictionary();
            if (colorSpaces != null)
            {
                foreach (KeyValuePair<PdfCosName, PdfCosObject> entry in colorSpaces.DisposeMemory)
                {
                    PdfColorSpace colorSpace = PdfColorSpace.CreateFromCosColorSpace(entry.Value);
                    // Pattern spaces and spaces that can't be read stay, since their operators are
                    // left as written and still name them.
                    if (colorSpace == null || colorSpace.Type == PdfColorSpaceType.Pattern)
                    {
                        kept[entry.Key] = entry.Value;
                    }
                }
            }

            // An empty result sets the entry to null rather than leaving an empty dictionary.
            resources[PdfNames.ColorSpace] = kept.Count > 0 ? kept : null;
        }

		/// <summary>
		/// Method for transformation of given PDF content stream operator into list of output PDF content stream operators. In this method you specify how to transform any input PDF content stream operator. Implement this method in derived classes to create own page content stream transformations. If you do not override this method InputOperator is used as output operator.
		/// </summary>
		/// <param name="input">PDF content stream operator that is parsed from original page content stream.</param>
		/// <param name="output">List of PDF content stram operators that should be used as output operators.</param>
		protected virtual void TransformOperator(PdfContentStreamOperator input, List<PdfContentStreamOperator> output)
		{
			output.Add(input);
		}

		/// <summary>
		/// Setups PdfPageTransform class before transform method call. Here you can initialize helper objects or parameters if needed.
		/// </summary>
		protected virtual void Setup()
		{ }

        /// <summary>
        /// Cleans up PDF page content stream transform after transformation was complited. For example you can dispose helper objects here if needed.
        /// </summary>
        protected virtual void CleanUp()
        { }

        #endregion Internal methods
    }
}
