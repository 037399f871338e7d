/*
 * PdfCheckWidget models an on/off form widget whose state is the AS name in AddPackage and the V
 * name on the field dictionary. Unchecked is PdfNames.Off, and checked is a name built from the
 * export value or from an index into the parent's Opt array. The dictionary constructor recovers
 * the export value from the first non-/Off key of the normal appearance dictionary, and
 * CheckedStateName turns it back into a state name. Setting Checked walks the field's widgets,
 * writing AS on them and V on the field dictionary. The six appearance properties keep cached
 * appearances and the AP sub-dictionaries in step through UpdateTemplate. LoadAppearance fills
 * those caches from a document, while BuildAppearance redraws both normal appearances from the
 * rectangle, rotation, border, text color and the check style kept in MK.
 */
using System;
using System.Globalization;
using System.Linq;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Class that represents PDF widget used for radio button field.
    /// </summary>
    /// <remarks>PdfCheckWidget inherits from PdfFieldWidget class.</remarks>
    public class PdfCheckWidget : PdfFieldWidget
	{
        #region private static fields

        // default export value.
        private static char checkChar = '4';

        // all check style characters (ZapfDingbats font).
        private static char bcheckCharCircle = 'l';
        private static char bcheckCharCross = '8';
        private static char bcheckCharDiamond = 't';
        private static char bcheckCharSquare = 'n';
        private static char bcheckCharStar = 'H';
        private static char bcheckCharCheck = '4';

        private static string checkCheck = bcheckCharCheck.ToString();
        private static string checkCircle = bcheckCharCircle.ToString();
        private static string checkCross = bcheckCharCross.ToString();
        /// <summary>
        /// Two further strings that the getter also reads as Cross. The setter never writes them,
        /// so setting Cross replaces either one with checkCross.
        /// </summary>
        private static string bcheckCross = "7";
        private static string checkCrossIndex = "5";
        private static string checkDiamond = bcheckCharDiamond.ToString();
        private static string checkSquare = bcheckCharSquare.ToString();
        private static string checkStar = bcheckCharStar.ToString();

        // outline of the check mark and of the five-pointed star, as x, y pairs in fractions of the
        // mark box, y downward.
        private static double[] checkMarkPoints = { 0, 0.55, 0.14, 0.42, 0.38, 0.7, 0.88, 0, 1, 0.12, 0.38, 1 };
        /// <summary>
        /// Both arrays hold an even count of values, as FillMark needs. The 12 values give the
        /// check mark's 6 vertices and these 20 give the star's 10. The first star vertex (0.5, 0)
        /// is the top tip at mid-width.
        /// </summary>
        private static double[] starMarkPoints = { 0.5, 0, 0.618, 0.382, 1, 0.382, 0.691, 0.618, 0.809, 1, 0.5, 0.764, 0.191, 1, 0.309, 0.618, 0, 0.382, 0.382, 0.382 };

        #endregion

        #region private fields

        // external value.
        protected string exportValue = "";

        // index of the export value in the parent Opt array, -1 if not used.
        private int optionIndex = -1;

        // Opt array of the parent field with the export values of the widgets.
        private PdfCosArray options = null;

        /// <summary>
        /// Cached unchecked, rollover and down appearances. The checked normal appearance is the
        /// inherited appearance field instead. LoadAppearance fills these from AP, and the
        /// properties below write changes back through UpdateTemplate.
        /// </summary>
        private PdfAnnotationAppearance uncheckedNormalAppearance = null;
        private PdfAnnotationAppearance checkedRolloverAppearance = null;
        private PdfAnnotationAppearance uncheckedRolloverAppearance = null;
        private PdfAnnotationAppearance checkedDownAppearance = null;
        private PdfAnnotationAppearance uncheckedDownAppearance = null;

        #endregion

        #region constructors

        /// <summary>
        /// Creates new instance of radio button control widget annotation and initializes generic properties.
        /// </summary>
        public PdfCheckWidget()
        {
            // initialize export value.
            this.exportValue = checkChar.ToString();
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="widgetDictionary">widget dictionary.</param>
        internal PdfCheckWidget(PdfCosDictionary widgetDictionary)
            : base(widgetDictionary)
        {
            // default export value.
            this.exportValue = checkChar.ToString();

            // -1 means state names are built from the export value itself. It changes only when an
            // Opt index is resolved below.
            this.optionIndex = -1;

            // Without an AP dictionary or its N sub-dictionary, the widget keeps the default
            // export value taken from checkChar.
            PdfCosDictionary appearance = this.AddPackage[PdfNames.AP] as PdfCosDictionary;
            if (appearance != null)
            {
                PdfCosDictionary apNormalDictionary = appearance[PdfNames.N] as PdfCosDictionary;
                if (apNormalDictionary != null)
                {
                    string[] keys = apNormalDictionary.Keys;

                    foreach (string key in keys)
                    {
                        // State keys carry their leading slash, so the first key other than /Off
                        // is taken as the on state. The slash is stripped to form the export
                        // value, and the loop stops at that key. Example: keys /Off and /Yes give
                        // export value Yes.
                        if (key != "/Off")
                        {
                            // get value.
                            this.exportValue = key.Substring(1);

                            // get Opt array.
                            PdfCosDictionary parentDictionary = this.AddPackage[PdfNames.Parent] as PdfCosDictionary;
                            // The Opt array is looked up on the parent dictionary, so without a
                            // Parent entry the export value stays the raw state name.
                            if (parentDictionary != null)
                            {
                                // The Opt reference is kept even when the export value turns out
                                // not to be an index. Only a resolved index makes ExportValue's
                                // setter write into it.
                                this.options = parentDictionary[PdfNames.Opt] as PdfCosArray;
                                if (this.options != null)
                                {
                                    // get index in Opt array.
                                    int index = -1;

                                    // A numeric state name, parsed with the invariant culture, is
                                    // read as an index into Opt. Example: keys /Off and /1 with
                                    // Opt holding A and B give index 1, which is below the length
                                    // 2. The export value becomes B and optionIndex becomes 1,
                                    // while the state name stays /1.
                                    if (int.TryParse(this.exportValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                                    {
                                        // An index at or past the end of Opt leaves the numeric
                                        // text as the export value and optionIndex at -1.
                                        if (index < this.options.Length)
                                        {
                                            // get export value from Opt array.
                                            this.exportValue = this.options.GetElementAsString(index);
                                            this.optionIndex = index;
                                        }
                                    }
                                }
                            }

                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region internal properties

        /// <summary>
        /// Gets name of the checked appearance state.
        /// </summary>
        internal string CheckedStateName
        {
            get
            {
                string stateName = "";

                // Example: export value Yes without an Opt index gives /Yes. With optionIndex 1
                // the name is /1 whatever text Opt holds there, which is why renaming an
                // Opt-backed export value needs no AP change.
                if (this.optionIndex == -1)
                {
                    // name built from export value.
                    stateName = "/" + this.ExportValue;
                }
                else
                {
                    // name built from Opt array index.
                    stateName = string.Concat("/", this.optionIndex);
                }

                return stateName;
            }
        }

        /// <summary>
        /// Gets and sets name of the current appearance state.
        /// </summary>
        internal string AppearanceState
        {
            get
            {
                // A widget without an AS entry reads as PdfNames.Off, so it counts as unchecked.
                return this.AddPackage.GetStringOrDefault(PdfNames.AS, PdfNames.Off);
            }

            set
            {
                // Writing only on change leaves the dictionary untouched when the requested state
                // is already set.
                if (value != this.AppearanceState)
                {
                    this.AddPackage[PdfNames.AS] = new PdfCosName(value);

                    // A V entry in AddPackage is kept equal to AS, but only when one is already
                    // present with a non-empty value. None is created otherwise.
                    if (this.AddPackage.GetStringOrDefault(PdfNames.V, "") != "")
                    {
                        this.AddPackage[PdfNames.V] = new PdfCosName(value);
                    }
                }
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets and sets check style.
        /// </summary>
        public PdfCheckStyle CheckStyle
        {
            get
            {
                PdfCheckStyle checkStyle = PdfCheckStyle.Unknown;

                // Style comes from the CA string in the MK dictionary. A missing MK, a missing CA
                // or a string matching none of the known characters yields Unknown, and
                // DrawCheckMark then draws no mark.
                PdfCosDictionary mkDictionary = this.AddPackage[PdfNames.MK] as PdfCosDictionary;
                if (mkDictionary != null)
                {
                    string bcheck = mkDictionary.GetStringOrDefault(PdfNames.CA, "");
                    if (bcheck == checkCheck)
                    {
                        checkStyle = PdfCheckStyle.Check;
                    }
                    else if (bcheck == checkCircle)
                    {
                        checkStyle = PdfCheckStyle.Circle;
                    }
                    else if (bcheck == checkCross || bcheck == bcheckCross || bcheck == checkCrossIndex)
                    {
                        // Three different strings all read as Cross: checkCross, bcheckCross and
                        // checkCrossIndex.
                        checkStyle = PdfCheckStyle.Cross;
                    }
                    else if (bcheck == checkDiamond)
                    {
                        checkStyle = PdfCheckStyle.Diamond;
                    }
                    else if (bcheck == checkSquare)
                    {
                        checkStyle = PdfCheckStyle.Square;
                    }
                    else if (bcheck == checkStar)
                    {
                        checkStyle = PdfCheckStyle.Star;
                    }
                }

                return checkStyle;
            }

            set
            {
                // Any known style writes its character into MK CA, creating MK when it is missing.
                // Unknown clears CA instead.
                if (value != PdfCheckStyle.Unknown)
                {
                    PdfCosDictionary mkDictionary = this.AddPackage[PdfNames.MK] as PdfCosDictionary;
                    if (mkDictionary == null)
                    {
                        mkDictionary = new PdfCosDictionary();
                        this.AddPackage[PdfNames.MK] = mkDictionary;
                    }

                    // Starts from the check character, so a value matching none of the branches
                    // below also writes it.
                    string bcheck = checkCheck;
                    if (value == PdfCheckStyle.Check)
                    {
                        bcheck = checkCheck;
                    }
                    else if (value == PdfCheckStyle.Circle)
                    {
                        bcheck = checkCircle;
                    }
                    else if (value == PdfCheckStyle.Cross)
                    {
                        bcheck = checkCross;
                    }
                    else if (value == PdfCheckStyle.Diamond)
                    {
                        bcheck = checkDiamond;
                    }
                    else if (value == PdfCheckStyle.Square)
                    {
                        bcheck = checkSquare;
                    }
                    else if (value == PdfCheckStyle.Star)
                    {
                        bcheck = checkStar;
                    }

                    // Only checkCross is written for Cross, so the getter's two other Cross
                    // strings do not survive a set.
                    mkDictionary[PdfNames.CA] = new PdfCosString(bcheck);
                }
                else
                {
                    PdfCosDictionary mkDictionary = this.AddPackage[PdfNames.MK] as PdfCosDictionary;
                    if (mkDictionary != null)
                    {
                        // Null is assigned to CA, and MK is then dropped from AddPackage when the
                        // dictionary reports no entries left. Clearing the style therefore does
                        // not leave an empty MK behind.
                        mkDictionary[PdfNames.CA] = null;
                        if (mkDictionary.Count == 0)
                        {
                            this.AddPackage[PdfNames.MK] = null;
                        }
                    }
                }

                //rebuild appearance.
                this.BuildAppearance();
            }
        }

        /// <summary>
        /// Gets and sets external value.
        /// </summary>
        public string ExportValue
        {
            get
            {
                return this.exportValue;
            }

            set
            {
                if ((this.exportValue == null) || (this.exportValue.Length == 0))
                {
                    throw new ArgumentException(PdfResources.GetString("CheckControlWidget"));
                }

                // Without an Opt index the state name follows the export value. The entry stored
                // under the old name in the normal appearance dictionary is therefore moved to the
                // new name. The old name has to be built before exportValue is overwritten.
                if (this.optionIndex == -1)
                {
                    // state name built from export value.
                    string oldStateName = "/" + this.exportValue;

                    this.exportValue = value;

                    // get appearance.
                    PdfCosDictionary apDictionary = this.AddPackage[PdfNames.AP] as PdfCosDictionary;
                    if (apDictionary != null)
                    {
                        System.Diagnostics.Debug.Assert(apDictionary[PdfNames.N] is PdfCosDictionary);
                        PdfCosDictionary apNormalDictionary = apDictionary[PdfNames.N] as PdfCosDictionary;
                        if (apNormalDictionary != null)
                        {
                            // The object is read before RemoveKey so it can be stored again under
                            // the new key.
                            PdfCosObject cosObject = apNormalDictionary[oldStateName];

                            apNormalDictionary.RemoveKey(oldStateName);
                            apNormalDictionary["/" + this.exportValue] = cosObject;
                        }
                    }
                }
                else
                {
                    // With an Opt index the state name /index does not change. Only the Opt entry
                    // is rewritten, and AP stays as it is.
                    this.exportValue = value;
                    this.options[this.optionIndex] = new PdfCosString(value);
                }
            }
        }

        /// <summary>
        /// Gets and sets checkbox field widget state.
        /// </summary>
        public bool Checked
        {
            get
            {
                // Compares AS against the same name CheckedStateName builds. Example: with export
                // value Yes, AS /Yes reads true and AS /Off reads false.
                if (this.optionIndex == -1)
                {
                    // state name built from export value.
                    return this.AppearanceState == "/" + this.ExportValue;
                }
                else
                {
                    // state name built from Opt array index.
                    return this.AppearanceState == "/" + this.optionIndex;
                }
            }

            set
            {
                // check if field dictionary must be modified.

                PdfCosDictionary fieldDictionary = this.Field.FieldDictionary;

                // Checking walks every widget of the field. Widgets whose export value equals this
                // one are switched on and V takes their state name; all others are switched off.
                // Example: with widgets valued A, B and A, checking the first turns on the first
                // and third and leaves V at /A.
                if (value == true)
                {
                    // V is reset first, so it ends as Off unless the loop finds a matching widget.
                    fieldDictionary[PdfNames.V] = PdfNames.Off;
                    for (int i = 0; i < this.Field.Widgets.Count; i++)
                    {
                        PdfCheckWidget widget = this.Field.Widgets[i] as PdfCheckWidget;
                        // Widgets are matched by export value text, not by identity, so several
                        // widgets with equal values switch together.
                        if (widget.ExportValue == this.ExportValue)
                        {
                            widget.AppearanceState = widget.CheckedStateName;
                            fieldDictionary[PdfNames.V] = new PdfCosName(widget.AppearanceState);
                        }
                        else
                        {
                            widget.AppearanceState = PdfNames.Off;
                        }
                    }
                }
                else
                {
                    // Unchecking touches only widgets that share this export value. V is reset to
                    // Off only when it currently names one of their states, so a different checked
                    // value stays in V.
                    for (int i = 0; i < this.Field.Widgets.Count; i++)
                    {
                        PdfCheckWidget widget = this.Field.Widgets[i] as PdfCheckWidget;
                        if (widget.ExportValue == this.ExportValue)
                        {
                            if (fieldDictionary.GetStringOrDefault(PdfNames.V, "") == widget.AppearanceState)
                            {
                                fieldDictionary[PdfNames.V] = PdfNames.Off;
                            }

                            widget.AppearanceState = PdfNames.Off;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets appearance used for checked radio button with normal state.
        /// </summary>
        public PdfAnnotationAppearance CheckedStateNormalAppearance
        {
            get
            {
                // The checked normal appearance lives in the inherited appearance field, the same
                // one LoadAppearance and BuildAppearance write to.
                return this.appearance;
            }

            set
            {
                // Setters compare references, so assigning the same object does nothing. A new
                // object or null is pushed into AP, and null removes the entry for that state
                // name.
                if (this.appearance != value)
                {
                    this.appearance = value;
                    // Stored under N with the current checked state name, so the export value and
                    // Opt index should be settled before the appearance is assigned.
                    this.UpdateTemplate(PdfNames.N, this.CheckedStateName, this.appearance);
                }
            }
        }

        /// <summary>
        /// Gets and sets appearance used for unchecked radio button with normal state.
        /// </summary>
        public PdfAnnotationAppearance UncheckedStateNormalAppearance
        {
            get
            {
                return this.uncheckedNormalAppearance;
            }

            set
            {
                if (this.uncheckedNormalAppearance != value)
                {
                    this.uncheckedNormalAppearance = value;
                    // The unchecked state is stored under PdfNames.Off, the same name that
                    // AppearanceState and Checked use for unchecked.
                    this.UpdateTemplate(PdfNames.N, PdfNames.Off, this.uncheckedNormalAppearance);
                }
            }
        }

        /// <summary>
        /// Gets and sets appearance used for checked radio button with rolled over state.
        /// </summary>
        public PdfAnnotationAppearance CheckedStateRolloverAppearance
        {
            get
            {
                return this.checkedRolloverAppearance;
            }

            set
            {
                if (this.checkedRolloverAppearance != value)
                {
                    this.checkedRolloverAppearance = value;
                    // Rollover appearances go into the R sub-dictionary, keyed by the same state
                    // names as the normal ones.
                    this.UpdateTemplate(PdfNames.R, this.CheckedStateName, this.checkedRolloverAppearance);
                }
            }
        }

        /// <summary>
        /// Gets and sets appearance used for unchecked radio button with rolled over state.
        /// </summary>
        public PdfAnnotationAppearance UncheckedStateRolloverAppearance
        {
            get
            {
                return this.uncheckedRolloverAppearance;
            }

            set
            {
                if (this.uncheckedRolloverAppearance != value)
                {
                    this.uncheckedRolloverAppearance = value;
                    this.UpdateTemplate(PdfNames.R, PdfNames.Off, this.uncheckedRolloverAppearance);
                }
            }
        }

        /// <summary>
        /// Gets and sets custom appearance to use for the checked state or null to reset to recommended appearance.
        /// </summary>
        public PdfAnnotationAppearance CheckedStateDownAppearance
        {
            get
            {
                return this.checkedDownAppearance;
            }

            set
            {
                if (this.checkedDownAppearance != value)
                {
                    this.checkedDownAppearance = value;
                    // Down appearances go into the D sub-dictionary. BuildAppearance regenerates
                    // neither R nor D, so these keep whatever was loaded or assigned.
                    this.UpdateTemplate(PdfNames.D, this.CheckedStateName, this.checkedDownAppearance);
                }
            }
        }

        /// <summary>
        /// Gets and sets custom appearance to use for the unchecked state or null to reset to recommended appearance.
        /// </summary>
        public PdfAnnotationAppearance UncheckedStateDownAppearance
        {
            get
            {
                return this.uncheckedDownAppearance;
            }

            set
            {
                if (this.uncheckedDownAppearance != value)
                {
                    this.uncheckedDownAppearance = value;
                    this.UpdateTemplate(PdfNames.D, PdfNames.Off, this.uncheckedDownAppearance);
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Updates templates.
        /// </summary>
        /// <param name="templateName">template name.</param>
        /// <param name="stateName">state name.</param>
        /// <param name="templateAppearance">appearance. If null, appearance is removed.</param>
        private void UpdateTemplate(string templateName, string stateName, PdfAnnotationAppearance templateAppearance)
        {
            PdfCosDictionary appearance, apTemplateDictionary;
            // A non-null appearance creates AP and the named sub-dictionary on demand. It then
            // stores the appearance's content stream under the state name, replacing any entry
            // already there.
            if (templateAppearance != null)
            {
                appearance = this.AddPackage[PdfNames.AP] as PdfCosDictionary;
                if (appearance == null)
                {
                    appearance = new PdfCosDictionary();
                    this.AddPackage[PdfNames.AP] = appearance;
                }

                apTemplateDictionary = appearance[templateName] as PdfCosDictionary;
                if (apTemplateDictionary == null)
                {
                    apTemplateDictionary = new PdfCosDictionary();
                    appearance[templateName] = apTemplateDictionary;
                }

                apTemplateDictionary[stateName] = templateAppearance.ContentStreamContainer;
            }
            else
            {
                // A null appearance only removes. The state key goes, the sub-dictionary goes once
                // it has no entries left, and AP itself is kept even when it becomes empty.
                appearance = this.AddPackage[PdfNames.AP] as PdfCosDictionary;
                if (appearance != null)
                {
                    apTemplateDictionary = appearance[templateName] as PdfCosDictionary;
                    if (apTemplateDictionary != null)
                    {
                        apTemplateDictionary.RemoveKey(stateName);
                        if (apTemplateDictionary.Count == 0)
                        {
                            appearance.RemoveKey(templateName);
                        }
                    }
                }
            }
        }

        #endregion
		
		#region internal methods

        /// <summary>
        /// Reads radio button appearances.
        /// </summary>
        internal override void LoadAppearance()
        {
            // N, R and D are read the same way: /Off goes to the unchecked cache and any other key
            // to the checked one. With several on-state keys, the one visited last wins, and
            // entries that are not streams are skipped.
            PdfCosDictionary appearance = this.AddPackage[PdfNames.AP] as PdfCosDictionary;
            if (appearance != null)
            {
                PdfCosDictionary apNormalDictionary = appearance[PdfNames.N] as PdfCosDictionary;
                if (apNormalDictionary != null)
                {
                    string[] keys = apNormalDictionary.Keys;

                    foreach (string key in keys)
                    {
                        if (key == "/Off")
                        {
                            PdfCosStream apformXobject = apNormalDictionary[key] as PdfCosStream;
                            if (apformXobject != null)
                            {
                                // Fields are set directly rather than through the properties, so
                                // loading does not write the appearances back into AP. Clearing
                                // IsModified keeps a freshly loaded stream from counting as
                                // changed.
                                this.uncheckedNormalAppearance = new PdfAnnotationAppearance(apformXobject);
                                this.uncheckedNormalAppearance.ContentStreamContainer.IsModified = false;
                            }
                        }
                        else
                        {
                            PdfCosStream apformXobject = apNormalDictionary[key] as PdfCosStream;
                            if (apformXobject != null)
                            {
                                // Goes into the inherited appearance field, the one
                                // CheckedStateNormalAppearance exposes.
                                this.appearance = new PdfAnnotationAppearance(apformXobject);
                                this.appearance.ContentStreamContainer.IsModified = false;
                            }
                        }
                    }
                }

                PdfCosDictionary apRolloverDictionary = appearance[PdfNames.R] as PdfCosDictionary;
                if (apRolloverDictionary != null)
                {
                    string[] keys = apRolloverDictionary.Keys;

                    foreach (string key in keys)
                    {
                        if (key == "/Off")
                        {
                            PdfCosStream apformXobject = apRolloverDictionary[key] as PdfCosStream;
                            if (apformXobject != null)
                            {
                                this.uncheckedRolloverAppearance = new PdfAnnotationAppearance(apformXobject);
                                this.uncheckedRolloverAppearance.ContentStreamContainer.IsModified = false;
                            }
                        }
                        else
                        {
                            PdfCosStream apformXobject = apRolloverDictionary[key] as PdfCosStream;
                            if (apformXobject != null)
                            {
                                this.checkedRolloverAppearance = new PdfAnnotationAppearance(apformXobject);
                                this.checkedRolloverAppearance.ContentStreamContainer.IsModified = false;
                            }
                        }
                    }
                }

                PdfCosDictionary apdownDictionary = appearance[PdfNames.D] as PdfCosDictionary;
                if (apdownDictionary != null)
                {
                    string[] keys = apdownDictionary.Keys;

                    foreach (string key in keys)
                    {
                        if (key == "/Off")
                        {
                            PdfCosStream apformXobject = apdownDictionary[key] as PdfCosStream;
                            if (apformXobject != null)
                            {
                                this.uncheckedDownAppearance = new PdfAnnotationAppearance(apformXobject);
                                this.uncheckedDownAppearance.ContentStreamContainer.IsModified = false;
                            }
                        }
                        else
                        {
                            PdfCosStream apformXobject = apdownDictionary[key] as PdfCosStream;
                            if (apformXobject != null)
                            {
                                this.checkedDownAppearance = new PdfAnnotationAppearance(apformXobject);
                                this.checkedDownAppearance.ContentStreamContainer.IsModified = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds appearance.
        /// </summary>
        internal override void BuildAppearance()
        {
            // Nothing is regenerated when the widget rectangle fails this check on Rectangle;
            // any appearances already stored are kept.
            if (!this.Rectangle.IsEmpty)
            {
                // get size using current rotation.
                PdfStandardRectangle rect = this.Rectangle;
                // Example: a 100 by 20 rectangle with rotation 90 gives a 20 by 100 appearance,
                // while 0 or 180 keep 100 by 20. Only the four quarter-turn values 90, 270, -90
                // and -270 cause the swap.
                int rotation = this.Rotation;
                double width = rect.Width;
                double height = rect.Height;
                if ((rotation == 90) || (rotation == 270) ||
                    (rotation == -90) || (rotation == -270))
                {
                    double swap = width;
                    width = height;
                    height = swap;
                }

                // add normal appearance.
                this.CheckedStateNormalAppearance = new PdfAnnotationAppearance(width, height);

                // The setter has already stored the new appearance under N with the checked state
                // name. Its graphics are cleared before drawing so the content starts empty.
                this.CheckedStateNormalAppearance.Graphics.ClearContent();

                // add matrix.
                PdfCosArray matrix = GetRotationMatrix();

                // The same matrix array object is stored on both the checked and the unchecked
                // appearance, so both share size and orientation.
                this.appearance.ContentStreamContainer[PdfNames.Matrix] = matrix;

                // build appearance for on.
                this.DrawAppearance(this.appearance, PdfNames.N, true);

                // add normal appearance for off.
                this.UncheckedStateNormalAppearance = new PdfAnnotationAppearance(width, height);

                this.UncheckedStateNormalAppearance.Graphics.ClearContent();

                this.uncheckedNormalAppearance.ContentStreamContainer[PdfNames.Matrix] = matrix;

                // The off appearance gets background and border but no mark.
                this.DrawAppearance(this.uncheckedNormalAppearance, PdfNames.N, false);
            }
        }

        /// <summary>
        /// Rebuild appearance.
        /// </summary>
        /// <param name="annotationAppearance">graphics appearance.</param>
        /// <param name="templateName">template name.</param>
        /// <param name="checkedState">true for on appearance, false for off appearance.</param>
        private void DrawAppearance(PdfAnnotationAppearance annotationAppearance, string templateName, bool checkedState)
        {
            // draw Background.
            this.DrawBackground(annotationAppearance);

            // draw Border.
            double[] margins = this.DrawBorder(annotationAppearance, templateName == PdfNames.D);

            // templateName only decides the border's down-state flag, which is true just for D.
            // BuildAppearance passes N in both calls, so that flag is false here.
            if (checkedState)
            {
                // this is on appearance.
                this.DrawCheckMark(annotationAppearance, margins);
            }

            // CompressAndClose comes last, after background, border and mark have all been written
            // to the content stream.
            annotationAppearance.Graphics.CompressAndClose();
        }

        /// <summary>
        /// Draws the check mark for the on appearance.
        /// </summary>
        /// <param name="annotationAppearance">graphics appearance.</param>
        /// <param name="margins">space taken by the border on each side.</param>
        private void DrawCheckMark(PdfAnnotationAppearance annotationAppearance, double[] margins)
        {
            // drawing rect around widget.
            PdfStandardRectangle rect = new PdfStandardRectangle(margins[0] + 2, margins[1] + 2, annotationAppearance.Width - margins[2] - 2, annotationAppearance.Height - margins[3] - 2);

            // The mark rectangle comes from the border margins plus a further 2 units. margins[0]
            // and margins[1] shift one corner, and margins[2] and margins[3] are subtracted from
            // the appearance width and height. Example: a 20 by 20 appearance with margins of 1
            // gives 3, 3, 17, 17. Without a text color nothing is drawn, and the on appearance
            // holds only background and border.
            PdfColor color = this.TextColor;
            if (color != null)
            {
                // CopyComponents fills doubleBuffer and returns the component count, which bounds
                // how many values the fill and stroke color calls read from it.
                int componentCount = color.CopyComponents(doubleBuffer, 0);

                // Fill and stroke colors are both set. Cross is drawn with lines, while the other
                // styles build a shape and end with DeployFunction.
                PaneAttribute.SetFillColorSpace(annotationAppearance.Graphics.ContentStream.InternalStream, color.ColorSpace.Name);
                PaneAttribute.SetFillColor(annotationAppearance.Graphics.ContentStream.InternalStream, color.ColorSpace, doubleBuffer, 0, componentCount);
                PaneAttribute.SetStrokeColorSpace(annotationAppearance.Graphics.ContentStream.InternalStream, color.ColorSpace.Name);
                PaneAttribute.SetStrokeColor(annotationAppearance.Graphics.ContentStream.InternalStream, color.ColorSpace, doubleBuffer, 0, componentCount);

                // Unknown matches no case, so no mark is drawn.
                switch (this.CheckStyle)
                {
                    case PdfCheckStyle.Check:
                        {
                            // The first transform moves the origin to the top-left corner of the
                            // mark area; the second scales the mark box to fit the rectangle.
                            PaneAttribute.UnregisterDisk(annotationAppearance.Graphics.ContentStream.InternalStream, 1, 0, 0, 1, rect.LLX, rect.URY);

                            // The check's box is 11.83 by 11.426 units, so dividing the rectangle
                            // size by these stretches the box over the rectangle. Example: a
                            // 14-unit wide rectangle gives an x factor of about 1.18.
                            PaneAttribute.UnregisterDisk(annotationAppearance.Graphics.ContentStream.InternalStream, rect.Width / 11.83, 0, 0, rect.Height / 11.426, 0, 0);

                            // These two transforms move the box's top-left corner (1.3007813,
                            // 1.4000387) to the origin and flip y, so the outline's downward y
                            // runs down the rectangle. Traced with the last transform taking
                            // effect first, vertex (0, 0.55) lands at LLX across and 0.55 of the
                            // height below URY.
                            PaneAttribute.UnregisterDisk(annotationAppearance.Graphics.ContentStream.InternalStream, 1, 0, 0, 1, -1.3007813, 1.4000387);
                            PaneAttribute.UnregisterDisk(annotationAppearance.Graphics.ContentStream.InternalStream, 1, 0, 0, -1, 0, 0);

                            // FillMark gets the same corner and size, so fractions 0 to 1 cover
                            // the whole box. First vertex: 1.3007813 + 0 × 11.83 = 1.3007813 and
                            // 1.4000387 + 0.55 × 11.426 ≈ 7.684.
                            FillMark(annotationAppearance.Graphics.ContentStream.InternalStream, checkMarkPoints, 1.3007813, 1.4000387, 11.83, 11.426);
                            break;
                        }
                    case PdfCheckStyle.Circle: 
                        {
                            // Circle and Square pass the rectangle's lower-left corner, width and
                            // height, then finish with DeployFunction like the outlined shapes.
                            PaneAttribute.WriteEllipse(annotationAppearance.Graphics.ContentStream.InternalStream, rect.LLX, rect.LLY, rect.Width, rect.Height, 0);
                            PaneAttribute.DeployFunction(annotationAppearance.Graphics.ContentStream.InternalStream);
                            break;
                        }
                    case PdfCheckStyle.Cross:
                        {
                            // Cross is two diagonals from corner to corner, drawn with line width
                            // 1 and finished with ListCommand instead of DeployFunction.
                            PaneAttribute.SetLineWidth(annotationAppearance.Graphics.ContentStream.InternalStream, 1);

                            PaneAttribute.WriteLine(annotationAppearance.Graphics.ContentStream.InternalStream, rect.LLX, rect.LLY, rect.URX, rect.URY);
                            PaneAttribute.WriteLine(annotationAppearance.Graphics.ContentStream.InternalStream, rect.LLX, rect.URY, rect.URX, rect.LLY);

                            PaneAttribute.ListCommand(annotationAppearance.Graphics.ContentStream.InternalStream);
                            break;
                        }
                    case PdfCheckStyle.Diamond:
                        {
                            // Diamond joins the midpoints of the four sides. Example: for corners
                            // (3, 3) and (17, 17) the vertices are (3, 10), (10, 17), (17, 10) and
                            // (10, 3).
                            PaneAttribute.MoveTo(annotationAppearance.Graphics.ContentStream.InternalStream, rect.LLX, rect.LLY + rect.Height / 2);
                            PaneAttribute.LineTo(annotationAppearance.Graphics.ContentStream.InternalStream, rect.LLX + rect.Width / 2, rect.URY);
                            PaneAttribute.LineTo(annotationAppearance.Graphics.ContentStream.InternalStream, rect.URX, rect.LLY + rect.Height / 2);
                            PaneAttribute.LineTo(annotationAppearance.Graphics.ContentStream.InternalStream, rect.LLX + rect.Width / 2, rect.LLY);
                            PaneAttribute.DeployFunction(annotationAppearance.Graphics.ContentStream.InternalStream);
                            break;
                        }
                    case PdfCheckStyle.Square:
                        {
                            PaneAttribute.ExtractProcess(annotationAppearance.Graphics.ContentStream.InternalStream, rect.LLX, rect.LLY, rect.Width, rect.Height, 0);
                            PaneAttribute.DeployFunction(annotationAppearance.Graphics.ContentStream.InternalStream);
                            break;
                        }
                    case PdfCheckStyle.Star:
                        {
                            PaneAttribute.UnregisterDisk(annotationAppearance.Graphics.ContentStream.InternalStream, 1, 0, 0, 1, rect.LLX, rect.URY);

                            // Star follows the same scheme as Check, with an 11.9 by 11.324 box
                            // whose top-left corner is (1.7688802, 3.052578). Its first vertex
                            // (0.5, 0) becomes the top tip, halfway across at URY.
                            PaneAttribute.UnregisterDisk(annotationAppearance.Graphics.ContentStream.InternalStream, rect.Width / 11.9, 0, 0, rect.Height / 11.324, 0, 0);

                            PaneAttribute.UnregisterDisk(annotationAppearance.Graphics.ContentStream.InternalStream, 1, 0, 0, 1,-1.7688802, 3.052578);
                            PaneAttribute.UnregisterDisk(annotationAppearance.Graphics.ContentStream.InternalStream, 1, 0, 0, -1, 0, 0);

                            FillMark(annotationAppearance.Graphics.ContentStream.InternalStream, starMarkPoints, 1.7688802, 3.052578, 11.9, 11.324);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fills the outline given in fractions of the mark box that starts at left, top, y downward.
        /// </summary>
        /// <param name="stream">content stream.</param>
        /// <param name="points">x, y pairs of the outline.</param>
        /// <param name="left">left of the box.</param>
        /// <param name="top">top of the box.</param>
        /// <param name="width">width of the box.</param>
        /// <param name="height">height of the box.</param>
        private static void FillMark(System.IO.Stream stream, double[] points, double left, double top, double width, double height)
        {
            // Each x, y pair maps to left + x × width and top + y × height. The first pair starts
            // the path and the rest extend it in order, so points needs an even length of at least
            // 2. Example: the star's second pair (0.618, 0.382) becomes about 9.123 and 7.378.
            PaneAttribute.MoveTo(stream, left + points[0] * width, top + points[1] * height);
            for (int i = 2; i < points.Length; i += 2)
            {
                PaneAttribute.LineTo(stream, left + points[i] * width, top + points[i + 1] * height);
            }
            // The outline ends with DeployFunction, the same call that finishes Circle, Diamond
            // and Square.
            PaneAttribute.DeployFunction(stream);
        }

        /// <summary>
        /// Resolves serialized image.
        /// </summary>
        /// <param name="font">font.</param>
        /// <param name="foreColor">fore color.</param>
        /// <returns>Serialized image string.</returns>
        internal override string BuildDefaultAppearance(PdfFont font, PdfColor foreColor)
        {
            // get default serialized image.
            string serializedImage = base.BuildDefaultAppearance(font, foreColor);

            // when no font is specified, add prefix.
            if (font == null)
            {
                // Only a null font gets this fixed prefix in front of the base string. With a
                // font, the base result is returned unchanged.
                serializedImage = "/NormalFile" + serializedImage;
            }

            return serializedImage;
        }

        #endregion
    }
}
