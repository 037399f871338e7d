/*
 * Walks the object graph from a dictionary and collects every container of type Cos it can reach,
 * using an explicit stack. Both methods run the same loop: a popped Cos container is recorded in
 * the visited dictionary and its entries scanned, while objects of Array or Dictionary type are
 * scanned for children but never recorded. Children of any other type, references included, are
 * not followed. CollectPageObjects starts at a page instead, skips containers whose type string
 * matches either of two excluded values, and clears the page's Type entry for the length of the
 * walk.
 */
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;



namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents a dictionary that can collect the indirect objects reachable from a dictionary.
    /// </summary>
    internal class MenuItemFactory : PdfCosDictionaryContainer
    {
        #region Construction

        internal MenuItemFactory()
        {
        }

        internal MenuItemFactory(PdfCosDictionary source)
            : base(source)
        {
        }

        #endregion Construction

        #region PDF Processing

        /// <summary>
        /// Collects the indirect objects reachable from the current dictionary.
        /// </summary>
        internal Dictionary<PdfCosDictionaryContainer, bool> CollectIndirectObjects()
        {
            // An explicit stack keeps deep nesting off the call stack; children are pushed in key
            // order and popped last-first, so later keys are explored first.
            Stack<PdfCosObject> pending = new Stack<PdfCosObject>();
            pending.Push(this);
            // Used as a set: every value is true, and a container becomes a key once it has been
            // expanded.
            Dictionary<PdfCosDictionaryContainer, bool> visited = new Dictionary<PdfCosDictionaryContainer, bool>();
            while (pending.Count > 0)
            {
                var currentObject = pending.Pop();
                switch (currentObject.Type)
                {
                    case Core.Cos.PdfCosObjectType.Cos:
                        {
                            var currentIndirectContainer = currentObject as PdfCosDictionaryContainer;
                            // A Cos container can be pushed twice before its first pop, because
                            // the push-time check sees only containers already expanded; this
                            // check turns the second pop into a no-op.
                            if (!visited.ContainsKey(currentIndirectContainer))
                            {
                                // Marking before the keys are scanned means a child that points
                                // back to this container is not pushed again, which keeps cycles
                                // through Cos containers finite.
                                visited[currentIndirectContainer] = true;
                                var keys = currentIndirectContainer.Keys;
                                for (int index = 0; index < keys.Length; index++)
                                {
                                    currentObject = currentIndirectContainer[keys[index]];
                                    // Only Array, Dictionary and Cos children are pushed; any
                                    // other type, including IndirectReference, matches no case and
                                    // is not followed.
                                    switch (currentObject.Type)
                                    {
                                        case Core.Cos.PdfCosObjectType.Array:
                                        case Core.Cos.PdfCosObjectType.Dictionary:
                                            {
                                                // Arrays and dictionaries of these types are pushed
                                                // with no visited check and are never recorded, so
                                                // one reached along two paths is scanned twice; only
                                                // the Cos containers inside them reach the result.
                                                pending.Push(currentObject);
                                                break;
                                            }
                                        case Core.Cos.PdfCosObjectType.Cos:
                                            {
                                                // Skipping containers that are already expanded
                                                // keeps the stack smaller; the check made at pop
                                                // still has the final say.
                                                if (!visited.ContainsKey(currentObject as PdfCosDictionaryContainer))
                                                {
                                                    pending.Push(currentObject);
                                                }
                                                break;
                                            }
                                    }
                                }
                            }
                            break;
                        }
                    case Core.Cos.PdfCosObjectType.Dictionary:
                        {
                            // A direct dictionary is expanded but never added to visited, so it
                            // does not appear in the returned set.
                            var currentDictionary = currentObject as PdfCosDictionary;
                            var keys = currentDictionary.Keys;
                            for (int index = 0; index < keys.Length; index++)
                            {
                                currentObject = currentDictionary[keys[index]];
                                switch (currentObject.Type)
                                {
                                    case Core.Cos.PdfCosObjectType.Array:
                                    case Core.Cos.PdfCosObjectType.Dictionary:
                                        {
                                            pending.Push(currentObject);
                                            break;
                                        }
                                    case Core.Cos.PdfCosObjectType.Cos:
                                        {
                                            if (!visited.ContainsKey(currentObject as PdfCosDictionaryContainer))
                                            {
                                                pending.Push(currentObject);
                                            }
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                    // Array elements go through the same three-way test as dictionary values,
                    // visited by index instead of by key.
                    case Core.Cos.PdfCosObjectType.Array:
                        {
                            PdfCosArray currentArray = currentObject as PdfCosArray;
                            for (int index = 0; index < currentArray.Length; index++)
                            {
                                currentObject = currentArray[index];
                                switch (currentObject.Type)
                                {
                                    case Core.Cos.PdfCosObjectType.Array:
                                    case Core.Cos.PdfCosObjectType.Dictionary:
                                        {
                                            pending.Push(currentObject);
                                            break;
                                        }
                                    case Core.Cos.PdfCosObjectType.Cos:
                                        {
                                            if (!visited.ContainsKey(currentObject as PdfCosDictionaryContainer))
                                            {
                                                pending.Push(currentObject);
                                            }
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                }
            }
            // Holds each Cos container expanded during the walk, mapped to true; direct arrays and
            // dictionaries are never in it.
            return visited;
        }

        /// <summary>
        ///  Collects the indirect objects reachable from the specified page dictionary,
        ///  skipping containers of the excluded types.
        /// </summary>
        /// <param name="page"> Page dictionary.</param>
        /// <returns></returns>
        internal Dictionary<PdfCosDictionaryContainer, bool> CollectPageObjects(PdfCosDictionary page)
        {
            // Same walk as CollectIndirectObjects, but it begins at a page and does not expand containers of
            // two excluded types.
            Stack<PdfCosObject> pending = new Stack<PdfCosObject>();
            pending.Push(page);
            // The page's Type entry is cleared by assigning null before the walk and set again
            // after the loop ends.
            page[PdfNames.Type] = null;
            Dictionary<PdfCosDictionaryContainer, bool> visited = new Dictionary<PdfCosDictionaryContainer, bool>();
            while (pending.Count > 0)
            {
                var currentObject = pending.Pop();
                switch (currentObject.Type)
                {
                    case Core.Cos.PdfCosObjectType.Cos:
                        {
                            var currentIndirectContainer = currentObject as PdfCosDictionaryContainer;

                            // The type string defaults to empty, so a container without that entry
                            // is never excluded.
                            var type = currentIndirectContainer.GetStringOrDefault(XmlFileSite.SaveToolbox(36214), "");
                            // An excluded container is neither recorded nor scanned, so objects
                            // reachable only through it are left out; because it never enters
                            // visited, it is tested again each time it is reached.
                            if (type != XmlFileSite.SaveToolbox(36225) && 
                                type != XmlFileSite.SaveToolbox(36236))
                            {
                                if (!visited.ContainsKey(currentIndirectContainer))
                                {
                                    visited[currentIndirectContainer] = true;
                                    var keys = currentIndirectContainer.Keys;
                                    for (int index = 0; index < keys.Length; index++)
                                    {
                                        currentObject = currentIndirectContainer[keys[index]];
                                        switch (currentObject.Type)
                                        {
                                            case Core.Cos.PdfCosObjectType.Array:
                                            case Core.Cos.PdfCosObjectType.Dictionary:
                                                {
                                                    pending.Push(currentObject);
                                                    break;
                                                }
                                            case Core.Cos.PdfCosObjectType.Cos:
                                                {
                                                    if (!visited.ContainsKey(currentObject as PdfCosDictionaryContainer))
                                                    {
                                                        pending.Push(currentObject);
                                                    }
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }

                            break;
                        }
                    // Direct dictionaries are not tested against the excluded types; the test
                    // applies only to Cos containers.
                    case Core.Cos.PdfCosObjectType.Dictionary:
                        {
                            var currentDictionary = currentObject as PdfCosDictionary;
                            var keys = currentDictionary.Keys;
                            for (int index = 0; index < keys.Length; index++)
                            {
                                currentObject = currentDictionary[keys[index]];
                                switch (currentObject.Type)
                                {
                                    case Core.Cos.PdfCosObjectType.Array:
                                    case Core.Cos.PdfCosObjectType.Dictionary:
                                        {
                                            pending.Push(currentObject);
                                            break;
                                        }
                                    case Core.Cos.PdfCosObjectType.Cos:
                                        {
                                            if (!visited.ContainsKey(currentObject as PdfCosDictionaryContainer))
                                            {
                                                pending.Push(currentObject);
                                            }
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                    case Core.Cos.PdfCosObjectType.Array:
                        {
                            PdfCosArray currentArray = currentObject as PdfCosArray;
                            for (int index = 0; index < currentArray.Length; index++)
                            {
                                currentObject = currentArray[index];
                                switch (currentObject.Type)
                                {
                                    case Core.Cos.PdfCosObjectType.Array:
                                    case Core.Cos.PdfCosObjectType.Dictionary:
                                        {
                                            pending.Push(currentObject);
                                            break;
                                        }
                                    case Core.Cos.PdfCosObjectType.Cos:
                                        {
                                            if (!visited.ContainsKey(currentObject as PdfCosDictionaryContainer))
                                            {
                                                pending.Push(currentObject);
                                            }
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                }
            }
            // PdfNames.Page is written whatever the entry held before the walk, so a page that
            // started with any other Type value ends with Page.
            page[PdfNames.Type] = PdfNames.Page;
            return visited;
        }
        #endregion PDF Processing
    }
}
