/*
 * Models a screen annotation that plays a movie through a rendition action stored in A. A
 * placeholder form stored under MK/I supplies the normal appearance. A new annotation builds the
 * whole nested action chain, so the movie properties can read and write the embedded file, MIME
 * type, file name, duration and controls flag. A loaded annotation wraps an existing A dictionary
 * if there is one. Otherwise renditionActionCache stays null, the movie getters return defaults
 * and the setters do nothing. BuildAppearance either redraws from the placeholder or, for an
 * appearance kept from the file, only refreshes its Matrix.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents PDF Screen annotation (PDF 1.5).
    /// </summary>
    public class PdfScreenAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Null when a loaded annotation had no A dictionary; every movie accessor checks it before
        /// walking the nested chain.
        /// </summary>
        private WindowToken renditionActionCache;
        /// <summary>
        /// Mirrors the form stored under MK/I, and is drawn into the normal appearance when the
        /// standard appearance is in use.
        /// </summary>
        private PdfFormXObject placeholderCache;

        public PdfScreenAnnotation()
        {
            this.CosDictionary[PdfNames.Subtype] = PdfNames.Screen;
            annotationType = PdfAnnotationType.Screen;
            // Builds the whole chain down to the embedded file, so the accessors can reach
            // EmbeddedFile without further null checks. The back-reference ties the action to this
            // annotation.
            renditionActionCache = new WindowToken();
            renditionActionCache.ScreenAnnotation = this;
            renditionActionCache.ListResource = new MethodSerializer();
            renditionActionCache.ListResource.Clip = new Toolbox();
            renditionActionCache.ListResource.Clip.Data = new PdfCosFileSpecification();
            renditionActionCache.ListResource.Clip.Data.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
            renditionActionCache.ListResource.Clip.Data.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();
            // A holds the action's own dictionary, so changes made through renditionActionCache
            // appear in the annotation's A entry.
            this.CosDictionary[PdfNames.A] = renditionActionCache.CosDictionary;
        }

        internal PdfScreenAnnotation(PdfCosDictionary optionsSet)
            : base(optionsSet)
        {
            annotationType = PdfAnnotationType.Screen;
            // A missing A entry, or one that is not a dictionary, leaves renditionActionCache
            // null.
            PdfCosDictionary dictionary = optionsSet[PdfNames.A] as PdfCosDictionary;
            if (dictionary != null)
            {
                renditionActionCache = new WindowToken(dictionary);
                renditionActionCache.ScreenAnnotation = this;
            }

            PdfCosDictionary mk = optionsSet[PdfNames.MK] as PdfCosDictionary;
            if (mk != null)
            {
                // A placeholder is loaded only when MK/I is a stream.
                PdfCosStream streamContainer = mk[PdfNames.I] as PdfCosStream;
                if (streamContainer != null)
                {
                    placeholderCache = new PdfFormXObject(streamContainer);
                }
            }

            // An appearance already present in the file is kept, so BuildAppearance only adjusts
            // its matrix instead of redrawing it.
            if (this.appearance != null)
            {
                this.isStandardAppearance = false;
            }
        }

        /// <summary>
        /// Gets or sets the emphasis string that shall be presented to describe the movie.
        /// </summary>
        public string Title
        {
            get
            {
                // A missing T entry reads as an empty string.
                return this.CosDictionary.GetStringOrDefault("/T", "");
            }
            set
            {
                // Null clears the T entry, so the getter then returns an empty string.
                if (value != null)
                {
                    this.CosDictionary[PdfNames.T] = new PdfCosString(value);
                }
                else
                {
                    this.CosDictionary[PdfNames.T] = null;                        
                }
            }
        }

        /// <summary>
        /// Gets or sets an embedded movie file data.
        /// </summary>
        public byte[] MoviePayload
        {
            get
            {
                byte[] payload = null;
                if (this.renditionActionCache != null)
                {
                    payload = this.renditionActionCache.ListResource.Clip.Data.EmbeddedFiles.EmbeddedFile.Data;
                }

                return payload;
            }
            set
            {
                // Null is rejected, while an annotation without an action accepts the value and
                // drops it silently.
                if (value == null)
                    throw new ArgumentNullException("value", "Moive payload can not be null.");

                if (this.renditionActionCache != null)
                {
                    this.renditionActionCache.ListResource.Clip.Data.EmbeddedFiles.EmbeddedFile.Data = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets MIME type of the movie data.
        /// </summary>
        public string MimeType
        {
            get
            {
                string mimeType = null;
                if (this.renditionActionCache != null)
                {
                    mimeType = this.renditionActionCache.ListResource.Clip.Data.EmbeddedFiles.EmbeddedFile.MimeType;
                }

                return mimeType;
            }
            set
            {
                // The same value goes to both the clip's content type and the embedded file's MIME
                // type so the two stay in step.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value", "Mime-type must be specified. It can not be null or empty string.");

                if (this.renditionActionCache != null)
                {
                    this.renditionActionCache.ListResource.Clip.ContentType = value;
                    this.renditionActionCache.ListResource.Clip.Data.EmbeddedFiles.EmbeddedFile.MimeType = value;                       
                }
            }
        }

        /// <summary>
        /// Gets or sets an annotation's placeholder appearence stream.
        /// This appearance is used to draw annotation when media play back is not present.
        /// </summary>
        public PdfFormXObject Placeholder
        {
            get
            {
                return this.placeholderCache;
            }
            set
            {
                // Assigning the same instance again is a no-op and causes no rebuild.
                if (object.ReferenceEquals(this.placeholderCache, value) == false)
                {
                    this.placeholderCache = value;

                    if (this.placeholderCache != null)
                    {
                        PdfCosDictionary mk = this.CosDictionary[PdfNames.MK] as PdfCosDictionary;
                        if (mk == null)
                        {
                            mk = new PdfCosDictionary();
                            this.CosDictionary[PdfNames.MK] = mk;
                        }

                        mk[PdfNames.I] = this.placeholderCache.ContentStreamContainer;
                    }
                    else
                    {
                        PdfCosDictionary mk = this.CosDictionary[PdfNames.MK] as PdfCosDictionary;
                        if (mk != null)
                        {
                            mk[PdfNames.I] = null;
                            if (mk.Count == 0)
                            {
                                this.CosDictionary[PdfNames.MK] = null;
                            }
                        }
                    }

                    // Any placeholder change switches back to the standard appearance. A loaded
                    // appearance is then replaced by one drawn from the placeholder, or cleared
                    // when the placeholder is null.
                    this.isStandardAppearance = true;
                    this.BuildAppearance();
                    
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a flag specifying whether the media player's controller user interface 
        /// should be displayed on playback of an movie.
        /// </summary>
        public bool ShowMoviePlayerUserInterface
        {
            get
            {
                // Reads as false when there is no action, and the setter is then ignored.
                bool showUserInterface = false;
                if (this.renditionActionCache != null)
                {
                    showUserInterface = this.renditionActionCache.ListResource.ShowControls;
                }

                return showUserInterface;
            }
            set
            {
                if (this.renditionActionCache != null)
                {
                    this.renditionActionCache.ListResource.ShowControls = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a movie play-back duration in seconds. If duration is negative,
        /// the duration of the movie shall be used. If the duration is 0, the movie
        /// shall be stopped, closed, and all external resources released.
        /// </summary>
        public double Duration
        {
            get
            {
                // Defaults to -1 without an action, which the documented rule treats as using the
                // movie's own duration.
                double duration = -1.0;
                if (this.renditionActionCache != null)
                {
                    duration = this.renditionActionCache.ListResource.Duration;
                }

                return duration;
            }
            set
            {
                if (this.renditionActionCache != null)
                {
                    this.renditionActionCache.ListResource.Duration = value;
                }                
            }
        }

        internal override void BuildAppearance()
        {
            // On the standard path, the appearance is fully regenerated from the placeholder.
            if (this.isStandardAppearance == true)
            {
                if (this.placeholderCache != null)
                {
                    double width = 0;
                    double height = 0;

                    // The size comes from Rectangle, otherwise from VisualRectangle, otherwise 0
                    // by 0.
                    if (this.Rectangle != null)
                    {
                        width = this.Rectangle.Width;
                        height = this.Rectangle.Height;
                    }
                    else if (this.VisualRectangle != null)
                    {
                        width = this.VisualRectangle.Width;
                        height = VisualRectangle.Height;
                    }

                    PdfAnnotationAppearance appearanceFormXObject = new PdfAnnotationAppearance(width, height);
                    // The placeholder is stretched to fill the whole appearance area.
                    appearanceFormXObject.Graphics.DrawFormXObject(this.placeholderCache, 0, 0, appearanceFormXObject.Width, appearanceFormXObject.Height);
                    this.NormalAppearance = appearanceFormXObject;
                }
                else
                {
                    // With no placeholder, the normal appearance is cleared.
                    this.NormalAppearance = null;
                }

                return;
            }

            // A kept appearance is not redrawn; only its Matrix is updated from the current
            // rotation.
            PdfCosArray matrix = this.GetRotationMatrix();
            this.appearance.ContentStreamContainer[PdfNames.Matrix] = matrix;
        }

        /// <summary>
        /// Gets or sets fully qualified to the Media Clip movie file name.
        /// </summary>
        public string MovieFile
        {
            get
            {
                // Reads as an empty string when there is no action.
                string movieFileName = "";
                if (this.renditionActionCache != null)
                {
                    movieFileName = this.renditionActionCache.ListResource.Clip.Data.FileName;
                }

                return movieFileName;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value", "Movie file name must be specified. It can not be null or empty string.");

                if (this.renditionActionCache != null)
                {
                    // The same name is written to the clip data's file name, the rendition's name
                    // and the clip's name.
                    string fullFileName = value;

                    this.renditionActionCache.ListResource.Clip.Data.FileName = fullFileName;
                    this.renditionActionCache.ListResource.Name = fullFileName;
                    this.renditionActionCache.ListResource.Clip.Name = fullFileName;                            
                }
            }
        }       
    }    
}
