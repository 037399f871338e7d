/*
 * Wraps one outline (bookmark) dictionary and keeps typed views of it in step with the stored
 * entries. Most properties read from or write to the dictionary directly. Action and Destination
 * are parsed once in the constructor and then cached in fields, which their setters update
 * together with the dictionary. Assigning a non-null Action clears the destination, and a non-null
 * Destination clears the action. Child items live in a PdfOutlineItemCollection created with this
 * item as its parent, and that collection sets Parent and the sibling links.
 */
using System;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents a bookmark (outline item) in PDF document.
    /// </summary>
    public class PdfOutlineItem
    {

        // Outline items are linked through "First", "Last", "Prev" and "Next" entries,
        // which are maintained by the item collection.
        // This class use cos dictionary data;

        Core.Cos.PdfCosDictionary dictionary;

        /// <summary>
        /// Set only through the internal Parent setter, which also writes the Parent entry of the
        /// dictionary.
        /// </summary>
        PdfOutlineItem parent;
        /// <summary>
        /// Created in the constructor and never replaced, so Items is never null.
        /// </summary>
        PdfOutlineItemCollection items;

        /// <summary>
        /// Typed views of the A and Dest entries. They stay in step only through the Action and
        /// Destination setters, so writing A or Dest straight into the dictionary does not change
        /// them.
        /// </summary>
        Mivoza.Pdf.Actions.PdfAction action;
        Mivoza.Pdf.Destinations.PdfDestination destination;


        /// <summary>
        /// Initialize empty outline item.
        /// </summary>
        public PdfOutlineItem()
            : this(new Mivoza.Pdf.Core.Cos.PdfCosDictionaryContainer())
        {

            // A new item starts with Count 0. The child collection grows only a positive Count
            // upward, so adding the first child turns 0 into -1 and the item then reads as
            // collapsed.
            dictionary[Core.PdfNames.Count] = new Core.Cos.PdfCosNumber(0);

        }


        /// <summary>
        /// Builds the typed Action and Destination from the stored A and Dest entries; each stays
        /// null when its entry is absent or of a type none of the branches below accepts.
        /// </summary>
        internal PdfOutlineItem(Mivoza.Pdf.Core.Cos.PdfCosDictionary dictionary)
        {

            items = new PdfOutlineItemCollection(this);

            this.dictionary = dictionary;


            if (dictionary[Core.PdfNames.A] != null)
            {
                action = Actions.PdfAction.CreateFromDictionary(dictionary[Core.PdfNames.A] as Mivoza.Pdf.Core.Cos.PdfCosDictionary);
            }

            if (dictionary[Core.PdfNames.Dest] != null)
            {

                Mivoza.Pdf.Core.Cos.PdfCosArray tmp1 = dictionary[Core.PdfNames.Dest] as Mivoza.Pdf.Core.Cos.PdfCosArray;
                if (tmp1 != null)
                {

                    // A Dest array whose first element is a number becomes a
                    // PdfPageNumberDestination; any other first element gives a
                    // PdfPageDirectDestination.
                    if (tmp1[0] is Mivoza.Pdf.Core.Cos.PdfCosNumber)
                    {

                        destination = new Destinations.PdfPageNumberDestination(tmp1);
                    }
                    else
                    {

                        destination = new Destinations.PdfPageDirectDestination(tmp1);
                    }


                }
                else
                {
                    // A Dest that is not an array may still be a string or a name; both become a
                    // PdfNamedDestination holding a string.
                    Mivoza.Pdf.Core.Cos.PdfCosString tmp2 = dictionary[Core.PdfNames.Dest] as Mivoza.Pdf.Core.Cos.PdfCosString;

                    if (tmp2 != null)
                    {

                        destination = new Destinations.PdfNamedDestination();
                        (destination as Destinations.PdfNamedDestination).NameString = tmp2;

                    }
                    else
                    {
                        Mivoza.Pdf.Core.Cos.PdfCosName tmp3 = dictionary[Core.PdfNames.Dest] as Mivoza.Pdf.Core.Cos.PdfCosName;

                        if (tmp3 != null)
                        {

                            // Substring(1) drops the first character of the name's value before it
                            // is stored as the destination string.
                            destination = new Destinations.PdfNamedDestination();
                            (destination as Destinations.PdfNamedDestination).NameString = new Core.Cos.PdfCosString(tmp3.Value.Substring(1));
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Unlike CosDictionary this one can be replaced. The collection reads it to set Prev,
        /// Next, First and Last. Replacing it does not re-read Action or Destination, which stay as
        /// parsed from the earlier dictionary.
        /// </summary>
        internal Mivoza.Pdf.Core.Cos.PdfCosDictionary Dictionary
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

        /// <summary>
        /// Get cos dictionary assigned to this outline item.
        /// </summary>
        public Core.Cos.PdfCosDictionary CosDictionary
        {

            get
            {
                return dictionary;

            }
        }

        /// <summary>
        /// Specifies text string to be displayed in the outline.
        /// </summary>
        public string Title
        {

            get
            {

                // Returns null when the entry is missing.
                return dictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(183690), (string)null);

            }

            set
            {

                // A null title is stored as null rather than as an empty string.
                if (value == null)
                {

                    dictionary[Core.PdfNames.Title] = null;
                }
                else
                {
                    dictionary[Core.PdfNames.Title] = new Core.Cos.PdfCosString(value);
                }
            }
        }

        /// <summary>
        /// Gets parent outline item.
        /// </summary>
        public PdfOutlineItem Parent
        {

            get
            {

                return parent;
            }

            internal set
            {

                // Writes only on a real change; a non-null parent stores its dictionary as the
                // Parent entry and null stores null. For top-level items the collection's
                // InsertItem then writes the document's outlines dictionary into this entry when
                // one exists.
                if (value != parent)
                {
                    parent = value;
                    if (parent != null)
                    {

                        dictionary[Core.PdfNames.Parent] = parent.Dictionary;
                    }
                    else
                    {

                        dictionary[Core.PdfNames.Parent] = null;
                    }

                }
            }
        }

        /// <summary>
        /// Gets collection of child outlines items.
        /// </summary>
        public PdfOutlineItemCollection Items
        {

            get
            {

                return items;
            }
        }


        /// <summary>
        /// Specifies color of outline item.
        /// </summary>
        public Graphics.PdfRgbColor Color
        {

            get
            {

                Mivoza.Pdf.Core.Cos.PdfCosArray objArray = dictionary[Core.PdfNames.C] as Mivoza.Pdf.Core.Cos.PdfCosArray;

                // Only a three-element C array is read; a missing entry or any other length reads
                // as black. Each component is scaled from 0–1 to 0–255 and rounded by adding 0.5
                // before the byte cast, so 0.5 gives 128 and 1.0 gives 255.
                if (objArray != null && objArray.Length == 3)
                {
                    double[] objArrCommand = objArray.ListCommand();

                    return new Graphics.PdfRgbColor(
                        (byte)(255d * objArrCommand[0] + 0.5),
                        (byte)(255d * objArrCommand[1] + 0.5),
                        (byte)(255d * objArrCommand[2] + 0.5));
                }
                else
                {

                    //default, black
                    return new Graphics.PdfRgbColor(0, 0, 0);

                }

            }

            set
            {

                if (value != null)
                {

                    // Stores a new array built from the colour's SplitCommand; a null colour
                    // stores null under C.
                    dictionary[Core.PdfNames.C] = new Core.Cos.PdfCosArray(value.SplitCommand);

                }
                else
                {
                    dictionary[Core.PdfNames.C] = null;
                }
            }
        }


        /// <summary>
        /// Gets or sets visual style of outline item.
        /// </summary>
        public PdfOutlineItemVisualStyle VisualStyle
        {

            get
            {

                // Values above 3 fall back to style 0; for example a stored 4 reads as 0.
                int tmp1 = dictionary.GetIntegerOrDefault(Pcl.XmlFileSite.SaveToolbox(173), 0);
                if (tmp1 > 3)
                {
                    tmp1 = 0;

                }
                return (PdfOutlineItemVisualStyle)tmp1;
            }

            set
            {


                // Skipped when the style is unchanged, so assigning the current value never
                // creates an F entry. Values outside 0–3 are written as 0; for example a cast
                // value of 7 stores 0.
                if (value != this.VisualStyle)
                {

                    int tmp1 = (int)value;
                    if (tmp1 < 0 || tmp1 > 3)
                    {
                        tmp1 = 0;
                    }

                    dictionary[Core.PdfNames.F] = new Core.Cos.PdfCosNumber(tmp1);
                }
            }
        }

        /// <summary>
        /// Gets or sets action assigned to bookmark.
        /// </summary>
        public Actions.PdfAction Action
        {
            get
            {

                return action;
            }

            set
            {

                // Assigning null clears only A and leaves any Dest in place; a non-null action
                // also removes Dest and the cached destination.
                if (action != value)
                {

                    action = value;

                    if (action == null)
                    {

                        dictionary[Core.PdfNames.A] = null;
                    }
                    else
                    {

                        dictionary[Core.PdfNames.A] = action.CosDictionary;
                        dictionary[Core.PdfNames.Dest] = null;
                        destination = null;

                    }

                }
            }
        }


        /// <summary>
        /// Gets or sets destination assigned to outline item.
        /// </summary>
        public Destinations.PdfDestination Destination
        {
            get
            {

                return destination;
            }

            set
            {

                if (destination != value)
                {

                    destination = value;

                    if (destination == null)
                    {

                        dictionary[Core.PdfNames.Dest] = null;
                    }
                    else
                    {

                        // A named destination is stored as its name string and any other kind as
                        // its destination array. In both cases A and the cached action are
                        // cleared.
                        Destinations.PdfNamedDestination pdfNamedDestination = value as Destinations.PdfNamedDestination;

                        if (pdfNamedDestination != null)
                        {
                            dictionary[Core.PdfNames.Dest] = pdfNamedDestination.NameString;
                        }
                        else
                        {
                            dictionary[Core.PdfNames.Dest] = destination.DestinationArray;
                        }


                        dictionary[Core.PdfNames.A] = null;
                        action = null;


                    }



                }
            }
        }

        /// <summary>
        /// Gets or sets bool value that specifies if outline item is expanded.
        /// </summary>
        public bool Expanded
        {
            get
            {

                // Expanded is the sign of Count, and non-negative means open. The setter negates
                // Count, so 4 becomes -4 and back again; a Count of 0 stays 0 and always reads as
                // expanded.
                return Count >= 0;

            }
            set
            {

                if (value != Expanded)
                {

                    Count = -Count;
                }
            }
        }

        internal int Count
        {
            get
            {

                // Reads the key that SaveToolbox returns and defaults to 0. The setter writes only
                // when the value differs, so setting an equal value never creates the entry.
                return dictionary.GetIntegerOrDefault(Pcl.XmlFileSite.SaveToolbox(156672), 0);


            }
            set
            {

                if (value != Count)
                {
                    dictionary[Core.PdfNames.Count] = new Core.Cos.PdfCosNumber(value);
                }
            }
        }



        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Returns Title, which is null when the item has no title entry.
            return Title;
        }

    }

}
