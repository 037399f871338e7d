/*
 * Holds a non-empty qualified name such as "w:p" and splits it at its first colon into a prefix
 * and a local name. Equality and hashing use the whole name, so two instances with the same text
 * match as dictionary or set keys.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    class Deployment
    {
        private string name;

        internal Deployment(string name)
        {
            Name = name;
        }

        internal string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Null and empty are both rejected, and the constructor also sets the name through
                // this setter, so the other members can use the name without a null check.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("XmlToken");
                }

                name = value;
            }
        }

        internal string Prefix
        {
            get
            {
                string namespaceName = "";

                // Only the first colon counts: "a:b:c" gives the prefix "a", and a name without a
                // colon gives "".
                int indexOfColon = name.IndexOf(':');

                if (indexOfColon != -1)
                {
                    namespaceName = name.Substring(0, indexOfColon);
                }
                return namespaceName;
            }
        }

        internal string LocalName
        {
            get
            {
                string localName = name;

                int indexOfColon = name.IndexOf(':');

                if (indexOfColon != -1)
                {
                    // Everything after the first colon is kept, so "a:b:c" gives "b:c"; a name
                    // without a colon is returned whole.
                    localName = name.Substring(indexOfColon + 1);
                }
                return localName;
            }
        }

        public override int GetHashCode()
        {
            return name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            bool equals = false;

            Deployment otherToken = obj as Deployment;

            if (otherToken != null)
            {
                // This is an ordinal, case-sensitive comparison of the whole name, so "w:p" and
                // "x:p" are not equal even though their local names match.
                equals = name.Equals(otherToken.Name);
            }
            return equals;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
