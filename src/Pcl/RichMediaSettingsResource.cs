/*
 * Wraps a rich media settings dictionary and exposes its activation and deactivation conditions as
 * enum properties. The parameterless constructor builds a fresh dictionary tagged with its Type
 * and Subtype; the other wraps an existing dictionary as is. Each getter maps a name read from the
 * Activation or Deactivation sub-dictionary to an enum value, falling back to the explicit
 * condition when the sub-dictionary, the name or a known mapping is missing. Each setter writes
 * only when the value differs from what the getter reports, creating the sub-dictionary on first
 * use.
 */
using System;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Annotations;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents an rich media settings dictionary resource.
    /// </summary>
    internal class RichMediaSettingsResource
    {
        /// <summary>
        /// Every property reads and writes this dictionary directly, so changes show up in whatever
        /// holds the same dictionary.
        /// </summary>
        private PdfCosDictionary cosDictionary;

        #region .ctor...

        internal RichMediaSettingsResource()
        {
            this.cosDictionary = new PdfCosDictionaryContainer();
            this.cosDictionary[PdfNames.Type] = PdfNames.RichMediaSettings;
            this.cosDictionary[PdfNames.Subtype] = PdfNames.Flash;

            // A fresh dictionary has no Activation or Deactivation entry, so both getters already
            // report the explicit conditions; these assignments therefore write nothing, and the
            // dictionary keeps only Type and Subtype.
            this.ActivationCondition = PdfRichMediaActivationCondition.ExplicitActivation;
            this.DeactivationCondition = PdfRichMediaDeactivationCondition.ExplicitDeactivation;
        }

        /// <summary>
        /// No entries are added or checked here; the getters' defaults cover any entries the given
        /// dictionary lacks.
        /// </summary>
        internal RichMediaSettingsResource(PdfCosDictionary cosDictionary)
        {
            this.cosDictionary = cosDictionary;
        }

        #endregion

        #region CosDictionary...

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return this.cosDictionary;
            }
            // Replacing the dictionary changes what all later property reads and writes see.
            set
            {
                this.cosDictionary = value;
            }
        }

        #endregion

        #region ActivationCondition...

        internal PdfRichMediaActivationCondition ActivationCondition
        {
            get
            {
                PdfRichMediaActivationCondition result = PdfRichMediaActivationCondition.ExplicitActivation;

                PdfCosDictionary activation = this.cosDictionary[PdfNames.Activation] as PdfCosDictionary;

                if (activation != null)
                {
                    // A missing name defaults to XA, and a name other than XA, PO or PV matches no
                    // branch; both cases leave the ExplicitActivation result.
                    string condition = activation.GetStringOrDefault(XmlFileSite.SaveToolbox(32259), PdfNames.XA);

                    if (condition == PdfNames.XA)
                    {
                        result = PdfRichMediaActivationCondition.ExplicitActivation;
                    }
                    else if (condition == PdfNames.PO)
                    {
                        result = PdfRichMediaActivationCondition.PageOpen;
                    }
                    else if (condition == PdfNames.PV)
                    {
                        result = PdfRichMediaActivationCondition.PageVisible;
                    }
                }

                return result;
            }
            set
            {
                // Comparing through the getter avoids creating an Activation sub-dictionary just
                // to store the default; for example, setting ExplicitActivation when no Activation
                // entry exists changes nothing.
                if (this.ActivationCondition != value)
                {
                    PdfCosDictionary activation = this.cosDictionary[PdfNames.Activation] as PdfCosDictionary;
                    // The sub-dictionary is created and attached before the condition is written,
                    // so a first non-default value produces both entries at once.
                    if (activation == null)
                    {
                        activation = new PdfCosDictionary();
                        activation[PdfNames.Type] = PdfNames.RichMediaActivation;
                        this.cosDictionary[PdfNames.Activation] = activation;
                    }

                    // A value outside these three cases adds no Condition entry, but a
                    // sub-dictionary created just above stays attached with only its Type.
                    switch (value)
                    {
                        case PdfRichMediaActivationCondition.ExplicitActivation:
                            activation[PdfNames.Condition] = PdfNames.XA;
                            break;
                        case PdfRichMediaActivationCondition.PageOpen:
                            activation[PdfNames.Condition] = PdfNames.PO;
                            break;
                        case PdfRichMediaActivationCondition.PageVisible:
                            activation[PdfNames.Condition] = PdfNames.PV;
                            break;
                    }
                }
            }
        }

        #endregion

        #region DeactivationCondition...

        internal PdfRichMediaDeactivationCondition DeactivationCondition
        {
            get
            {
                PdfRichMediaDeactivationCondition result = PdfRichMediaDeactivationCondition.ExplicitDeactivation;

                PdfCosDictionary deactivation = this.cosDictionary[PdfNames.Deactivation] as PdfCosDictionary;

                if (deactivation != null)
                {
                    // Same scheme as activation: a missing name defaults to XD, and names other
                    // than XD, PC or PI fall back to ExplicitDeactivation.
                    string condition = deactivation.GetStringOrDefault(XmlFileSite.SaveToolbox(32259), PdfNames.XD);

                    if (condition == PdfNames.XD)
                    {
                        result = PdfRichMediaDeactivationCondition.ExplicitDeactivation;
                    }
                    else if (condition == PdfNames.PC)
                    {
                        result = PdfRichMediaDeactivationCondition.PageClose;
                    }
                    else if (condition == PdfNames.PI)
                    {
                        result = PdfRichMediaDeactivationCondition.PageInvisible;
                    }
                }

                return result;
            }
            set
            {
                // As with activation, setting the default on a dictionary with no Deactivation
                // entry writes nothing.
                if (this.DeactivationCondition != value)
                {
                    PdfCosDictionary deactivation = this.cosDictionary[PdfNames.Deactivation] as PdfCosDictionary;
                    if (deactivation == null)
                    {
                        deactivation = new PdfCosDictionary();
                        deactivation[PdfNames.Type] = PdfNames.RichMediaDeactivation;
                        this.cosDictionary[PdfNames.Deactivation] = deactivation;
                    }

                    // A value outside these cases leaves a newly created Deactivation
                    // sub-dictionary without a Condition entry.
                    switch (value)
                    {
                        case PdfRichMediaDeactivationCondition.ExplicitDeactivation:
                            deactivation[PdfNames.Condition] = PdfNames.XD;
                            break;
                        case PdfRichMediaDeactivationCondition.PageClose:
                            deactivation[PdfNames.Condition] = PdfNames.PC;
                            break;
                        case PdfRichMediaDeactivationCondition.PageInvisible:
                            deactivation[PdfNames.Condition] = PdfNames.PI;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
