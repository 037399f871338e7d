/*
 * Wraps a rich media annotation whose content and settings dictionaries are held in helper
 * objects, each registered in the annotation dictionary when it is created. A placeholder form is
 * stored under MK/I. While the appearance counts as standard, BuildAppearance stretches that form
 * over the annotation's size. A parsed annotation that already has an appearance is treated as
 * non-standard and only gets its rotation matrix refreshed. Setting Placeholder switches back to
 * the standard appearance. FlashPayload builds the first asset and points the configuration
 * instance at that asset's file specification, and FlashFile then renames the asset.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Colors;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents rich media annotation in PDF document.
    /// </summary>
    public class PdfRichMediaAnnotation : PdfAnnotation
    {
        /// <summary>
        /// May stay null for a parsed annotation without RichMediaSettings. The activation setters
        /// create it on demand.
        /// </summary>
        RichMediaSettingsResource mediaSettings;
        PdfRichMediaContent mediaContent;
        /// <summary>
        /// Mirrors MK/I. It is read back by the parsing constructor and drawn by BuildAppearance.
        /// </summary>
        PdfFormXObject placeholder;

        /// <summary>
        /// Create new rich media annotation.
        /// </summary>
        public PdfRichMediaAnnotation()
        {
            // A new annotation gets empty content and settings objects right away, and their
            // dictionaries are stored in the annotation.
            AddPackage[PdfNames.Subtype] = PdfNames.RichMedia;
            annotationType = PdfAnnotationType.RichMedia;

            mediaContent = new PdfRichMediaContent();
            AddPackage[PdfNames.RichMediaContent] = mediaContent.CosDictionary;

            mediaSettings = new RichMediaSettingsResource();
            AddPackage[PdfNames.RichMediaSettings] = mediaSettings.CosDictionary;

        }

        internal PdfRichMediaAnnotation(PdfCosDictionary optionsSet) :
            base(optionsSet)
        {
            annotationType = PdfAnnotationType.RichMedia;

            PdfCosDictionary richMediaSettings = AddPackage[PdfNames.RichMediaSettings] as PdfCosDictionary;
            if (richMediaSettings != null)
            {
                mediaSettings = new RichMediaSettingsResource(richMediaSettings);
            }

            PdfCosDictionary richMediaContent = AddPackage[PdfNames.RichMediaContent] as PdfCosDictionary;
            if (richMediaContent != null)
            {
                mediaContent = new PdfRichMediaContent(richMediaContent);
            }

            PdfCosDictionary mk = AddPackage[PdfNames.MK] as PdfCosDictionary;
            if (mk != null)
            {
                PdfCosStream i = mk[PdfNames.I] as PdfCosStream;
                if (i != null)
                {
                    placeholder = new PdfFormXObject(i);
                }
            }

            //set not standard appearance
            if (appearance != null)
                isStandardAppearance = false;
        }

        /// <summary>
        /// Gets the instance of the rich media content object of the annotation.
        /// </summary>
        public PdfRichMediaContent RichMediaContent
        {
            get
            {
                return mediaContent;
            }
            internal set
            {
                // Only the field is replaced. The RichMediaContent entry in the annotation
                // dictionary is not changed here.
                mediaContent = value;
            }
        }

        /// <summary>
        /// Gets and sets Flash payload content. For more information see PDF specification 2014.
        /// </summary>
        public byte[] FlashPayload
        {
            get
            {
                byte[] flashPayload = null;
                // Only the first asset is looked at. The result is null unless that asset has
                // embedded files.
                if ((mediaContent != null) && (mediaContent.Assets != null) && (mediaContent.Assets.Count > 0) && (mediaContent.Assets[0].FileSpecification.EmbeddedFiles != null))
                {
                    flashPayload = mediaContent.Assets[0].FileSpecification.EmbeddedFiles.EmbeddedFile.Data;
                }
                return flashPayload;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(PdfResources.GetString("PropertyNotSet"), PdfResources.GetString("RichMediaFlashPayloadNull"));
                }
                // Content created here is also stored in the annotation dictionary, as the
                // constructor does for new annotations.
                if (mediaContent == null)
                {
                    mediaContent = new PdfRichMediaContent();
                    AddPackage[PdfNames.RichMediaContent] = mediaContent.CosDictionary;
                }

                PdfRichMediaAsset asset = new PdfRichMediaAsset("Flash", value);

                // With no assets a new collection holds the payload. Otherwise only the first
                // asset is replaced and any further assets are kept.
                if ((mediaContent.Assets == null) || (mediaContent.Assets.Count == 0))
                {
                    mediaContent.Assets = new PdfRichMediaAssetCollection();
                    mediaContent.Assets.Add(asset);
                }
                else
                {
                    mediaContent.Assets[0] = new PdfRichMediaAsset("Flash", value);
                }

                // The configuration and its instance are created only when missing, so existing
                // configuration objects are reused.
                if (mediaContent.Configuration == null)
                {
                    mediaContent.Configuration = new IconSettings();
                }

                if (mediaContent.Configuration.Instance == null)
                {
                    mediaContent.Configuration.Instance = new StubDesigner();
                }

                // Points the configuration instance at the first asset's file specification, so it
                // references the payload just set.
                mediaContent.Configuration.Instance.Asset = mediaContent.Assets[0].FileSpecification;
            }
        }

        /// <summary>
        /// Indicates video activation.
        /// </summary>
        public PdfRichMediaActivationCondition ActivationCondition
        {
            get
            {
                // Without a settings object the condition reads as explicit activation.
                PdfRichMediaActivationCondition condition = PdfRichMediaActivationCondition.ExplicitActivation;
                if (mediaSettings != null)
                {
                    condition = mediaSettings.ActivationCondition;
                }

                return condition;
            }
            set
            {
                // Setting the value the getter already returns does nothing. For example,
                // assigning explicit activation when there are no settings creates no settings
                // dictionary.
                if (ActivationCondition != value)
                {
                    if (mediaSettings == null)
                    {
                        mediaSettings = new RichMediaSettingsResource();
                        AddPackage[PdfNames.RichMediaSettings] = mediaSettings.CosDictionary;
                    }

                    mediaSettings.ActivationCondition = value;
                }
            }
        }

        /// <summary>
        /// Indicates video deactivation.
        /// </summary>
        public PdfRichMediaDeactivationCondition DeactivationCondition
        {
            get
            {
                // Without a settings object the condition reads as explicit deactivation, and the
                // setter below follows the same no-op rule as the activation setter.
                PdfRichMediaDeactivationCondition condition = PdfRichMediaDeactivationCondition.ExplicitDeactivation;
                if (mediaSettings != null)
                {
                    condition = mediaSettings.DeactivationCondition;
                }

                return condition;
            }
            set
            {
                if (DeactivationCondition != value)
                {
                    if (mediaSettings == null)
                    {
                        mediaSettings = new RichMediaSettingsResource();
                        AddPackage[PdfNames.RichMediaSettings] = mediaSettings.CosDictionary;
                    }

                    mediaSettings.DeactivationCondition = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets placeholder for rich media annotation.
        /// </summary>
        public PdfFormXObject Placeholder
        {
            get
            {
                return placeholder;
            }
            set
            {
                if (placeholder != value)
                {
                    placeholder = value;

                    if (placeholder != null)
                    {
                        // MK is created only when the placeholder is set and MK does not exist
                        // yet.
                        PdfCosDictionary mk = AddPackage[PdfNames.MK] as PdfCosDictionary;

                        if (mk == null)
                        {
                            mk = new PdfCosDictionary();
                            AddPackage[PdfNames.MK] = mk;
                        }

                        mk[PdfNames.I] = placeholder.ContentStreamContainer;

                    }
                    else
                    {
                        PdfCosDictionary mk = AddPackage[PdfNames.MK] as PdfCosDictionary;
                        if (mk != null)
                        {
                            mk[PdfNames.I] = null;
                            if (mk.Count == 0)
                            {
                                AddPackage[PdfNames.MK] = null;
                            }
                        }
                    }

                    // Any placeholder change makes the appearance standard again, so the rebuild
                    // replaces a parsed custom appearance with one drawn from the placeholder, or
                    // with none.
                    isStandardAppearance = true;
                    BuildAppearance();

                }
            }
        }

        internal override void BuildAppearance()
        {
            if (isStandardAppearance)
            {
                //set normal appearance based on placeholder
                if (placeholder != null)
                {
                    double width = 0;
                    double height = 0;

                    // The appearance size comes from Rectangle first, then VisualRectangle, and
                    // is 0 by 0 when both are null.
                    if (Rectangle != null)
                    {
                        width = Rectangle.Width;
                        height = Rectangle.Height;
                    }
                    else if (VisualRectangle != null)
                    {
                        width = VisualRectangle.Width;
                        height = VisualRectangle.Height;
                    }

                    // The placeholder is drawn stretched over the full appearance size, whatever
                    // the form's own proportions.
                    PdfAnnotationAppearance temp = new PdfAnnotationAppearance(width, height);

                    temp.Graphics.DrawFormXObject(placeholder, 0, 0, temp.Width, temp.Height);
                    NormalAppearance = temp;
                }
                else
                    NormalAppearance = null;

            }
            else
            {
                // For a non-standard appearance the content is left as it is. Only its Matrix is
                // refreshed so that the current rotation applies.
                PdfCosArray affinMatrix = GetRotationMatrix();
                appearance.ContentStreamContainer[PdfNames.Matrix] = affinMatrix;
            }
        }

        /// <summary>
        /// Gets and sets Flash file path.
        /// </summary>
        public string FlashFile
        {
            get
            {
                string name = "";
                // Returns an empty string, not null, unless the first asset has a file
                // specification with embedded files.
                if ((mediaContent != null) && (mediaContent.Assets != null) && (mediaContent.Assets.Count > 0) && (mediaContent.Assets[0].FileSpecification != null) && (mediaContent.Assets[0].FileSpecification.EmbeddedFiles!=null))
                {
                    name = mediaContent.Assets[0].FileSpecification.FileName;
                }

                return name;
            }
            set
            {
                // A null or empty name is rejected.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(PdfResources.GetString("PropertyNotSet"), PdfResources.GetString("FlashFileNameNotSet"));
                }

                // Requires an existing first asset, so FlashPayload has to be set before
                // FlashFile. The name is copied both to the file specification and to the asset
                // name.
                mediaContent.Assets[0].FileSpecification.FileName = value;
                mediaContent.Assets[0].AssetName = value;
            }
        }
    }
}
