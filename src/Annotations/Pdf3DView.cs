/*
 * Wraps one 3D view dictionary and exposes its entries as typed properties that read from and
 * write straight to that dictionary. A view is either built on a fresh dictionary with its Type
 * set, or wraps an existing one. In the second case the projection, background, render mode and
 * lighting scheme wrappers are created once, from whichever of those entries hold dictionaries.
 * Those four wrappers are cached in fields, and their setters keep each field and its entry in
 * step. The cross-section and node collections are built over the same dictionary, and the C2W and
 * U3DPath setters both write the shared MS entry, so whichever is set last decides it.
 */
using System;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Annotations
{
    public class Pdf3DView
    {
        #region Private Fields
        /// <summary>
        /// The dictionary every property reads and writes; the two collections and CosDictionary
        /// hand out this same instance.
        /// </summary>
        private PdfCosDictionary _context;

        private Pdf3DProjection
        _projection;

        private Pdf3DBackground
        _background;

        private Pdf3DRendering
        _renderingmode;

        private Pdf3DLightingScheme
        _lightingscheme;

        private Pdf3DCrossSectionCollection
        _crosssections;

        private Pdf3DNodeCollection
        _nodelist;
        #endregion

        #region Constructors
        public Pdf3DView()
        {
            // A new container dictionary gets its Type entry here, while the wrapping constructor
            // leaves an existing dictionary's entries as found.
            _context = new PdfCosDictionaryContainer();
            _context[PdfNames.Type] = PdfNames._3DView;
            // Both collections get the view dictionary itself, not a subentry, so they work on
            // this view's own entries.
            _crosssections = new Pdf3DCrossSectionCollection(_context);
            _nodelist = new Pdf3DNodeCollection(_context);
        }

        internal Pdf3DView(PdfCosDictionary context)
        {
            _context = context;
            _crosssections = new Pdf3DCrossSectionCollection(context);
            _nodelist = new Pdf3DNodeCollection(context);

            // Each of the four optional entries is wrapped only when it holds a dictionary; a
            // missing entry or one of another COS type leaves the field null, so the matching
            // property returns null until it is set.
            PdfCosDictionary p_Dictionary = _context[PdfNames.P] as PdfCosDictionary;
            if (p_Dictionary != null)
            {
                _projection = new Pdf3DProjection(p_Dictionary);
            }

            PdfCosDictionary bg_Dictionary = _context[PdfNames.BG] as PdfCosDictionary;
            if (bg_Dictionary != null)
            {
                _background = new Pdf3DBackground(bg_Dictionary);
            }

            PdfCosDictionary rm_Dictionary = _context[PdfNames.RM] as PdfCosDictionary;
            if (rm_Dictionary != null)
            {
                _renderingmode = new Pdf3DRendering(rm_Dictionary);
            }

            PdfCosDictionary ls_Dictionary = _context[PdfNames.LS] as PdfCosDictionary;
            if (ls_Dictionary != null)
            {
                _lightingscheme = new Pdf3DLightingScheme(ls_Dictionary);
            }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Exposes the wrapped dictionary so Pdf3DViewCollection can place it in, find it in and
        /// remove it from its array.
        /// </summary>
        internal PdfCosDictionary CosDictionary
        {
            get { return _context; }
        }
        #endregion

        #region Public Properties
        public string ExternalName
        {
            // Null comes back when the entry is missing.
            get { return _context.GetKeyValueAsString(PdfNames.XN, null); }
            set
            {
                // Null and empty are both rejected with ArgumentNullException, so the name can be
                // replaced but never cleared through this setter.
                if (String.IsNullOrEmpty(value) == true)
                {
                    throw new ArgumentNullException("value", PdfResources.GetString("View3DExternalNameCannotBeNullOrEmpty"));
                }
                _context[PdfNames.XN] = new PdfCosString(value);
            }
        }

        public string InternalName
        {
            get { return _context.GetKeyValueAsString(PdfNames.IN, null); }
            set
            {
                // Same rule as ExternalName: an empty string throws too, and the entry cannot be
                // removed here.
                if (String.IsNullOrEmpty(value) == true)
                {
                    throw new ArgumentNullException("value", PdfResources.GetString("View3DInternalNameCannotBeNullOrEmpty"));
                }
                _context[PdfNames.IN] = new PdfCosString(value);
            }
        }

        public double[] CameraToWorldMatrix
        {
            get
            {
                // Stays null when C2W is missing or is not an array; otherwise the array's values
                // come back as doubles.
                double[] result = null;
                PdfCosArray ia = _context[PdfNames.C2W] as PdfCosArray;
                if (ia != null)
                {
                    result = ia.ListCommand();
                }
                return result;
            }
            set
            {
                if (value != null)
                {
                    // Exactly 12 numbers are accepted; 9 or 16 throw before anything is written. A
                    // valid matrix also sets MS to M, so setting U3DPath afterwards replaces MS
                    // with U3D while C2W stays.
                    if (value.Length != 12)
                    {
                        throw new ArgumentOutOfRangeException("C2W", PdfResources.GetString("View3DC2WMValuesCount"));
                    }

                    PdfCosArray ia = new PdfCosArray(value);
                    _context[PdfNames.C2W] = ia;
                    _context[PdfNames.MS] = PdfNames.M;
                }
                else
                {
                    // Null clears both C2W and MS, so MS is cleared even when U3DPath set it last.
                    _context[PdfNames.C2W] = null;
                    _context[PdfNames.MS] = null;
                }
            }
        }

        public string U3DPath
        {
            get { return _context.GetKeyValueAsString(PdfNames.U3DPath, null); }
            set
            {
                // Null or empty clears the path and MS together; any other string stores the path
                // and sets MS to U3D, replacing the M that CameraToWorldMatrix writes.
                if (String.IsNullOrEmpty(value) == true)
                {
                    _context[PdfNames.U3DPath] = null;
                    _context[PdfNames.MS] = null;
                }
                else
                {
                    _context[PdfNames.U3DPath] = new PdfCosString(value);
                    _context[PdfNames.MS] = PdfNames.U3D;
                }
            }
        }

        public double CenterOfOrbit
        {
            // Reads 0 when CO is absent; setting any value, 0 included, writes an explicit entry.
            get { return _context.GetKeyValueAsNumber(PdfNames.CO, 0); }
            set { _context[PdfNames.CO] = new PdfCosNumber(value); }
        }

        public Pdf3DProjection Projection
        {
            // Returns the cached wrapper rather than reading P again, so it reflects the last
            // value set or the one found at construction.
            get { return _projection; }
            set
            {
                _projection = value;
                if (_projection != null)
                {
                    _context[PdfNames.P] = _projection.CosDictionary;
                }
                else
                {
                    _context[PdfNames.P] = null;
                }
            }
        }

        public Pdf3DBackground Background
        {
            // Same caching as Projection: the field, not the BG entry, is what comes back.
            get { return _background; }
            set
            {
                _background = value;
                if (_background != null)
                {
                    _context[PdfNames.BG] = _background.CosDictionary;
                }
                else
                {
                    _context[PdfNames.BG] = null;
                }
            }
        }

        public Pdf3DRendering RenderMode
        {
            get { return _renderingmode; }
            set
            {
                _renderingmode = value;
                if (_renderingmode != null)
                {
                    _context[PdfNames.RM] = _renderingmode.CosDictionary;
                }
                else
                {
                    _context[PdfNames.RM] = null;
                }
            }
        }

        public Pdf3DLightingScheme LightingScheme
        {
            get { return _lightingscheme; }
            set
            {
                _lightingscheme = value;
                if (_lightingscheme != null)
                {
                    _context[PdfNames.LS] = _lightingscheme.CosDictionary;
                }
                else
                {
                    _context[PdfNames.LS] = null;
                }
            }
        }

        public Pdf3DCrossSectionCollection CrossSections
        {
            // Built once in the constructor and without a setter, so a view keeps the same
            // collection instance for its lifetime.
            get { return _crosssections; }
        }

        public Pdf3DNodeCollection Nodes
        {
            get { return _nodelist; }
        }

        public bool ResetNodes
        {
            // Reads false when NR is absent; writing false still stores an explicit entry.
            get { return _context.GetKeyValueAsBool(PdfNames.NR, false); }
            set { _context[PdfNames.NR] = new PdfCosBoolean(value); }
        }
        #endregion
    }
}
