/*
 * Checks a PDF document's object tree against a set of PDF/A rules and, if none fail, sets the
 * chosen PDF/A level in its XMP metadata and saves it to a stream. Save creates a new formatter
 * and runs the catalog pass. That pass runs the catalog checks, then reads the output intents to
 * set the RGB and CMYK profile flags, then walks each page's annotations, resources and content
 * streams. Every failed rule is added to one shared list rather than thrown, so a single pass
 * collects all problems and they are thrown together. Resource checks recurse through XObjects and
 * patterns, and a stack of open resource dictionaries stops self-referencing loops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Exceptions;

namespace Mivoza.Pdf.Standards
{
    /// <summary>
    /// This class can be used to validate and save documents in PDF/A format.
    /// </summary>
    public class PdfAFormatter
    {
        #region Fields

        /// <summary>
        /// Every rule violation found so far, in discovery order. Checks add to this list instead
        /// of throwing, so Save can report all of them at once; Save throws when it holds one or
        /// more entries.
        /// </summary>
        private List<PdfAException> _options;
        /// <summary>
        /// Stack of the resource dictionaries now being checked, innermost last, pushed and popped
        /// by CheckResources. Entries are compared by reference. A dictionary reached again from
        /// inside its own check is skipped. The same dictionary reached from two separate branches
        /// is checked each time.
        /// </summary>
        private List<PdfCosDictionary> _openResources;
        /// <summary>
        /// Set by CheckOutputProfiles when a GTS_PDFA1 output intent's profile declares 4 colour
        /// components. It stays false until then, so any CMYK check that runs earlier would always
        /// fail.
        /// </summary>
        private bool _hasOutputCMYKProfile;
        /// <summary>
        /// Set by CheckOutputProfiles when a GTS_PDFA1 output intent's profile declares 3 colour
        /// components. It is read by the page content, colour space, shading and annotation colour
        /// checks.
        /// </summary>
        private bool _hasOutputRGBProfile;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes new instance of this class with default settings.
        /// </summary>
        private PdfAFormatter()
        {
            // Save builds a new formatter for each call, so the error list, resource stack and
            // profile flags never carry over from one document to the next.
            _options = new List<PdfAException>();
            _openResources = new List<PdfCosDictionary>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validates specified PDF/A document and saves it into specified stream.
        /// </summary>
        /// <param name="document">Document to validate and convert.</param>
        /// <param name="stream">Stream to save PDF/A document.</param>
        /// <param name="format">Format to convert the document.</param>
        public static void Save(PdfFixedDocument document, Stream stream, PdfAFormat format)
        {
            // A fresh instance ensures the error list is empty and both profile flags are false
            // before validation starts.
            var formatter = new PdfAFormatter();
            // The checks read the raw COS dictionaries, not the high-level document model. The
            // format argument plays no part in them, so every PDF/A level is validated by the same
            // rules.
            formatter.ProcessDocumentCatalog(document.CosDictionary);
            // Only a clean run may save. For example, a document with embedded files and no
            // metadata stream leaves two entries here, and both are carried by the exception.
            if (formatter._options.Count > 0)
            {
                throw new PdfAAggregateException(PdfAError.InvalidPdfADocument, "PDF/A document contain one or more errors.", formatter._options);
            }
            // Validation runs first and must pass before metadata settings change or anything is
            // written. A document with errors therefore leaves the stream untouched. The metadata
            // then names the level chosen.
            document.XmpMetadata.PdfALevel = format;
            document.Save(stream);
        }

        /// <summary>
        /// The order of the calls matters. Catalog-wide checks come first, then CheckOutputProfiles
        /// sets the profile flags, and only then are the pages walked, because the page, annotation
        /// and resource colour checks read those flags.
        /// </summary>
        private void ProcessDocumentCatalog(PdfCosDictionary catalog)
        {
            CheckNames(catalog);
            CheckOCProperties(catalog);
            CheckOpenAction(catalog);
            CheckMetadata(catalog);
            CheckAcroForm(catalog);
            // Must run before ProcessDocumentPages. Otherwise both profile flags are still false
            // and every RGB or CMYK use on a page is reported as lacking a matching profile.
            CheckOutputProfiles(catalog);
            ProcessDocumentPages(catalog);
        }

        /// <summary>
        /// Reports attachments only when the catalog's Names entry is a dictionary whose
        /// EmbeddedFiles entry is also a dictionary. A value of any other type is passed over.
        /// </summary>
        private void CheckNames(PdfCosDictionary catalog)
        {
            var names = catalog[PdfNames.Names] as PdfCosDictionary;
            if (names != null)
            {
                var embeddedFiles = names[PdfNames.EmbeddedFiles] as PdfCosDictionary;
                if (embeddedFiles != null)
                {
                    _options.Add(new PdfAException(PdfAError.DocumentAttachmentsAreNotAllowed, "Document catalog contains embedded files."));
                }
            }
        }

        /// <summary>
        /// The mere presence of an OCProperties dictionary is an error; its contents are not
        /// inspected.
        /// </summary>
        private void CheckOCProperties(PdfCosDictionary catalog)
        {
            var ocProperties = catalog[PdfNames.OCProperties] as PdfCosDictionary;
            if (ocProperties != null)
            {
                _options.Add(new PdfAException(PdfAError.OptionalContentIsNotAllowed, "Document catalog contains optional content properties."));
            }
        }

        /// <summary>
        /// Any catalog AA dictionary is reported, whatever it holds. OpenAction is examined only
        /// when it is a dictionary, so an OpenAction of any other type is not checked.
        /// </summary>
        private void CheckOpenAction(PdfCosDictionary catalog)
        {
            var additionalActions = catalog[PdfNames.AA] as PdfCosDictionary;
            if (additionalActions != null)
            {
                _options.Add(new PdfAException(PdfAError.DocumentAdditionalActionsAreNotAllowed, "Document catalog contains one or more additional actions."));
            }

            var openAction = catalog[PdfNames.OpenAction] as PdfCosDictionary;
            if (openAction != null)
            {
                // The action type comes from /S with an empty default. The result is matched
                // against the shared restricted list that is also used for annotation actions.
                var subType = openAction.GetStringOrDefault("/S", "");
                if (ContainsRestrictedAction(subType))
                {
                    // PDF/A-1: 6.8.2: Launch and sound actions - Documents shall not include launch actions [PDF32000-1, 12.6.4.5] or sound actions [PDF32000-1, 12.6.4.9]
                    // PDF/A-2: 6.10.2: Launch and sound actions - Documents shall not include launch actions [PDF32000-1, 12.6.4.5], sound actions [PDF32000-1, 12.6.4.9], or movie actions [PDF32000-1, 12.6.4.12]
                    _options.Add(new PdfAException(PdfAError.DocumentOpenActionTypeIsNotAllowed, "Document catalog contains open action of restricted type."));
                }
            }
        }

        private void CheckMetadata(PdfCosDictionary catalog)
        {
            // Metadata counts only when it is a stream. A missing entry, or one of another type,
            // produces the same missing-metadata error.
            var metadata = catalog[PdfNames.Metadata] as PdfCosStream;
            if (metadata == null)
            {
                _options.Add(new PdfAException(PdfAError.DocumentMetadataIsMissing, "Document catalog does not contain metadata."));
            }
        }

        private void CheckAcroForm(PdfCosDictionary catalog)
        {
            var acroForm = catalog[PdfNames.AcroForm] as PdfCosDictionary;
            if (acroForm != null)
            {
                // The key is read as a boolean that defaults to false. An explicit false passes;
                // only a true value is reported.
                var needAppearances = acroForm.GetKeyValueAsBool(PdfNames.NeedAppearances, false);
                if (needAppearances)
                {
                    // PDF/A-1: 6.5.3: Form fields - The document’s interactive form dictionary, if present, shall not include the NeedAppearances key.
                    // PDF/A-2: 6.9.3: Form fields - The document’s interactive form dictionary, if present, shall not include the NeedAppearances key.
                    _options.Add(new PdfAException(PdfAError.DocumentAcroFormNeedAppearancesKeyIsNotAllowed, "AcroForm dictionary contains an entry for NeedAppearances."));
                }
            }
        }

        private void CheckOutputProfiles(PdfCosDictionary catalog)
        {
            // Every entry of the array is scanned, so the flags accumulate. Intents whose profiles
            // have N=3 and N=4 set both flags. Entries that are not dictionaries, or whose subtype
            // is not GTS_PDFA1, are ignored.
            var intents = catalog[PdfNames.OutputIntents] as PdfCosArray;
            if (intents != null)
            {
                for (var i = 0; i < intents.Length; i++)
                {
                    var intent = intents[i] as PdfCosDictionary;
                    if (intent != null)
                    {
                        // The subtype is compared as a name string with its leading slash, which
                        // is how names are read here.
                        var type = intent.GetKeyValueAsString(PdfNames.S, "");
                        if (type == "/GTS_PDFA1")
                        {
                            var profile = intent[PdfNames.DestOutputProfile] as PdfCosStream;
                            if (profile != null)
                            {
                                // N defaults to 0, which matches neither branch. A profile with no
                                // N, or with some other component count, sets no flag.
                                var colorComponents = profile.GetIntegerOrDefault(PdfNames.N, 0);
                                if (colorComponents == 3)
                                {
                                    _hasOutputRGBProfile = true;
                                }

                                if (colorComponents == 4)
                                {
                                    _hasOutputCMYKProfile = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the catalog open-action check and the annotation action check. Six action
        /// types count as restricted: Launch, Sound, Movie, ResetForm, ImportData and JavaScript.
        /// </summary>
        private bool ContainsRestrictedAction(string type)
        {
            return type == PdfNames.Launch ||
                type == PdfNames.Sound ||
                type == PdfNames.Movie ||
                type == PdfNames.ResetForm ||
                type == PdfNames.ImportData ||
                type == PdfNames.JavaScript;
        }

        /// <summary>
        /// Only the Kids array of the catalog's Pages node is walked. Each dictionary found there
        /// is handled as a page.
        /// </summary>
        private void ProcessDocumentPages(PdfCosDictionary catalog)
        {
            var pages = catalog[PdfNames.Pages] as PdfCosDictionary;
            if (pages != null)
            {
                var pageIndex = 0;
                var kids = pages[PdfNames.Kids] as PdfCosArray;
                if (kids != null)
                {
                    for (var i = 0; i < kids.Length; i++)
                    {
                        var page = kids[i] as PdfCosDictionary;
                        if (page != null)
                        {
                            ProcessPage(page, pageIndex);
                        }
                        // The index advances even when an entry is skipped, so it always equals
                        // the position in Kids. For example, Kids [dict, null, dict] is reported
                        // as pages 0 and 2.
                        pageIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Runs three passes for one page: annotations, including their appearance resources; the
        /// page's own resource dictionary; and the colours used by its content streams.
        /// </summary>
        private void ProcessPage(PdfCosDictionary page, int pageIndex)
        {
            CheckPageAnnotations(page, pageIndex);
            // The fonts, images and colour spaces that the page content uses are checked as the
            // annotations' appearance resources are.
            CheckResources(page[PdfNames.Resources] as PdfCosDictionary, "[PAGE:" + pageIndex);
            CheckPageContent(page, pageIndex);
        }

        /// <summary>
        /// Collects every content stream of the page, parses them with one token processor, and
        /// reports colour-model mixing or colours that lack a matching output profile.
        /// </summary>
        private void CheckPageContent(PdfCosDictionary page, int pageIndex)
        {
            // Contents may be an array of streams or a single stream. A single stream is wrapped
            // in a new array so that one loop handles both forms. With no usable Contents the
            // array is empty, nothing is parsed and no colour error can arise.
            var content = page[PdfNames.Contents] as PdfCosArray;
            if (content == null)
            {
                content = new PdfCosArray();
                var singleStream = page[PdfNames.Contents] as PdfCosStream;
                if (singleStream != null)
                {
                    content.Add(singleStream);
                }
            }

            var hasRgb = false;
            var hasCmyk = false;

            // One processor is shared by all of the page's streams, with the page dictionary as
            // its context, and HandleEndParsing is called once after the last stream.
            var tokenProcessor = new Pcl.PaneSerializer();
            tokenProcessor.Context = page;
            for (var i = 0; i < content.Length; i++)
            {
                var stream = content[i] as PdfCosStream;
                if (stream != null)
                {
                    // The raw stream's position is saved and restored around parsing, so the
                    // validation pass leaves it where it was.
                    var position = stream.InternalStream.Position;
                    tokenProcessor.ParseContent(stream.DecodedStream, false, false);
                    stream.InternalStream.Position = position;
                }

                // The processor's flags are read after each stream and ORed into the page flags,
                // so a colour model seen in any stream counts for the whole page.
                hasRgb = hasRgb || tokenProcessor.HasRgb;
                hasCmyk = hasCmyk || tokenProcessor.HasCmyk;
            }

            tokenProcessor.HandleEndParsing();

            // The mix error is reported at most once per page. The profile checks below are
            // separate. For example, RGB content with only a CMYK intent yields one RGB mismatch
            // error and no mix error.
            if (hasRgb)
            {
                if (hasCmyk)
                {
                    _options.Add(new PdfAException(PdfAError.RgbCmykMixIsNotAllowed, "[PAGE:" + pageIndex + "] RGB/CMYK mix is not allowed."));
                }
            }

            if (hasRgb && !_hasOutputRGBProfile)
            {
                _options.Add(new PdfAException(PdfAError.RgbOutputProfileDoesNotMatchDocumentContent, "[PAGE:" + pageIndex + "] RGB output profile doesn't match document content."));
            }

            if (hasCmyk && !_hasOutputCMYKProfile)
            {
                _options.Add(new PdfAException(PdfAError.CmykOutputProfileDoesNotMatchDocumentContent, "[PAGE:" + pageIndex + "] CMYK output profile doesn't match document content."));
            }
        }

        /// <summary>
        /// Entries that are not dictionaries are skipped, but the loop index still numbers the rest
        /// by their array position in the error messages.
        /// </summary>
        private void CheckPageAnnotations(PdfCosDictionary page, int pageIndex)
        {
            var annotations = page[PdfNames.Annots] as PdfCosArray;
            if (annotations != null)
            {
                for (var i = 0; i < annotations.Length; i++)
                {
                    var annotation = annotations[i] as PdfCosDictionary;
                    if (annotation == null)
                    {
                        continue;
                    }
                    var subtype = annotation.GetKeyValueAsString(PdfNames.Subtype, "");
                    // The general checks run for every annotation. Widgets then receive their
                    // extra checks as well, so a single widget can be reported by both methods.
                    CheckAnnotationProperties(annotation, pageIndex, i);
                    if (subtype == PdfNames.Widget)
                    {
                        CheckWidgetAnnotation(annotation, pageIndex, i);
                    }
                }
            }
        }

        /// <summary>
        /// Validates one annotation: its subtype against an allowlist, actions, opacity, flag bits,
        /// border and interior colour arrays, and the layout of its appearance dictionary. It then
        /// checks the resources of each appearance stream.
        /// </summary>
        private void CheckAnnotationProperties(PdfCosDictionary annotation, int pageIndex, int annotationIndex)
        {
            var type = annotation.GetKeyValueAsString(PdfNames.Subtype, "");
            // An allowlist of 16 subtypes. Any other value fails, and the failure message quotes
            // the value that was read.
            var hasValidSubtype =
                type == PdfNames.Widget ||
                type == PdfNames.Link ||
                type == PdfNames.Text ||
                type == PdfNames.Highlight ||
                type == PdfNames.Underline ||
                type == PdfNames.Squiggly ||
                type == PdfNames.StrikeOut ||
                type == PdfNames.Popup ||
                type == PdfNames.Square ||
                type == PdfNames.Circle ||
                type == PdfNames.Line ||
                type == PdfNames.FreeText ||
                type == PdfNames.Stamp ||
                type == PdfNames.Ink ||
                type == PdfNames.PrinterMark ||
                type == PdfNames.TrapNet;

            if (!hasValidSubtype)
            {
                _options.Add(new PdfAException(PdfAError.AnnotationTypeIsNotAllowed, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation subtype is invalid or missing: " + type + "."));
            }

            var aa = annotation[PdfNames.AA] as PdfCosDictionary;
            if (aa != null)
            {
                // Any annotation AA dictionary is reported, whatever it contains.
                _options.Add(new PdfAException(PdfAError.AnnotationAdditionalActionsAreNotAllowed, ""));
            }

            var action = annotation[PdfNames.A] as PdfCosDictionary;
            if (action != null)
            {
                var subType = action.GetStringOrDefault("/S", "");
                if (ContainsRestrictedAction(subType))
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationActionTypeIsNotAllowed, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] contains action of restricted type: " + subType + "."));
                }
            }

            // CA defaults to 1, fully opaque, which passes. Only values below 1 are reported here.
            var cm = annotation.GetKeyValueAsNumber(PdfNames.CA, 1d);
            if (cm < 1d)
            {
                _options.Add(new PdfAException(PdfAError.AnnotationOpacityIsNotAllowed, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] CA property is restricted."));
            }

            // An absent F entry is its own error. When F is present its bits are tested: 1
            // invisible, 2 hidden, 4 print, and for Text annotations also 8 no-zoom and 16
            // no-rotate. For example, F=4 passes the general tests but fails both Text tests,
            // while F=28 (4+8+16) passes all of them.
            if (annotation[PdfNames.F] != null)
            {
                var flagsValue = annotation.GetIntegerOrDefault(PdfNames.F, 0);
                if ((flagsValue & 1) == 1)
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationIsNotVisible, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation invisible flag is set."));
                }

                if ((flagsValue & 2) == 2)
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationIsHidden, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation hidden flag is set."));
                }

                // Unlike the two bits above, the print bit must be set, so this test looks for a
                // cleared bit.
                if ((flagsValue & 4) == 0)
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationIsNotPrintable, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation print flag is not set."));
                }

                if (type == PdfNames.Text)
                {
                    if ((flagsValue & 8) == 0)
                    {
                        _options.Add(new PdfAException(PdfAError.TextAnnotationCanBeZoomed, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation no-zoom flag is not set."));
                    }

                    if ((flagsValue & 16) == 0)
                    {
                        _options.Add(new PdfAException(PdfAError.TextAnnotationCanBeRotated, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation no-rotate flag is not set."));
                    }
                }
            }
            else
            {
                _options.Add(new PdfAException(PdfAError.AnnotationFKeyIsMissing, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation flags entry is missing."));
            }

            // A present C array must have exactly 3 entries, and the document must have an RGB
            // output profile. For example, a 4-entry array fails, and a 3-entry array fails when
            // only a CMYK intent exists. A C value that is not an array leaves the flag true and
            // passes.
            if (annotation[PdfNames.C] != null)
            {
                var validCArray = true;
                var c = annotation[PdfNames.C] as PdfCosArray;
                if (c != null)
                {
                    if (c.Length != 3)
                    {
                        validCArray = false;
                    }

                    if (c.Length == 3 && !_hasOutputRGBProfile)
                    {
                        validCArray = false;
                    }
                }

                if (!validCArray)
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationColorIsNotRgb, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation C array contains incorrect values for length."));
                }
            }

            // The interior colour IC follows exactly the same rules as C above and raises its own
            // error code.
            if (annotation[PdfNames.IC] != null)
            {
                var validICArray = true;
                var ic = annotation[PdfNames.IC] as PdfCosArray;
                if (ic != null)
                {
                    if (ic.Length != 3)
                    {
                        validICArray = false;
                    }

                    if (ic.Length == 3 && !_hasOutputRGBProfile)
                    {
                        validICArray = false;
                    }
                }

                if (!validICArray)
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationInteriorColorIsNotRgb, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation IC array contains incorrect values for length."));
                }
            }

            // Checked only when AP is a dictionary. N must be present, it must be the only entry,
            // and it must be a dictionary. A missing N ends the checks here, so no appearance
            // resources are examined.
            var appearanceDictionary = annotation[PdfNames.AP] as PdfCosDictionary;
            if (appearanceDictionary != null)
            {
                if (appearanceDictionary[PdfNames.N] == null)
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationNormalAppearanceIsMissing, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation N appearance is missing."));
                    return;
                }

                // N is known to be present, so any count above 1 means extra entries beside it,
                // such as rollover or down appearances.
                if (appearanceDictionary.Count != 1)
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationAppearancesAreNotAllowed, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation appearance dictionary contains more than one entry."));
                }

                // When the N value cannot be read as a dictionary, it is reported as missing and
                // checking stops.
                var N = appearanceDictionary[PdfNames.N] as PdfCosDictionary;
                if (N == null)
                {
                    _options.Add(new PdfAException(PdfAError.AnnotationNormalAppearanceIsMissing, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation N appearance is missing."));
                    return;
                }

                // A BBox marks N as a single form stream. Without one, N is handled as a
                // dictionary of appearance-state streams.
                if (N[PdfNames.BBox] != null)
                {
                    // Single appearance (references normal appearance directly).
                    var resources = N[PdfNames.Resources] as PdfCosDictionary;
                    CheckResources(resources, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex);
                    return;
                }

                // Contains appearance state streams.
                var keys = N.Keys;
                // Every state entry must be a stream. Each one's resources are checked under the
                // same annotation label, which does not name the state.
                foreach (var key in keys)
                {
                    var appearance = N[key] as PdfCosStream;
                    if (appearance == null)
                    {
                        _options.Add(new PdfAException(PdfAError.AnnotationAppearanceIsInvalid, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex + "] Annotation appearance state stream is missing."));
                    }
                    else
                    {
                        var resources = appearance[PdfNames.Resources] as PdfCosDictionary;
                        CheckResources(resources, "[PAGE:" + pageIndex + ", ANNOTATION:" + annotationIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the widget-only rules: no A action, a non-empty appearance dictionary, and no AA
        /// dictionary on any form field above the widget in the Parent chain.
        /// </summary>
        private void CheckWidgetAnnotation(PdfCosDictionary widget, int pageIndex, int annotationIndex)
        {
            var action = widget[PdfNames.A] as PdfCosDictionary;
            if (action != null)
            {
                _options.Add(new PdfAException(PdfAError.FieldWidgetActionIsNotAllowed, "[PAGE:" + pageIndex + ", WIDGET:" + annotationIndex + "] Widget annotation action is not allowed."));
            }

            var appearance = widget[PdfNames.AP] as PdfCosDictionary;
            // A missing AP and an AP with no entries are reported the same way.
            if (appearance == null || appearance.Count == 0)
            {
                _options.Add(new PdfAException(PdfAError.FieldWidgetAppearanceIsMissing, "[PAGE:" + pageIndex + ", WIDGET:" + annotationIndex + "] Widget annotation appearance dictionary is missing."));
            }

            var parent = widget[PdfNames.Parent] as PdfCosDictionary;
            var visitedParents = new List<PdfCosDictionary>();
            // Walks up the Parent chain. The visited list ends the walk if the chain loops, so a
            // chain A, B, A stops after B. Each ancestor holding AA adds its own error.
            while (parent != null && !ContainsReference(visitedParents, parent))
            {
                visitedParents.Add(parent);
                var additionalActions = parent[PdfNames.AA] as PdfCosDictionary;
                if (additionalActions != null)
                {
                    _options.Add(new PdfAException(PdfAError.FieldAdditionalActionsAreNotAllowed, "[PAGE:" + pageIndex + ", WIDGET:" + annotationIndex + "] Form field additional actions are not allowed."));
                }
                parent = parent[PdfNames.Parent] as PdfCosDictionary;
            }
        }

        /// <summary>
        /// Uses reference identity rather than Equals, so two distinct dictionaries with equal
        /// contents count as different.
        /// </summary>
        private static bool ContainsReference(List<PdfCosDictionary> list, PdfCosDictionary item)
        {
            foreach (var entry in list)
            {
                if (ReferenceEquals(entry, item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null resource dictionary is a no-op. Otherwise the dictionary is pushed before its
        /// entries are checked and popped afterwards.
        /// </summary>
        private void CheckResources(PdfCosDictionary resources, string lookupIndex)
        {
            // This stops recursion loops. For example, a form XObject whose Resources list that
            // same XObject reaches the same dictionary again and returns here at once.
            if (resources == null || ContainsReference(_openResources, resources))
            {
                return;
            }

            _openResources.Add(resources);
            try
            {
                CheckResourceEntries(resources, lookupIndex);
            }
            finally
            {
                // Calls nest strictly, so the last entry is always the one this call added. The
                // finally block keeps the stack balanced even if a check throws.
                _openResources.RemoveAt(_openResources.Count - 1);
            }
        }

        /// <summary>
        /// Checks the XObject, Font, ExtGState, ColorSpace, Pattern and Shading sections in that
        /// order. Each section runs only when its entry is a dictionary.
        /// </summary>
        private void CheckResourceEntries(PdfCosDictionary resources, string lookupIndex)
        {
            var xObjects = resources[PdfNames.XObject] as PdfCosDictionary;
            if (xObjects != null)
            {
                CheckXObject(xObjects, lookupIndex);
            }

            var fonts = resources[PdfNames.Font] as PdfCosDictionary;
            if (fonts != null)
            {
                CheckFonts(fonts, lookupIndex);
            }

            var graphicStates = resources[PdfNames.ExtGState] as PdfCosDictionary;
            if (graphicStates != null)
            {
                CheckGraphicStates(graphicStates, lookupIndex);
            }

            var colorSpaces = resources[PdfNames.ColorSpace] as PdfCosDictionary;
            if (colorSpaces != null)
            {
                CheckColorSpaces(colorSpaces, lookupIndex);
            }

            var patterns = resources[PdfNames.Pattern] as PdfCosDictionary;
            if (patterns != null)
            {
                CheckPattern(patterns, lookupIndex);
            }

            var shadings = resources[PdfNames.Shading] as PdfCosDictionary;
            if (shadings != null)
            {
                CheckShading(shadings, lookupIndex);
            }
        }

        /// <summary>
        /// For each XObject it runs the common property checks, then the checks for its subtype,
        /// then recurses into its own resources. Every error label is extended with "/" and the
        /// XObject's key.
        /// </summary>
        private void CheckXObject(PdfCosDictionary xObjects, string lookupIndex)
        {
            var keys = xObjects.Keys;
            foreach (var key in keys)
            {
                var xObject = xObjects[key] as PdfCosStream;
                CheckXObjectProperties(xObject, lookupIndex + "/" + key);

                var type = xObject.GetKeyValueAsString(PdfNames.Subtype, "");
                if (type == PdfNames.Image)
                {
                    CheckXObjectImage(xObject, lookupIndex + "/" + key);
                }

                if (type == PdfNames.Form)
                {
                    CheckXObjectForm(xObject, lookupIndex + "/" + key);
                }

                // A PostScript XObject raises its error here, but its common checks above and its
                // nested resources below still run.
                if (type == PdfNames.PS)
                {
                    _options.Add(new PdfAException(PdfAError.PostScriptFormXObjectIsNotAllowed, lookupIndex + "/" + key + " PostScript form XObject is not allowed."));
                }

                var resources = xObject[PdfNames.Resources] as PdfCosDictionary;
                if (resources != null)
                {
                    // Nested resources are checked through CheckResources, so the open-resource
                    // stack stops loops. Their label is the parent's, without this XObject's key.
                    CheckResources(resources, lookupIndex);
                }
            }
        }

        private void CheckXObjectProperties(PdfCosStream xObject, string lookupIndex)
        {
            // SMask is read as a name. A missing value, or one that is not a name, becomes "/None"
            // and passes. Only a name other than None is reported.
            var sMask = (xObject[PdfNames.SMask] as PdfCosName)?.Value ?? "/None";
            if (sMask != "/None")
            {
                // PDF/A-1: 6.2.8.3: Soft mask (SMask) - SMask graphics state parameter shall not be used.
                // PDF/A-2: 6.3.4: Soft mask dictionaries - The SMask key of an extended graphics state dictionary shall not have a value other than None.
                _options.Add(new PdfAException(PdfAError.XObjectSoftMaskIsNotAllowed, lookupIndex + " XObject optional content is not allowed."));
            }

            // Only a Group whose /S is Transparency is reported; other group types pass.
            var group = xObject[PdfNames.Group] as PdfCosDictionary;
            if (group != null)
            {
                var groupSubtype = group.GetStringOrDefault("/S", "");
                if (groupSubtype == PdfNames.Transparency)
                {
                    // PDF/A-1: 6.4.1: General: Transparency is not permitted in PDF/A-1. This includes the use of notion or properties that are specific to transparent rendering of PDF content.
                    _options.Add(new PdfAException(PdfAError.XObjectTransparencyGroupIsNotAllowed, lookupIndex + " XObject transparency group is not allowed."));
                }
            }
        }

        private void CheckXObjectImage(PdfCosStream xObject, string lookupIndex)
        {
            if (xObject[PdfNames.Alternates] != null)
            {
                _options.Add(new PdfAException(PdfAError.ImageAlternatesKeyIsNotAllowed, lookupIndex + " XObject image Alternates key is not allowed."));
            }

            if (xObject[PdfNames.OPI] != null)
            {
                // PDF/A-1: 6.2.4.2: XObject image dictionaries - Within XObject image dictionaries the OPI key is not allowed.
                _options.Add(new PdfAException(PdfAError.ImageOPIKeyIsNotAllowed, lookupIndex + " XObject image OPI key is not allowed."));
            }

            var interpolate = xObject.GetKeyValueAsBool(PdfNames.Interpolate, false);
            if (interpolate)
            {
                // PDF/A-1: 6.2.8.3: Interpolation - The Interpolate flag for image dictionaries shall be false.
                _options.Add(new PdfAException(PdfAError.ImageInterpolateKeyIsNotAllowed, lookupIndex + " XObject image interpolate key is not allowed."));
            }

            // A missing Intent defaults to RelativeColorimetric. Only the four standard rendering
            // intents are accepted, and any other name is reported.
            var intent = xObject.GetKeyValueAsString(PdfNames.Intent, PdfNames.RelativeColorimetric.Value);
            if (intent != PdfNames.RelativeColorimetric && intent != PdfNames.AbsoluteColorimetric && intent != PdfNames.Perceptual && intent != PdfNames.Saturation)
            {
                _options.Add(new PdfAException(PdfAError.ImageRenderingIntentIsNotAllowed, lookupIndex + " XObject image RenderingIntent key is not allowed."));
            }
        }

        /// <summary>
        /// Each of the four keys OPI, Subtype2, PS and Ref is reported on its own whenever it is
        /// present, whatever its value.
        /// </summary>
        private void CheckXObjectForm(PdfCosStream xObject, string lookupIndex)
        {
            if (xObject[PdfNames.OPI] != null)
            {
                // PDF/A-1: 6.2.4.3: XObject form dictionaries - Within XObject form dictionaries, the OPI key shall not be used.
                _options.Add(new PdfAException(PdfAError.XObjectOPIKeyIsNotAllowed, lookupIndex + " XObject form OPI key is not allowed."));
            }

            if (xObject[PdfNames.Subtype2] != null)
            {
                // PDF/A-1: 6.2.4.3: XObject form dictionaries - Within XObject form dictionaries, the Subtype2 key shall not be used.
                _options.Add(new PdfAException(PdfAError.XObjectSubtype2KeyIsNotAllowed, lookupIndex + " XObject form Subtype2 key is not allowed."));
            }

            if (xObject[PdfNames.PS] != null)
            {
                // PDF/A-1: 6.2.4.3: XObject form dictionaries - Within XObject form dictionaries, the PS key shall not be used.
                _options.Add(new PdfAException(PdfAError.XObjectPSKeyIsNotAllowed, lookupIndex + " XObject form PS key is not allowed."));
            }

            if (xObject[PdfNames.Ref] != null)
            {
                // PDF/A-1: 6.2.4.3: XObject form dictionaries - Within XObject form dictionaries, the Ref key shall not be used.
                _options.Add(new PdfAException(PdfAError.XObjectRefKeyIsNotAllowed, lookupIndex + " XObject form Ref key is not allowed."));
            }
        }

        /// <summary>
        /// Checks every font entry, labelling each with "/" and its resource key.
        /// </summary>
        private void CheckFonts(PdfCosDictionary fonts, string lookupIndex)
        {
            var keys = fonts.Keys;
            foreach (var key in keys)
            {
                var font = fonts[key] as PdfCosDictionary;
                CheckFontProperties(font, lookupIndex + "/" + key);
            }
        }

        /// <summary>
        /// Finds a font descriptor, falling back to the first descendant font when the font has
        /// none. With no descriptor at all it reports a standard font and stops. Otherwise it
        /// checks that the embedded font file matches the font's subtype.
        /// </summary>
        private void CheckFontProperties(PdfCosDictionary font, string lookupIndex)
        {
            var descriptor = font[PdfNames.FontDescriptor] as PdfCosDictionary;
            if (descriptor == null)
            {
                var descendantFonts = font[PdfNames.DescendantFonts] as PdfCosArray;
                if (descendantFonts != null)
                {
                    // From here on font refers to the descendant, so the Subtype read below is the
                    // descendant's own.
                    font = descendantFonts[0] as PdfCosDictionary;
                    if (font != null)
                    {
                        descriptor = font[PdfNames.FontDescriptor] as PdfCosDictionary;
                    }
                }
            }

            if (descriptor == null)
            {
                // PDF/A-1: 6.3.3: Standard fonts - Simple and composite fonts shall not use “standard” fonts unless the fonts are embedded as described in 6.3.4, "Embedded fonts". [PDF32000-1, 9.6.2.2, 9.6.5, 9.7.3.2]
                _options.Add(new PdfAException(PdfAError.StandardPdfFontIsNotAllowed, lookupIndex + " Standard PDF font is not allowed."));
                return;
            }

            // The three descriptor slots hold font programs: FontFile for Type 1, FontFile2 for
            // TrueType, and FontFile3 for the other formats.
            var fontFile = (descriptor[PdfNames.FontFile] as PdfCosStream); // Type 1
            var hasFontFile = fontFile != null;
            var fontFile2 = (descriptor[PdfNames.FontFile2] as PdfCosStream); // TrueType
            var hasFontFile2 = fontFile2 != null;
            var fontFile3 = (descriptor[PdfNames.FontFile3] as PdfCosStream);
            var hasFontFile3 = fontFile3 != null;

            var type = font.GetKeyValueAsString(PdfNames.Subtype, "");
            // A Type1 font passes with either FontFile or FontFile3 embedded.
            if (type == PdfNames.Type1 && !hasFontFile3 && !hasFontFile)
            {
                // PDF/A-1: 6.3.4: Embedded fonts - All fonts used for rendering within a conforming file shall be embedded in accordance with ISO 32000-1, 9.9. This includes both the text and the widget annotations. FontFile3 may only be used with Type1 fonts if the font is a Type1C font.
                _options.Add(new PdfAException(PdfAError.Type1FontIsNotEmbedded, lookupIndex + " Type1 font is not embedded."));
            }

            // TrueType and Type3 fonts are both held to the same rule: FontFile2 must be present.
            if (type == PdfNames.TrueType || type == PdfNames.Type3)
            {
                if (!hasFontFile2)
                {
                    // PDF/A-1: 6.3.4: Embedded fonts - All fonts used for rendering within a conforming file shall be embedded in accordance with ISO 32000-1, 9.9. This includes both the text and the widget annotations.
                    _options.Add(new PdfAException(PdfAError.TrueTypeFontIsNotEmbedded, lookupIndex + " TrueType font is not embedded."));
                }
            }

            // A Type0 font is accepted only with FontFile3.
            if (type == PdfNames.Type0)
            {
                if (!hasFontFile3)
                {
                    _options.Add(new PdfAException(PdfAError.Type0FontIsNotEmbedded, lookupIndex + " Type0 font is not embedded."));
                }
            }
        }

        /// <summary>
        /// Checks every extended graphics state, labelling each with "/" and its key.
        /// </summary>
        private void CheckGraphicStates(PdfCosDictionary graphicStates, string lookupIndex)
        {
            var keys = graphicStates.Keys;
            foreach (var key in keys)
            {
                var graphicState = graphicStates[key] as PdfCosDictionary;
                CheckGraphicStateProperties(graphicState, lookupIndex + "/" + key);
            }
        }

        /// <summary>
        /// Applies the graphics-state rules to one dictionary: no TR, TR2 only as Default, a
        /// standard rendering intent, no soft mask, a Normal or Compatible blend mode, and both
        /// alpha constants at exactly 1.
        /// </summary>
        private void CheckGraphicStateProperties(PdfCosDictionary state, string lookupIndex)
        {
            if (state[PdfNames.TR] != null)
            {
                // PDF/A-1: 6.2.8.3: Transfer functions - TR graphics state parameter shall not be used.
                // PDF/A-2: 6.3.4: Transfer functions - The TR and TR2 keys of an extended graphics state dictionary shall not be used.
                _options.Add(new PdfAException(PdfAError.ExtendedGraphicStateTRKeyIsNotAllowed, lookupIndex + " Extended graphic state TR key is not allowed."));
            }

            // TR2 is read with Default as its fallback, so a missing TR2 passes. Any value other
            // than the Default name is reported.
            var tr2 = state.GetKeyValueAsString(PdfNames.TR2, PdfNames.Default.Value);
            if (tr2 != PdfNames.Default)
            {
                _options.Add(new PdfAException(PdfAError.ExtendedGraphicStateTR2KeyIsNotAllowed, lookupIndex + " Extended graphic state TR2 key is not allowed."));
            }

            // A missing RI defaults to RelativeColorimetric and passes. Any name outside the four
            // standard intents is reported, and the message names it.
            var renderingIntent = state.GetKeyValueAsString(PdfNames.RI, "/RelativeColorimetric");
            if (renderingIntent != "/RelativeColorimetric" &&
                renderingIntent != "/AbsoluteColorimetric" &&
                renderingIntent != "/Perceptual" &&
                renderingIntent != "/Saturation")
            {
                _options.Add(new PdfAException(PdfAError.ExtendedGraphicStateRenderingIntentIsNotAllowed, lookupIndex + " Extended graphic state rendering intent is not valid: " + renderingIntent + "."));
            }

            // Read the same way as the XObject soft mask: a missing value or one that is not a
            // name counts as None.
            var softMask = (state[PdfNames.SMask] as PdfCosName)?.Value ?? "/None";
            if (softMask != "/None")
            {
                _options.Add(new PdfAException(PdfAError.ExtendedGraphicStateSoftMaskIsNotAllowed, lookupIndex + " Extended graphic state soft mask is not allowed."));
            }

            // A missing BM defaults to Normal. Only Normal and Compatible pass.
            var blendMode = state.GetKeyValueAsString(PdfNames.BM, PdfNames.Normal.Value);
            if (blendMode != PdfNames.Normal && blendMode != PdfNames.Compatible)
            {
                _options.Add(new PdfAException(PdfAError.ExtendedGraphicStateBlendModeIsNotAllowed, lookupIndex + " Extended graphic state blend mode is not allowed: " + blendMode + "."));
            }

            // The stroke alpha CA must equal 1 exactly. For example, both 0.5 and 1.2 are
            // reported, while a missing CA defaults to 1 and passes.
            var constant = state.GetKeyValueAsNumber(PdfNames.CA, 1d);
            if (constant < 1d || constant > 1d)
            {
                _options.Add(new PdfAException(PdfAError.ExtendedGraphicStateAlphaChannelIsNotAllowed, lookupIndex + " Extended graphic state alpha channel constant CA is not allowed."));
            }

            // The lowercase ca is the fill alpha, held to the same exactly-1 rule.
            constant = state.GetKeyValueAsNumber(PdfNames.ca, 1d);
            if (constant < 1d || constant > 1d)
            {
                _options.Add(new PdfAException(PdfAError.ExtendedGraphicStateAlphaChannelIsNotAllowed, lookupIndex + " Extended graphic state alpha channel constant ca is not allowed."));
            }
        }

        /// <summary>
        /// Scans one ColorSpace resource dictionary for RGB and CMYK use and then checks mixing and
        /// profiles. The two flags are local, so mixing is detected only within a single
        /// dictionary, not across several.
        /// </summary>
        private void CheckColorSpaces(PdfCosDictionary colorSpaces, string lookupIndex)
        {
            var hasRgbColorSpace = false;
            var hasCmykColorSpace = false;

            var keys = colorSpaces.Keys;
            foreach (var key in keys)
            {
                // Only entries in array form are examined; a colour space given as a bare name is
                // skipped.
                var colorSpace = colorSpaces.GetArrayOrDefault(key, null);
                if (colorSpace != null)
                {
                    // An array counts when its first element is the name ICCBased or Indexed. Its
                    // element at index 2 is then compared with CalRGB for the RGB flag and with
                    // DeviceCMYK for the CMYK flag.
                    var type = colorSpace[0] as PdfCosName;
                    if (type != null)
                    {
                        if (type.Value == "/ICCBased")
                        {
                            var baseColorSpace = colorSpace[2] as PdfCosName;
                            if (baseColorSpace != null)
                            {
                                if (baseColorSpace.Value == "/CalRGB")
                                {
                                    hasRgbColorSpace = true;
                                }

                                if (baseColorSpace.Value == "/DeviceCMYK")
                                {
                                    hasCmykColorSpace = true;
                                }
                            }
                        }

                        if (type.Value == "/Indexed")
                        {
                            var baseColorSpace = colorSpace[2] as PdfCosName;
                            if (baseColorSpace != null)
                            {
                                if (baseColorSpace.Value == "/CalRGB")
                                {
                                    hasRgbColorSpace = true;
                                }

                                if (baseColorSpace.Value == "/DeviceCMYK")
                                {
                                    hasCmykColorSpace = true;
                                }
                            }
                        }
                    }
                }
            }

            // These errors are reported once for the whole dictionary rather than for each entry,
            // which is why the label shows "?" instead of a key.
            if (hasRgbColorSpace)
            {
                if (hasCmykColorSpace)
                {
                    _options.Add(new PdfAException(PdfAError.RgbCmykMixIsNotAllowed, lookupIndex + "[COLORSPACE:" + "?" + "] RGB/CMYK mix is not allowed."));
                }
            }

            if (hasRgbColorSpace)
            {
                if (!_hasOutputRGBProfile)
                {
                    _options.Add(new PdfAException(PdfAError.RgbOutputProfileDoesNotMatchDocumentContent, lookupIndex + "[COLORSPACE:" + "?" + "] RGB output profile doesn't match document content."));
                }
            }

            if (hasCmykColorSpace)
            {
                if (!_hasOutputCMYKProfile)
                {
                    _options.Add(new PdfAException(PdfAError.CmykOutputProfileDoesNotMatchDocumentContent, lookupIndex + "[COLORSPACE:" + "?" + "] CMYK output profile doesn't match document content."));
                }
            }
        }

        /// <summary>
        /// Each pattern is looked up by its key, converted to a matching name first. A missing
        /// PatternType defaults to 1. For type 1, the pattern's resources are checked recursively.
        /// For type 2, the ExtGState is checked as a single graphics state and the Shading as a
        /// single shading. Other types are not examined.
        /// </summary>
        private void CheckPattern(PdfCosDictionary patterns, string lookupIndex)
        {
            var keys = patterns.Keys;
            foreach (var key in keys)
            {
                var patternName = PdfNames.GetMatchingName(key);
                var pattern = patterns[patternName] as PdfCosDictionary;

                var patternType = pattern.GetIntegerOrDefault(PdfNames.PatternType, 1);
                switch (patternType)
                {
                    case 1:
                        {
                            var resources = pattern[PdfNames.Resources] as PdfCosDictionary;
                            if (resources != null)
                            {
                                // The label gains "/Resources", which keeps errors inside a
                                // pattern's resources apart from those of the pattern itself.
                                CheckResources(resources, lookupIndex + "/" + key + "/Resources");
                            }
                        }
                        break;
                    case 2:
                        {
                            var extGState = pattern[PdfNames.ExtGState] as PdfCosDictionary;
                            if (extGState != null)
                            {
                                CheckGraphicStateProperties(extGState, lookupIndex + "/" + key);
                            }

                            var shading = pattern[PdfNames.Shading] as PdfCosDictionary;
                            if (shading != null)
                            {
                                CheckShadingProperties(shading, lookupIndex + "/" + key);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Checks every shading entry, labelling each with "/" and its key.
        /// </summary>
        private void CheckShading(PdfCosDictionary shadings, string lookupIndex)
        {
            var keys = shadings.Keys;
            foreach (var key in keys)
            {
                var shading = shadings[key] as PdfCosDictionary;
                CheckShadingProperties(shading, lookupIndex + "/" + key);
            }
        }

        /// <summary>
        /// The ColorSpace is read as a string and compared with three device or calibrated names.
        /// DeviceRGB and CalRGB need the RGB output profile, DeviceCMYK needs the CMYK one, and any
        /// other value is not checked.
        /// </summary>
        private void CheckShadingProperties(PdfCosDictionary shading, string lookupIndex)
        {
            var colorSpace = shading.GetKeyValueAsString(PdfNames.ColorSpace, "");
            if (colorSpace == "/DeviceRGB" || colorSpace == "/CalRGB")
            {
                if (!_hasOutputRGBProfile)
                {
                    _options.Add(new PdfAException(PdfAError.RgbOutputProfileDoesNotMatchDocumentContent, lookupIndex + "RGB output profile doesn't match document content."));
                }
            }

            if (colorSpace == "/DeviceCMYK")
            {
                if (!_hasOutputCMYKProfile)
                {
                    _options.Add(new PdfAException(PdfAError.CmykOutputProfileDoesNotMatchDocumentContent, lookupIndex + "CMYK output profile doesn't match document content."));
                }
            }
        }

        #endregion
    }
}
