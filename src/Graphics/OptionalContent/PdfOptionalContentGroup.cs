/*
 * Models an optional content group as a wrapper over its COS dictionary, and provides a guarded
 * collection of such groups. Name and the three usage states (visibility, print, export) are read
 * from and written to the dictionary, with the usage states in a Usage sub-dictionary that holds
 * one sub-dictionary per aspect. DefaultState, Locked and UniqueName live only in fields of this
 * object, and nothing in this class reads them from or writes them to the dictionary. Each usage
 * getter falls back to its default when any level is missing. Each setter first compares against
 * that getter, then creates the Usage and aspect dictionaries on demand. The collection rejects
 * inserts and replacements unless its internal Editable flag is set, and it rejects removal in
 * every case.
 */
using System;
using System.Collections.ObjectModel;

using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics.OptionalContent
{
    /// <summary>
    /// Represents an optional content group.
    /// </summary>
    public class PdfOptionalContentGroup
    {
        /// <summary>
        /// When the group is built from an existing dictionary, this is that same object, so edits
        /// made through this group change the dictionary wherever else it is referenced.
        /// </summary>
        private PdfCosDictionary dictionary;
        /// <summary>
        /// Set only by the public constructor or the internal setter; a group loaded from a
        /// dictionary starts with null here.
        /// </summary>
        private String uniqueName;
        private PdfOptionalContentGroupDefaultState defaultState;
        private Boolean locked;
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOptionalContentGroup"/> class.
        /// </summary>
        public PdfOptionalContentGroup()
        {
            // The name is a fixed prefix joined to a newly generated GUID, so each group created
            // this way gets a distinct unique name.
            uniqueName = XmlFileSite.SaveToolbox(274518) + System.Guid.NewGuid().ToString(XmlFileSite.SaveToolbox(33495));
            // Created as a PdfCosDictionaryContainer because the display-tree readers pass only
            // entries that cast to that type to FindGroup.
            dictionary = new PdfCosDictionaryContainer();
            dictionary[PdfNames.Type] = PdfNames.OCG;
            // New groups start On and unlocked, while groups loaded through the internal
            // constructor start as None.
            defaultState = PdfOptionalContentGroupDefaultState.On;
            locked = false;
        }

        /// <summary>
        /// Wraps the given dictionary without copying it. No default state is read back from it, so
        /// DefaultState is None and Locked keeps the field default of false.
        /// </summary>
        internal PdfOptionalContentGroup(PdfCosDictionary dictionary)
        {
            this.dictionary = dictionary;
            defaultState = PdfOptionalContentGroupDefaultState.None;
        }

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return dictionary;
            }
            set
            {
                dictionary = value;
            }
        }

        internal String UniqueName
        {
            get
            {
                return uniqueName;
            }
            set
            {
                uniqueName = value;
            }
        }

        /// <summary>
        /// Gets or sets a name of the group.
        /// </summary>
        public String Name
        {
            get
            {
                // Returns null when the dictionary has no name entry.
                return dictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(3288), null);
            }
            set
            {
                // An empty string is rejected the same way as null, and both throw
                // ArgumentNullException.
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(1608));
                }
                dictionary[PdfNames.Name] = new PdfCosString(value);
            }
        }

        /// <summary>
        /// Gets or sets a default state of the group.
        /// </summary>
        public PdfOptionalContentGroupDefaultState DefaultState
        {
            get
            {
                return defaultState;
            }
            set
            {
                defaultState = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if user can toggle the state of the group in UI.
        /// </summary>
        public Boolean Locked
        {
            get
            {
                return locked;
            }
            set
            {
                locked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating when the group is visible.
        /// </summary>
        public PdfOptionalContentGroupVisibilityState VisibilityState
        {
            get
            {
                // Starts from the default and changes it only when the Usage and View dictionaries
                // both exist and the state entry equals one of the two recognised values. An
                // absent or unrecognised value leaves VisibleWhenOn.
                PdfOptionalContentGroupVisibilityState result = PdfOptionalContentGroupVisibilityState.VisibleWhenOn;

                PdfCosDictionary usage = dictionary[PdfNames.Usage] as PdfCosDictionary;

                if (usage != null)
                {
                    PdfCosDictionary view = usage[PdfNames.View] as PdfCosDictionary;

                    if (view != null)
                    {
                        String state = view.GetStringOrDefault(XmlFileSite.SaveToolbox(184488), System.String.Empty);
                        if (state == (XmlFileSite.SaveToolbox(181233)))
                        {
                            result = PdfOptionalContentGroupVisibilityState.AlwaysVisible;
                        }
                        else if (state == (XmlFileSite.SaveToolbox(181224)))
                        {
                            result = PdfOptionalContentGroupVisibilityState.NeverVisible;
                        }
                    }
                }
                return result;
            }
            set
            {
                // Comparing with the current state first also ensures usage is non-null further
                // down. If Usage is absent, the getter reports VisibleWhenOn, so any differing
                // value must be AlwaysVisible or NeverVisible, and those create it. Example:
                // setting VisibleWhenOn on a fresh group returns here with nothing written.
                if (value != this.VisibilityState)
                {
                    PdfCosDictionary usage = dictionary[PdfNames.Usage] as PdfCosDictionary;

                    if (usage == null)
                    {
                        if (value == PdfOptionalContentGroupVisibilityState.AlwaysVisible ||
                            value == PdfOptionalContentGroupVisibilityState.NeverVisible)
                        {
                            usage = new PdfCosDictionary();
                            dictionary[PdfNames.Usage] = usage;
                        }
                    }

                    if (value == PdfOptionalContentGroupVisibilityState.VisibleWhenOn)
                    {
                        // Returning to the default clears the View entry instead of storing a
                        // third value, so the getter then finds no View dictionary and reports
                        // VisibleWhenOn.
                        usage[PdfNames.View] = null;
                    }
                    else
                    {
                        // Reuses an existing View dictionary so any other entries in it survive,
                        // and overwrites only the state entry.
                        PdfCosDictionary visible = usage[PdfNames.View] as PdfCosDictionary;

                        if (visible == null)
                        {
                            visible = new PdfCosDictionary();
                            usage[PdfNames.View] = visible;
                        }

                        // AlwaysVisible is stored as ON and NeverVisible as OFF.
                        visible[PdfNames.ViewState] = (value == PdfOptionalContentGroupVisibilityState.AlwaysVisible) ? PdfNames.ON : PdfNames.OFF;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating when the group should be printed.
        /// </summary>
        public PdfOptionalContentGroupPrintState PrintState
        {
            get
            {
                // Uses the same lookup as VisibilityState, on the Print sub-dictionary, with
                // PrintWhenVisible as the default.
                PdfOptionalContentGroupPrintState result = PdfOptionalContentGroupPrintState.PrintWhenVisible;

                PdfCosDictionary usage = dictionary[PdfNames.Usage] as PdfCosDictionary;

                if (usage != null)
                {
                    PdfCosDictionary print = usage[PdfNames.Print] as PdfCosDictionary;

                    if (print != null)
                    {
                        String state = print.GetStringOrDefault(XmlFileSite.SaveToolbox(181988), System.String.Empty);
                        if (state == (XmlFileSite.SaveToolbox(181233)))
                        {
                            result = PdfOptionalContentGroupPrintState.AlwaysPrint;
                        }
                        else if (state == (XmlFileSite.SaveToolbox(181224)))
                        {
                            result = PdfOptionalContentGroupPrintState.NeverPrint;
                        }
                    }
                }
                return result;
            }
            set
            {
                // The early comparison guarantees a Usage dictionary exists below, for the same
                // reason as in the visibility setter: with no Usage, only AlwaysPrint or
                // NeverPrint can differ from the current state.
                if (value != this.PrintState)
                {
                    PdfCosDictionary usage = dictionary[PdfNames.Usage] as PdfCosDictionary;

                    if (usage == null)
                    {
                        if (value == PdfOptionalContentGroupPrintState.AlwaysPrint ||
                            value == PdfOptionalContentGroupPrintState.NeverPrint)
                        {
                            usage = new PdfCosDictionary();
                            dictionary[PdfNames.Usage] = usage;
                        }
                    }

                    if (value == PdfOptionalContentGroupPrintState.PrintWhenVisible)
                    {
                        // Clearing the Print entry makes the getter fall back to PrintWhenVisible.
                        usage[PdfNames.Print] = null;
                    }
                    else
                    {
                        PdfCosDictionary print = usage[PdfNames.Print] as PdfCosDictionary;

                        if (print == null)
                        {
                            print = new PdfCosDictionary();
                            usage[PdfNames.Print] = print;
                        }

                        // AlwaysPrint is stored as ON and NeverPrint as OFF.
                        print[PdfNames.PrintState] = (value == PdfOptionalContentGroupPrintState.AlwaysPrint) ? PdfNames.ON : PdfNames.OFF;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating when the group should be exported.
        /// </summary>
        public PdfOptionalContentGroupExportState ExportState
        {
            get
            {
                // Uses the same lookup on the Export sub-dictionary; the local named print holds
                // the Export dictionary.
                PdfOptionalContentGroupExportState result = PdfOptionalContentGroupExportState.ExportWhenVisible;

                PdfCosDictionary usage = dictionary[PdfNames.Usage] as PdfCosDictionary;

                if (usage != null)
                {
                    PdfCosDictionary print = usage[PdfNames.Export] as PdfCosDictionary;

                    if (print != null)
                    {
                        String state = print.GetStringOrDefault(XmlFileSite.SaveToolbox(178908), System.String.Empty);
                        if (state == (XmlFileSite.SaveToolbox(181233)))
                        {
                            result = PdfOptionalContentGroupExportState.AlwaysExport;
                        }
                        else if (state == (XmlFileSite.SaveToolbox(181224)))
                        {
                            result = PdfOptionalContentGroupExportState.NeverExport;
                        }
                    }
                }

                return result;
            }
            set
            {
                // As in the other setters, a missing Usage implies the current state is
                // ExportWhenVisible, so reaching the indexing below with a differing value always
                // creates Usage first.
                if (value != this.ExportState)
                {
                    PdfCosDictionary usage = dictionary[PdfNames.Usage] as PdfCosDictionary;

                    if (usage == null)
                    {
                        if (value == PdfOptionalContentGroupExportState.AlwaysExport ||
                            value == PdfOptionalContentGroupExportState.NeverExport)
                        {
                            usage = new PdfCosDictionary();
                            dictionary[PdfNames.Usage] = usage;
                        }
                    }

                    if (value == PdfOptionalContentGroupExportState.ExportWhenVisible)
                    {
                        // Clearing the Export entry makes the getter fall back to
                        // ExportWhenVisible.
                        usage[PdfNames.Export] = null;
                    }
                    else
                    {
                        PdfCosDictionary print = usage[PdfNames.Export] as PdfCosDictionary;

                        if (print == null)
                        {
                            print = new PdfCosDictionary();
                            usage[PdfNames.Export] = print;
                        }

                        // AlwaysExport is stored as ON and NeverExport as OFF.
                        print[PdfNames.ExportState] = (value == PdfOptionalContentGroupExportState.AlwaysExport) ? PdfNames.ON : PdfNames.OFF;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Represents a collection of <see cref="PdfOptionalContentGroup"/> objects.
    /// </summary>
    public class PdfOptionalContentGroupCollection : Collection<PdfOptionalContentGroup>
    {
        /// <summary>
        /// Starts false, so Add, Insert and indexer assignment throw until internal code sets
        /// Editable to true.
        /// </summary>
        private Boolean editable;

        internal PdfOptionalContentGroupCollection()
        {
            editable = false;
        }

        internal Boolean Editable
        {
            get
            {
                return editable;
            }
            set
            {
                editable = value;
            }
        }

        /// <summary>
        /// Inserts the specified <paramref name="item"/> in the collection at the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The zero-based index at which the item should be inserted.</param>
        /// <param name="item">The <see cref="PdfOptionalContentGroup"/> to insert.</param>
        protected override void InsertItem(int index, PdfOptionalContentGroup item)
        {
            if (!editable)
            {
                // Collection<T>.Add and Insert both route here, so every public way of adding a
                // group is blocked while Editable is false.
                throw new System.NotSupportedException(XmlFileSite.SaveToolbox(274529));
            }

            base.InsertItem(index, item);
        }

        /// <summary>
        /// Sets the item in the collection at the specified <paramref name="index"/> to the specified <paramref name="item"/>.
        /// </summary>
        /// <param name="index">The zero-based index at which the item should be set.</param>
        /// <param name="item">The <see cref="PdfOptionalContentGroup"/> to set.</param>
        protected override void SetItem(int index, PdfOptionalContentGroup item)
        {
            if (!editable)
            {
                // Replacing an item by index is guarded by the same flag as inserting.
                throw new System.NotSupportedException(XmlFileSite.SaveToolbox(274529));
            }

            base.SetItem(index, item);
        }

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // Clearing throws whatever Editable is, so groups added to this collection cannot be
            // removed through it.
            throw new System.NotSupportedException(XmlFileSite.SaveToolbox(274652));
        }

        /// <summary>
        /// Removes the item at the specified index of the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            // Removing by index or by item reaches this override and throws unconditionally, just
            // as clearing does.
            throw new System.NotSupportedException(XmlFileSite.SaveToolbox(274652));
        }
    }
}
