/*
 * Turns a page-like dictionary (Contents, Resources, MediaBox, CropBox, Rotate) into a form
 * XObject that draws that content upright at the origin. The constructor stamps a unique Name and
 * then InitializeContentStream fills the form stream: it merges or reuses the content streams,
 * attaches resources, and derives Width, Height, BBox and Matrix from the crop box and rotation.
 * The Width and Height properties read back the entries stored there.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents the page content in PDF page.
    /// </summary>
    public class PdfPageContent : PdfFormXObject
    {
        #region Constructors

        /// <summary>
        /// Every instance gets a new GUID in "N" format, uppercased, so no two page contents share
        /// a Name.
        /// </summary>
        internal PdfPageContent( PdfCosDictionary parameters )
            : base( new PdfCosStream() )
        {
            // initialize content stream

            string contentStreamName = Guid.NewGuid().ToString( "N" ).ToUpper();

            this.ContentStreamContainer[PdfNames.Subtype] = PdfNames.Form;
            this.ContentStreamContainer[PdfNames.Name] = new PdfCosName( "/PC " + contentStreamName );

            this.InitializeContentStream( parameters );
        }

        #endregion

        #region Methods

        private void InitializeContentStream( PdfCosDictionary parameters )
        {
            PdfCosArray contentsArray = null;

            // Contents may be one stream, an array of streams, or absent; all three are normalized
            // to an array, with absent giving an empty array.
            var contentStream = parameters[PdfNames.Contents] as PdfCosStream;

            if ( contentStream == null )
            {
                contentsArray = parameters[PdfNames.Contents] as PdfCosArray;

                if ( contentsArray == null )
                    contentsArray = new PdfCosArray();
            }
            else
            {
                contentsArray = new PdfCosArray();
                contentsArray.Add( contentStream );
            }

            var mediaBox = parameters[PdfNames.MediaBox] as PdfCosArray;

            var cropBox = parameters[PdfNames.CropBox] as PdfCosArray;

            // At least one of CropBox or MediaBox must be an array, because four numbers are read
            // from it below.
            if ( cropBox == null )
            {
                // crop box is not defined - use media box 
                cropBox = mediaBox;
            }

            var contentsStream = this.ContentStreamContainer as PdfCosStream;

            // initialize contents stream
            contentsStream[PdfNames.Type] = PdfNames.XObject;
            contentsStream[PdfNames.Subtype] = PdfNames.Form;
            contentsStream[PdfNames.BBox] = cropBox;

            // Any count other than one, including zero, builds a new stream. Decoded streams are
            // joined with a space so tokens at stream ends don't merge: "Tj" and "BT" become "Tj
            // BT", not "TjBT". The result is Flate compressed and the Filter entry is set to
            // match.
            if ( contentsArray.Length != 1 ) // create cached contents stream
            {
                contentsStream.InternalStream = new PdfBlockStream();

                for ( int i = 0; i < contentsArray.Length; i++ )
                {
                    contentStream = contentsArray[i] as PdfCosStream;

                    // Every array element is treated as a stream here.
                    contentStream.DecodedStream.WriteTo( contentsStream.InternalStream );

                    contentsStream.InternalStream.WriteByte( (byte)( ' ' ) ); // add a whitespace
                }

                contentsStream.InternalStream = ClientList.CompressFlate( contentsStream.InternalStream );

                contentsStream[PdfNames.Filter] = PdfNames.FlateDecode;
            }
            else // single stream
            {
                // A single stream is reused without decoding: its raw bytes are shared and its
                // Filter is copied so readers decode them the same way.
                contentsStream.InternalStream = ( contentsArray[0] as PdfCosStream ).InternalStream;
                contentsStream[PdfNames.Filter] = ( contentsArray[0] as PdfCosStream )[PdfNames.Filter];
            }

            var resourcesDictionary = parameters[PdfNames.Resources] as PdfCosDictionary;

            // Resources are attached only when the entry is a dictionary; otherwise the form has
            // none.
            if ( resourcesDictionary != null )
                contentsStream[PdfNames.Resources] = resourcesDictionary;

            var cropBoxLLX = cropBox.GetElementAsNumber( 0 );
            var cropBoxLLY = cropBox.GetElementAsNumber( 1 );
            var cropBoxURX = cropBox.GetElementAsNumber( 2 );
            var cropBoxURY = cropBox.GetElementAsNumber( 3 );

            double[] cropBoxCorners = { cropBoxLLX, cropBoxLLY, cropBoxURX, cropBoxURY };
            double[] formXObjectMatrix = null;

            // adjust cropbox according to page rotation and set resulting cropbox size and matrix

            var rotate = parameters.GetIntegerOrDefault( PdfNames.Rotate, 0 );

            // Width and Height swap for 90 and 270. The matrix moves the crop box to the origin
            // and undoes the rotation. For crop box [0 0 612 792] at 90: Width 792, Height 612,
            // Matrix [0 -1 1 0 0 612] maps (x,y) to (y, 612-x), so (0,0) goes to (0,612) and
            // (612,792) to (792,0). Any other value matches no case: formXObjectMatrix stays null
            // and no Width or Height is stored, so those properties return 0.
            switch ( rotate )
            {
                case 0:
                    {
                        cropBoxCorners = new double[] { cropBoxLLX, cropBoxLLY, cropBoxURX, cropBoxURY };

                        contentsStream[PdfNames.Width] = new PdfCosNumber( Math.Abs( cropBoxURX - cropBoxLLX ) );
                        contentsStream[PdfNames.Height] = new PdfCosNumber( Math.Abs( cropBoxURY - cropBoxLLY ) );

                        // At 0 the box is only shifted: crop box [10 20 110 220] maps (10,20) to
                        // (0,0) and gives Width 100, Height 200.
                        formXObjectMatrix = new double[] { 1, 0, 0, 1, -cropBoxLLX, -cropBoxLLY };
                        break;
                    }
                case 90:
                    {
                        contentsStream[PdfNames.Width] = new PdfCosNumber( Math.Abs( cropBoxURY - cropBoxLLY ) );
                        contentsStream[PdfNames.Height] = new PdfCosNumber( Math.Abs( cropBoxURX - cropBoxLLX ) );

                        formXObjectMatrix = new double[] { 0, -1, 1, 0, -cropBoxLLY, cropBoxURX };
                        break;
                    }
                case 180:
                    {
                        contentsStream[PdfNames.Width] = new PdfCosNumber( Math.Abs( cropBoxURX - cropBoxLLX ) );
                        contentsStream[PdfNames.Height] = new PdfCosNumber( Math.Abs( cropBoxURY - cropBoxLLY ) );

                        // Maps (x,y) to (URX-x, URY-y), turning content upside down.
                        formXObjectMatrix = new double[] { -1, 0, 0, -1, cropBoxURX, cropBoxURY };
                        break;
                    }
                case 270:
                case -90:
                    {
                        contentsStream[PdfNames.Width] = new PdfCosNumber( Math.Abs( cropBoxURY - cropBoxLLY ) );
                        contentsStream[PdfNames.Height] = new PdfCosNumber( Math.Abs( cropBoxURX - cropBoxLLX ) );

                        // Maps (x,y) to (URY-y, x-LLX), the opposite turn of the 90 case.
                        formXObjectMatrix = new double[] { 0, 1, -1, 0, cropBoxURY, -cropBoxLLX };
                        break;
                    }
            }

            // BBox stays in the form's own coordinates, which are the crop box values; the Matrix,
            // not the box, accounts for the shift and rotation.
            contentsStream[PdfNames.BBox] = new PdfCosArray( cropBoxCorners );
            contentsStream[PdfNames.Matrix] = new PdfCosArray( formXObjectMatrix );
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets width of the page content.
        /// </summary>
        public override double Width
        {
            get
            {
                // Reads the stored Width entry, returning 0.0 when none was set.
                return this.contentStreamContainer.GetNumberOrDefault( PdfNames.Width, 0.0 );
            }
        }

        /// <summary>
        /// Gets height of the page content.
        /// </summary>
        public override double Height
        {
            get
            {
                // Reads the stored Height entry, returning 0.0 when none was set.
                return this.contentStreamContainer.GetNumberOrDefault( PdfNames.Height, 0.0 );
            }
        }

        #endregion
    }
}
