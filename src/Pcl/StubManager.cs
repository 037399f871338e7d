/*
 * Holds one field's FDF data: its dotted full name, the /V string, and numbers for /Ff, /SetFf,
 * /ClrFf, /F, /A and /P. Each number starts as long.MaxValue, so readers can tell a missing entry
 * from a present zero. AspectSettings is a plain list of these, filled in document order by
 * ActivatorStream.ReadFields.
 */
namespace Mivoza.Pdf.Pcl
{
   using System.Collections.Generic;
   using Mivoza.Pdf.Core;
   using Mivoza.Pdf.Core.Cos;

   internal class StubManager
   {
      private string lastKnownAction;
      /// <summary>
      /// /V starts as "", while FullName starts null.
      /// </summary>
      private string promoMessage = "";
      private long timeThread = long.MaxValue;
      private long diskFlag = long.MaxValue;
      private long hasSize = long.MaxValue;
      private long documentTime = long.MaxValue;
      private long updateMessage = long.MaxValue;
      private long transformState = long.MaxValue;
      /// <summary>
      /// ReadFields does not assign this array.
      /// </summary>
      private PdfCosArray fileIndex;

      internal StubManager()
      {
      }

      public string FullName
      {
         get { return this.lastKnownAction; }
         internal set { this.lastKnownAction = value; }
      }

      public string ListResource
      {
         get { return this.promoMessage; }
         internal set { this.promoMessage = value; }
      }

      internal long EditBuilder
      {
         get { return this.timeThread; }
         set { this.timeThread = value; }
      }

      internal long SetFieldFlags
      {
         get { return this.diskFlag; }
         set { this.diskFlag = value; }
      }

      internal long ClearFieldFlags
      {
         get { return this.hasSize; }
         set { this.hasSize = value; }
      }

      internal long AnnotationFlags
      {
         get { return this.documentTime; }
         set { this.documentTime = value; }
      }

      internal long ActionValue
      {
         get { return this.updateMessage; }
         set { this.updateMessage = value; }
      }

      internal long PageValue
      {
         get { return this.transformState; }
         set { this.transformState = value; }
      }

      internal PdfCosArray BuildDrive
      {
         get { return this.fileIndex; }
         set { this.fileIndex = value; }
      }
   }

   /// <summary>
   /// Order follows the FDF field tree, depth first.
   /// </summary>
   internal class AspectSettings : List<StubManager>
   {
      internal AspectSettings()
      {
      }
   }
}
