using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents the activation dictionary of a 3D annotation: when the 3D artwork is activated
    /// and deactivated, and the state it is left in.
    /// </summary>
    public class Pdf3DActivation
    {
        private static readonly PdfCosName[] activationModes = { PdfNames.PO, PdfNames.PV, PdfNames.XA };
        private static readonly PdfCosName[] activationStates = { PdfNames.I, PdfNames.L };
        private static readonly PdfCosName[] deactivationModes = { PdfNames.PC, PdfNames.PI, PdfNames.XD };
        private static readonly PdfCosName[] deactivationStates = { PdfNames.U, PdfNames.I, PdfNames.L };

        private PdfCosDictionary optionsSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="Pdf3DActivation"/> class; every entry is
        /// left out, so the defaults of the PDF specification apply.
        /// </summary>
        public Pdf3DActivation()
        {
            optionsSet = new PdfCosDictionaryContainer();
        }

        /// <summary>
        /// Wraps an existing activation dictionary as is.
        /// </summary>
        internal Pdf3DActivation(PdfCosDictionary optionsSet)
        {
            this.optionsSet = optionsSet;
        }

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return optionsSet;
            }
        }

        /// <summary>
        /// Gets or sets when the 3D artwork is activated (A entry, explicit activation when absent).
        /// </summary>
        public Pdf3DActivationMode ActivationMode
        {
            get { return (Pdf3DActivationMode)ReadName(PdfNames.A, activationModes, (int)Pdf3DActivationMode.ExplicitActivation); }
            set { optionsSet[PdfNames.A] = activationModes[(int)value]; }
        }

        /// <summary>
        /// Gets or sets the state of the artwork after activation (AIS entry, live when absent).
        /// </summary>
        public Pdf3DActivationState ActivationState
        {
            get { return (Pdf3DActivationState)ReadName(PdfNames.AIS, activationStates, (int)Pdf3DActivationState.Live); }
            set { optionsSet[PdfNames.AIS] = activationStates[(int)value]; }
        }

        /// <summary>
        /// Gets or sets when the 3D artwork is deactivated (D entry, page invisible when absent).
        /// </summary>
        public Pdf3DDeactivationMode DeactivationMode
        {
            get { return (Pdf3DDeactivationMode)ReadName(PdfNames.D, deactivationModes, (int)Pdf3DDeactivationMode.PageInvisible); }
            set { optionsSet[PdfNames.D] = deactivationModes[(int)value]; }
        }

        /// <summary>
        /// Gets or sets the state of the artwork after deactivation (DIS entry, uninstantiated
        /// when absent).
        /// </summary>
        public Pdf3DDeactivationState DeactivationState
        {
            get { return (Pdf3DDeactivationState)ReadName(PdfNames.DIS, deactivationStates, (int)Pdf3DDeactivationState.Uninstantiated); }
            set { optionsSet[PdfNames.DIS] = deactivationStates[(int)value]; }
        }

        /// <summary>
        /// Returns the index of the name stored under key in names, or the default index when the
        /// entry is absent or names none of them.
        /// </summary>
        private int ReadName(PdfCosName key, PdfCosName[] names, int defaultIndex)
        {
            PdfCosName name = optionsSet[key] as PdfCosName;
            int index = name == null ? -1 : Array.FindIndex(names, name.Equals);
            return index < 0 ? defaultIndex : index;
        }
    }
}
