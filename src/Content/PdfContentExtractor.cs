/*
 * Pulls content out of one page's content streams: visual objects, images, text fragments, joined
 * text, words, search hits, the operator list, and one optional content group repackaged as new
 * page content. Most entry points read the page's Contents entry as an array, feed the decoded
 * streams to a content parser, then convert the resulting corner points from standard to visual
 * coordinates with AssemblyStack against the page. The text features are layered: ExtractText and
 * SearchText both build on ExtractPageTextFragments, and ExtractWords is a regex SearchText.
 * Overloads taking a PdfContentExtractionContext let callers reuse its state objects; the others
 * create a fresh context per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Encodings;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Transforms;

namespace Mivoza.Pdf.Content
{
    public class PdfContentExtractor
    {
        #region Members

        /// <summary>
        /// Page whose ContentStreamContainer supplies the Contents entry, the resources handed to
        /// the parsers and the boxes and rotation used for coordinate conversion.
        /// </summary>
        private PdfPage page;
        /// <summary>
        /// Created empty per extractor and exposed through Encodings; the same instance is copied
        /// into the context for visual-object and text extraction, so encodings a caller adds
        /// before extracting reach those parsers.
        /// </summary>
        private PdfEncodingCollection encodings;
        /// <summary>
        /// Consecutive fragments whose lower-left Y values differ by more than FontSize times this
        /// value count as separate lines; with font size 10 a difference above 3 units breaks the
        /// line.
        /// </summary>
        private double textFragmentLineDistanceMultiplier = 0.3;
        /// <summary>
        /// A horizontal gap larger than font size times this value gets a space; with size 10 a gap
        /// above 1.4 units inserts one. ExtractText scales it by TransformedFontSize, SearchText by
        /// FontSize.
        /// </summary>
        private double textFragmentSpaceDistanceMultiplier = 0.14;

        #endregion

        #region Constructors

        public PdfContentExtractor( PdfPage page )
        {
            this.page = page;

            this.encodings = new PdfEncodingCollection();
        }

        #endregion

        #region Properties

        public PdfEncodingCollection Encodings { get { return this.encodings; } }

        #endregion

        #region Methods

        /// <summary>
        /// Runs every stream of the Contents array through one PdfContentParser. The parser is
        /// local, so its state is discarded when the call returns. Nothing happens when Contents is
        /// not an array.
        /// </summary>
        internal void ParseContentStreams()
        {
            var contentsArray = this.page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

            if ( contentsArray != null )
            {
                PdfContentParser parser = new PdfContentParser();

                for ( int i = 0; i < contentsArray.Length; i++ )
                {
                    var contentsStream = contentsArray[i] as PdfCosStream;

                    if ( contentsStream != null )
                    {
                        parser.ParseContent( contentsStream.DecodedStream, false, false );
                    }
                }

                // Called once after the last stream, so the parser treats all streams as one
                // sequence rather than finishing after each.
                parser.HandleEndParsing();
            }
        }

        /// <summary>
        /// Extract lists of all visual objects in page content.
        /// </summary>
        /// <param name="includeImageData">If 'true' include image bytes in each image visual object.</param>
        public PdfVisualObjectCollection ExtractVisualObjects( bool includeImageData )
        {
            // Passing false for keepGraphicContainers means graphic container objects are removed
            // from the result.
            return ExtractVisualObjects( includeImageData, false );
        }

        /// <summary>
        /// Extract lists of all visual objects in page content.
        /// </summary>
        /// <param name="includeImageData">If 'true' include image bytes in each image visual object.</param>
        /// <param name="keepGraphicContainers">Keep or remove graphic container objects. If 'false' graphic container visual objects are removed.</param>
        public PdfVisualObjectCollection ExtractVisualObjects( bool includeImageData, bool keepGraphicContainers )
        {
            // A new context per call means no parser state carries over between calls made through
            // this overload.
            return ExtractVisualObjects( includeImageData, keepGraphicContainers, new PdfContentExtractionContext() );
        }

        /// <summary>
        /// Extract lists of all visual objects in page content.
        /// </summary>
        /// <param name="includeImageData">If 'true' include image bytes in each image visual object.</param>
        /// <param name="keepGraphicContainers">Keep or remove graphic container objects. If 'false' graphic container visual objects are removed.</param>
        /// <param name="context">Extract context</param>
        public PdfVisualObjectCollection ExtractVisualObjects( bool includeImageData, bool keepGraphicContainers, PdfContentExtractionContext context )
        {
            // Null is rejected up front, before the page is read or any context property is
            // written.
            if ( context == null )
            {
                throw new ArgumentNullException( "context" );
            }

            // Stays empty and is returned as is when Contents is not an array.
            var visualObjects = new PdfVisualObjectCollection( new List<PdfVisualObject>() );

            var contentsArray = this.page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

            if ( contentsArray != null )
            {
                var parser = new BuilderStack();

                // These writes overwrite whatever an earlier call left on the QueueScope, so a
                // shared context always carries the settings of the latest call.
                context.PdfContentExtractorStateGraphicsContext.Resources = this.page.ContentStreamContainer;
                context.PdfContentExtractorStateGraphicsContext.Encodings = this.encodings;
                context.PdfContentExtractorStateGraphicsContext.IncludeImageData = includeImageData;
                context.PdfContentExtractorStateGraphicsContext.KeepGraphicContainers = keepGraphicContainers;

                parser.Context = context.PdfContentExtractorStateGraphicsContext;

                // PDF treats the streams of a Contents array as one concatenated stream, so all
                // decoded streams are copied into one buffer and parsed in a single pass.
                var contentsStream = new PdfBlockStream();

                for ( int i = 0; i < contentsArray.Length; i++ )
                {
                    var contents = contentsArray[i] as PdfCosStream;

                    if ( contents != null )
                    {
                        // Position of the raw stream is saved before decoding and restored
                        // afterwards, so the stream object is left where it was found.
                        var position = contents.InternalStream.Position;

                        contents.DecodedStream.WriteTo( contentsStream );
                        contents.InternalStream.Position = position;
                    }
                }

                // Writing left the buffer positioned at its end; rewinding is needed or the parser
                // would read nothing.
                contentsStream.Position = 0;
                parser.ParseContent( contentsStream, true, true );

                // Conversion happens in place on the parser's list before it is wrapped, so the
                // returned objects already carry visual coordinates.
                TransformVisualObjects( parser.VisualObjects );

                visualObjects = new PdfVisualObjectCollection( parser.VisualObjects );
            }

            return visualObjects;
        }

        /// <summary>
        /// Converts every corner and point of the given objects in place from standard to visual
        /// coordinates for this page. Images convert their corners; form XObjects convert their
        /// corners and then recurse into their children; text converts glyph corners and rebuilds
        /// the fragment box from them; paths convert item points and normalize rectangles. Objects
        /// of any other type are left untouched.
        /// </summary>
        private void TransformVisualObjects( IList<PdfVisualObject> visualObjects )
        {
            for ( int i = 0; i < visualObjects.Count; i++ )
            {
                if ( visualObjects[i].Type == PdfVisualObjectType.Image )
                {
                    var imageVisualObject = visualObjects[i] as PdfImageVisualObject;

                    for ( int j = 0; j < imageVisualObject.Image.ImageCorners.Length; j++ )
                    {
                        imageVisualObject.Image.ImageCorners[j] = AssemblyStack.ConvertStandardPointToVisualPoint( imageVisualObject.Image.ImageCorners[j], this.page );
                    }
                }
                else if ( visualObjects[i].Type == PdfVisualObjectType.FormXObject )
                {
                    var formXobjectVisualObject = visualObjects[i] as PdfFormXObjectVisualObject;

                    for ( int j = 0; j < formXobjectVisualObject.FormXObjectCorners.Length; j++ )
                    {
                        formXobjectVisualObject.FormXObjectCorners[j] = AssemblyStack.ConvertStandardPointToVisualPoint( formXobjectVisualObject.FormXObjectCorners[j], this.page );
                    }

                    // Children of a form XObject are converted by the same method, so nesting of
                    // any depth is handled depth-first.
                    TransformVisualObjects( formXobjectVisualObject.VisualObjects );
                }
                else if ( visualObjects[i].Type == PdfVisualObjectType.Text )
                {
                    var textVisualObject = visualObjects[i] as PdfTextVisualObject;

                    var textFragment = textVisualObject.TextFragment;

                    for ( int j = 0; j < textFragment.Glyphs.Count; j++ )
                    {
                        var glyph = textFragment.Glyphs[j];

                        for ( int k = 0; k < glyph.GlyphCorners.Length; k++ )
                        {
                            glyph.GlyphCorners[k] = AssemblyStack.ConvertStandardPointToVisualPoint( glyph.GlyphCorners[k], this.page );
                        }
                    }

                    // The fragment box is rebuilt from converted glyph corners rather than
                    // converted itself: corners 0 and 3 come from the first glyph, 1 and 2 from
                    // the last. A fragment without glyphs keeps its old corners.
                    if ( textFragment.Glyphs.Count > 0 )
                    {
                        textFragment.FragmentCorners[0] = textFragment.Glyphs[0].GlyphCorners[0];
                        textFragment.FragmentCorners[1] = textFragment.Glyphs[textFragment.Glyphs.Count - 1].GlyphCorners[1];
                        textFragment.FragmentCorners[2] = textFragment.Glyphs[textFragment.Glyphs.Count - 1].GlyphCorners[2];
                        textFragment.FragmentCorners[3] = textFragment.Glyphs[0].GlyphCorners[3];
                    }
                }
                else if ( visualObjects[i].Type == PdfVisualObjectType.Path )
                {
                    var pathVisualObject = visualObjects[i] as PdfPathVisualObject;

                    for ( int j = 0; j < pathVisualObject.PathItems.Count; j++ )
                    {
                        // Path items with null Points are skipped; only stored points are
                        // converted.
                        if ( pathVisualObject.PathItems[j].Points != null )
                        {
                            for ( int k = 0; k < pathVisualObject.PathItems[j].Points.Length; k++ )
                            {
                                pathVisualObject.PathItems[j].Points[k] = AssemblyStack.ConvertStandardPointToVisualPoint( pathVisualObject.PathItems[j].Points[k], this.page );
                            }
                        }

                        // Rectangle items keep two corners in Points[0] and Points[1]; after
                        // conversion, rotation can swap them, so they are re-sorted into
                        // lower-left and upper-right. Converted (50,10) and (20,40) become (20,10)
                        // and (50,40).
                        if ( pathVisualObject.PathItems[j].Type == PdfPathItemType.Rectangle )
                        {
                            var newLLPoint = new PdfPoint( Math.Min( pathVisualObject.PathItems[j].Points[0].X, pathVisualObject.PathItems[j].Points[1].X ),
                                                Math.Min( pathVisualObject.PathItems[j].Points[0].Y, pathVisualObject.PathItems[j].Points[1].Y ) );

                            var newURPoint = new PdfPoint( Math.Max( pathVisualObject.PathItems[j].Points[0].X, pathVisualObject.PathItems[j].Points[1].X ),
                                                Math.Max( pathVisualObject.PathItems[j].Points[0].Y, pathVisualObject.PathItems[j].Points[1].Y ) );

                            pathVisualObject.PathItems[j].Points[0] = newLLPoint;
                            pathVisualObject.PathItems[j].Points[1] = newURPoint;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the page's images. Unlike the other extractors, each stream is parsed
        /// separately by one FunctionConverter whose context is the page container itself, with
        /// HandleEndParsing called once after the last stream; corners are then converted to visual
        /// coordinates. Returns an empty collection when Contents is not an array.
        /// </summary>
        public PdfVisualImageCollection ExtractImages( bool includeImageData )
        {
            var visualImages = new PdfVisualImageCollection( new List<PdfVisualImage>() );

            var contentsArray = this.page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

            if ( contentsArray != null )
            {
                var parser = new FunctionConverter();

                parser.IncludeImageData = includeImageData;
                parser.Context = this.page.ContentStreamContainer;

                for ( int i = 0; i < contentsArray.Length; i++ )
                {
                    var contents = contentsArray[i] as PdfCosStream;

                    if ( contents != null )
                    {
                        var position = contents.InternalStream.Position;

                        parser.ParseContent( contents.DecodedStream, false, false );
                        contents.InternalStream.Position = position;
                    }
                }

                parser.HandleEndParsing();

                for ( int i = 0; i < parser.Images.Count; i++ )
                {
                    for ( int j = 0; j < parser.Images[i].ImageCorners.Length; j++ )
                    {
                        parser.Images[i].ImageCorners[j] = AssemblyStack.ConvertStandardPointToVisualPoint( parser.Images[i].ImageCorners[j], this.page );
                    }
                }

                visualImages = new PdfVisualImageCollection( parser.Images );
            }

            return visualImages;
        }

        /// <summary>
        /// extracts only content of optional content group with specified name
        /// </summary>
        public PdfPageOptionalContent ExtractOptionalContentGroup( string ocgName )
        {
            // Stays null when Contents is not an array or when the group yields no content, and
            // null is then returned.
            PdfPageOptionalContent ocgContent = null;

            var contentsArray = this.page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

            if ( contentsArray != null )
            {
                // The parser receives the group name and the page container; its OutputStream and
                // Resources supply the content and resources of the new dictionary.
                var parser = new PartitionDesigner();

                parser.OptionalContentGroupName = ocgName;
                parser.Context = this.page.ContentStreamContainer;

                for ( int i = 0; i < contentsArray.Length; i++ )
                {
                    var contents = contentsArray[i] as PdfCosStream;

                    if ( contents != null )
                    {
                        var position = contents.InternalStream.Position;

                        parser.ParseContent( contents.DecodedStream, false, false );
                        contents.InternalStream.Position = position;
                    }
                }

                parser.HandleEndParsing();

                // An empty output means nothing of the group was written, so no page content is
                // built.
                if ( parser.OutputStream.Length > 0 )
                {
                    // Rewound so compression reads the written bytes from the start.
                    parser.OutputStream.Position = 0;

                    PdfCosStream ocgContentsStream = new PdfCosStream();
                    // The output is Flate compressed, and the Filter entry set below tells readers
                    // to decode it.
                    ocgContentsStream.InternalStream = ClientList.CompressFlate( parser.OutputStream );

                    ocgContentsStream[PdfNames.Filter] = PdfNames.FlateDecode;

                    // A page-like dictionary is assembled because PdfPageContent reads Contents,
                    // Resources, MediaBox, CropBox and Rotate from it to compute BBox, Width,
                    // Height and Matrix; the boxes and rotation are taken from the page so the
                    // group keeps the page geometry.
                    var ocgContainer = new PdfCosDictionary();
                    ocgContainer[PdfNames.Contents] = ocgContentsStream;
                    ocgContainer[PdfNames.Resources] = parser.Resources;
                    ocgContainer[PdfNames.MediaBox] = this.page.ContentStreamContainer[PdfNames.MediaBox];
                    ocgContainer[PdfNames.CropBox] = this.page.ContentStreamContainer[PdfNames.CropBox];
                    ocgContainer[PdfNames.Rotate] = this.page.ContentStreamContainer[PdfNames.Rotate];

                    ocgContent = new PdfPageOptionalContent( ocgContainer );
                }
            }

            return ocgContent;
        }

        /// <summary>
        /// Extracts all text fragments form page content.
        /// </summary>
        public PdfTextFragmentCollection ExtractTextFragments()
        {
            return ExtractTextFragments( new PdfContentExtractionContext() );
        }

        /// <summary>
        /// Extracts all text fragments form page content.
        /// </summary>
        /// <param name="context">Extraction context.</param>
        public PdfTextFragmentCollection ExtractTextFragments( PdfContentExtractionContext context )
        {
            if ( context == null )
            {
                throw new ArgumentNullException( "context" );
            }

            // CommandQueue is the parser used for fragment extraction; ExtractText passes the base
            // XmlFile type instead.
            return this.ExtractPageTextFragments<CommandQueue>( context );
        }

        /// <summary>
        /// Shared text pipeline. It points the context's AssistantManager at this page's resources
        /// and encodings, concatenates all decoded streams into one buffer, parses them with a new
        /// ExtractorType, and takes its TextFragments. Glyph corners are then converted using the
        /// crop box, or the media box when no crop box is set, plus the page rotation. The
        /// constraint requires ExtractorType to derive from XmlFile and have a parameterless
        /// constructor.
        /// </summary>
        private PdfTextFragmentCollection ExtractPageTextFragments<ExtractorType>( PdfContentExtractionContext context ) where ExtractorType : XmlFile, new()
        {
            PdfTextFragmentCollection textFragments = new PdfTextFragmentCollection( new List<PdfTextFragment>() );

            var contentsArray = this.page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

            if ( contentsArray != null )
            {
                var parser = new ExtractorType();

                // These writes overwrite earlier values on a shared context, so each call uses
                // this page's resources.
                context.PdfExecutionContext.Resources = this.page.ContentStreamContainer;
                context.PdfExecutionContext.Encodings = this.encodings;

                parser.Context = context.PdfExecutionContext;

                var contentsStream = new PdfBlockStream();

                for ( int i = 0; i < contentsArray.Length; i++ )
                {
                    var contents = contentsArray[i] as PdfCosStream;

                    if ( contents != null )
                    {
                        var position = contents.InternalStream.Position;

                        contents.DecodedStream.WriteTo( contentsStream );
                        contents.InternalStream.Position = position;
                    }
                }

                // Rewound after writing so the parser reads from the first byte.
                contentsStream.Position = 0;
                parser.ParseContent( contentsStream, true, true );

                textFragments = new PdfTextFragmentCollection( parser.TextFragments );

                // Box bounds and rotation are read once here, not per glyph, and reused for every
                // corner.
                PdfStandardRectangle pageBox = this.page.CropBox != null ? this.page.CropBox : this.page.MediaBox;

                var pageRotation = this.page.Rotation;
                var lowerLeftX = pageBox.LLX;
                var lowerLeftY = pageBox.LLY;
                var upperRightX = pageBox.URX;
                var upperRightY = pageBox.URY;

                for ( int i = 0; i < textFragments.Count; i++ )
                {
                    var textFragment = textFragments[i];

                    for ( int j = 0; j < textFragment.Glyphs.Count; j++ )
                    {
                        var glyph = textFragment.Glyphs[j];

                        for ( int k = 0; k < glyph.GlyphCorners.Length; k++ )
                        {
                            AssemblyStack.ConvertStandardPointToVisualPoint( glyph.GlyphCorners[k], lowerLeftX, lowerLeftY, upperRightX, upperRightY, pageRotation );
                        }
                    }

                    // Fragment corners are refreshed from the glyphs after the glyph loop, so the
                    // fragment box follows its glyphs.
                    textFragment.UpdateFragmentCorners();
                }
            }

            return textFragments;
        }

        /// <summary>
        /// Extracts all text from page.
        /// </summary>
        public string ExtractText()
        {
            return ExtractText( new PdfContentExtractionContext() );
        }

        /// <summary>
        /// Extracts all text from page.
        /// </summary>
        /// <param name="context">Extraction context.</param>
        public string ExtractText( PdfContentExtractionContext context )
        {
            // Joins fragment texts in extraction order. A fragment starts a new line (CRLF) when
            // its lower-left Y differs from the previous one by more than FontSize times 0.3;
            // otherwise it gets one space when the gap from the previous fragment's corner 2 to
            // its own corner 0 exceeds TransformedFontSize times 0.14 and its text does not
            // already start with a space. Example: previous ends at x=100, next starts at x=102,
            // transformed size 10: gap 2 exceeds 1.4, so a space is added.
            StringBuilder text = new StringBuilder();

            // XmlFile is used directly here, where ExtractTextFragments uses CommandQueue.
            var textFragments = this.ExtractPageTextFragments<XmlFile>( context );

            for ( int i = 0; i < textFragments.Count; i++ )
            {
                if ( i > 0 )
                {
                    if ( Math.Abs( textFragments[i - 1].FragmentCorners[0].Y - textFragments[i].FragmentCorners[0].Y ) > textFragments[i].FontSize * this.textFragmentLineDistanceMultiplier )
                    {
                        text.Append( "\r\n" ); // if text fragments are on different lines 
                    }
                    else if ( textFragments[i].FragmentCorners[0].X - textFragments[i - 1].FragmentCorners[2].X > textFragments[i].TransformedFontSize * this.textFragmentSpaceDistanceMultiplier )
                    {
                        // An empty fragment still gets the space; a fragment that begins with a
                        // space does not get a second one.
                        if ( textFragments[i].Text.Length == 0 || textFragments[i].Text[0] != ' ' )
                        {
                            text.Append( " " ); // insert space between two consecutive fragments 
                        }
                    }
                }

                text.Append( textFragments[i].Text );
            }

            return text.ToString();
        }

        /// <summary>
        /// Extracts all words from page.
        /// </summary>
        public PdfTextWordCollection ExtractWords()
        {
            return ExtractWords( new PdfContentExtractionContext() );
        }

        /// <summary>
        /// Extracts all words from page.
        /// </summary>
        /// <param name="context">Extraction context.</param>
        public PdfTextWordCollection ExtractWords( PdfContentExtractionContext context )
        {
            // Words are maximal runs of ASCII letters and digits, so "don't" yields "don" and "t",
            // and accented letters split words. Each hit keeps the sub-fragments that cover it.
            PdfTextSearchResultCollection searchResult = this.SearchText( @"[0-9A-Za-z]+", PdfTextSearchOptions.RegExSearch, context );

            List<PdfTextWord> words = new List<PdfTextWord>();

            for ( int i = 0; i < searchResult.Count; i++ )
            {
                PdfTextWord word = new PdfTextWord( searchResult[i].Text );
                word.TextFragments = searchResult[i].TextFragments;
                words.Add( word );
            }

            return new PdfTextWordCollection( words );
        }

        /// <summary>
        /// Extracts content stream operators.
        /// </summary>
        public PdfContentStreamOperatorCollection ExtractContentStreamOperators()
        {
            // PdfPageTransformer applies the page to a MemoryContext, whose Operators list is
            // returned as the result.
            var octx = new MemoryContext();
            
            var pageTransformer = new PdfPageTransformer( this.page );
            pageTransformer.ApplyTransform( octx );

            return octx.Operators;
        }

        /// <summary>
        /// Searches for text on page.
        /// </summary>
        /// <param name="text">Text to search.</param>
        public PdfTextSearchResultCollection SearchText( string text )
        {
            // The default is a plain, case-insensitive search.
            return SearchText( text, PdfTextSearchOptions.CaseInsensitiveSearch );
        }

        /// <summary>
        /// Searches for text on page.
        /// </summary>
        /// <param name="text">Text to search.</param>
        /// <param name="searchOptions">Search options.</param>
        public PdfTextSearchResultCollection SearchText( string text, PdfTextSearchOptions searchOptions )
        {
            return SearchText( text, searchOptions, new PdfContentExtractionContext() );
        }

        /// <summary>
        /// Searches for text on page.
        /// </summary>
        /// <param name="text">Text to search.</param>
        /// <param name="searchOptions">Search options.</param>
        /// <param name="context">Extraction context.</param>
        public PdfTextSearchResultCollection SearchText( string text, PdfTextSearchOptions searchOptions, PdfContentExtractionContext context )
        {
            if ( context == null )
            {
                throw new ArgumentNullException( "context" );
            }

            // Builds the page text from the fragments, finds matches in it, then maps each match
            // offset back to glyphs and returns, for each match, the covering sub-fragments.
            // Spacing follows ExtractText, except that line breaks become single spaces and the
            // gap test uses FontSize.
            List<PdfTextSearchResult> searchResult = new List<PdfTextSearchResult>();

            var pageText = new StringBuilder();

            var textFragments = this.ExtractTextFragments( context );

            // indexArray[i] is the offset in the page text where fragment i starts; the extra slot
            // holds a sentinel after the last fragment.
            int[] indexArray = new int[textFragments.Count + 1];

            int i = 0;

            for ( i = 0; i < textFragments.Count; i++ )
            {
                if ( i > 0 )
                {
                    if ( Math.Abs( textFragments[i - 1].FragmentCorners[0].Y - textFragments[i].FragmentCorners[0].Y ) > textFragments[i].FontSize * this.textFragmentLineDistanceMultiplier )
                    {
                        pageText.Append( " " ); // if text fragments are on different lines 
                    }
                    else if ( textFragments[i].FragmentCorners[0].X - textFragments[i - 1].FragmentCorners[2].X > textFragments[i].FontSize * this.textFragmentSpaceDistanceMultiplier )
                    {
                        if ( textFragments[i].Text.Length == 0 || textFragments[i].Text[0] != ' ' )
                        {
                            pageText.Append( " " ); // insert space between two consecutive fragments 
                        }
                    }
                }

                indexArray[i] = pageText.Length;
                pageText.Append( textFragments[i].Text );
            }

            // The large sentinel stops the scan below after the last fragment. With "Hello" at 0
            // and "World" at 6, indexArray is [0, 6, 999999999]; offset 7 passes 0 and 6, stops at
            // the sentinel with i=2, giving fragment 1, glyph 1.
            indexArray[i] = 999999999;

            string allText = pageText.ToString();

            var matchStringList = new List<string>();
            var matchIndexList = new List<int>();

            FindMatches( allText, text, searchOptions, matchStringList, matchIndexList );

            int match = 0;
            string lowerText = "";

            for ( int j = 0; j < matchStringList.Count; j++ )
            {
                match = matchIndexList[j];
                // From here on, text is the matched string: the regex match value, or the search
                // text, lowered when the search is case-insensitive.
                text = matchStringList[j];
                lowerText = text.ToLower();

                i = 0;
                while ( match >= indexArray[i] ) i++;

                var fragmentIndex = i - 1;

                var charIndex = match - indexArray[fragmentIndex];

                var startFragmentIndex = fragmentIndex;
                var startCharIndex = charIndex;
                var matchPosition = 0;
                List<PdfTextFragment> fragmentList = new List<PdfTextFragment>();

                // Walks glyphs from the start, moving matchPosition past each glyph's lowered text
                // within the lowered match. A glyph may hold several characters, and separator
                // spaces are not glyphs, so IndexOf skips them. Example: page text "hello world",
                // match "llo wo" at offset 2: l, l, o reach position 3 and fragment 0 ends, giving
                // sub-fragment (2,3); W is found at 4 and o at 5, reaching 6, the match length.
                while ( matchPosition < text.Length )
                {
                    var glyphText = textFragments[fragmentIndex].Glyphs[charIndex].Text.ToLower();
                    matchPosition = lowerText.IndexOf( glyphText, matchPosition ) + glyphText.Length;

                    charIndex++;

                    // When a fragment's glyphs run out, the consumed range becomes a sub-fragment
                    // and the walk continues at glyph 0 of the next fragment.
                    if ( charIndex >= textFragments[fragmentIndex].Glyphs.Count )
                    {
                        var newTextFragment = textFragments[fragmentIndex].CreateSubFragment( startCharIndex, charIndex - startCharIndex );
                        fragmentList.Add( newTextFragment );
                        fragmentIndex++;
                        startCharIndex = 0;
                        charIndex = 0;
                    }
                }

                // Adds the partial last fragment; when the match ends exactly at a fragment end,
                // the reset left both indexes at 0 and nothing is added.
                if ( startCharIndex != charIndex )
                {
                    var newTextFragment = textFragments[fragmentIndex].CreateSubFragment( startCharIndex, charIndex - startCharIndex );
                    fragmentList.Add( newTextFragment );
                }

                PdfTextSearchResult searchResultItem = new PdfTextSearchResult( text );
                searchResultItem.TextFragments = new PdfTextFragmentCollection( fragmentList );
                searchResult.Add( searchResultItem );
            }

            return new PdfTextSearchResultCollection( searchResult );
        }

        /// <summary>
        /// Fills two parallel lists with matched strings and their start offsets. Regex mode uses
        /// the pattern as given with default options, so it is case-sensitive whatever the other
        /// flags say, and an invalid pattern throws ArgumentException. Plain mode lowercases both
        /// strings unless CaseSensitiveSearch is set, and the reported strings are then lowercase.
        /// </summary>
        private void FindMatches( string allText, string searchText, PdfTextSearchOptions option, List<string> searchResult, List<int> indexResult )
        {
            if ( ( option & PdfTextSearchOptions.RegExSearch ) == PdfTextSearchOptions.RegExSearch )
            {
                var regEx = new System.Text.RegularExpressions.Regex( searchText );

                var matches = regEx.Matches( allText );

                for ( int i = 0; i < matches.Count; i++ )
                {
                    searchResult.Add( matches[i].Value );
                    indexResult.Add( matches[i].Index );
                }
            }
            else
            {
                if ( ( option & PdfTextSearchOptions.CaseSensitiveSearch ) == 0 )
                {
                    allText = allText.ToLower();
                    searchText = searchText.ToLower();
                }

                // An empty search text is special-cased because IndexOf with an empty string
                // returns the start index, so the loop below would never end.
                var match = searchText == "" ? -1 : allText.IndexOf( searchText );

                while ( match != -1 )
                {
                    var found = true;

                    // Whole-word mode rejects hits bordered by a letter or digit; the text edges
                    // count as borders. For "cat" in "concat cat", the hit at 3 follows 'n' and is
                    // dropped, while the hit at 7 is kept.
                    if ( ( option & PdfTextSearchOptions.WholeWordSearch ) == PdfTextSearchOptions.WholeWordSearch )
                    {
                        if ( match > 0 )
                            found = found && !char.IsLetterOrDigit( allText[match - 1] );

                        if ( match + searchText.Length < allText.Length )
                            found = found && !char.IsLetterOrDigit( allText[match + searchText.Length] );
                    }

                    if ( found )
                    {
                        searchResult.Add( searchText );
                        indexResult.Add( match );
                    }

                    // The next search starts after the whole hit, so matches never overlap: "aa"
                    // in "aaa" is found once, at 0.
                    match = allText.IndexOf( searchText, match + searchText.Length );
                }
            }
        }

        #endregion
    }
}
