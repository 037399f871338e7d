// ReSharper disable once CheckNamespace
namespace Mivoza.Pdf.Pcl
{
   using System.Collections.Generic;
   using System.IO;
   using Mivoza.Pdf.Core;
   using Mivoza.Pdf.Core.Cos;

   /// <summary>
   /// Parses an FDF document into one StubManager entry per terminal field and keeps the /F file
   /// name of the FDF dictionary.
   /// </summary>
   internal class ActivatorStream
   {
      /// <summary>
      /// Load stores the id here; Parse closes the stream whenever it is not "".
      /// </summary>
      private string lastKnownAction;
      private AspectSettings updateInProgress;
      private string transformState;

      /// <summary>
      /// Instances come from Load, which parses right after construction.
      /// </summary>
      protected ActivatorStream()
      {
         lastKnownAction = "";
         updateInProgress = new AspectSettings();
      }

      internal string Id
      {
         get { return lastKnownAction; }
         set { lastKnownAction = value; }
      }

      public AspectSettings Fields
      {
         get { return updateInProgress; }
      }

      internal string FileName
      {
         get { return transformState; }
      }
      internal static ActivatorStream Load(Stream documentStream)
      {
         // Passes an empty id, so FinishLoad runs and the caller's stream is left open.
         return Load(string.Empty, documentStream);
      }

      /// <summary>
      /// When id is non-null, FinishLoad runs even if parsing throws; the exception is still
      /// rethrown.
      /// </summary>
      internal static ActivatorStream Load(string id, Stream documentStream)
      {
         var writer = new ActivatorStream();
         writer.Id = id;

         try
         {
            writer.Parse(documentStream);
         }
         catch
         {
            throw;
         }

         finally
         {
            // A null id skips FinishLoad, yet Parse still disposes the stream, because null
            // differs from "".
            if (id != null)
            {
               writer.FinishLoad();
            }
         }

         return writer;
      }

      /// <summary>
      /// Does nothing; Load calls it after parsing whenever id is non-null.
      /// </summary>
      internal void FinishLoad()
      {
      }

      private void Parse(Stream documentStream)
      {
         // The current position, not zero, is passed to RebuildXrefTable.
         long streamPosition = documentStream.Position;

         ConnectionDesigner sourceViewer = new ConnectionDesigner(documentStream);
         // Objects are loaded and resolved before the catalog is taken from the trailer, so the
         // /FDF lookup below sees resolved dictionaries.
         sourceViewer.RebuildXrefTable(streamPosition);
         sourceViewer.LoadAllObjects();
         sourceViewer.ResolveAllObjects();
         sourceViewer.SetCatalogFromTrailer();

         PdfCosDictionary fdf = sourceViewer.Catalog[PdfNames.FDF] as PdfCosDictionary;
         if (fdf != null)
         {
            PdfCosArray fields = fdf[PdfNames.Fields] as PdfCosArray;
            if (fields != null)
            {
               // The root call uses an empty prefix, so top-level names carry no leading dot.
               ReadFields(fields, "", updateInProgress);
            }
         }

         // This line runs even when no /FDF dictionary was found, so fdf is checked for null here.
         string doc = fdf != null ? fdf.GetStringOrDefault("/F", "") : "";
         transformState = doc;

         if (this.lastKnownAction != "")
         {
            documentStream.Dispose();
         }
      }

      internal void ReadFields(PdfCosArray fields, string id, AspectSettings values)
      {
         ReadFields(fields, id, values, new List<PdfCosArray>());
      }

      /// <summary>
      /// ancestors holds the arrays on the current path; an array met again through its own /Kids
      /// is skipped, so a cycle ends the recursion.
      /// </summary>
      private void ReadFields(PdfCosArray fields, string id, AspectSettings values, List<PdfCosArray> ancestors)
      {
         foreach (PdfCosArray a in ancestors)
         {
            if (object.ReferenceEquals(a, fields))
            {
               return;
            }
         }

         ancestors.Add(fields);

         for (int i = 0; i < fields.Length; i++)
         {
            PdfCosDictionary field = fields[i] as PdfCosDictionary;

            string n = field.GetStringOrDefault("/T", "");
            if (id != "")
            {
               // Example: prefix "addr" and /T "zip" give "addr.zip".
               n = id + "." + n;
            }

            PdfCosArray kids = field[PdfNames.Kids] as PdfCosArray;
            // An empty /Kids array counts as a terminal field, so the field itself becomes an
            // entry.
            bool hasKids = kids != null && kids.Length != 0;
            if (hasKids)
            {
               ReadFields(kids, n, values, ancestors);
            }
            else
            {
               StubManager value = new StubManager();
               value.FullName = n;
               value.ListResource = field.GetStringOrDefault("/V", "");
               // Missing numbers get the default long.MaxValue, the marker that ImportFdfField and
               // MaskFlag treat as absent.
               value.EditBuilder = (long)field.GetNumberOrDefault("/Ff", long.MaxValue);

               value.SetFieldFlags = (long)field.GetNumberOrDefault("/SetFf", long.MaxValue);
               value.ClearFieldFlags = (long)field.GetNumberOrDefault("/ClrFf", long.MaxValue);
               value.AnnotationFlags = (long)field.GetNumberOrDefault("/F", long.MaxValue);
               value.ActionValue = (long)field.GetNumberOrDefault("/A", long.MaxValue);

               value.PageValue = (long)field.GetNumberOrDefault("/P", long.MaxValue);

               values.Add(value);
            }
         }

         // The array is popped on the way out, so the same array reached under another branch is
         // still read.
         ancestors.RemoveAt(ancestors.Count - 1);
      }
   }
}
