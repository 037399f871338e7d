using System;
using System.Text;
using System.Collections.Generic;
using Mivoza.Pdf.Pcl;
using System.Globalization;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a Cos dictionary.
    /// </summary>
    public class PdfCosDictionary : PdfCosObject
    {
        #region Fields

        private bool isModified;

        /// <summary>
        /// Dictionary entries.
        /// </summary>
        protected Dictionary<PdfCosName, PdfCosObject> items;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfCosDictionary class.
        /// </summary>
        public PdfCosDictionary()
        {
            items = new Dictionary<PdfCosName, PdfCosObject>();
            isModified = true;
            optionsSet = PdfCosObjectType.Dictionary;
        }

        /// <summary>
        /// Wraps the given map without copying; null gives an empty one. Unlike the public
        /// constructor, this starts unmodified.
        /// </summary>
        internal PdfCosDictionary(Dictionary<PdfCosName, PdfCosObject> entries)
        {
            items = entries ?? (new Dictionary<PdfCosName, PdfCosObject>());
            isModified = false;
            this.optionsSet = PdfCosObjectType.Dictionary;
        }

        #endregion

        #region Methods

        #region Private Methods

        private void ValidateKey(string key)
        {
            // Keys must be non-empty, start with the required prefix and have at least one
            // character after it.
            if (key == null || key.Length == 0)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(35894));
            }

            if (!key.StartsWith(XmlFileSite.SaveToolbox(330)) || key.Length == 1)
            {
                throw new ArgumentException(XmlFileSite.SaveToolbox(35973));
            }
        }

        #endregion

        #region Internal Methods

        #region Dictionary Element as Value Methods

        internal byte[] GetBytesOrDefault(string key, byte[] defaultValue)
        {
            PdfCosString cosString = this[key] as PdfCosString;

            if (cosString != null)
            {
                return cosString.BinaryValue;
            }

            return defaultValue;
        }

        internal PdfCosArray GetArrayOrDefault(string key, PdfCosArray defaultValue)
        {
            PdfCosArray cosArray = this[key] as PdfCosArray;

            if (cosArray != null)
            {
                return cosArray;
            }

            return defaultValue;
        }

        internal PdfCosDictionaryContainer GetContainerOrDefault(string key, PdfCosDictionaryContainer defaultValue)
        {
            PdfCosDictionaryContainer cosDictioinaryContainer = this[key] as PdfCosDictionaryContainer;

            if (cosDictioinaryContainer != null)
            {
                return cosDictioinaryContainer;
            }

            return defaultValue;
        }

        internal double GetNumberOrDefault(string key, double defaultValue)
        {
            PdfCosNumber cosNumber = this[key] as PdfCosNumber;

            if (cosNumber != null)
            {
                return cosNumber.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the value of the specified entry in dictionary as double or if entry is not present,
        /// return default value. If an object is specified by the key is not of numeric type, double(0)
        /// will be returned.
        /// </summary>
        /// <param name="key">The name (key) of dictionary entry.</param>
        /// <param name="defaultValue">The default value to return when the entry with specified key is not present in dictionary.</param>
        /// <returns>Value of the specified entry in dictionary as double or specified default value when that entry is not present
        /// in dictionary. When an object with the specified key is in dictionary, 
        /// but is not of numeric type, double(0) will be returned.</returns>
        public double GetKeyValueAsNumber(PdfCosName key, double defaultValue)
        {
            // Returns the default both when the key is absent and when the value is not a number.
            PdfCosNumber cosNumber = this[key] as PdfCosNumber;

            if (cosNumber != null)
            {
                return cosNumber.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Truncates like a cast, so 3.7 gives 3.
        /// </summary>
        internal int GetIntegerOrDefault(string key, int defaultValue)
        {
            PdfCosNumber cosNumber = this[key] as PdfCosNumber;

            if (cosNumber != null)
            {
                return (int)cosNumber.Value;
            }

            return defaultValue;
        }

        internal int GetIntegerOrDefault(PdfCosName key, int defaultValue)
        {
            PdfCosNumber cosNumber = this[key] as PdfCosNumber;

            if (cosNumber != null)
            {
                return (int)cosNumber.Value;
            }

            return defaultValue;
        }


        /// <summary>
        /// Any present value is converted through ToString, so non-string values also return text.
        /// </summary>
        internal string GetStringOrDefault(string key, string defaultValue)
        {
            PdfCosObject cosObject = this[key];

            if (cosObject != null)
            {
                return cosObject.ToString();
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the value of the specified entry in dictionary as string or if entry is not present, return default value.
        /// </summary>
        /// <param name="key">The name (key) of dictionary entry.</param>
        /// <param name="defaultValue">The default value to return when the entry with specified key is not present in dictionary.</param>
        /// <returns>Value of the specified entry in dictionary as string or specified default value when that entry is not present
        /// in dictionary. If the entry with the specified key is present in dictionary, the string is built by invoking the ToString() 
        /// method of object.</returns>
        public string GetKeyValueAsString(PdfCosName key, string defaultValue)
        {
            PdfCosObject cosObject = this[key];

            if (cosObject != null)
            {
                return cosObject.ToString();
            }

            return defaultValue;
        }

        internal bool GetBooleanOrDefault(string key, bool defaultValue)
        {
            PdfCosBoolean booleanValue = this[key] as PdfCosBoolean;

            if (booleanValue != null)
            {
                return booleanValue.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the value of the specified entry in dictionary as bool or if entry is not present, return default value.
        /// If an object is specified by the key is not of bool type, false
        /// will be returned.
        /// </summary>
        /// <param name="key">The name (key) of dictionary entry.</param>
        /// <param name="defaultValue">The default value to return when the entry with specified key is not present in dictionary.</param>
        /// <returns>Value of the specified entry in dictionary as bool or specified default value when that entry is not present
        /// in dictionary. When an object with the specified key is in dictionary, 
        /// but is not of bool type, false will be returned.</returns>
        public bool GetKeyValueAsBool(PdfCosName key, bool defaultValue)
        {
            PdfCosBoolean bollValue = this[key] as PdfCosBoolean;

            if (bollValue != null)
            {
                return bollValue.Value;
            }

            return defaultValue;
        }

        #endregion

        #region  Add/Remove Methods

        /// <summary>
        /// Removes the entry by assigning null, which deletes the key if present.
        /// </summary>
        internal void RemoveKey(string key)
        {
            ValidateKey(key);

            PdfCosName name = PdfNames.GetMatchingName(key);

            this[name] = null;

            isModified = true;
        }

        #endregion

        #region Object Cast Methods

        /// <summary>
        /// The new container shares this map, so changes through either object show up in both.
        /// </summary>
        internal PdfCosDictionaryContainer ToDictionaryContainer()
        {
            return new PdfCosDictionaryContainer(items);
        }

        internal PdfCosStream ToStream()
        {
            return new PdfCosStream(items);
        }
    
        #endregion

        #endregion

        #endregion

        #region Properties

        #region Public Properties

        /// <summary>
        /// Gets the key count.
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Gets the keys list.
        /// </summary>
        public string[] Keys
        {
            get
            {                
                string[] keys = new string[Count];

                int i = 0;

                // Order follows the dictionary's enumeration, which is not guaranteed to be
                // insertion order.
                foreach (KeyValuePair<PdfCosName, PdfCosObject> pair in items)
                {
                    keys[i] = pair.Key.Value;
                    i++;
                }

                return keys;
            }
        }

        public PdfCosObject this[PdfCosName key]
        {
            get
            {
                // A missing key returns null instead of throwing.
                if (items.ContainsKey(key))
                {
                    return items[key];
                }

                return null;
            }
            set
            {
                // Assigning null removes the key; the flag is set only when something was actually
                // removed.
                if (value != null)
                {
                    items[key] = value;

                    isModified = true;
                }
                else
                {
                    if (items.ContainsKey(key))
                    {
                        items.Remove(key);
                        
                        isModified = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets an object with the specified names (key) from a dictionary. If object with the specified key is not present
        /// in dictionary null will be returned. 
        /// </summary>
        /// <param name="key">An object (value) with the specified name (key) from dictionary.</param>
        /// <returns>An object with the specified name from dictionary or null if object with the specified key is not present in dictionary.</returns>
        public PdfCosObject this[string key]
        {
            get
            {
                PdfCosName name = PdfNames.GetMatchingName(key);

                return this[name];
            }
            set
            {
                // Keys are validated only when no entry exists yet, so existing keys can be
                // replaced or removed freely.
                if (this[key] == null)
                {
                    ValidateKey(key);
                }

                PdfCosName name = PdfNames.GetMatchingName(key);
                
                this[name] = value;
            }
        }

        #endregion
    
        #region Internal Properties

        /// <summary>
        /// Same rule as the array version: true if this dictionary or any nested plain dictionary
        /// or array is modified.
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
                    foreach (KeyValuePair<PdfCosName, PdfCosObject> pair in items)
                    {
                        PdfCosDictionary candidateDictionary = pair.Value as PdfCosDictionary;

                        if (candidateDictionary != null && candidateDictionary.Type == PdfCosObjectType.Dictionary)
                        {
                            if (candidateDictionary.IsModified == true)
                            {
                                return candidateDictionary.IsModified;
                            }
                        }
                        else
                        {
                            PdfCosArray candidateArray = pair.Value as PdfCosArray;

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
        /// Exposes the live map; changes through it bypass modification tracking.
        /// </summary>
        internal Dictionary<PdfCosName, PdfCosObject> DisposeMemory
        {
            get { return items; }
        }

        #endregion

        #region Globals

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            StringBuilder resultBuilder = new StringBuilder();

            resultBuilder.Append(XmlFileSite.SaveToolbox(36040));

            foreach (KeyValuePair<PdfCosName, PdfCosObject> pair in items)
            {
                PdfCosDictionaryContainer streamCandidate = pair.Value as PdfCosDictionaryContainer;

                if (streamCandidate != null)
                {
                    resultBuilder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(36047), 
                        pair.Key, streamCandidate.ObjectNumber != 0 ? streamCandidate.ObjectNumber : streamCandidate.DisconnectPane);
                }
                else
                {
                    resultBuilder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(36072), pair.Key, 
                                                                                                        pair.Value.ToString());
                }
            }

            resultBuilder.Append(XmlFileSite.SaveToolbox(36089));

            return resultBuilder.ToString();
        }

        /// <summary>
        /// Recursively sets the modified flag on this dictionary and all nested dictionaries and
        /// arrays, including containers.
        /// </summary>
        internal void SetModified(bool modified)
        {
            isModified = modified;

            foreach (KeyValuePair<PdfCosName, PdfCosObject> pair in items)
            {
                PdfCosDictionary candidateDictionary = pair.Value as PdfCosDictionary;

                if (candidateDictionary != null)
                {
                    candidateDictionary.SetModified(modified);
                }
                else
                {
                    PdfCosArray candidateArray = pair.Value as PdfCosArray;

                    if (candidateArray != null)
                    {
                        candidateArray.SetModified(modified);
                    }
                }
            }
        }

        internal override void Write(MenuItemConverter context, long objectNumber)
        {
            WriteDictionary(context, objectNumber);
        }

        internal void WriteDictionary(MenuItemConverter context, long objectNumber)
        {   
            TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(36094));

            WriteEntries(context, objectNumber);
                
            TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(36089));
        }

        internal void WriteEntries(MenuItemConverter context, long objectNumber)
        {
            foreach (KeyValuePair<PdfCosName, PdfCosObject> pair in items)
            {
                // Each key is written as a name token, followed by byte 32, an ASCII space, before
                // its value.
                TreeNodeSerializer.WriteString(context.OutputStream, DirectoryDictionary.EscapeName(pair.Key.Value, true));

                context.OutputStream.WriteByte(32);

                PdfCosDictionaryContainer streamCandidate = pair.Value as PdfCosDictionaryContainer;

                // Containers are written as references by object number; all other values are
                // written inline.
                if (streamCandidate != null)
                {
                    TreeNodeSerializer.WriteIntegers(context.OutputStream, streamCandidate.ObjectNumber);

                    TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(36099));
                }
                else
                {
                    pair.Value.Write(context, objectNumber);
                }
            }
        }

        #endregion

        #endregion
    }
}
