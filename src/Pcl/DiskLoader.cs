/*
 * Holds the settings read by BuilderProvider.LoadGlyphMap, starting from constructor defaults that
 * remain wherever the text omits a key. Most members are plain get/set pairs. Positions is a
 * get-only dictionary filled by the loader, and the loader writes SpacePosition, MaxPosition,
 * FirstIndex and LastIndex after it has seen all records. Flags is computed on each read from the
 * current Policy, Path, DropCollect, TypeName and CheckIndent, so it reflects later property
 * changes.
 */
using System;
using System.Collections.Generic;

namespace Mivoza.Pdf.Pcl
{
    internal class DiskLoader
    {
        private string typeName;
        private string idName;
        private string angle;
        private string checkIndent;
        private double dropCollect;
        private bool policy;
        private string path2;
        private double[] boundingBox;
        private double offsetX;
        private double offsetY;
        private double marginY;
        private double marginY2;
        private double size;
        private double end;
        private double marginInter;
        private double marginX;
        private Dictionary<int, double> positions;
        private double spacePosition;
        private double maxPosition;
        private int firstIndex;
        private int lastIndex;
        private string path;

        /// <summary>
        /// These defaults are used when the text gives no value; for example, BoundingBox is { -50,
        /// -200, 1000, 900 } until a chFrtAngle line replaces the whole array.
        /// </summary>
        internal DiskLoader()
        {
            this.typeName = "";
            this.idName = "";
            this.angle = "";
            this.checkIndent = "";
            this.dropCollect = 0;
            this.policy = false;
            this.path2 = "";
            this.boundingBox = new double[] { -50, -200, 1000, 900 };
            this.offsetX = -100;
            this.offsetY = 50;
            // Path starts as a string from XmlFileSite.SaveToolbox while SecondPath starts empty;
            // a strPath line replaces Path, and Path decides between bit 32 and bit 4 in Flags.
            this.path = XmlFileSite.SaveToolbox(271249);
            this.marginY = 700;
            this.marginY2 = 480;
            this.size = 800;
            this.end = -200;
            this.marginInter = 0;
            this.marginX = 80;
            // Filled through Positions, which has no setter, so the dictionary itself is never
            // replaced.
            this.positions = new Dictionary<int, double>();
        }

        internal string TypeName
        {
            get { return this.typeName; }
            set { this.typeName = value; }
        }

        internal string IdName
        {
            get { return this.idName; }
            set { this.idName = value; }
        }

        internal string Angle
        {
            get { return this.angle; }
            set { this.angle = value; }
        }

        internal string CheckIndent
        {
            get { return this.checkIndent; }
            set { this.checkIndent = value; }
        }

        internal double DropCollect
        {
            get { return this.dropCollect; }
            set { this.dropCollect = value; }
        }

        internal bool Policy
        {
            get { return this.policy; }
            set { this.policy = value; }
        }

        internal string SecondPath
        {
            get { return this.path2; }
            set { this.path2 = value; }
        }

        /// <summary>
        /// The getter returns the array itself, so element changes made through it change this
        /// object's box.
        /// </summary>
        internal double[] BoundingBox
        {
            get { return this.boundingBox; }
            set { this.boundingBox = value; }
        }

        internal double OffsetX
        {
            get { return this.offsetX; }
            set { this.offsetX = value; }
        }

        internal double OffsetY
        {
            get { return this.offsetY; }
            set { this.offsetY = value; }
        }

        internal string Path
        {
            get { return this.path; }
            set { this.path = value; }
        }

        internal double MarginY
        {
            get { return this.marginY; }
            set { this.marginY = value; }
        }

        internal double SecondMarginY
        {
            get { return this.marginY2; }
            set { this.marginY2 = value; }
        }

        internal double Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        internal double End
        {
            get { return this.end; }
            set { this.end = value; }
        }

        internal double InterMargin
        {
            get { return this.marginInter; }
            set { this.marginInter = value; }
        }

        internal double MarginX
        {
            get { return this.marginX; }
            set { this.marginX = value; }
        }

        /// <summary>
        /// LoadGlyphMap writes into this dictionary by key and also reads entries back from it to
        /// compute the summary values.
        /// </summary>
        internal Dictionary<int, double> Positions
        {
            get { return this.positions; }
        }

        /// <summary>
        /// Bit flags built from the attributes. Bit value 1 comes from Policy. Exactly one
        /// of 32 or 4 is always set, depending on Path. 64 is set when DropCollect is
        /// negative. Then 131072 and 262144 come from text matches on TypeName and CheckIndent.
        /// For example, Policy true with a non-matching path and nothing else gives 1 | 4 =
        /// 5.
        /// </summary>
        internal int Flags
        {
            get
            {
                // Each check ORs in a separate bit, so their order does not change the result; for
                // example, Policy true, a matching Path and a negative DropCollect give 1 | 32 |
                // 64 = 97.
                int flags = 0;

                if (this.Policy)
                {
                    flags |= 1;
                }

                // Path is compared by string equality, so a null Path gives bit 4 instead of
                // throwing.
                if (this.Path == XmlFileSite.SaveToolbox(271155) || this.Path == XmlFileSite.SaveToolbox(271198))
                {
                    flags |= 32;
                }
                else
                {
                    flags |= 4;
                }

                // DropCollect starts at 0, so bit 64 appears only after an iDropCollect value
                // below zero.
                if (this.DropCollect < 0)
                {
                    flags |= 64;
                }

                // TypeName must not be null, otherwise IndexOf throws. The constructor starts it
                // as an empty string.
                if (this.TypeName.IndexOf(XmlFileSite.SaveToolbox(271231)) >= 0 || this.TypeName.EndsWith(XmlFileSite.SaveToolbox(233158)))
                {
                    flags |= 131072;
                }

                // This comparison uses ==, so a null CheckIndent simply fails to match instead of
                // throwing.
                if (this.CheckIndent == XmlFileSite.SaveToolbox(271240))
                {
                    flags |= 262144;
                }

                return flags;
            }
        }

        /// <summary>
        /// The four values below stay at their default of 0 until LoadGlyphMap assigns them after
        /// the record pass.
        /// </summary>
        internal double SpacePosition
        {
            get { return this.spacePosition; }
            set { this.spacePosition = value; }
        }

        internal double MaxPosition
        {
            get { return this.maxPosition; }
            set { this.maxPosition = value; }
        }

        internal int FirstIndex
        {
            get { return this.firstIndex; }
            set { this.firstIndex = value; }
        }

        internal int LastIndex
        {
            get { return this.lastIndex; }
            set { this.lastIndex = value; }
        }
    }
}
