/*
 * Caches one Deployment per name: GetToken builds it on the first request and returns that same
 * instance for each later request until Clear.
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
    class NodeSet
    {
        private Dictionary<string, Deployment> tokens;

        internal NodeSet()
        {
            tokens = new Dictionary<string, Deployment>();
        }

        internal Deployment GetToken(string name)
        {
            Deployment xmlToken = null;

            if (this.tokens.ContainsKey(name))
            {
                xmlToken = this.tokens[name];
            }
            else
            {
                // First request for this name: build and store it.
                xmlToken = new Deployment(name);
                this.tokens[name] = xmlToken;
            }
            return xmlToken;
        }

        internal void Clear()
        {
            // Afterwards GetToken builds fresh instances, even for names seen before.
            tokens.Clear();
        }
    }
}
