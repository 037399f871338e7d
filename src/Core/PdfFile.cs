/*
 * Reads a PDF stream through a ConnectionDesigner and writes documents back out, either as a whole
 * file or as an incremental update appended to the loaded one. On load, the cross-reference data
 * is read, or rebuilt from the starting position if reading fails. The reader then supplies the
 * catalog, info dictionary, security handler and header version, which this class keeps in its own
 * fields. The extraction methods read pages, outlines, named destinations, attachments and scripts
 * through the reader. Where a destination names a page object the reader can find, it becomes a
 * page-number destination. The writing methods number every object before writing any of them. The
 * sign of previousTrailer then decides whether the new section ends with a classic xref table and
 * trailer or with a cross-reference stream.
 */
using System;
using System.IO;
using System.Globalization;
using System.Security.Cryptography;
using System.Collections.Generic;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Security;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Actions;
using Mivoza.Pdf.Destinations;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Content;

namespace Mivoza.Pdf.Core
{
public class PdfFile
{
  /// <summary>
  /// Only WriteObjects draws from this; BeginWrite and WriteIncrementalObjects create their own
  /// Random for the MenuItemConverter.
  /// </summary>
  Random sharedRandomer;

  /// <summary>
  /// Start-of-xref offset of the loaded file, set only by the update constructor: negative when
  /// that file used a cross-reference stream, 0 when none was read or the document is new.
  /// WriteTrailer writes its absolute value as Prev.
  /// </summary>
  long previousTrailer;

  MenuItemFactory root;
  PdfCosDictionaryContainer info;
  PdfCosDictionaryContainer encryptor;
  PdfSecurityHandler securityHandler;

  /// <summary>
  /// Reader over the source stream; the parameterless constructor never sets it, so anything that
  /// reads it needs a loaded file or an assignment through FileReader.
  /// </summary>
  ConnectionDesigner xrefInfo;

  string headerVersion;

  /// <summary>
  /// A null password is passed to LoadSecurityHandler through ReadFile.
  /// </summary>
  public PdfFile(Stream stream) : this(stream, null)
  {
  }

  /// <summary>
  /// Uses ReadFile only, so the full page tree and all objects are not loaded or resolved here,
  /// unlike LoadFile.
  /// </summary>
  public PdfFile(Stream stream, string password)
  {
    ReadFile(stream, password);

    root = xrefInfo.Catalog;
    info = xrefInfo.Info;
    securityHandler = xrefInfo.SecurityHandler;
    headerVersion = xrefInfo.HeaderVersion;
    sharedRandomer = new Random();
  }

  /// <summary>
  /// Builds an empty document in memory: a catalog whose page tree root has a Count of 0 and no
  /// reader behind it.
  /// </summary>
  internal PdfFile()
  {
    PdfCosDictionaryContainer pages = new PdfCosDictionaryContainer();
    pages[PdfNames.Type] = PdfNames.Pages;
    pages[PdfNames.Count] = new PdfCosNumber(0);

    root = new MenuItemFactory();
    root[PdfNames.Type] = PdfNames.Catalog;
    root[PdfNames.Version] = new PdfCosName(XmlFileSite.SaveToolbox(157250));
    root[PdfNames.Pages] = pages;
    // A new file's header carries the catalog version it starts with, as WriteHeader writes it.
    headerVersion = root.GetStringOrDefault(XmlFileSite.SaveToolbox(157233), XmlFileSite.SaveToolbox(157250)).Substring(1);
    sharedRandomer = new Random();
  }

  /// <summary>
  /// A null features object loads everything through LoadFile; otherwise only the parts the
  /// features enable are resolved, ready for an incremental update.
  /// </summary>
  internal PdfFile(Stream stream, String password, PdfDocumentFeatures features)
  {
    if (features != null)
    {
      // Keeps the signed offset so later writes can chain Prev to the loaded section and pick the
      // trailer form.
      previousTrailer = ReadFileForUpdate(stream, password, features);
      // An update keeps the loaded encryption dictionary and names it in its own trailer.
      encryptor = xrefInfo.EncryptDictionary;
    }
    else
    {
      LoadFile(stream, password);
    }

    root = xrefInfo.Catalog;
    info = xrefInfo.Info;
    securityHandler = xrefInfo.SecurityHandler;
    headerVersion = xrefInfo.HeaderVersion;
    sharedRandomer = new Random();
  }

  /// <summary>
  /// Opens its own reader on the stream, reports the algorithm from the security handler the reader
  /// leaves behind, and restores the stream position. keySize stays 0 for None and Unknown.
  /// </summary>
  public static PdfEncryptionAlgorithm GetPdfFileEncryptionAlgorithm(Stream stream, out Int32 keySize)
  {
    PdfEncryptionAlgorithm encryptionAlgorithm = PdfEncryptionAlgorithm.None;
    keySize = 0;

    Int64 initialPosition = stream.Position;

    ConnectionDesigner xrefInfo = new ConnectionDesigner(stream);
    Boolean res = xrefInfo.LoadXref();
    if (!res)
    {
      res = xrefInfo.RebuildXrefTable(initialPosition);
    }

    if (res)
    {//decrypt data to determine if file was encrypted or not
      // Type 0 is neither the user (1) nor owner (2) check used by CheckPassword below; the result
      // is ignored, and only the handler this call leaves on xrefInfo is inspected.
      xrefInfo.CheckPassword(String.Empty, 0);
    }

    // Restoring the position lets the caller pass the same stream to a constructor afterwards.
    stream.Position = initialPosition;

    if (xrefInfo.SecurityHandler != null)
    {
      // RegistryTable is the handler this class substitutes for a null one when writing, so it
      // counts as no encryption.
      if (xrefInfo.SecurityHandler is RegistryTable)
      {
        encryptionAlgorithm = PdfEncryptionAlgorithm.None;
      }
      else if (xrefInfo.SecurityHandler is PdfRc4SecurityHandler)
      {
        encryptionAlgorithm = PdfEncryptionAlgorithm.RC4;
        keySize = (xrefInfo.SecurityHandler as PdfRc4SecurityHandler).KeySize;
      }
      else if (xrefInfo.SecurityHandler is PdfAesSecurityHandler)
      {
        encryptionAlgorithm = PdfEncryptionAlgorithm.AES;
        keySize = (xrefInfo.SecurityHandler as PdfAesSecurityHandler).KeySize;
      }
      else
      {
        encryptionAlgorithm = PdfEncryptionAlgorithm.Unknown;
      }
    }

    return encryptionAlgorithm;
  }

  public static Boolean IsPdfFileEncrypted(Stream stream)
  {
    Int32 keySize = 0;
    return (GetPdfFileEncryptionAlgorithm(stream, out keySize) != PdfEncryptionAlgorithm.None);
  }

  public static Boolean IsPdfFileUserPassword(Stream stream, string password)
  {
    return CheckPassword(stream, password, 1);
  }

  public static Boolean IsPdfFileOwnerPassword(Stream stream, string password)
  {
    return CheckPassword(stream, password, 2);
  }

  /// <summary>
  /// Shared by the user and owner checks; returns false when the cross-reference data can be
  /// neither loaded nor rebuilt.
  /// </summary>
  static Boolean CheckPassword(Stream stream, string password, Int32 type)
  {
    Boolean isPassword = false;

    Int64 initialPosition = stream.Position;

    ConnectionDesigner xrefInfo = new ConnectionDesigner(stream);
    Boolean res = xrefInfo.LoadXref();
    if (!res)
    {
      res = xrefInfo.RebuildXrefTable(initialPosition);
    }

    if (res)
    {
      isPassword = xrefInfo.CheckPassword(password, type);
    }

    stream.Position = initialPosition;

    return isPassword;
  }

  public PdfDocumentInformation ExtractDocumentInformation()
  {
    // Stays null when the file has no info dictionary.
    PdfDocumentInformation documentInformation = null;

    if (info != null)
    {
      documentInformation = new PdfDocumentInformation(info);
    }

    return documentInformation;
  }

  public PdfPageContent ExtractPageContent(int pageNumber)
  {
    PdfCosDictionary pageDictionary = xrefInfo.ExtractPageContentDictionary(pageNumber);

    PdfPageContent pageContent = new PdfPageContent(pageDictionary);
    return pageContent;
  }

  /// <summary>
  /// Collects the Name of every entry in the page's resource Properties whose Type equals a fixed
  /// string. A missing Name is added as an empty string, and duplicates are kept.
  /// </summary>
  public string[] ExtractPageOptionalContentGroupNames(int pageNumber)
  {
    PdfCosDictionary pageDictionary = xrefInfo.ExtractPageDictionary(pageNumber);

    List<String> ocgNames = new List<string>();

    PdfCosDictionary resources = pageDictionary[PdfNames.Resources] as PdfCosDictionary;
    if (resources != null)
    {
      PdfCosDictionary properties = resources[PdfNames.Properties] as PdfCosDictionary;
      if (properties != null)
      {
        string[] propertyNames = properties.Keys;
        foreach (string propertyName in propertyNames)
        {
          PdfCosDictionary property = properties[propertyName] as PdfCosDictionary;
          if (property != null)
          {
            string type = property.GetKeyValueAsString(PdfNames.Type, "");
            if (type == XmlFileSite.SaveToolbox(157058))
            {
              string name = property.GetKeyValueAsString(PdfNames.Name, "");

              ocgNames.Add(name);
            }
          }
        }
      }
    }

    // Callers get null rather than an empty array when the page has no such entries.
    if (ocgNames.Count > 0)
    {
      return ocgNames.ToArray();
    }
    else
    {
      return null;
    }
  }

  /// <summary>
  /// Filters the page's content streams down to one optional content group and packs the result
  /// into a new page dictionary. Returns null when the page has no content or the filter produces
  /// no output.
  /// </summary>
  public PdfPageOptionalContent ExtractPageOptionalContentGroup(int pageNumber, string ocgName)
  {
    PdfPageOptionalContent content = null;

    PdfCosDictionary pageDictionary = xrefInfo.ExtractPageContentDictionary(pageNumber);

    PdfCosArray contentArray = pageDictionary[PdfNames.Contents] as PdfCosArray;
    // Contents may be one stream or an array of streams; a single stream is wrapped so the loop
    // below handles both.
    if (contentArray == null)
    {
      PdfCosStream stream = pageDictionary[PdfNames.Contents] as PdfCosStream;
      if (stream != null)
      {
        contentArray = new PdfCosArray();
        contentArray.Add(stream);
      }
    }

    if (contentArray != null)
    {
      PartitionDesigner designer = new PartitionDesigner();
      designer.OptionalContentGroupName = ocgName;
      designer.Context = pageDictionary;

      for (int i = 0; i < contentArray.Length; i++)
      { //parse content stream 
        PdfCosStream objectInArray = contentArray[i] as PdfCosStream;
        if (objectInArray != null)
        {
          // The position is saved and restored so that parsing the decoded data leaves the
          // stream's internal data where it was.
          Int64 internalPosition = objectInArray.InternalStream.Position;
          designer.ParseContent(objectInArray.DecodedStream, false, false);
          objectInArray.InternalStream.Position = internalPosition;
        }
      }

      // Must run after every stream is parsed and before OutputStream is read, because the
      // designer finishes its output here.
      designer.HandleEndParsing();

      if (designer.OutputStream.Length > 0)
      {//add created content stream to dictionary that will be passed in PdfPageOptionalContent constructor
        // Rewinds the output so compression starts from the first byte.
        designer.OutputStream.Position = 0;

        PdfCosStream newContent = new PdfCosStream();
        newContent.InternalStream = ClientList.CompressFlate(designer.OutputStream);
        newContent[PdfNames.Filter] = PdfNames.FlateDecode;

        PdfCosDictionary newPageDictionary = new PdfCosDictionary();
        newPageDictionary[PdfNames.Contents] = newContent;
        newPageDictionary[PdfNames.Resources] = designer.Resources;
        // These page boxes and the rotation are copied whether or not the source page has them.
        newPageDictionary[PdfNames.MediaBox] = pageDictionary[PdfNames.MediaBox];
        newPageDictionary[PdfNames.CropBox] = pageDictionary[PdfNames.CropBox];
        newPageDictionary[PdfNames.Rotate] = pageDictionary[PdfNames.Rotate];

        content = new PdfPageOptionalContent(newPageDictionary);
      }
    }

    return content;
  }

  /// <summary>
  /// Both bounds are inclusive: pages 2 to 4 give three entries, and fromPage greater than toPage
  /// gives an empty array.
  /// </summary>
  public PdfPageContent[] ExtractPageContent(int fromPage, int toPage)
  {
    List<PdfPageContent> pagesContent = new List<PdfPageContent>();
    for (int i = fromPage; i <= toPage; i++)
    {
      PdfPageContent pageContent = ExtractPageContent(i);
      pagesContent.Add(pageContent);
    }

    return pagesContent.ToArray();
  }

  public PdfPage ExtractPage(int pageNumber)
  {
    PdfCosDictionary pageDictionary = xrefInfo.ExtractPageDictionary(pageNumber);

    PdfPage newPage = new PdfPage(pageDictionary as PdfCosDictionaryContainer, true, true, true);
    // Annotations must be loaded before ConvertLinkDestinations, which walks page.Annotations.
    newPage.LoadAnnotations();

    ConvertLinkDestinations(newPage);

    newPage.ConvertWidgetsToFields();

    newPage.LoadOptionalContentGroups(xrefInfo.OptionalContentProperties);

    return newPage;
  }

  /// <summary>
  /// For each link annotation, rewrites a destination that points at a page object into a
  /// page-number destination, whether the destination sits on the link itself or inside its GoTo
  /// action. Element 0 of the destination array is replaced in place, and a page the reader cannot
  /// index (negative result) is left unchanged.
  /// </summary>
  void ConvertLinkDestinations(PdfPage page)
  {
    for (int i = 0; i < page.Annotations.Count; i++)
    {
      if (page.Annotations[i].Type == PdfAnnotationType.Link)
      {
        PdfLinkAnnotation linkAnnotation = page.Annotations[i] as PdfLinkAnnotation;

        PdfPageDirectDestination originalDestination = linkAnnotation.Destination as PdfPageDirectDestination;
        if (originalDestination != null)
        {
          DockingPaneProvider originalPage = originalDestination.DestinationArray[0] as DockingPaneProvider;
          if (originalPage != null)
          {
            Int32 pageNumber = xrefInfo.GetPageIndex(originalPage.ObjectNumber);
            if (pageNumber >= 0)
            {
              originalDestination.DestinationArray[0] = new PdfCosNumber(pageNumber);
              PdfPageNumberDestination newPage = new PdfPageNumberDestination(originalDestination.DestinationArray);

              linkAnnotation.Destination = newPage;
              originalDestination = null;
            }
          }
        }
        else
        {
          // Reached only when the link has no direct page destination of its own.
          PdfGoToAction goToAction = linkAnnotation.Action as PdfGoToAction;
          if (goToAction != null)
          {
            originalDestination = goToAction.Destination as PdfPageDirectDestination;
            if (originalDestination != null)
            {
              DockingPaneProvider originalPage = originalDestination.DestinationArray[0] as DockingPaneProvider;
              if (originalPage != null)
              {
                Int32 pageNumber = xrefInfo.GetPageIndex(originalPage.ObjectNumber);
                if (pageNumber >= 0)
                {
                  originalDestination.DestinationArray[0] = new PdfCosNumber(pageNumber);
                  PdfPageNumberDestination newPage = new PdfPageNumberDestination(originalDestination.DestinationArray);

                  goToAction.Destination = newPage;
                  originalDestination = null;
                }
              }
            }
          }
        }
      }
    }
  }

  public PdfJavaScriptBlockCollection ExtractJavaScriptFragments()
  {
    xrefInfo.LoadJavaScript();

    PdfJavaScriptBlockCollection javaScriptBlocks = new PdfJavaScriptBlockCollection(root);
    return javaScriptBlocks;
  }

  public PdfNamedDestinationCollection ExtractNamedDestinations()
  {
    return ExtractNamedDestinations(false);
  }

  /// <summary>
  /// Loads the named destination data into the catalog first, then converts each page-object
  /// destination to a page number as ConvertLinkDestinations does.
  /// </summary>
  public PdfNamedDestinationCollection ExtractNamedDestinations(bool enableFastLookup)
  {
    xrefInfo.LoadNamedDestinations();

    PdfNamedDestinationCollection destinations = new PdfNamedDestinationCollection(root, enableFastLookup);
    for (int i = 0; i < destinations.Count; i++)
    {
      PdfPageDirectDestination dest = destinations[i].Destination as PdfPageDirectDestination;
      if (dest != null)
      {
        DockingPaneProvider originalPage = dest.DestinationArray[0] as DockingPaneProvider;
        if (originalPage != null)
        {
          Int32 pageNumber = xrefInfo.GetPageIndex(originalPage.ObjectNumber);
          if (pageNumber >= 0)
          {
            dest.DestinationArray[0] = new PdfCosNumber(pageNumber);
            PdfPageNumberDestination newPage = new PdfPageNumberDestination(dest.DestinationArray);

            destinations[i].Destination = newPage;
            dest = null;
          }
        }
      }
    }

    return destinations;
  }

  public PdfDocumentFileAttachmentCollection ExtractFileAttachments()
  {
    xrefInfo.LoadEmbeddedFiles();

    PdfDocumentFileAttachmentCollection fileAttachments = new PdfDocumentFileAttachmentCollection(root);
    return fileAttachments;
  }

  public PdfOutlineItemCollection ExtractOutlines()
  {
    // The outline items need an owning collection while they are built. Document is cleared
    // afterwards to detach them from this dummy document.
    PdfFixedDocument doc = new PdfFixedDocument();//create dummy document to fill outlines from file

    PdfCosDictionary outlines = xrefInfo.LoadOutlines();
    if (outlines != null)
    {
      PdfCosDictionary outlineItem = outlines[PdfNames.First] as PdfCosDictionary;
      LoadOutlineItems(outlineItem, doc.Outline);
    }

    PdfOutlineItemCollection outlineItems = doc.Outline;
    outlineItems.Document = null;
    doc = null;

    return outlineItems;
  }

  /// <summary>
  /// Walks one sibling chain through Next and recurses into each item's First child, so the whole
  /// outline tree is built depth-first. Destinations are converted to page numbers just as for
  /// links.
  /// </summary>
  void LoadOutlineItems(PdfCosDictionary outlineDictionary, PdfOutlineItemCollection outlineItems)
  {
    while (outlineDictionary != null)
    {
      // Next is read before the item is built, so the walk does not depend on anything the new
      // item does to its dictionary.
      PdfCosDictionary nextOutline = outlineDictionary[PdfNames.Next] as PdfCosDictionary;

      PdfOutlineItem newOutlineItem = new PdfOutlineItem(outlineDictionary);
      outlineItems.AddLoaded(newOutlineItem);

      PdfPageDirectDestination originalDestination = newOutlineItem.Destination as PdfPageDirectDestination;
      if (originalDestination != null)
      {
        DockingPaneProvider originalPage = originalDestination.DestinationArray[0] as DockingPaneProvider;
        if (originalPage != null)
        {
          Int32 pageNumber = xrefInfo.GetPageIndex(originalPage.ObjectNumber);
          if (pageNumber >= 0)
          {
            originalDestination.DestinationArray[0] = new PdfCosNumber(pageNumber);
            PdfPageNumberDestination newPage = new PdfPageNumberDestination(originalDestination.DestinationArray);

            newOutlineItem.Destination = newPage;
            originalDestination = null;
          }
        }
      }
      else
      {
        PdfGoToAction goToAction = newOutlineItem.Action as PdfGoToAction;
        if (goToAction != null)
        {
          originalDestination = goToAction.Destination as PdfPageDirectDestination;
          if (originalDestination != null)
          {
            DockingPaneProvider originalPage = originalDestination.DestinationArray[0] as DockingPaneProvider;
            if (originalPage != null)
            {
              Int32 pageNumber = xrefInfo.GetPageIndex(originalPage.ObjectNumber);
              if (pageNumber >= 0)
              {
                originalDestination.DestinationArray[0] = new PdfCosNumber(pageNumber);
                PdfPageNumberDestination newPage = new PdfPageNumberDestination(originalDestination.DestinationArray);

                goToAction.Destination = newPage;
                originalDestination = null;
              }
            }
          }
        }
      }

      // Children go into the new item's own collection, keeping the tree shape of the source
      // outline.
      LoadOutlineItems(outlineDictionary[PdfNames.First] as PdfCosDictionary, newOutlineItem.Items);

      outlineDictionary = nextOutline;
    }
  }

  /// <summary>
  /// Returns the catalog object.
  /// </summary>
  internal MenuItemFactory ListResource
  {
    get
    {
      return root;
    }
  }

  internal PdfCosDictionaryContainer InfoDictionary
  {
    get
    {
      return info;
    }
    set
    {
      info = value;
    }
  }

  /// <summary>
  /// Holds the loaded encryption dictionary for updates, or the one built by the latest full write.
  /// </summary>
  internal PdfCosDictionaryContainer EncryptionDictionary
  {
    get
    {
      return encryptor;
    }
    set
    {
      encryptor = value;
    }
  }

  public PdfSecurityHandler SecurityHandler
  {
    get
    {
      return securityHandler;
    }
  }

  internal ConnectionDesigner FileReader
  {
    get
    {
      return xrefInfo;
    }
    set
    {
      xrefInfo = value;
    }
  }

  /// <summary>
  /// Gets the PDF version of the file header, as "1.4".
  /// </summary>
  internal String HeaderVersion
  {
    get
    {
      return headerVersion;
    }
  }

  public Int32 PageCount
  {
    get
    {
      return xrefInfo.PageCount;
    }
  }

  /// <summary>
  /// Adds the full page tree and the loading and resolving of every object to what ReadFile loads,
  /// in that order.
  /// </summary>
  void LoadFile(Stream stream, string password)
  {
    ReadFile(stream, password);
    xrefInfo.LoadFullPageTree();
    xrefInfo.LoadAllObjects();
    xrefInfo.ResolveAllObjects();
  }

  /// <summary>
  /// Loads the cross-reference data, rebuilding it from the stream's starting position on failure.
  /// It then loads the security handler first, since it takes the password, followed by catalog,
  /// info, optional content properties and pages.
  /// </summary>
  void ReadFile(Stream stream, string password)
  {
    Int64 initialPosition = stream.Position;

    xrefInfo = new ConnectionDesigner(stream);
    Boolean res = xrefInfo.LoadXref();
    if (!res)
    {
      res = xrefInfo.RebuildXrefTable(initialPosition);
    }

    if (res)
    {
      xrefInfo.LoadSecurityHandler(password);
      xrefInfo.LoadCatalog();
      xrefInfo.LoadInfo();
      xrefInfo.LoadOptionalContentProperties();
      xrefInfo.LoadPageTreeRoot();
      xrefInfo.LoadPages();
    }
  }

  /// <summary>
  /// Like ReadFile, but resolves only the catalog entries and page data the features enable. It
  /// returns the loaded start-of-xref offset, negated for a cross-reference stream, or 0 when
  /// loading fails.
  /// </summary>
  Int64 ReadFileForUpdate(Stream stream, string password, PdfDocumentFeatures features)
  {
    Int64 initialPosition = stream.Position;

    xrefInfo = new ConnectionDesigner(stream);

    Int64 trailerOffset = 0;
    Boolean res = xrefInfo.LoadXref();
    if (!res)
    {
      res = xrefInfo.RebuildXrefTable(initialPosition);
    }

    if (res)
    {
      trailerOffset = xrefInfo.StartXRef;
      if (xrefInfo.IsXRefStream)
      {
        // The sign carries the xref form: a file whose startxref is 5000 with a cross-reference
        // stream returns -5000, which later selects a stream trailer with Prev 5000.
        trailerOffset = -trailerOffset;
      }

      xrefInfo.LoadSecurityHandler(password);
      xrefInfo.LoadCatalog();
      xrefInfo.LoadInfo();

      // Page data is loaded only when pages will be edited. Catalog keys whose feature is off are
      // still handled through ResolveCatalogEntry below, while other keys always are.
      if (features.EnablePages)
      {
        xrefInfo.LoadPageTreeRoot();
        xrefInfo.LoadFullPageTree();
      }

      // Each catalog key is matched against fixed names; a matched key is resolved only when its
      // feature is on.
      String[] keys = xrefInfo.Catalog.Keys;
      foreach (String key in keys)
      {
        if (key == XmlFileSite.SaveToolbox(36236))
        {
          if (features.EnablePages)
          {
            xrefInfo.ResolveCatalogEntry(key);
          }
        }
        else if (key == XmlFileSite.SaveToolbox(157067))
        {
          if (features.EnableDocumentOutline)
          {
            xrefInfo.ResolveCatalogEntry(XmlFileSite.SaveToolbox(157067));
          }
        }
        else if (key == XmlFileSite.SaveToolbox(157086))
        {
          if (features.EnableDocumentFormFields)
          {
            xrefInfo.ResolveCatalogEntry(XmlFileSite.SaveToolbox(157086));
          }
        }
        else if (key == XmlFileSite.SaveToolbox(157105))
        {
          // This key does not resolve itself; it resolves up to four other entries, each gated by
          // its own flag.
          if (features.EnableDocumentJavaScriptFragments)
          {
            xrefInfo.ResolveCatalogEntry(XmlFileSite.SaveToolbox(157149));
          }
          if (features.EnableDocumentFileAttachments)
          {
            xrefInfo.ResolveCatalogEntry(XmlFileSite.SaveToolbox(157174));
          }
          if (features.EnableDocumentNamedDestinations)
          {
            xrefInfo.ResolveCatalogEntry(XmlFileSite.SaveToolbox(157203));
          }

          if (features.ListResource)
          {
            xrefInfo.ResolveCatalogEntry(XmlFileSite.SaveToolbox(157216));
          }
        }
        else if (key == XmlFileSite.SaveToolbox(157118))
        {
          if (features.EditBuilder)
          {
            xrefInfo.ResolveCatalogEntry(XmlFileSite.SaveToolbox(157118));
          }
        }
        else
        {
          // Any key not matched above is always resolved.
          xrefInfo.ResolveCatalogEntry(key);
        }
      }

      if (features.EnablePages)
      {
        // Every page gets its entries resolved, with annotations and graphics each resolved only
        // when enabled.
        for (Int32 i = 0; i < xrefInfo.PageCount; i++)
        {
          xrefInfo.ResolvePageEntries(i, features.EnablePageAnnotations, features.EnablePageGraphics);
        }
      }

      // Clears the flag so the resolving done here does not count as a change to the catalog.
      xrefInfo.Catalog.IsModified = false;
    }

    return trailerOffset;
  }

  /// <summary>
  /// Writes a complete file: header, every object, a full xref table, and a classic trailer with no
  /// Prev, since size 0 is passed.
  /// </summary>
  internal void WriteFile(Stream stream, byte[] fileID, PdfSecurityHandler securityHandler)
  { 
    WriteHeader(stream);

    MenuItemConverter menu = WriteObjects(stream, securityHandler);
    Int64 offset = WriteXrefTable(menu);
    WriteTrailer(menu, offset, 0, fileID);
  }

  /// <summary>
  /// The header takes a catalog entry, or a fixed default, and drops its first character; the
  /// parameterless constructor uses the same expression for headerVersion.
  /// </summary>
  void WriteHeader(Stream stream)
  {
    String header = root.GetStringOrDefault(XmlFileSite.SaveToolbox(157233), XmlFileSite.SaveToolbox(157250));
    header = header.Substring(1);

    TreeNodeSerializer.WriteHeader(stream, header);
  }

  /// <summary>
  /// Works in two passes. First a running object counter goes through info, the encryption
  /// dictionary and every indirect object the catalog collects, and the final count sizes
  /// ObjectOffsets. Then each object is written under its ObjectNumber.
  /// </summary>
  private MenuItemConverter WriteObjects(Stream stream, PdfSecurityHandler encryptionHandler)
  {
    PdfSecurityHandler encryptionHandlerEmpty = encryptionHandler ?? new RegistryTable();
    MenuItemConverter menu = new MenuItemConverter(sharedRandomer.Next(), stream, encryptionHandlerEmpty, false);

    // Numbering starts at 1, and ListResource records that start for the array size below.
    Int64 indOffset = 1;
    menu.ListResource = indOffset;

    if (info != null)
    {
      indOffset = info.DisableAction(menu, indOffset);
    }

    // The encryption dictionary comes from this save's handler; a handler of an unencrypted
    // document gives none.
    encryptor = encryptionHandler != null ? encryptionHandler.BuildEncryptionDictionary() : null;
    if (encryptor != null)
    {
      indOffset = encryptor.DisableAction(menu, indOffset);
    }

    var dicts = root.CollectIndirectObjects();
    foreach (var dic in dicts)
    {
      indOffset = dic.Key.DisableAction(menu, indOffset);
    }

    // With ListResource at 1 the array length equals the final counter; slot 0 is not filled by
    // this method.
    menu.ObjectOffsets = new Int64[indOffset - menu.ListResource + 1];

    if (info != null)
    {
      info.Write(menu, info.ObjectNumber);
    }

    if (encryptor != null)
    {
      // The encryption dictionary is written with the no-op handler, so its own contents are not
      // encrypted, and the real handler is restored for the objects after it.
      PdfSecurityHandler cryptKeyHandler = menu.SecurityHandler;
      menu.SecurityHandler = new RegistryTable();

      encryptor.Write(menu, encryptor.ObjectNumber);
      menu.SecurityHandler = cryptKeyHandler;
    }

    foreach (var dic in dicts)
    {
      dic.Key.Write(menu, dic.Key.ObjectNumber);
    }

    return menu;
  }

  /// <summary>
  /// Writes a classic xref table and returns the stream position where it starts, which
  /// WriteTrailer writes after startxref.
  /// </summary>
  Int64 WriteXrefTable(MenuItemConverter menu)
  {
    Int64 startxrefValue = menu.OutputStream.Position;

    String xrefTable = String.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(157259), menu.ObjectOffsets.Length);
    TreeNodeSerializer.WriteString(menu.OutputStream, xrefTable);

    TreeNodeSerializer.WriteString(menu.OutputStream, XmlFileSite.SaveToolbox(157282));

    // One entry per object number from 1 upward, each formatted from its recorded offset.
    for (Int32 i = 1; i < menu.ObjectOffsets.Length; i ++)
    {
        String xrefEntry = String.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(157323), menu.ObjectOffsets[i]);

        TreeNodeSerializer.WriteString(menu.OutputStream, xrefEntry);
    }

    return startxrefValue;
  }

  /// <summary>
  /// size is the previous section's signed start-of-xref offset. Zero or positive gives a classic
  /// trailer dictionary, and negative gives a cross-reference stream. A nonzero size adds Prev with
  /// its absolute value.
  /// </summary>
  void WriteTrailer(MenuItemConverter menu, Int64 startxrefValue, Int64 size, byte[] fileID)
  { 
    // fileID needs at least 16 bytes; each is formatted into one identifier string.
    String trailerKey = String.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(157372), 
      fileID[0], fileID[1], fileID[2], fileID[3], fileID[4], fileID[5], fileID[6], fileID[7], 
      fileID[8], fileID[9], fileID[10], fileID[11], fileID[12], fileID[13], fileID[14], fileID[15]);
    
    // The same string is used for both elements of the ID array.
    PdfCosArray ar = new PdfCosArray();
    ar.Add(new QueueSite(trailerKey));
    ar.Add(new QueueSite(trailerKey));

    if (size >= 0)
    {
      TreeNodeSerializer.WriteString(menu.OutputStream, XmlFileSite.SaveToolbox(157614));

      PdfCosDictionary trailerDictionary = new PdfCosDictionary();
      trailerDictionary[PdfNames.Size] = new PdfCosNumber(menu.ObjectOffsets.Length);
      trailerDictionary[PdfNames.Root] = root;

      if (info != null)
      {
        trailerDictionary[PdfNames.Info] = info;
      }

      if (encryptor != null)
      {
        trailerDictionary[PdfNames.Encrypt] = encryptor;
      }

      if (size != 0)
      {
        trailerDictionary[PdfNames.Prev] = new PdfCosNumber(Math.Abs(size));
      }

      trailerDictionary[PdfNames.ID] = ar;

      trailerDictionary.Write(menu, 0);
    }
    else
    {
      // The stream takes the place of both the xref table and the trailer dictionary, carrying
      // Root, Size, Prev, Encrypt and ID itself.
      PdfCosStream trailerStream = CreateXrefStream(menu);
      trailerStream[PdfNames.Root] = root;
      trailerStream[PdfNames.Size] = new PdfCosNumber(menu.ObjectOffsets.Length);
      if (size != 0)
      {
        trailerStream[PdfNames.Prev] = new PdfCosNumber(Math.Abs(size));
      }
      if (encryptor != null)
      {
        trailerStream[PdfNames.Encrypt] = encryptor;
      }
      trailerStream[PdfNames.ID] = ar;

      // A cross-reference stream is never encrypted.
      menu.SecurityHandler = new RegistryTable();
      trailerStream.Write(menu, 0);
    }

    // The startxref value goes after the trailer.
    TreeNodeSerializer.WriteString(menu.OutputStream, XmlFileSite.SaveToolbox(157631));
    TreeNodeSerializer.WriteNumbers(menu.OutputStream, startxrefValue);
    TreeNodeSerializer.WriteString(menu.OutputStream, XmlFileSite.SaveToolbox(157654));
  }

  /// <summary>
  /// Opens a write on a MenuItemConverter and returns it for EndWrite. A size of 1 starts a new
  /// file with a header and full (non-incremental) mode. Any other size is the first free object
  /// number of an incremental write.
  /// </summary>
  internal MenuItemConverter BeginWrite(Stream stream, PdfSecurityHandler securityHandler, Int64 size)
  {
    Boolean saveFileMode = true;
    if (size == 1)
    {
      WriteHeader(stream);
      saveFileMode = false;
    }

    // An update keeps the loaded Encrypt dictionary, under which its objects are encrypted.
    if (!saveFileMode)
    {
      // Only a full write replaces encryptor with a dictionary built from the new handler.
      encryptor = securityHandler != null ? securityHandler.BuildEncryptionDictionary() : null;
    }

    Random ran = new Random();
    securityHandler = securityHandler ?? new RegistryTable();
    MenuItemConverter menu = new MenuItemConverter(ran.Next(), stream, securityHandler, saveFileMode);

    // The page tree root is numbered first, starting at size. The counter left in ListResource is
    // where EndWrite continues, so the two calls must use the same menu in that order.
    PdfCosDictionaryContainer incPages = root[PdfNames.Pages] as PdfCosDictionaryContainer;

    size = incPages.DisableAction(menu, size);

    menu.ListResource = size;

    return menu;
  }

  /// <summary>
  /// Numbers info, encryption dictionary and the catalog's indirect objects from where BeginWrite
  /// stopped, writes them, then ends with a table chosen by the menu's incremental flag.
  /// </summary>
  internal void EndWrite(MenuItemConverter menu, byte[] fileID)
  {
    Int64 size = menu.ListResource;

    if (info != null)
    {
      size = info.DisableAction(menu, size);
    }

    if (encryptor != null)
    {
      size = encryptor.DisableAction(menu, size);
    }

    var dicts = root.CollectIndirectObjects();
    foreach (var dic in dicts)
    {
      size = dic.Key.DisableAction(menu, size);
    }

    menu.ResizeOffsets(size - 1);

    if (info != null)
    {
      info.Write(menu, info.ObjectNumber);
    }

    if (encryptor != null)
    {
      PdfSecurityHandler cryptKeyHandler = menu.SecurityHandler;
      menu.SecurityHandler = new RegistryTable();

      encryptor.Write(menu, encryptor.ObjectNumber);
      menu.SecurityHandler = cryptKeyHandler;
    }

    foreach (var dic in dicts)
    {
      dic.Key.Write(menu, dic.Key.ObjectNumber);
    }

    Int64 xrefOffset = 0;
    // An incremental menu writes only the changed objects' entries, and nothing at all when the
    // loaded file used a cross-reference stream, since the trailer stream then carries them.
    if (menu.IsIncremental)
    {
      xrefOffset = WriteIncrementalXrefTable(menu, previousTrailer < 0);
    }
    else
    {
      xrefOffset = WriteXrefTable(menu);
    }

    WriteTrailer(menu, xrefOffset, previousTrailer, fileID);
  }

  /// <summary>
  /// Appends an update to the end of the existing stream, continuing object numbers from indOffset
  /// and chaining Prev to previousTrailer.
  /// </summary>
  internal void WriteIncrementalUpdate(Stream stream, byte[] fileID, PdfSecurityHandler encryptionHandler, Int64 indOffset)
  {
    stream.Seek(0, SeekOrigin.End);
    // A line feed separates the new section from whatever ends the existing file.
    stream.WriteByte(10);

    MenuItemConverter menu = WriteIncrementalObjects(stream, encryptionHandler, indOffset);
    Int64 offset = WriteIncrementalXrefTable(menu, previousTrailer < 0);

    WriteTrailer(menu, offset, previousTrailer, fileID);
  }

  /// <summary>
  /// Numbers and writes the objects of an incremental section. Slots in ObjectOffsets that stay 0
  /// mark objects not written in this section, which the xref writers skip.
  /// </summary>
  MenuItemConverter WriteIncrementalObjects(Stream stream, PdfSecurityHandler encryptionHandler, Int64 indOffset)
  {
    Random ran = new Random();
    encryptionHandler = encryptionHandler ?? new RegistryTable();
    MenuItemConverter menu = new MenuItemConverter(ran.Next(), stream, encryptionHandler, true);

    menu.ListResource = indOffset;

    if (info != null)
    {
      indOffset = info.DisableAction(menu, indOffset);
    }

    // The loaded encryption dictionary keeps its object number and is not written again.
    if (encryptor != null)
    {
      indOffset = encryptor.DisableAction(menu, indOffset);
    }

    var dicts = root.CollectIndirectObjects();
    foreach (var dic in dicts)
    {
      indOffset = dic.Key.DisableAction(menu, indOffset);
    }

    // Stored before the extra slot below so CreateXrefStream numbers the cross-reference stream
    // from this counter.
    menu.ListResource = indOffset;

    // A cross-reference stream trailer needs one more slot, for the stream object that
    // CreateXrefStream numbers.
    if (previousTrailer < 0)
    {
      indOffset++;
    }

    // The array is indexed by object number, so its length is the highest number plus one.
    menu.ObjectOffsets = new Int64[indOffset];

    if (info != null)
    {
      info.Write(menu, info.ObjectNumber);
    }

    foreach (var dic in dicts)
    {
      dic.Key.Write(menu, dic.Key.ObjectNumber);
    }

    return menu;
  }

  /// <summary>
  /// Writes only the runs of written offsets as subsections. When fullSize is true, nothing is
  /// written here and only the position is returned.
  /// </summary>
  Int64 WriteIncrementalXrefTable(MenuItemConverter menu, bool fullSize)
  {
    Int64 startxrefValue = menu.OutputStream.Position;

    if (!fullSize)
    {
      TreeNodeSerializer.WriteString(menu.OutputStream, XmlFileSite.SaveToolbox(157669));

      for (Int32 i = 1; i < menu.ObjectOffsets.Length; i++)
      {
        if (menu.ObjectOffsets[i] != 0)
        {//count number of modified entries
          Int32 count = 0;
          // Counts the run of nonzero offsets starting at i. For offsets [0, 100, 200, 0, 300],
          // i=1 gives a run of 2, so subsection "1 2" is written; the loop then resumes at 4 and
          // writes "4 1".
          for (Int32 j = i; j < menu.ObjectOffsets.Length && menu.ObjectOffsets[j] != 0; j++)
          {
            count++;
          }

          string xrefTableSection = String.Format(CultureInfo.InvariantCulture, "{0} {1}\n", i, count);
          TreeNodeSerializer.WriteString(menu.OutputStream, xrefTableSection);

          for (Int32 j = i; j < i + count; j++)
          {
            String xrefEntry = String.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(157323), menu.ObjectOffsets[j]);
            TreeNodeSerializer.WriteString(menu.OutputStream, xrefEntry);
          }

          // Skips past the run; the loop's own increment then also steps over the zero slot that
          // ended it.
          i += count;
        }
      }

      // When at most five bytes were written since the table start, a further fixed string is
      // appended.
      if ((menu.OutputStream.Position - startxrefValue) <= 5)
      {
        TreeNodeSerializer.WriteString(menu.OutputStream, XmlFileSite.SaveToolbox(157680));
      }
    }

    return startxrefValue;
  }

  /// <summary>
  /// Builds a cross-reference stream with the same run detection as WriteIncrementalXrefTable.
  /// Index holds the first number and count of each run, and the data holds one 6-byte record per
  /// written object.
  /// </summary>
  PdfCosStream CreateXrefStream(MenuItemConverter menu)
  {
    PdfCosArray xw = new PdfCosArray();
    PdfBlockStream streamData = new PdfBlockStream();

    for (Int32 i = 1; i < menu.ObjectOffsets.Length; i++)
    {
      if (menu.ObjectOffsets[i] != 0)
      {//count number of modified entries
        Int32 count = 0;
        for (Int32 j = i; j < menu.ObjectOffsets.Length && menu.ObjectOffsets[j] != 0; j++)
        {
          count++;
        }

        xw.Add(new PdfCosNumber(i));
        xw.Add(new PdfCosNumber(count));

        for (Int32 j = i; j < i + count; j++)
        { 
          //type
          streamData.WriteByte(1);
          //offset
          Int64 number = menu.ObjectOffsets[j];
          // The offset is stored big-endian in four bytes: 74565 (0x12345) becomes 00 01 23 45.
          streamData.WriteByte((Byte)((number >> 24) & 0xFF));
          streamData.WriteByte((Byte)((number >> 16) & 0xFF));
          streamData.WriteByte((Byte)((number >> 8) & 0xFF));
          streamData.WriteByte((Byte)((number >> 0) & 0xFF));

          //generation
          streamData.WriteByte((byte)0);
        }

        i += count;
      }
    }

    PdfCosStream stream = new PdfCosStream();
    // Takes the next object number from ListResource and stores the advanced counter back.
    menu.ListResource = stream.DisableAction(menu, menu.ListResource);

    stream.InternalStream = ClientList.CompressFlate(streamData);
    stream[PdfNames.Filter] = PdfNames.FlateDecode;
    stream[PdfNames.Type] = PdfNames.XRef;

    // The field widths match the record written above: 1 type byte, 4 offset bytes and 1
    // generation byte.
    PdfCosArray w = new PdfCosArray(new double[] { 1, 4, 1 });
    stream[PdfNames.W] = w;

    stream[PdfNames.Index] = xw;

    if (info != null)
    {
      stream[PdfNames.Info] = info;
    }

    return stream;
  }
}
}
