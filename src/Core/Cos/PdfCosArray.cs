using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using Mivoza.Pdf;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a Cos array.
    /// </summary>
    public class PdfCosArray : PdfCosObject
    {
        #region Fields

        private bool isModified;

        private List<PdfCosObject> items;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PDFCosArray class.
        /// </summary>
        public PdfCosArray()
            : this(new List<PdfCosObject>())
        {
        }

        /// <summary>
        /// Takes ownership of the given list without copying it, so later changes by the caller
        /// show up in this array. A new array counts as modified.
        /// </summary>
        internal PdfCosArray(List<PdfCosObject> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(35770));
            }

            items = list;
            isModified = true;
            this.optionsSet = PdfCosObjectType.Array;
        }

        /// <summary>
        /// Each value is wrapped in its own number object, in the given order; an empty array
        /// yields an empty cos array.
        /// </summary>
        internal PdfCosArray(params double[] values)
            : this()
        {
            if (values == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(35770));
            }

            for (var numberIndex = 0; numberIndex < values.Length; numberIndex++)
            {
                items.Add(new PdfCosNumber(values[numberIndex]));
            }
        }

        internal PdfCosArray(int[] values)
            : this()
        {
            if (values == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(35770));
            }

            for (var numberIndex = 0; numberIndex < values.Length; numberIndex++)
            {
                items.Add(new PdfCosNumber(values[numberIndex]));
            }
        }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Adds an object to array end.
        /// </summary>
        /// <param name="item">The object to add.</param>
        public void Add(PdfCosObject item)
        {
            // Nulls are rejected here so that writing, copying and comparing can call members on
            // every element without checks.
            if (item == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(35679), 
                    XmlFileSite.SaveToolbox(35688));
            }

            items.Add(item);

            isModified = true;
        }

        /// <summary>
        /// Inserts an object to array at the specified index.
        /// </summary>
        /// <param name="index">Insert index.</param>
        /// <param name="item">The object to insert.</param>
        public void Insert(int index, PdfCosObject item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(35679), 
                    XmlFileSite.SaveToolbox(35688));
            }

            items.Insert(index, item);

            isModified = true;
        }

        /// <summary>
        /// Clears the array.
        /// </summary>
        public void Clear()
        {
            // Like the other mutators this sets the modified flag.
            items.Clear();

            isModified = true;
        }

        /// <summary>
        /// Removes element at the specified index.
        /// </summary>
        /// <param name="index">Index of element to remove.</param>
        public void RemoveAt(int index)
        {
            // Checked explicitly so the exception carries this class's own message rather than the
            // list's.
            if (index < 0 || index >= items.Count)
            {
                throw (new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(35668)));
            }

            items.RemoveAt(index);

            isModified = true;
        }

        /// <summary>
        /// Removes the specified element from array.
        /// </summary>
        /// <param name="obj">The element to remove.</param>
        public void Remove(PdfCosObject obj)
        {
            // Marks the array modified even when the object was not present and nothing was
            // removed.
            items.Remove(obj);

            isModified = true;
        }

        /// <summary>
        /// Determines the index of a specific element in the array.
        /// </summary>
        /// <param name="obj">The object to locate in the array.</param>
        /// <returns>The index of obj if found in the array; otherwise, -1.</returns>
        public int IndexOf(PdfCosObject obj)
        {
            return items.IndexOf(obj);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Bounds-checked element access used by the typed getters below.
        /// </summary>
        internal PdfCosObject PublishPane(int index)
        {
            if (index < 0 || index >= items.Count)
            {
                throw (new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(35668)));
            }

            return items[index];
        }

        #region Array Element as value type

        /// <summary>
        /// Gets the element of array at the specified index as number or 0 if element is not of number type.
        /// </summary>
        /// <param name="index">The index of element in array.</param>
        /// <returns>Element of array at the specified index as number or 0 if element is not of number type.</returns>
        public double GetElementAsNumber(int index)
        {
            PdfCosNumber cosNumber = PublishPane(index) as PdfCosNumber;

            if (cosNumber == null)
            {
                return 0;
            }

            return cosNumber.Value;
        }

        /// <summary>
        /// Gets the element of array at the specified index as integer or 0 if element is not of number type.
        /// </summary>
        /// <param name="index">The index of element in array.</param>
        /// <returns>Element of array at the specified index as integer or 0 if element is not of number type.</returns>
        internal int GetElementAsInteger(int index)
        {
            PdfCosNumber cosNumber = PublishPane(index) as PdfCosNumber;

            if (cosNumber == null)
            {
                return 0;
            }

            // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            return (int)cosNumber.Value;
        }

        /// <summary>
        /// Gets the element of array at the specified index as string or null if element is null, otherwise string
        /// is constructed by calling the ToString() method of element.
        /// </summary>
        /// <param name="index">The index of element in the array.</param>
        /// <returns>Element of array at the specified index as string or null 
        /// if element is null, otherwise string is constructed by calling the ToString() method of element.</returns>
        public string GetElementAsString(int index)
        {
            PdfCosObject cosObject = PublishPane(index);

            if (cosObject != null)
            {
                return cosObject.ToString();
            }

            return null;
        }

        /// <summary>
        /// Gets the element of array at the specified index as bool or false if element is not of bool type.
        /// </summary>
        /// <param name="index">The index of element in array.</param>
        /// <returns>Element of array at the specified index as bool or false if element is not of bool type.</returns>
        public bool GetElementAsBool(int index)
        {
            PdfCosBoolean cosBoolean = PublishPane(index) as PdfCosBoolean;

            if (cosBoolean == null)
            {
                return false;
            }

            return cosBoolean.Value;
        }

        #endregion

        /// <summary>
        /// Every element must be a number; any other element leaves the cast result null and the
        /// loop throws.
        /// </summary>
        internal int[] ToIntegerArray()
        {
            int[] integers = new int[items.Count];

            for (var integerIndex = 0; integerIndex < integers.Length; integerIndex++)
            { 
                var i = items[integerIndex] as PdfCosNumber;

                integers[integerIndex] = (int)i.Value;
            }

            return integers;
        }

        /// <summary>
        /// Same precondition as the integer version: all elements must be numbers.
        /// </summary>
        internal double[] ListCommand()
        {
            double[] doubles = new double[items.Count];

            for (var doubleIndex = 0; doubleIndex < doubles.Length; doubleIndex++)
            {
                var i = items[doubleIndex] as PdfCosNumber;

                doubles[doubleIndex] = i.Value;
            }

            return doubles;
        }

        #endregion

        /// <summary>
        /// Containers are written by object number as references, not inline, so a shared container
        /// appears once in the file and arrays stay small.
        /// </summary>
        internal override void Write(MenuItemConverter context, long objectNumber)
        {
            TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(35729));

            PdfCosDictionaryContainer streamCandidate;

            for (var i = 0; i < items.Count; i++)
            {
                streamCandidate = items[i] as PdfCosDictionaryContainer;

                if (streamCandidate != null)
                {
                    TreeNodeSerializer.WriteIntegers(context.OutputStream, streamCandidate.ObjectNumber);
                    
                    TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(35732));
                }
                else
                {
                    // Direct objects are written inline, followed by a separator.
                    items[i].Write(context, objectNumber);

                    TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(13304));
                }
            }

            TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(35741));
        }

        /// <summary>
        /// Releases children first, then empties the list, so nested content is cleared
        /// depth-first.
        /// </summary>
        internal override void ClearContents()
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].ClearContents();
            }

            items.Clear();
        }

        /// <summary>
        /// Deep copy: each element is copied through its own override, so containers copied via the
        /// base return the same instance.
        /// </summary>
        internal override PdfCosObject DeepCopy()
        {
            PdfCosArray array = new PdfCosArray();

            for (int i = 0; i < items.Count; i++)
            {
                array.Add(items[i].DeepCopy());
            }

            return array;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Arrays match only when lengths equal and each pair at the same index matches; order
        /// matters, so reordered content never matches.
        /// </summary>
        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            //
            // It's pretty danger to do this comparison. We can miss some semantically equal objects in case
            // of custom sequencing of objects.
            //

            PdfCosArray otherArray = objectToMatch as PdfCosArray;

            if (otherArray == null)
            {
                return false;
            }

            if (otherArray.Length != Length)
            {
                return false;
            }
            
            for (int i = 0; i < Length; i++)
            {
                PdfCosObject otherObject = otherArray.PublishPane(i);
                PdfCosObject thisObject = PublishPane(i);

                if (!thisObject.IsLogicalMatch(otherObject))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(XmlFileSite.SaveToolbox(35729));

            for (var objectIndex = 0; objectIndex < items.Count; objectIndex++)
            {
                PdfCosDictionaryContainer streamCandidate = items[objectIndex] as PdfCosDictionaryContainer;

                if (streamCandidate != null)
                {
                    // Uses the object number once assigned, otherwise the value kept in
                    // DisconnectPane.
                    builder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(35744), 
                                                                                streamCandidate.ObjectNumber != 0 ? streamCandidate.ObjectNumber : streamCandidate.DisconnectPane);
                }
                else
                {
                    builder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(35761), items[objectIndex].ToString());
                }
            }

            builder.Append(XmlFileSite.SaveToolbox(35741));

            return builder.ToString();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the array length.
        /// </summary>
        public int Length
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Gets an object at the specified index.
        /// </summary>
        public PdfCosObject this[int index]
        {
            get
            {
                if (index < 0 || index >= items.Count)
                {
                    throw (new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(35668)));
                }

                return items[index];
            }
            set
            {
                if (index < 0 || index >= items.Count)
                {
                    throw (new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(35668)));
                }

                // Unlike Add and Insert, a null assigned here is stored as is.
                items[index] = value;

                isModified = true;
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// True when this array or any nested dictionary or array is modified; the search stops at
        /// the first modified child. Setting it changes only this array's own flag.
        /// </summary>
        internal bool IsModified
        {
            get
            {
                if (isModified)
                {
                    return isModified;
                }
                else
                {
                    for (int i = 0; i < items.Count; ++i)
                    {
                        PdfCosDictionary candidateDictionary = items[i] as PdfCosDictionary;

                        // The type check excludes dictionary subtypes such as containers, whose
                        // changes are tracked separately; those fall to the array test and are
                        // skipped.
                        if (candidateDictionary != null && candidateDictionary.Type == PdfCosObjectType.Dictionary)
                        {
                            if (candidateDictionary.IsModified == true)
                            {
                                return candidateDictionary.IsModified;
                            }
                        }
                        else
                        {
                            PdfCosArray candidateArray = items[i] as PdfCosArray;

                            if (candidateArray != null)
                            {
                                if (candidateArray.IsModified == true)
                                {
                                    return candidateArray.IsModified;
                                }
                            }
                        }
                    }

                    return false;
                }
            }

            set
            {
                isModified = value;
            }
        }

        /// <summary>
        /// Sets the modified flag on this array and every nested dictionary and array, recursively.
        /// </summary>
        internal void SetModified(bool modified)
        {
            isModified = modified;

            for (int i = 0; i < items.Count; i++)
            {
                PdfCosDictionary candidateDictionary = items[i] as PdfCosDictionary;

                if (candidateDictionary != null)
                {
                    candidateDictionary.SetModified(modified);
                }
                else
                {
                    PdfCosArray candidateArray = items[i] as PdfCosArray;

                    if (candidateArray != null)
                    {
                        candidateArray.SetModified(modified);
                    }
                }
            }
        }
    
        #endregion
  }
}
