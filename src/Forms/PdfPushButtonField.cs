using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// The PDF push button field class.
    /// </summary>
    public class PdfPushButtonField : PdfField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPushButtonField"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public PdfPushButtonField(string name) : base(name)
        {
            ListPath(name);
	
            Type = PdfFieldType.PushButton;

            // This marks the field as a button.
            FieldDictionary[PdfNames.FT] = PdfNames.Btn;

            // Value 65536 is bit 17 of the field flags, which marks a button as a push button
            // rather than a check box or radio button.
            FieldDictionary[PdfNames.Ff] = new PdfCosNumber(65536);

            // The field and its single widget share one dictionary, so the annotation keys are set
            // here too.
            FieldDictionary[PdfNames.Type] = PdfNames.Annot;

            FieldDictionary[PdfNames.Subtype] = PdfNames.Widget;

            // When clicked, the button's area is shown inverted.
            FieldDictionary[PdfNames.H] = PdfNames.I;

            // This 1 x 1 rectangle at the origin is the starting size until bounds are assigned.
            FieldDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });

            // Annotation flag 4 means the button is printed.
            FieldDictionary[PdfNames.F] = new PdfCosNumber(4);

            FieldDictionary[PdfNames.T] = new PdfCosString(name);

            // The border is solid and 1 unit wide.
            var bs = new PdfCosDictionary();

            bs[PdfNames.S] = PdfNames.S;

            bs[PdfNames.W] = new PdfCosNumber(1);

            FieldDictionary[PdfNames.BS] = bs;

            RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);

            CreateWidgets();

            // Every new button starts with 10-point Helvetica in black.
            Widgets[0].Font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);

            Widgets[0].TextColor = new PdfRgbColor((byte)0, (byte)0, (byte)0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPushButtonField"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="appDict">The application dictionary.</param>
        /// <param name="isCreated">if set to <c>true</c> [is created].</param>
        internal PdfPushButtonField(string name, PdfCosDictionary appDict, bool isCreated) : base(name)
        {
            Type = PdfFieldType.PushButton;

            FieldDictionary = appDict;

            // Only newly created fields take the name and a resource. Fields loaded from a
            // document keep what their dictionary already holds.
            if (isCreated)
            {
                this.name = name;

                RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);
            }
	
            CreateWidgets();
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            // The first widget is expected to be a push button widget. Any other kind makes the
            // cast null and the access throw.
            get { return (Widgets[0] as PdfPushButtonWidget).Caption; }
            set { (Widgets[0] as PdfPushButtonWidget).Caption = value; }
        }

        /// <summary>
        /// Gets or sets the user friendly name for the field.
        /// </summary>
        /// <value>The user friendly name for the field.</value>
        public override string AlternateName
        {
            get
            {
                var tempAlternateName = base.AlternateName;

                // With no alternate name set, the caption serves as the user-facing name.
                if (tempAlternateName == "")
                {
                    tempAlternateName = Caption;
                }

                return tempAlternateName;
            }
            set { base.AlternateName = value; }
        }
    }
}
