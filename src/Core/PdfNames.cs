using System;
using System.Collections.Generic;
using System.Text;
using Mivoza.Pdf.Core.Cos;


namespace Mivoza.Pdf.Core
{
    public partial class PdfNames
    {
        #region Names

        /// <summary>The name G.</summary>
        public static readonly PdfCosName G;
        /// <summary>The name CMapName.</summary>
        public static readonly PdfCosName CMapName;
        /// <summary>The name OneByteIdentity-H.</summary>
        public static readonly PdfCosName OneByteIdentityH;
        /// <summary>The name VerticesPerRow.</summary>
        public static readonly PdfCosName VerticesPerRow;
        /// <summary>The name BitsPerFlag.</summary>
        public static readonly PdfCosName BitsPerFlag;
        /// <summary>The name RO.</summary>
        public static readonly PdfCosName RO;
        /// <summary>The name OverlayText.</summary>
        public static readonly PdfCosName OverlayText;
        /// <summary>The name Redact.</summary>
        public static readonly PdfCosName Redact;
        /// <summary>The name VP.</summary>
        public static readonly PdfCosName VP;
        /// <summary>The name Cloud.</summary>
        public static readonly PdfCosName Cloud;
        /// <summary>The name LAT.</summary>
        public static readonly PdfCosName LAT;
        /// <summary>The name LON.</summary>
        public static readonly PdfCosName LON;
        /// <summary>The name ALT.</summary>
        public static readonly PdfCosName ALT;
        /// <summary>The name XPTS.</summary>
        public static readonly PdfCosName XPTS;
        /// <summary>The name GPTS.</summary>
        public static readonly PdfCosName GPTS;
        /// <summary>The name LPTS.</summary>
        public static readonly PdfCosName LPTS;
        /// <summary>The name KM.</summary>
        public static readonly PdfCosName KM;
        /// <summary>The name USFT.</summary>
        public static readonly PdfCosName USFT;
        /// <summary>The name MI.</summary>
        public static readonly PdfCosName MI;
        /// <summary>The name SQM.</summary>
        public static readonly PdfCosName SQM;
        /// <summary>The name HA.</summary>
        public static readonly PdfCosName HA;
        /// <summary>The name SQKM.</summary>
        public static readonly PdfCosName SQKM;
        /// <summary>The name SQFT.</summary>
        public static readonly PdfCosName SQFT;
        /// <summary>The name SQMI.</summary>
        public static readonly PdfCosName SQMI;
        /// <summary>The name DEG.</summary>
        public static readonly PdfCosName DEG;
        /// <summary>The name GRD.</summary>
        public static readonly PdfCosName GRD;
        /// <summary>The name GCS.</summary>
        public static readonly PdfCosName GCS;
        /// <summary>The name DCS.</summary>
        public static readonly PdfCosName DCS;
        /// <summary>The name PDU.</summary>
        public static readonly PdfCosName PDU;
        /// <summary>The name GEOGCS.</summary>
        public static readonly PdfCosName GEOGCS;
        /// <summary>The name PROJCS.</summary>
        public static readonly PdfCosName PROJCS;
        /// <summary>The name EPSG.</summary>
        public static readonly PdfCosName EPSG;
        /// <summary>The name WKT.</summary>
        public static readonly PdfCosName WKT;
        /// <summary>The name CXY.</summary>
        public static readonly PdfCosName CXY;
        /// <summary>The name Y.</summary>
        public static readonly PdfCosName Y;
        /// <summary>The name SS.</summary>
        public static readonly PdfCosName SS;
        /// <summary>The name RD.</summary>
        public static readonly PdfCosName RD;
        /// <summary>The name FD.</summary>
        public static readonly PdfCosName FD;
        /// <summary>The name NumberFormat.</summary>
        public static readonly PdfCosName NumberFormat;
        /// <summary>The name RL.</summary>
        public static readonly PdfCosName RL;
        /// <summary>The name GEO.</summary>
        public static readonly PdfCosName GEO;
        /// <summary>The name PtData.</summary>
        public static readonly PdfCosName PtData;
        /// <summary>The name Measure.</summary>
        public static readonly PdfCosName Measure;
        /// <summary>The name Viewport.</summary>
        public static readonly PdfCosName Viewport;
        /// <summary>The name Matte.</summary>
        public static readonly PdfCosName Matte;
        /// <summary>The name OPI.</summary>
        public static readonly PdfCosName OPI;
        /// <summary>The name Subtype2.</summary>
        public static readonly PdfCosName Subtype2;
        /// <summary>The name Ref.</summary>
        public static readonly PdfCosName Ref;
        /// <summary>The name Pagination.</summary>
        public static readonly PdfCosName Pagination;
        /// <summary>The name BatesN.</summary>
        public static readonly PdfCosName BatesN;
        /// <summary>The name PieceInfo.</summary>
        public static readonly PdfCosName PieceInfo;
        /// <summary>The name PickTrayByPDFSize.</summary>
        public static readonly PdfCosName PickTrayByPDFSize;
        /// <summary>The name DefaultForPrinting.</summary>
        public static readonly PdfCosName DefaultForPrinting;
        /// <summary>The name GoTo3DView.</summary>
        public static readonly PdfCosName GoTo3DView;
        /// <summary>The name OB.</summary>
        public static readonly PdfCosName OB;
        /// <summary>The name OS.</summary>
        public static readonly PdfCosName OS;
        /// <summary>The name DIS.</summary>
        public static readonly PdfCosName DIS;
        /// <summary>The name TB.</summary>
        public static readonly PdfCosName TB;
        /// <summary>The name NP.</summary>
        public static readonly PdfCosName NP;
        /// <summary>The name NR.</summary>
        public static readonly PdfCosName NR;
        /// <summary>The name CV.</summary>
        public static readonly PdfCosName CV;
        /// <summary>The name IV.</summary>
        public static readonly PdfCosName IV;
        /// <summary>The name SigFieldLock.</summary>
        public static readonly PdfCosName SigFieldLock;
        /// <summary>The name Yes.</summary>
        public static readonly PdfCosName Yes;
        /// <summary>The name Child.</summary>
        public static readonly PdfCosName Child;
        /// <summary>The name Folder.</summary>
        public static readonly PdfCosName Folder;
        /// <summary>The name Folders.</summary>
        public static readonly PdfCosName Folders;
        /// <summary>The name OnInstantiate.</summary>
        public static readonly PdfCosName OnInstantiate;
        /// <summary>The name DeviceN.</summary>
        public static readonly PdfCosName DeviceN;
        /// <summary>The name 3D.</summary>
        public static readonly PdfCosName _3D;
        /// <summary>The name 3DA.</summary>
        public static readonly PdfCosName _3DA;
        /// <summary>The name 3DAnimationStyle.</summary>
        public static readonly PdfCosName _3DAnimationStyle;
        /// <summary>The name 3DBG.</summary>
        public static readonly PdfCosName _3DBG;
        /// <summary>The name 3DD.</summary>
        public static readonly PdfCosName _3DD;
        /// <summary>The name 3DRenderMode.</summary>
        public static readonly PdfCosName _3DRenderMode;
        /// <summary>The name 3DView.</summary>
        public static readonly PdfCosName _3DView;
        /// <summary>The name A.</summary>
        public static readonly PdfCosName A;
        /// <summary>The name AA.</summary>
        public static readonly PdfCosName AA;
        /// <summary>The name AbsoluteColorimetric.</summary>
        public static readonly PdfCosName AbsoluteColorimetric;
        /// <summary>The name AC.</summary>
        public static readonly PdfCosName AC;
        /// <summary>The name AcroForm.</summary>
        public static readonly PdfCosName AcroForm;
        /// <summary>The name Action.</summary>
        public static readonly PdfCosName Action;
        /// <summary>The name Activation.</summary>
        public static readonly PdfCosName Activation;
        /// <summary>The name ADBE.</summary>
        public static readonly PdfCosName ADBE;
        /// <summary>The name ActualText.</summary>
        public static readonly PdfCosName ActualText;
        /// <summary>The name AESV2.</summary>
        public static readonly PdfCosName AESV2;
        /// <summary>The name AIS.</summary>
        public static readonly PdfCosName AIS;
        /// <summary>The name All.</summary>
        public static readonly PdfCosName All;
        /// <summary>The name AllPages.</summary>
        public static readonly PdfCosName AllPages;
        /// <summary>The name Alt.</summary>
        public static readonly PdfCosName Alt;
        /// <summary>The name Alternate.</summary>
        public static readonly PdfCosName Alternate;
        /// <summary>The name Alternates.</summary>
        public static readonly PdfCosName Alternates;
        /// <summary>The name AN.</summary>
        public static readonly PdfCosName AN;
        /// <summary>The name Animation.</summary>
        public static readonly PdfCosName Animation;
        /// <summary>The name Annot.</summary>
        public static readonly PdfCosName Annot;
        /// <summary>The name Annots.</summary>
        public static readonly PdfCosName Annots;
        /// <summary>The name AntiAlias.</summary>
        public static readonly PdfCosName AntiAlias;
        /// <summary>The name AP.</summary>
        public static readonly PdfCosName AP;
        /// <summary>The name AppDefault.</summary>
        public static readonly PdfCosName AppDefault;
        /// <summary>The name Art.</summary>
        public static readonly PdfCosName Art;
        /// <summary>The name ArtBox.</summary>
        public static readonly PdfCosName ArtBox;
        /// <summary>The name Ascent.</summary>
        public static readonly PdfCosName Ascent;
        /// <summary>The name AS.</summary>
        public static readonly PdfCosName AS;
        /// <summary>The name ASCII85Decode.</summary>
        public static readonly PdfCosName ASCII85Decode;
        /// <summary>The name ASCIIHexDecode.</summary>
        public static readonly PdfCosName ASCIIHexDecode;
        /// <summary>The name Asset.</summary>
        public static readonly PdfCosName Asset;
        /// <summary>The name Assets.</summary>
        public static readonly PdfCosName Assets;
        /// <summary>The name AuthEvent.</summary>
        public static readonly PdfCosName AuthEvent;
        /// <summary>The name Author.</summary>
        public static readonly PdfCosName Author;
        /// <summary>The name AvgWidth.</summary>
        public static readonly PdfCosName AvgWidth;
        /// <summary>The name B.</summary>
        public static readonly PdfCosName B;
        /// <summary>The name Background.</summary>
        public static readonly PdfCosName Background;
        /// <summary>The name BaseEncoding.</summary>
        public static readonly PdfCosName BaseEncoding;
        /// <summary>The name BaseFont.</summary>
        public static readonly PdfCosName BaseFont;
        /// <summary>The name BaseVersion.</summary>
        public static readonly PdfCosName BaseVersion;
        /// <summary>The name BBox.</summary>
        public static readonly PdfCosName BBox;
        /// <summary>The name BC.</summary>
        public static readonly PdfCosName BC;
        /// <summary>The name BE.</summary>
        public static readonly PdfCosName BE;
        /// <summary>The name BG.</summary>
        public static readonly PdfCosName BG;
        /// <summary>The name BibEntry.</summary>
        public static readonly PdfCosName BibEntry;
        /// <summary>The name BigFive.</summary>
        public static readonly PdfCosName BigFive;
        /// <summary>The name Binding.</summary>
        public static readonly PdfCosName Binding;
        /// <summary>The name BindingMaterialName.</summary>
        public static readonly PdfCosName BindingMaterialName;
        /// <summary>The name BitsPerComponent.</summary>
        public static readonly PdfCosName BitsPerComponent;
        /// <summary>The name BitsPerCoordinate.</summary>
        public static readonly PdfCosName BitsPerCoordinate;
        /// <summary>The name BitsPerSample.</summary>
        public static readonly PdfCosName BitsPerSample;
        /// <summary>The name Bl.</summary>
        public static readonly PdfCosName Bl;
        /// <summary>The name BlackIs1.</summary>
        public static readonly PdfCosName BlackIs1;
        /// <summary>The name BlackPoint.</summary>
        public static readonly PdfCosName BlackPoint;
        /// <summary>The name BlockQuote.</summary>
        public static readonly PdfCosName BlockQuote;
        /// <summary>The name BleedBox.</summary>
        public static readonly PdfCosName BleedBox;
        /// <summary>The name Blinds.</summary>
        public static readonly PdfCosName Blinds;
        /// <summary>The name BM.</summary>
        public static readonly PdfCosName BM;
        /// <summary>The name Border.</summary>
        public static readonly PdfCosName Border;
        /// <summary>The name Bounds.</summary>
        public static readonly PdfCosName Bounds;
        /// <summary>The name Box.</summary>
        public static readonly PdfCosName Box;
        /// <summary>The name BS.</summary>
        public static readonly PdfCosName BS;
        /// <summary>The name Btn.</summary>
        public static readonly PdfCosName Btn;
        /// <summary>The name ByteRange.</summary>
        public static readonly PdfCosName ByteRange;
        /// <summary>The name C.</summary>
        public static readonly PdfCosName C;
        /// <summary>The name C2W.</summary>
        public static readonly PdfCosName C2W;
        /// <summary>The name C0.</summary>
        public static readonly PdfCosName C0;
        /// <summary>The name C1.</summary>
        public static readonly PdfCosName C1;
        /// <summary>The name CA.</summary>
        public static readonly PdfCosName CA;
        /// <summary>The name ca.</summary>
        public static readonly PdfCosName ca;
        /// <summary>The name CalGray.</summary>
        public static readonly PdfCosName CalGray;
        /// <summary>The name CalRGB.</summary>
        public static readonly PdfCosName CalRGB;
        /// <summary>The name CapHeight.</summary>
        public static readonly PdfCosName CapHeight;
        /// <summary>The name Caption.</summary>
        public static readonly PdfCosName Caption;
        /// <summary>The name Catalog.</summary>
        public static readonly PdfCosName Catalog;
        /// <summary>The name Category.</summary>
        public static readonly PdfCosName Category;
        /// <summary>The name CCITTFaxDecode.</summary>
        public static readonly PdfCosName CCITTFaxDecode;
        /// <summary>The name Center.</summary>
        public static readonly PdfCosName Center;
        /// <summary>The name CenterWindow.</summary>
        public static readonly PdfCosName CenterWindow;
        /// <summary>The name Cert.</summary>
        public static readonly PdfCosName Cert;
        /// <summary>The name CF.</summary>
        public static readonly PdfCosName CF;
        /// <summary>The name CFM.</summary>
        public static readonly PdfCosName CFM;
        /// <summary>The name Ch.</summary>
        public static readonly PdfCosName Ch;
        /// <summary>The name CharProcs.</summary>
        public static readonly PdfCosName CharProcs;
        /// <summary>The name CI.</summary>
        public static readonly PdfCosName CI;
        /// <summary>The name CIDFontType0.</summary>
        public static readonly PdfCosName CIDFontType0;
        /// <summary>The name CIDFontType2.</summary>
        public static readonly PdfCosName CIDFontType2;
        /// <summary>The name CIDSet.</summary>
        public static readonly PdfCosName CIDSet;
        /// <summary>The name CIDSystemInfo.</summary>
        public static readonly PdfCosName CIDSystemInfo;
        /// <summary>The name CIDToGIDMap.</summary>
        public static readonly PdfCosName CIDToGIDMap;
        /// <summary>The name Circle.</summary>
        public static readonly PdfCosName Circle;
        /// <summary>The name CMD.</summary>
        public static readonly PdfCosName CMD;
        /// <summary>The name CO.</summary>
        public static readonly PdfCosName CO;
        /// <summary>The name Code.</summary>
        public static readonly PdfCosName Code;
        /// <summary>The name Colors.</summary>
        public static readonly PdfCosName Colors;
        /// <summary>The name ColorSpace.</summary>
        public static readonly PdfCosName ColorSpace;
        /// <summary>The name Collection.</summary>
        public static readonly PdfCosName Collection;
        /// <summary>The name CollectionField.</summary>
        public static readonly PdfCosName CollectionField;
        /// <summary>The name CollectionItem.</summary>
        public static readonly PdfCosName CollectionItem;
        /// <summary>The name CollectionSchema.</summary>
        public static readonly PdfCosName CollectionSchema;
        /// <summary>The name CollectionSort.</summary>
        public static readonly PdfCosName CollectionSort;
        /// <summary>The name CollectionSubitem.</summary>
        public static readonly PdfCosName CollectionSubitem;
        /// <summary>The name Columns.</summary>
        public static readonly PdfCosName Columns;
        /// <summary>The name Condition.</summary>
        public static readonly PdfCosName Condition;
        /// <summary>The name Configuration.</summary>
        public static readonly PdfCosName Configuration;
        /// <summary>The name Configurations.</summary>
        public static readonly PdfCosName Configurations;
        /// <summary>The name ContactInfo.</summary>
        public static readonly PdfCosName ContactInfo;
        /// <summary>The name Content.</summary>
        public static readonly PdfCosName Content;
        /// <summary>The name Contents.</summary>
        public static readonly PdfCosName Contents;
        /// <summary>The name Coords.</summary>
        public static readonly PdfCosName Coords;
        /// <summary>The name Count.</summary>
        public static readonly PdfCosName Count;
        /// <summary>The name Courier.</summary>
        public static readonly PdfCosName Courier;
        /// <summary>The name Courier-Bold.</summary>
        public static readonly PdfCosName CourierBold;
        /// <summary>The name Courier-Oblique.</summary>
        public static readonly PdfCosName CourierOblique;
        /// <summary>The name Courier-BoldOblique.</summary>
        public static readonly PdfCosName CourierBoldOblique;
        /// <summary>The name CreationDate.</summary>
        public static readonly PdfCosName CreationDate;
        /// <summary>The name Creator.</summary>
        public static readonly PdfCosName Creator;
        /// <summary>The name CreatorInfo.</summary>
        public static readonly PdfCosName CreatorInfo;
        /// <summary>The name CropBox.</summary>
        public static readonly PdfCosName CropBox;
        /// <summary>The name Crypt.</summary>
        public static readonly PdfCosName Crypt;
        /// <summary>The name CS.</summary>
        public static readonly PdfCosName CS;
        /// <summary>The name CT.</summary>
        public static readonly PdfCosName CT;
        /// <summary>The name CuePoint.</summary>
        public static readonly PdfCosName CuePoint;
        /// <summary>The name CuePoints.</summary>
        public static readonly PdfCosName CuePoints;
        /// <summary>The name D.</summary>
        public static readonly PdfCosName D;
        /// <summary>The name DA.</summary>
        public static readonly PdfCosName DA;
        /// <summary>The name Data.</summary>
        public static readonly PdfCosName Data;
        /// <summary>The name DC.</summary>
        public static readonly PdfCosName DC;
        /// <summary>The name DCTDecode.</summary>
        public static readonly PdfCosName DCTDecode;
        /// <summary>The name Deactivation.</summary>
        public static readonly PdfCosName Deactivation;
        /// <summary>The name Decode.</summary>
        public static readonly PdfCosName Decode;
        /// <summary>The name DecodeParms.</summary>
        public static readonly PdfCosName DecodeParms;
        /// <summary>The name Default.</summary>
        public static readonly PdfCosName Default;
        /// <summary>The name DefaultCryptFilter.</summary>
        public static readonly PdfCosName DefaultCryptFilter;
        /// <summary>The name DefaultCMYK.</summary>
        public static readonly PdfCosName DefaultCMYK;
        /// <summary>The name DefaultGray.</summary>
        public static readonly PdfCosName DefaultGray;
        /// <summary>The name DefaultRGB.</summary>
        public static readonly PdfCosName DefaultRGB;
        /// <summary>The name Desc.</summary>
        public static readonly PdfCosName Desc;
        /// <summary>The name DescendantFonts.</summary>
        public static readonly PdfCosName DescendantFonts;
        /// <summary>The name Descent.</summary>
        public static readonly PdfCosName Descent;
        /// <summary>The name Dest.</summary>
        public static readonly PdfCosName Dest;
        /// <summary>The name DestOutputProfile.</summary>
        public static readonly PdfCosName DestOutputProfile;
        /// <summary>The name Dests.</summary>
        public static readonly PdfCosName Dests;
        /// <summary>The name DeviceGray.</summary>
        public static readonly PdfCosName DeviceGray;
        /// <summary>The name DeviceRGB.</summary>
        public static readonly PdfCosName DeviceRGB;
        /// <summary>The name DeviceCMYK.</summary>
        public static readonly PdfCosName DeviceCMYK;
        /// <summary>The name Di.</summary>
        public static readonly PdfCosName Di;
        /// <summary>The name Differences.</summary>
        public static readonly PdfCosName Differences;
        /// <summary>The name Dissolve.</summary>
        public static readonly PdfCosName Dissolve;
        /// <summary>The name Direction.</summary>
        public static readonly PdfCosName Direction;
        /// <summary>The name DisplayDocTitle.</summary>
        public static readonly PdfCosName DisplayDocTitle;
        /// <summary>The name Div.</summary>
        public static readonly PdfCosName Div;
        /// <summary>The name DL.</summary>
        public static readonly PdfCosName DL;
        /// <summary>The name Dm.</summary>
        public static readonly PdfCosName Dm;
        /// <summary>The name DocMDP.</summary>
        public static readonly PdfCosName DocMDP;
        /// <summary>The name DocOpen.</summary>
        public static readonly PdfCosName DocOpen;
        /// <summary>The name Domain.</summary>
        public static readonly PdfCosName Domain;
        /// <summary>The name DP.</summary>
        public static readonly PdfCosName DP;
        /// <summary>The name Draft.</summary>
        public static readonly PdfCosName Draft;
        /// <summary>The name DR.</summary>
        public static readonly PdfCosName DR;
        /// <summary>The name DS.</summary>
        public static readonly PdfCosName DS;
        /// <summary>The name Dur.</summary>
        public static readonly PdfCosName Dur;
        /// <summary>The name Duplex.</summary>
        public static readonly PdfCosName Duplex;
        /// <summary>The name DuplexFlipShortEdge.</summary>
        public static readonly PdfCosName DuplexFlipShortEdge;
        /// <summary>The name DuplexFlipLongEdge.</summary>
        public static readonly PdfCosName DuplexFlipLongEdge;
        /// <summary>The name DV.</summary>
        public static readonly PdfCosName DV;
        /// <summary>The name DW.</summary>
        public static readonly PdfCosName DW;
        /// <summary>The name E.</summary>
        public static readonly PdfCosName E;
        /// <summary>The name EA.</summary>
        public static readonly PdfCosName EA;
        /// <summary>The name EarlyChange.</summary>
        public static readonly PdfCosName EarlyChange;
        /// <summary>The name EF.</summary>
        public static readonly PdfCosName EF;
        /// <summary>The name EFF.</summary>
        public static readonly PdfCosName EFF;
        /// <summary>The name EFOpen.</summary>
        public static readonly PdfCosName EFOpen;
        /// <summary>The name Embedded.</summary>
        public static readonly PdfCosName Embedded;
        /// <summary>The name EmbeddedFile.</summary>
        public static readonly PdfCosName EmbeddedFile;
        /// <summary>The name EmbeddedFiles.</summary>
        public static readonly PdfCosName EmbeddedFiles;
        /// <summary>The name Encode.</summary>
        public static readonly PdfCosName Encode;
        /// <summary>The name EncodedByteAlign.</summary>
        public static readonly PdfCosName EncodedByteAlign;
        /// <summary>The name Encoding.</summary>
        public static readonly PdfCosName Encoding;
        /// <summary>The name Encrypt.</summary>
        public static readonly PdfCosName Encrypt;
        /// <summary>The name EncryptMetadata.</summary>
        public static readonly PdfCosName EncryptMetadata;
        /// <summary>The name EndOfBlock.</summary>
        public static readonly PdfCosName EndOfBlock;
        /// <summary>The name EndOfLine.</summary>
        public static readonly PdfCosName EndOfLine;
        /// <summary>The name Extend.</summary>
        public static readonly PdfCosName Extend;
        /// <summary>The name Extensions.</summary>
        public static readonly PdfCosName Extensions;
        /// <summary>The name ExtensionLevel.</summary>
        public static readonly PdfCosName ExtensionLevel;
        /// <summary>The name ExtGState.</summary>
        public static readonly PdfCosName ExtGState;
        /// <summary>The name Export.</summary>
        public static readonly PdfCosName Export;
        /// <summary>The name ExportState.</summary>
        public static readonly PdfCosName ExportState;
        /// <summary>The name Event.</summary>
        public static readonly PdfCosName Event;
        /// <summary>The name F.</summary>
        public static readonly PdfCosName F;
        /// <summary>The name Far.</summary>
        public static readonly PdfCosName Far;
        /// <summary>The name FB.</summary>
        public static readonly PdfCosName FB;
        /// <summary>The name FC.</summary>
        public static readonly PdfCosName FC;
        /// <summary>The name FDecodeParms.</summary>
        public static readonly PdfCosName FDecodeParms;
        /// <summary>The name FDF.</summary>
        public static readonly PdfCosName FDF;
        /// <summary>The name Ff.</summary>
        public static readonly PdfCosName Ff;
        /// <summary>The name FFilter.</summary>
        public static readonly PdfCosName FFilter;
        /// <summary>The name Fields.</summary>
        public static readonly PdfCosName Fields;
        /// <summary>The name FileAttachment.</summary>
        public static readonly PdfCosName FileAttachment;
        /// <summary>The name Filespec.</summary>
        public static readonly PdfCosName Filespec;
        /// <summary>The name Filter.</summary>
        public static readonly PdfCosName Filter;
        /// <summary>The name First.</summary>
        public static readonly PdfCosName First;
        /// <summary>The name FirstChar.</summary>
        public static readonly PdfCosName FirstChar;
        /// <summary>The name FirstPage.</summary>
        public static readonly PdfCosName FirstPage;
        /// <summary>The name Fit.</summary>
        public static readonly PdfCosName Fit;
        /// <summary>The name FitH.</summary>
        public static readonly PdfCosName FitH;
        /// <summary>The name FitV.</summary>
        public static readonly PdfCosName FitV;
        /// <summary>The name FitR.</summary>
        public static readonly PdfCosName FitR;
        /// <summary>The name FitB.</summary>
        public static readonly PdfCosName FitB;
        /// <summary>The name FitBH.</summary>
        public static readonly PdfCosName FitBH;
        /// <summary>The name FitBV.</summary>
        public static readonly PdfCosName FitBV;
        /// <summary>The name FitWindow.</summary>
        public static readonly PdfCosName FitWindow;
        /// <summary>The name Flags.</summary>
        public static readonly PdfCosName Flags;
        /// <summary>The name Flash.</summary>
        public static readonly PdfCosName Flash;
        /// <summary>The name FlashVars.</summary>
        public static readonly PdfCosName FlashVars;
        /// <summary>The name FlateDecode.</summary>
        public static readonly PdfCosName FlateDecode;
        /// <summary>The name Fo.</summary>
        public static readonly PdfCosName Fo;
        /// <summary>The name Font.</summary>
        public static readonly PdfCosName Font;
        /// <summary>The name FontBBox.</summary>
        public static readonly PdfCosName FontBBox;
        /// <summary>The name FontDescriptor.</summary>
        public static readonly PdfCosName FontDescriptor;
        /// <summary>The name FontFile.</summary>
        public static readonly PdfCosName FontFile;
        /// <summary>The name FontFile2.</summary>
        public static readonly PdfCosName FontFile2;
        /// <summary>The name FontFile3.</summary>
        public static readonly PdfCosName FontFile3;
        /// <summary>The name FontMatrix.</summary>
        public static readonly PdfCosName FontMatrix;
        /// <summary>The name FontName.</summary>
        public static readonly PdfCosName FontName;
        /// <summary>The name Foreground.</summary>
        public static readonly PdfCosName Foreground;
        /// <summary>The name Form.</summary>
        public static readonly PdfCosName Form;
        /// <summary>The name FormType.</summary>
        public static readonly PdfCosName FormType;
        /// <summary>The name FOV.</summary>
        public static readonly PdfCosName FOV;
        /// <summary>The name FreeText.</summary>
        public static readonly PdfCosName FreeText;
        /// <summary>The name FRM.</summary>
        public static readonly PdfCosName FRM;
        /// <summary>The name FS.</summary>
        public static readonly PdfCosName FS;
        /// <summary>The name FT.</summary>
        public static readonly PdfCosName FT;
        /// <summary>The name FullScreen.</summary>
        public static readonly PdfCosName FullScreen;
        /// <summary>The name Function.</summary>
        public static readonly PdfCosName Function;
        /// <summary>The name Functions.</summary>
        public static readonly PdfCosName Functions;
        /// <summary>The name FunctionType.</summary>
        public static readonly PdfCosName FunctionType;
        /// <summary>The name Gamma.</summary>
        public static readonly PdfCosName Gamma;
        /// <summary>The name GBK.</summary>
        public static readonly PdfCosName GBK;
        /// <summary>The name Glitter.</summary>
        public static readonly PdfCosName Glitter;
        /// <summary>The name GoTo.</summary>
        public static readonly PdfCosName GoTo;
        /// <summary>The name GoToE.</summary>
        public static readonly PdfCosName GoToE;
        /// <summary>The name GoToR.</summary>
        public static readonly PdfCosName GoToR;
        /// <summary>The name Group.</summary>
        public static readonly PdfCosName Group;
        /// <summary>The name GTS_PDFA1.</summary>
        public static readonly PdfCosName GTS_PDFA1;
        /// <summary>The name GTS_PDFX.</summary>
        public static readonly PdfCosName GTS_PDFX;
        /// <summary>The name GTS_PDFXVersion.</summary>
        public static readonly PdfCosName GTS_PDFXVersion;
        /// <summary>The name H.</summary>
        public static readonly PdfCosName H;
        /// <summary>The name H2.</summary>
        public static readonly PdfCosName H2;
        /// <summary>The name H3.</summary>
        public static readonly PdfCosName H3;
        /// <summary>The name H4.</summary>
        public static readonly PdfCosName H4;
        /// <summary>The name H5.</summary>
        public static readonly PdfCosName H5;
        /// <summary>The name H6.</summary>
        public static readonly PdfCosName H6;
        /// <summary>The name HAlign.</summary>
        public static readonly PdfCosName HAlign;
        /// <summary>The name Height.</summary>
        public static readonly PdfCosName Height;
        /// <summary>The name Helv.</summary>
        public static readonly PdfCosName Helv;
        /// <summary>The name Helvetica.</summary>
        public static readonly PdfCosName Helvetica;
        /// <summary>The name Helvetica-Bold.</summary>
        public static readonly PdfCosName HelveticaBold;
        /// <summary>The name Helvetica-Oblique.</summary>
        public static readonly PdfCosName HelveticaOblique;
        /// <summary>The name Helvetica-BoldOblique.</summary>
        public static readonly PdfCosName HelveticaBoldOblique;
        /// <summary>The name Hid.</summary>
        public static readonly PdfCosName Hid;
        /// <summary>The name Hide.</summary>
        public static readonly PdfCosName Hide;
        /// <summary>The name HideMenubar.</summary>
        public static readonly PdfCosName HideMenubar;
        /// <summary>The name HideToolbar.</summary>
        public static readonly PdfCosName HideToolbar;
        /// <summary>The name HideWindowUI.</summary>
        public static readonly PdfCosName HideWindowUI;
        /// <summary>The name Highlight.</summary>
        public static readonly PdfCosName Highlight;
        /// <summary>The name HOffset.</summary>
        public static readonly PdfCosName HOffset;
        /// <summary>The name I.</summary>
        public static readonly PdfCosName I;
        /// <summary>The name IC.</summary>
        public static readonly PdfCosName IC;
        /// <summary>The name ICCBased.</summary>
        public static readonly PdfCosName ICCBased;
        /// <summary>The name ID.</summary>
        public static readonly PdfCosName ID;
        /// <summary>The name Identity.</summary>
        public static readonly PdfCosName Identity;
        /// <summary>The name Identity-H.</summary>
        public static readonly PdfCosName IdentityH;
        /// <summary>The name Identity-V.</summary>
        public static readonly PdfCosName IdentityV;
        /// <summary>The name IF.</summary>
        public static readonly PdfCosName IF;
        /// <summary>The name Image.</summary>
        public static readonly PdfCosName Image;
        /// <summary>The name ImageB.</summary>
        public static readonly PdfCosName ImageB;
        /// <summary>The name ImageC.</summary>
        public static readonly PdfCosName ImageC;
        /// <summary>The name ImageI.</summary>
        public static readonly PdfCosName ImageI;
        /// <summary>The name ImageMask.</summary>
        public static readonly PdfCosName ImageMask;
        /// <summary>The name IN.</summary>
        public static readonly PdfCosName IN;
        /// <summary>The name Index.</summary>
        public static readonly PdfCosName Index;
        /// <summary>The name Indexed.</summary>
        public static readonly PdfCosName Indexed;
        /// <summary>The name Info.</summary>
        public static readonly PdfCosName Info;
        /// <summary>The name Ink.</summary>
        public static readonly PdfCosName Ink;
        /// <summary>The name InkList.</summary>
        public static readonly PdfCosName InkList;
        /// <summary>The name Instances.</summary>
        public static readonly PdfCosName Instances;
        /// <summary>The name ImportData.</summary>
        public static readonly PdfCosName ImportData;
        /// <summary>The name Intent.</summary>
        public static readonly PdfCosName Intent;
        /// <summary>The name Interpolate.</summary>
        public static readonly PdfCosName Interpolate;
        /// <summary>The name IsMap.</summary>
        public static readonly PdfCosName IsMap;
        /// <summary>The name IRT.</summary>
        public static readonly PdfCosName IRT;
        /// <summary>The name ItalicAngle.</summary>
        public static readonly PdfCosName ItalicAngle;
        /// <summary>The name ITXT.</summary>
        public static readonly PdfCosName ITXT;
        /// <summary>The name IX.</summary>
        public static readonly PdfCosName IX;
        /// <summary>The name JavaScript.</summary>
        public static readonly PdfCosName JavaScript;
        /// <summary>The name JBIG2Decode.</summary>
        public static readonly PdfCosName JBIG2Decode;
        /// <summary>The name JBIG2Globals.</summary>
        public static readonly PdfCosName JBIG2Globals;
        /// <summary>The name JPXDecode.</summary>
        public static readonly PdfCosName JPXDecode;
        /// <summary>The name JS.</summary>
        public static readonly PdfCosName JS;
        /// <summary>The name K.</summary>
        public static readonly PdfCosName K;
        /// <summary>The name Keywords.</summary>
        public static readonly PdfCosName Keywords;
        /// <summary>The name Kids.</summary>
        public static readonly PdfCosName Kids;
        /// <summary>The name L.</summary>
        public static readonly PdfCosName L;
        /// <summary>The name L2R.</summary>
        public static readonly PdfCosName L2R;
        /// <summary>The name Lab.</summary>
        public static readonly PdfCosName Lab;
        /// <summary>The name Lang.</summary>
        public static readonly PdfCosName Lang;
        /// <summary>The name Language.</summary>
        public static readonly PdfCosName Language;
        /// <summary>The name Last.</summary>
        public static readonly PdfCosName Last;
        /// <summary>The name LastChar.</summary>
        public static readonly PdfCosName LastChar;
        /// <summary>The name LastPage.</summary>
        public static readonly PdfCosName LastPage;
        /// <summary>The name Launch.</summary>
        public static readonly PdfCosName Launch;
        /// <summary>The name Lbl.</summary>
        public static readonly PdfCosName Lbl;
        /// <summary>The name LBody.</summary>
        public static readonly PdfCosName LBody;
        /// <summary>The name LE.</summary>
        public static readonly PdfCosName LE;
        /// <summary>The name Leading.</summary>
        public static readonly PdfCosName Leading;
        /// <summary>The name Length.</summary>
        public static readonly PdfCosName Length;
        /// <summary>The name Length1.</summary>
        public static readonly PdfCosName Length1;
        /// <summary>The name Length2.</summary>
        public static readonly PdfCosName Length2;
        /// <summary>The name Length3.</summary>
        public static readonly PdfCosName Length3;
        /// <summary>The name LI.</summary>
        public static readonly PdfCosName LI;
        /// <summary>The name Limits.</summary>
        public static readonly PdfCosName Limits;
        /// <summary>The name Line.</summary>
        public static readonly PdfCosName Line;
        /// <summary>The name Linear.</summary>
        public static readonly PdfCosName Linear;
        /// <summary>The name Link.</summary>
        public static readonly PdfCosName Link;
        /// <summary>The name ListMode.</summary>
        public static readonly PdfCosName ListMode;
        /// <summary>The name Location.</summary>
        public static readonly PdfCosName Location;
        /// <summary>The name Lock.</summary>
        public static readonly PdfCosName Lock;
        /// <summary>The name Locked.</summary>
        public static readonly PdfCosName Locked;
        /// <summary>The name LS.</summary>
        public static readonly PdfCosName LS;
        /// <summary>The name LZWDecode.</summary>
        public static readonly PdfCosName LZWDecode;
        /// <summary>The name M.</summary>
        public static readonly PdfCosName M;
        /// <summary>The name Material.</summary>
        public static readonly PdfCosName Material;
        /// <summary>The name Matrix.</summary>
        public static readonly PdfCosName Matrix;
        /// <summary>The name MacExpertEncoding.</summary>
        public static readonly PdfCosName MacExpertEncoding;
        /// <summary>The name MacRomanEncoding.</summary>
        public static readonly PdfCosName MacRomanEncoding;
        /// <summary>The name Marked.</summary>
        public static readonly PdfCosName Marked;
        /// <summary>The name MarkInfo.</summary>
        public static readonly PdfCosName MarkInfo;
        /// <summary>The name Mask.</summary>
        public static readonly PdfCosName Mask;
        /// <summary>The name max.</summary>
        public static readonly PdfCosName max;
        /// <summary>The name Max.</summary>
        public static readonly PdfCosName Max;
        /// <summary>The name MaxLen.</summary>
        public static readonly PdfCosName MaxLen;
        /// <summary>The name MaxWidth.</summary>
        public static readonly PdfCosName MaxWidth;
        /// <summary>The name MediaBox.</summary>
        public static readonly PdfCosName MediaBox;
        /// <summary>The name MCD.</summary>
        public static readonly PdfCosName MCD;
        /// <summary>The name MCID.</summary>
        public static readonly PdfCosName MCID;
        /// <summary>The name MCR.</summary>
        public static readonly PdfCosName MCR;
        /// <summary>The name Metadata.</summary>
        public static readonly PdfCosName Metadata;
        /// <summary>The name min.</summary>
        public static readonly PdfCosName min;
        /// <summary>The name Min.</summary>
        public static readonly PdfCosName Min;
        /// <summary>The name MissingWidth.</summary>
        public static readonly PdfCosName MissingWidth;
        /// <summary>The name MK.</summary>
        public static readonly PdfCosName MK;
        /// <summary>The name MMType1.</summary>
        public static readonly PdfCosName MMType1;
        /// <summary>The name ModDate.</summary>
        public static readonly PdfCosName ModDate;
        /// <summary>The name MR.</summary>
        public static readonly PdfCosName MR;
        /// <summary>The name MS.</summary>
        public static readonly PdfCosName MS;
        /// <summary>The name Multiply.</summary>
        public static readonly PdfCosName Multiply;
        /// <summary>The name N.</summary>
        public static readonly PdfCosName N;
        /// <summary>The name n0.</summary>
        public static readonly PdfCosName n0;
        /// <summary>The name n1.</summary>
        public static readonly PdfCosName n1;
        /// <summary>The name n2.</summary>
        public static readonly PdfCosName n2;
        /// <summary>The name n3.</summary>
        public static readonly PdfCosName n3;
        /// <summary>The name n4.</summary>
        public static readonly PdfCosName n4;
        /// <summary>The name NA.</summary>
        public static readonly PdfCosName NA;
        /// <summary>The name Name.</summary>
        public static readonly PdfCosName Name;
        /// <summary>The name Named.</summary>
        public static readonly PdfCosName Named;
        /// <summary>The name Names.</summary>
        public static readonly PdfCosName Names;
        /// <summary>The name Navigation.</summary>
        public static readonly PdfCosName Navigation;
        /// <summary>The name NavigationPane.</summary>
        public static readonly PdfCosName NavigationPane;
        /// <summary>The name Near.</summary>
        public static readonly PdfCosName Near;
        /// <summary>The name NeedAppearances.</summary>
        public static readonly PdfCosName NeedAppearances;
        /// <summary>The name NewWindow.</summary>
        public static readonly PdfCosName NewWindow;
        /// <summary>The name Next.</summary>
        public static readonly PdfCosName Next;
        /// <summary>The name NextPage.</summary>
        public static readonly PdfCosName NextPage;
        /// <summary>The name NM.</summary>
        public static readonly PdfCosName NM;
        /// <summary>The name None.</summary>
        public static readonly PdfCosName None;
        /// <summary>The name NonFullScreenPageMode.</summary>
        public static readonly PdfCosName NonFullScreenPageMode;
        /// <summary>The name NonStruct.</summary>
        public static readonly PdfCosName NonStruct;
        /// <summary>The name Note.</summary>
        public static readonly PdfCosName Note;
        /// <summary>The name NumCopies.</summary>
        public static readonly PdfCosName NumCopies;
        /// <summary>The name Nums.</summary>
        public static readonly PdfCosName Nums;
        /// <summary>The name O.</summary>
        public static readonly PdfCosName O;
        /// <summary>The name Obj.</summary>
        public static readonly PdfCosName Obj;
        /// <summary>The name OBJR.</summary>
        public static readonly PdfCosName OBJR;
        /// <summary>The name ObjStm.</summary>
        public static readonly PdfCosName ObjStm;
        /// <summary>The name OC.</summary>
        public static readonly PdfCosName OC;
        /// <summary>The name OCG.</summary>
        public static readonly PdfCosName OCG;
        /// <summary>The name OCGs.</summary>
        public static readonly PdfCosName OCGs;
        /// <summary>The name OCMD.</summary>
        public static readonly PdfCosName OCMD;
        /// <summary>The name OCProperties.</summary>
        public static readonly PdfCosName OCProperties;
        /// <summary>The name Off.</summary>
        public static readonly PdfCosName Off;
        /// <summary>The name OFF.</summary>
        public static readonly PdfCosName OFF;
        /// <summary>The name ON.</summary>
        public static readonly PdfCosName ON;
        /// <summary>The name OneColumn.</summary>
        public static readonly PdfCosName OneColumn;
        /// <summary>The name Open.</summary>
        public static readonly PdfCosName Open;
        /// <summary>The name OpenAction.</summary>
        public static readonly PdfCosName OpenAction;
        /// <summary>The name OP.</summary>
        public static readonly PdfCosName OP;
        /// <summary>The name op.</summary>
        public static readonly PdfCosName op;
        /// <summary>The name OPM.</summary>
        public static readonly PdfCosName OPM;
        /// <summary>The name Opt.</summary>
        public static readonly PdfCosName Opt;
        /// <summary>The name Order.</summary>
        public static readonly PdfCosName Order;
        /// <summary>The name Ordering.</summary>
        public static readonly PdfCosName Ordering;
        /// <summary>The name Oscillating.</summary>
        public static readonly PdfCosName Oscillating;
        /// <summary>The name Outlines.</summary>
        public static readonly PdfCosName Outlines;
        /// <summary>The name OutputCondition.</summary>
        public static readonly PdfCosName OutputCondition;
        /// <summary>The name OutputConditionIdentifier.</summary>
        public static readonly PdfCosName OutputConditionIdentifier;
        /// <summary>The name OutputIntent.</summary>
        public static readonly PdfCosName OutputIntent;
        /// <summary>The name OutputIntents.</summary>
        public static readonly PdfCosName OutputIntents;
        /// <summary>The name P.</summary>
        public static readonly PdfCosName P;
        /// <summary>The name Page.</summary>
        public static readonly PdfCosName Page;
        /// <summary>The name PageLabels.</summary>
        public static readonly PdfCosName PageLabels;
        /// <summary>The name PageLayout.</summary>
        public static readonly PdfCosName PageLayout;
        /// <summary>The name PageMode.</summary>
        public static readonly PdfCosName PageMode;
        /// <summary>The name Pages.</summary>
        public static readonly PdfCosName Pages;
        /// <summary>The name PaintType.</summary>
        public static readonly PdfCosName PaintType;
        /// <summary>The name Panose.</summary>
        public static readonly PdfCosName Panose;
        /// <summary>The name Params.</summary>
        public static readonly PdfCosName Params;
        /// <summary>The name Parent.</summary>
        public static readonly PdfCosName Parent;
        /// <summary>The name ParentTree.</summary>
        public static readonly PdfCosName ParentTree;
        /// <summary>The name PassContextClick.</summary>
        public static readonly PdfCosName PassContextClick;
        /// <summary>The name Pattern.</summary>
        public static readonly PdfCosName Pattern;
        /// <summary>The name PatternType.</summary>
        public static readonly PdfCosName PatternType;
        /// <summary>The name PC.</summary>
        public static readonly PdfCosName PC;
        /// <summary>The name PDF.</summary>
        public static readonly PdfCosName PDF;
        /// <summary>The name PdfDocEncoding.</summary>
        public static readonly PdfCosName PdfDocEncoding;
        /// <summary>The name Perceptual.</summary>
        public static readonly PdfCosName Perceptual;
        /// <summary>The name Perms.</summary>
        public static readonly PdfCosName Perms;
        /// <summary>The name Pg.</summary>
        public static readonly PdfCosName Pg;
        /// <summary>The name PI.</summary>
        public static readonly PdfCosName PI;
        /// <summary>The name PickTrayByPdfSize.</summary>
        public static readonly PdfCosName PickTrayByPdfSize;
        /// <summary>The name PlayCount.</summary>
        public static readonly PdfCosName PlayCount;
        /// <summary>The name PO.</summary>
        public static readonly PdfCosName PO;
        /// <summary>The name Polygon.</summary>
        public static readonly PdfCosName Polygon;
        /// <summary>The name PolyLine.</summary>
        public static readonly PdfCosName PolyLine;
        /// <summary>The name Popup.</summary>
        public static readonly PdfCosName Popup;
        /// <summary>The name Position.</summary>
        public static readonly PdfCosName Position;
        /// <summary>The name Predictor.</summary>
        public static readonly PdfCosName Predictor;
        /// <summary>The name Preferred.</summary>
        public static readonly PdfCosName Preferred;
        /// <summary>The name Presentation.</summary>
        public static readonly PdfCosName Presentation;
        /// <summary>The name PreserveRB.</summary>
        public static readonly PdfCosName PreserveRB;
        /// <summary>The name Prev.</summary>
        public static readonly PdfCosName Prev;
        /// <summary>The name PrevPage.</summary>
        public static readonly PdfCosName PrevPage;
        /// <summary>The name Print.</summary>
        public static readonly PdfCosName Print;
        /// <summary>The name PrintArea.</summary>
        public static readonly PdfCosName PrintArea;
        /// <summary>The name PrintClip.</summary>
        public static readonly PdfCosName PrintClip;
        /// <summary>The name PrintPageRange.</summary>
        public static readonly PdfCosName PrintPageRange;
        /// <summary>The name PrintScaling.</summary>
        public static readonly PdfCosName PrintScaling;
        /// <summary>The name PrintState.</summary>
        public static readonly PdfCosName PrintState;
        /// <summary>The name Private.</summary>
        public static readonly PdfCosName Private;
        /// <summary>The name ProcSet.</summary>
        public static readonly PdfCosName ProcSet;
        /// <summary>The name Producer.</summary>
        public static readonly PdfCosName Producer;
        /// <summary>The name Properties.</summary>
        public static readonly PdfCosName Properties;
        /// <summary>The name PS.</summary>
        public static readonly PdfCosName PS;
        /// <summary>The name PushPin.</summary>
        public static readonly PdfCosName PushPin;
        /// <summary>The name PV.</summary>
        public static readonly PdfCosName PV;
        /// <summary>The name Q.</summary>
        public static readonly PdfCosName Q;
        /// <summary>The name QuadPoints.</summary>
        public static readonly PdfCosName QuadPoints;
        /// <summary>The name Quote.</summary>
        public static readonly PdfCosName Quote;
        /// <summary>The name R.</summary>
        public static readonly PdfCosName R;
        /// <summary>The name R2L.</summary>
        public static readonly PdfCosName R2L;
        /// <summary>The name Range.</summary>
        public static readonly PdfCosName Range;
        /// <summary>The name RC.</summary>
        public static readonly PdfCosName RC;
        /// <summary>The name RBGroups.</summary>
        public static readonly PdfCosName RBGroups;
        /// <summary>The name Reason.</summary>
        public static readonly PdfCosName Reason;
        /// <summary>The name Recipients.</summary>
        public static readonly PdfCosName Recipients;
        /// <summary>The name Rect.</summary>
        public static readonly PdfCosName Rect;
        /// <summary>The name Reference.</summary>
        public static readonly PdfCosName Reference;
        /// <summary>The name Registry.</summary>
        public static readonly PdfCosName Registry;
        /// <summary>The name RegistryName.</summary>
        public static readonly PdfCosName RegistryName;
        /// <summary>The name RelativeColorimetric.</summary>
        public static readonly PdfCosName RelativeColorimetric;
        /// <summary>The name Rendition.</summary>
        public static readonly PdfCosName Rendition;
        /// <summary>The name ResetForm.</summary>
        public static readonly PdfCosName ResetForm;
        /// <summary>The name Resources.</summary>
        public static readonly PdfCosName Resources;
        /// <summary>The name RI.</summary>
        public static readonly PdfCosName RI;
        /// <summary>The name RichMedia.</summary>
        public static readonly PdfCosName RichMedia;
        /// <summary>The name RichMediaActivation.</summary>
        public static readonly PdfCosName RichMediaActivation;
        /// <summary>The name RichMediaAnimation.</summary>
        public static readonly PdfCosName RichMediaAnimation;
        /// <summary>The name RichMediaCommand.</summary>
        public static readonly PdfCosName RichMediaCommand;
        /// <summary>The name RichMediaConfiguration.</summary>
        public static readonly PdfCosName RichMediaConfiguration;
        /// <summary>The name RichMediaContent.</summary>
        public static readonly PdfCosName RichMediaContent;
        /// <summary>The name RichMediaDeactivation.</summary>
        public static readonly PdfCosName RichMediaDeactivation;
        /// <summary>The name RichMediaExecute.</summary>
        public static readonly PdfCosName RichMediaExecute;
        /// <summary>The name RichMediaInstance.</summary>
        public static readonly PdfCosName RichMediaInstance;
        /// <summary>The name RichMediaParams.</summary>
        public static readonly PdfCosName RichMediaParams;
        /// <summary>The name RichMediaPosition.</summary>
        public static readonly PdfCosName RichMediaPosition;
        /// <summary>The name RichMediaPresentation.</summary>
        public static readonly PdfCosName RichMediaPresentation;
        /// <summary>The name RichMediaSettings.</summary>
        public static readonly PdfCosName RichMediaSettings;
        /// <summary>The name RichMediaWindow.</summary>
        public static readonly PdfCosName RichMediaWindow;
        /// <summary>The name RM.</summary>
        public static readonly PdfCosName RM;
        /// <summary>The name RoleMap.</summary>
        public static readonly PdfCosName RoleMap;
        /// <summary>The name Root.</summary>
        public static readonly PdfCosName Root;
        /// <summary>The name Rotate.</summary>
        public static readonly PdfCosName Rotate;
        /// <summary>The name Rows.</summary>
        public static readonly PdfCosName Rows;
        /// <summary>The name RT.</summary>
        public static readonly PdfCosName RT;
        /// <summary>The name RunLengthDecode.</summary>
        public static readonly PdfCosName RunLengthDecode;
        /// <summary>The name RV.</summary>
        public static readonly PdfCosName RV;
        /// <summary>The name S.</summary>
        public static readonly PdfCosName S;
        /// <summary>The name Saturation.</summary>
        public static readonly PdfCosName Saturation;
        /// <summary>The name SA.</summary>
        public static readonly PdfCosName SA;
        /// <summary>The name SC.</summary>
        public static readonly PdfCosName SC;
        /// <summary>The name Schema.</summary>
        public static readonly PdfCosName Schema;
        /// <summary>The name Screen.</summary>
        public static readonly PdfCosName Screen;
        /// <summary>The name Scripts.</summary>
        public static readonly PdfCosName Scripts;
        /// <summary>The name Sect.</summary>
        public static readonly PdfCosName Sect;
        /// <summary>The name Separation.</summary>
        public static readonly PdfCosName Separation;
        /// <summary>The name SetOCGState.</summary>
        public static readonly PdfCosName SetOCGState;
        /// <summary>The name Settings.</summary>
        public static readonly PdfCosName Settings;
        /// <summary>The name Shading.</summary>
        public static readonly PdfCosName Shading;
        /// <summary>The name ShadingType.</summary>
        public static readonly PdfCosName ShadingType;
        /// <summary>The name Shift-JIS.</summary>
        public static readonly PdfCosName ShiftJIS;
        /// <summary>The name Sig.</summary>
        public static readonly PdfCosName Sig;
        /// <summary>The name SigFlags.</summary>
        public static readonly PdfCosName SigFlags;
        /// <summary>The name SigRef.</summary>
        public static readonly PdfCosName SigRef;
        /// <summary>The name Simplex.</summary>
        public static readonly PdfCosName Simplex;
        /// <summary>The name SinglePage.</summary>
        public static readonly PdfCosName SinglePage;
        /// <summary>The name Size.</summary>
        public static readonly PdfCosName Size;
        /// <summary>The name SMask.</summary>
        public static readonly PdfCosName SMask;
        /// <summary>The name Sort.</summary>
        public static readonly PdfCosName Sort;
        /// <summary>The name Sound.</summary>
        public static readonly PdfCosName Sound;
        /// <summary>The name Span.</summary>
        public static readonly PdfCosName Span;
        /// <summary>The name Speed.</summary>
        public static readonly PdfCosName Speed;
        /// <summary>The name Split.</summary>
        public static readonly PdfCosName Split;
        /// <summary>The name Square.</summary>
        public static readonly PdfCosName Square;
        /// <summary>The name Squiggly.</summary>
        public static readonly PdfCosName Squiggly;
        /// <summary>The name St.</summary>
        public static readonly PdfCosName St;
        /// <summary>The name Stamp.</summary>
        public static readonly PdfCosName Stamp;
        /// <summary>The name Standard.</summary>
        public static readonly PdfCosName Standard;
        /// <summary>The name State.</summary>
        public static readonly PdfCosName State;
        /// <summary>The name StateModel.</summary>
        public static readonly PdfCosName StateModel;
        /// <summary>The name StdCF.</summary>
        public static readonly PdfCosName StdCF;
        /// <summary>The name StemH.</summary>
        public static readonly PdfCosName StemH;
        /// <summary>The name StemV.</summary>
        public static readonly PdfCosName StemV;
        /// <summary>The name StmF.</summary>
        public static readonly PdfCosName StmF;
        /// <summary>The name StrF.</summary>
        public static readonly PdfCosName StrF;
        /// <summary>The name StrikeOut.</summary>
        public static readonly PdfCosName StrikeOut;
        /// <summary>The name StructParent.</summary>
        public static readonly PdfCosName StructParent;
        /// <summary>The name StructParents.</summary>
        public static readonly PdfCosName StructParents;
        /// <summary>The name StructTreeRoot.</summary>
        public static readonly PdfCosName StructTreeRoot;
        /// <summary>The name Style.</summary>
        public static readonly PdfCosName Style;
        /// <summary>The name SubFilter.</summary>
        public static readonly PdfCosName SubFilter;
        /// <summary>The name Subj.</summary>
        public static readonly PdfCosName Subj;
        /// <summary>The name Subject.</summary>
        public static readonly PdfCosName Subject;
        /// <summary>The name SubmitForm.</summary>
        public static readonly PdfCosName SubmitForm;
        /// <summary>The name Subtype.</summary>
        public static readonly PdfCosName Subtype;
        /// <summary>The name Supplement.</summary>
        public static readonly PdfCosName Supplement;
        /// <summary>The name SV.</summary>
        public static readonly PdfCosName SV;
        /// <summary>The name SW.</summary>
        public static readonly PdfCosName SW;
        /// <summary>The name Symbol.</summary>
        public static readonly PdfCosName Symbol;
        /// <summary>The name T.</summary>
        public static readonly PdfCosName T;
        /// <summary>The name TA.</summary>
        public static readonly PdfCosName TA;
        /// <summary>The name Table.</summary>
        public static readonly PdfCosName Table;
        /// <summary>The name Tabs.</summary>
        public static readonly PdfCosName Tabs;
        /// <summary>The name TBody.</summary>
        public static readonly PdfCosName TBody;
        /// <summary>The name TD.</summary>
        public static readonly PdfCosName TD;
        /// <summary>The name Text.</summary>
        public static readonly PdfCosName Text;
        /// <summary>The name TF.</summary>
        public static readonly PdfCosName TF;
        /// <summary>The name TFoot.</summary>
        public static readonly PdfCosName TFoot;
        /// <summary>The name TH.</summary>
        public static readonly PdfCosName TH;
        /// <summary>The name THead.</summary>
        public static readonly PdfCosName THead;
        /// <summary>The name Thumb.</summary>
        public static readonly PdfCosName Thumb;
        /// <summary>The name Threads.</summary>
        public static readonly PdfCosName Threads;
        /// <summary>The name TI.</summary>
        public static readonly PdfCosName TI;
        /// <summary>The name Time.</summary>
        public static readonly PdfCosName Time;
        /// <summary>The name TilingType.</summary>
        public static readonly PdfCosName TilingType;
        /// <summary>The name Times-Roman.</summary>
        public static readonly PdfCosName TimesRoman;
        /// <summary>The name Times-Bold.</summary>
        public static readonly PdfCosName TimesBold;
        /// <summary>The name Times-Italic.</summary>
        public static readonly PdfCosName TimesItalic;
        /// <summary>The name Times-BoldItalic.</summary>
        public static readonly PdfCosName TimesBoldItalic;
        /// <summary>The name Title.</summary>
        public static readonly PdfCosName Title;
        /// <summary>The name TK.</summary>
        public static readonly PdfCosName TK;
        /// <summary>The name TM.</summary>
        public static readonly PdfCosName TM;
        /// <summary>The name TOC.</summary>
        public static readonly PdfCosName TOC;
        /// <summary>The name TOCI.</summary>
        public static readonly PdfCosName TOCI;
        /// <summary>The name Toggle.</summary>
        public static readonly PdfCosName Toggle;
        /// <summary>The name Toolbar.</summary>
        public static readonly PdfCosName Toolbar;
        /// <summary>The name ToUnicode.</summary>
        public static readonly PdfCosName ToUnicode;
        /// <summary>The name TP.</summary>
        public static readonly PdfCosName TP;
        /// <summary>The name TR.</summary>
        public static readonly PdfCosName TR;
        /// <summary>The name TR2.</summary>
        public static readonly PdfCosName TR2;
        /// <summary>The name Trans.</summary>
        public static readonly PdfCosName Trans;
        /// <summary>The name TransformParams.</summary>
        public static readonly PdfCosName TransformParams;
        /// <summary>The name TransformMethod.</summary>
        public static readonly PdfCosName TransformMethod;
        /// <summary>The name Transparency.</summary>
        public static readonly PdfCosName Transparency;
        /// <summary>The name Transparent.</summary>
        public static readonly PdfCosName Transparent;
        /// <summary>The name Trapped.</summary>
        public static readonly PdfCosName Trapped;
        /// <summary>The name TrimBox.</summary>
        public static readonly PdfCosName TrimBox;
        /// <summary>The name TrueType.</summary>
        public static readonly PdfCosName TrueType;
        /// <summary>The name TU.</summary>
        public static readonly PdfCosName TU;
        /// <summary>The name TwoColumnLeft.</summary>
        public static readonly PdfCosName TwoColumnLeft;
        /// <summary>The name TwoColumnRight.</summary>
        public static readonly PdfCosName TwoColumnRight;
        /// <summary>The name TwoPageLeft.</summary>
        public static readonly PdfCosName TwoPageLeft;
        /// <summary>The name TwoPageRight.</summary>
        public static readonly PdfCosName TwoPageRight;
        /// <summary>The name Tx.</summary>
        public static readonly PdfCosName Tx;
        /// <summary>The name Type.</summary>
        public static readonly PdfCosName Type;
        /// <summary>The name Type0.</summary>
        public static readonly PdfCosName Type0;
        /// <summary>The name Type1.</summary>
        public static readonly PdfCosName Type1;
        /// <summary>The name Type3.</summary>
        public static readonly PdfCosName Type3;
        /// <summary>The name U.</summary>
        public static readonly PdfCosName U;
        /// <summary>The name U3D.</summary>
        public static readonly PdfCosName U3D;
        /// <summary>The name U3DPath.</summary>
        public static readonly PdfCosName U3DPath;
        /// <summary>The name UF.</summary>
        public static readonly PdfCosName UF;
        /// <summary>The name UHC.</summary>
        public static readonly PdfCosName UHC;
        /// <summary>The name Underline.</summary>
        public static readonly PdfCosName Underline;
        /// <summary>The name UR.</summary>
        public static readonly PdfCosName UR;
        /// <summary>The name UR3.</summary>
        public static readonly PdfCosName UR3;
        /// <summary>The name URI.</summary>
        public static readonly PdfCosName URI;
        /// <summary>The name URL.</summary>
        public static readonly PdfCosName URL;
        /// <summary>The name Usage.</summary>
        public static readonly PdfCosName Usage;
        /// <summary>The name UseAttachments.</summary>
        public static readonly PdfCosName UseAttachments;
        /// <summary>The name UseNone.</summary>
        public static readonly PdfCosName UseNone;
        /// <summary>The name UseOC.</summary>
        public static readonly PdfCosName UseOC;
        /// <summary>The name UseOutlines.</summary>
        public static readonly PdfCosName UseOutlines;
        /// <summary>The name User.</summary>
        public static readonly PdfCosName User;
        /// <summary>The name UserProperties.</summary>
        public static readonly PdfCosName UserProperties;
        /// <summary>The name UserUnit.</summary>
        public static readonly PdfCosName UserUnit;
        /// <summary>The name UseThumbs.</summary>
        public static readonly PdfCosName UseThumbs;
        /// <summary>The name V.</summary>
        public static readonly PdfCosName V;
        /// <summary>The name V2.</summary>
        public static readonly PdfCosName V2;
        /// <summary>The name VA.</summary>
        public static readonly PdfCosName VA;
        /// <summary>The name VAlign.</summary>
        public static readonly PdfCosName VAlign;
        /// <summary>The name Version.</summary>
        public static readonly PdfCosName Version;
        /// <summary>The name Vertices.</summary>
        public static readonly PdfCosName Vertices;
        /// <summary>The name Video.</summary>
        public static readonly PdfCosName Video;
        /// <summary>The name View.</summary>
        public static readonly PdfCosName View;
        /// <summary>The name Views.</summary>
        public static readonly PdfCosName Views;
        /// <summary>The name ViewArea.</summary>
        public static readonly PdfCosName ViewArea;
        /// <summary>The name ViewClip.</summary>
        public static readonly PdfCosName ViewClip;
        /// <summary>The name ViewerPreferences.</summary>
        public static readonly PdfCosName ViewerPreferences;
        /// <summary>The name ViewState.</summary>
        public static readonly PdfCosName ViewState;
        /// <summary>The name VisiblePages.</summary>
        public static readonly PdfCosName VisiblePages;
        /// <summary>The name VOffset.</summary>
        public static readonly PdfCosName VOffset;
        /// <summary>The name W.</summary>
        public static readonly PdfCosName W;
        /// <summary>The name W2.</summary>
        public static readonly PdfCosName W2;
        /// <summary>The name Warichu.</summary>
        public static readonly PdfCosName Warichu;
        /// <summary>The name WC.</summary>
        public static readonly PdfCosName WC;
        /// <summary>The name Widget.</summary>
        public static readonly PdfCosName Widget;
        /// <summary>The name Width.</summary>
        public static readonly PdfCosName Width;
        /// <summary>The name Widths.</summary>
        public static readonly PdfCosName Widths;
        /// <summary>The name Win.</summary>
        public static readonly PdfCosName Win;
        /// <summary>The name WinAnsiEncoding.</summary>
        public static readonly PdfCosName WinAnsiEncoding;
        /// <summary>The name Window.</summary>
        public static readonly PdfCosName Window;
        /// <summary>The name Windowed.</summary>
        public static readonly PdfCosName Windowed;
        /// <summary>The name Wipe.</summary>
        public static readonly PdfCosName Wipe;
        /// <summary>The name WhitePoint.</summary>
        public static readonly PdfCosName WhitePoint;
        /// <summary>The name WP.</summary>
        public static readonly PdfCosName WP;
        /// <summary>The name WS.</summary>
        public static readonly PdfCosName WS;
        /// <summary>The name X.</summary>
        public static readonly PdfCosName X;
        /// <summary>The name XA.</summary>
        public static readonly PdfCosName XA;
        /// <summary>The name XD.</summary>
        public static readonly PdfCosName XD;
        /// <summary>The name XFA.</summary>
        public static readonly PdfCosName XFA;
        /// <summary>The name XHeight.</summary>
        public static readonly PdfCosName XHeight;
        /// <summary>The name XML.</summary>
        public static readonly PdfCosName XML;
        /// <summary>The name XN.</summary>
        public static readonly PdfCosName XN;
        /// <summary>The name XObject.</summary>
        public static readonly PdfCosName XObject;
        /// <summary>The name XStep.</summary>
        public static readonly PdfCosName XStep;
        /// <summary>The name XRef.</summary>
        public static readonly PdfCosName XRef;
        /// <summary>The name XRefStm.</summary>
        public static readonly PdfCosName XRefStm;
        /// <summary>The name XYZ.</summary>
        public static readonly PdfCosName XYZ;
        /// <summary>The name YStep.</summary>
        public static readonly PdfCosName YStep;
        /// <summary>The name ZaDb.</summary>
        public static readonly PdfCosName ZaDb;
        /// <summary>The name ZapfDingbats.</summary>
        public static readonly PdfCosName ZapfDingbats;
        /// <summary>The name Zoom.</summary>
        public static readonly PdfCosName Zoom;
        /// <summary>The name BPC.</summary>
        public static readonly PdfCosName BPC;
        /// <summary>The name C.</summary>
        public static readonly PdfCosName Color;
        /// <summary>The name Compatible.</summary>
        public static readonly PdfCosName Compatible;
        /// <summary>The name Exclude.</summary>
        public static readonly PdfCosName Exclude;
        /// <summary>The name Include.</summary>
        public static readonly PdfCosName Include;
        /// <summary>The name Movie.</summary>
        public static readonly PdfCosName Movie;
        /// <summary>The name Normal.</summary>
        public static readonly PdfCosName Normal;
        /// <summary>The name Prefix.</summary>
        public static readonly PdfCosName Prefix;
        /// <summary>The name PrinterMark.</summary>
        public static readonly PdfCosName PrinterMark;
        /// <summary>The name TC.</summary>
        public static readonly PdfCosName TC;
        /// <summary>The name TrapNet.</summary>
        public static readonly PdfCosName TrapNet;
        /// <summary>The colorant name of the Pantone ink 7547 C.</summary>
        public static readonly string PANTONE_7547_c;
        /// <summary>The colorant name of the Pantone ink 8003 C.</summary>
        public static readonly string PANTONE_8003_c;
        /// <summary>The colorant name of the Pantone ink 801 C.</summary>
        public static readonly string PANTONE_801_c;
        /// <summary>The colorant name of the Pantone ink 8021 C.</summary>
        public static readonly string PANTONE_8021_c;
        /// <summary>The colorant name of the Pantone ink 802 C.</summary>
        public static readonly string PANTONE_802_c;
        /// <summary>The colorant name of the Pantone ink 803 C.</summary>
        public static readonly string PANTONE_803_c;
        /// <summary>The colorant name of the Pantone ink 804 C.</summary>
        public static readonly string PANTONE_804_c;
        /// <summary>The colorant name of the Pantone ink 805 C.</summary>
        public static readonly string PANTONE_805_c;
        /// <summary>The colorant name of the Pantone ink 8062 C.</summary>
        public static readonly string PANTONE_8062_c;
        /// <summary>The colorant name of the Pantone ink 806 C.</summary>
        public static readonly string PANTONE_806_c;
        /// <summary>The colorant name of the Pantone ink 807 C.</summary>
        public static readonly string PANTONE_807_c;
        /// <summary>The colorant name of the Pantone ink 808 C.</summary>
        public static readonly string PANTONE_808_c;
        /// <summary>The colorant name of the Pantone ink 809 C.</summary>
        public static readonly string PANTONE_809_c;
        /// <summary>The colorant name of the Pantone ink 8100 C.</summary>
        public static readonly string PANTONE_8100_c;
        /// <summary>The colorant name of the Pantone ink 810 C.</summary>
        public static readonly string PANTONE_810_c;
        /// <summary>The colorant name of the Pantone ink 811 C.</summary>
        public static readonly string PANTONE_811_c;
        /// <summary>The colorant name of the Pantone ink 812 C.</summary>
        public static readonly string PANTONE_812_c;
        /// <summary>The colorant name of the Pantone ink 813 C.</summary>
        public static readonly string PANTONE_813_c;
        /// <summary>The colorant name of the Pantone ink 814 C.</summary>
        public static readonly string PANTONE_814_c;
        /// <summary>The colorant name of the Pantone ink 8201 C.</summary>
        public static readonly string PANTONE_8201_c;
        /// <summary>The colorant name of the Pantone ink 8281 C.</summary>
        public static readonly string PANTONE_8281_c;
        /// <summary>The colorant name of the Pantone ink 8321 C.</summary>
        public static readonly string PANTONE_8321_c;
        /// <summary>The colorant name of the Pantone ink 871 C.</summary>
        public static readonly string PANTONE_871_c;
        /// <summary>The colorant name of the Pantone ink 872 C.</summary>
        public static readonly string PANTONE_872_c;
        /// <summary>The colorant name of the Pantone ink 873 C.</summary>
        public static readonly string PANTONE_873_c;
        /// <summary>The colorant name of the Pantone ink 874 C.</summary>
        public static readonly string PANTONE_874_c;
        /// <summary>The colorant name of the Pantone ink 875 C.</summary>
        public static readonly string PANTONE_875_c;
        /// <summary>The colorant name of the Pantone ink 876 C.</summary>
        public static readonly string PANTONE_876_c;
        /// <summary>The colorant name of the Pantone ink 877 C.</summary>
        public static readonly string PANTONE_877_c;

        /// <summary>
        /// The lookup from a name's key to its shared instance, filled by the registering parts of
        /// this class and read by GetMatchingName.
        /// </summary>
        internal static readonly Dictionary<string, PdfCosName> optionsSet;

        #endregion Names

        /// <summary>
        /// Runs once per application domain, before any static member of PdfNames is first read.
        /// The CLR serialises this, so concurrent first callers all see the finished set of names.
        /// Every field assigned here is therefore non-null once any of them is reachable. An
        /// exception thrown anywhere in this body leaves the type unusable: every later access
        /// raises TypeInitializationException.
        /// </summary>
        static PdfNames()
        {
            // Each name object is built once and shared by every caller, so code that reads a
            // dictionary key can reuse these instances instead of allocating a new name for each
            // lookup. The string passed in is the exact byte-for-byte name written to the file.
            // PDF names are case-sensitive, so changing the spelling or case of any literal
            // changes which key is read or written.
            G = new PdfCosName("/G");
            // The field names in this block mirror the PDF name wherever C# allows it. Where they
            // differ, the string literal is what counts, not the identifier.
            CMapName = new PdfCosName("/CMapName");
            // A hyphen cannot appear in a C# identifier, so it is dropped from the field name but
            // kept in the literal. The same rule applies to Identity-H, Identity-V, Shift-JIS and
            // the hyphenated standard font names further down.
            OneByteIdentityH = new PdfCosName("/OneByteIdentity-H");
            VerticesPerRow = new PdfCosName("/VerticesPerRow");
            BitsPerFlag = new PdfCosName("/BitsPerFlag");
            RO = new PdfCosName("/RO");
            OverlayText = new PdfCosName("/OverlayText");
            Redact = new PdfCosName("/Redact");
            VP = new PdfCosName("/VP");
            Cloud = new PdfCosName("/Cloud");
            // The geospatial names below are upper-case tokens. They are kept separate from
            // similarly spelled mixed-case names elsewhere in this list, for example LON here and
            // Lock or Location later.
            LAT = new PdfCosName("/LAT");
            LON = new PdfCosName("/LON");
            ALT = new PdfCosName("/ALT");
            XPTS = new PdfCosName("/XPTS");
            GPTS = new PdfCosName("/GPTS");
            LPTS = new PdfCosName("/LPTS");
            KM = new PdfCosName("/KM");
            USFT = new PdfCosName("/USFT");
            MI = new PdfCosName("/MI");
            SQM = new PdfCosName("/SQM");
            HA = new PdfCosName("/HA");
            SQKM = new PdfCosName("/SQKM");
            SQFT = new PdfCosName("/SQFT");
            SQMI = new PdfCosName("/SQMI");
            DEG = new PdfCosName("/DEG");
            GRD = new PdfCosName("/GRD");
            GCS = new PdfCosName("/GCS");
            DCS = new PdfCosName("/DCS");
            PDU = new PdfCosName("/PDU");
            GEOGCS = new PdfCosName("/GEOGCS");
            PROJCS = new PdfCosName("/PROJCS");
            EPSG = new PdfCosName("/EPSG");
            WKT = new PdfCosName("/WKT");
            CXY = new PdfCosName("/CXY");
            // Single-letter names such as Y, G, A, B, C and D are used as keys in many unrelated
            // dictionaries. One shared instance serves all of those uses.
            Y = new PdfCosName("/Y");
            SS = new PdfCosName("/SS");
            RD = new PdfCosName("/RD");
            FD = new PdfCosName("/FD");
            NumberFormat = new PdfCosName("/NumberFormat");
            RL = new PdfCosName("/RL");
            GEO = new PdfCosName("/GEO");
            PtData = new PdfCosName("/PtData");
            Measure = new PdfCosName("/Measure");
            Viewport = new PdfCosName("/Viewport");
            Matte = new PdfCosName("/Matte");
            OPI = new PdfCosName("/OPI");
            Subtype2 = new PdfCosName("/Subtype2");
            Ref = new PdfCosName("/Ref");
            Pagination = new PdfCosName("/Pagination");
            BatesN = new PdfCosName("/BatesN");
            PieceInfo = new PdfCosName("/PieceInfo");
            // This literal differs only in letter case from the one assigned to PickTrayByPdfSize
            // further down. Because name comparison is case-sensitive, the two are distinct keys,
            // and each field must keep its own spelling.
            PickTrayByPDFSize = new PdfCosName("/PickTrayByPDFSize");
            DefaultForPrinting = new PdfCosName("/DefaultForPrinting");
            GoTo3DView = new PdfCosName("/GoTo3DView");
            OB = new PdfCosName("/OB");
            OS = new PdfCosName("/OS");
            DIS = new PdfCosName("/DIS");
            TB = new PdfCosName("/TB");
            NP = new PdfCosName("/NP");
            NR = new PdfCosName("/NR");
            CV = new PdfCosName("/CV");
            IV = new PdfCosName("/IV");
            SigFieldLock = new PdfCosName("/SigFieldLock");
            Yes = new PdfCosName("/Yes");
            Child = new PdfCosName("/Child");
            Folder = new PdfCosName("/Folder");
            Folders = new PdfCosName("/Folders");
            OnInstantiate = new PdfCosName("/OnInstantiate");
            DeviceN = new PdfCosName("/DeviceN");
            // A C# identifier cannot start with a digit, so names beginning with "3D" get a
            // leading underscore in the field name only. The literal keeps the exact name, so "3D"
            // is written, not "_3D".
            _3D = new PdfCosName("/3D");
            _3DA = new PdfCosName("/3DA");
            _3DAnimationStyle = new PdfCosName("/3DAnimationStyle");
            _3DBG = new PdfCosName("/3DBG");
            _3DD = new PdfCosName("/3DD");
            _3DRenderMode = new PdfCosName("/3DRenderMode");
            _3DView = new PdfCosName("/3DView");
            // From here the names run roughly alphabetically. The ordering has no effect at run
            // time, because each assignment is independent of the others. New names can be
            // inserted anywhere before the dictionary is created below.
            A = new PdfCosName("/A");
            AA = new PdfCosName("/AA");
            AbsoluteColorimetric = new PdfCosName("/AbsoluteColorimetric");
            AC = new PdfCosName("/AC");
            AcroForm = new PdfCosName("/AcroForm");
            Action = new PdfCosName("/Action");
            Activation = new PdfCosName("/Activation");
            ADBE = new PdfCosName("/ADBE");
            ActualText = new PdfCosName("/ActualText");
            AESV2 = new PdfCosName("/AESV2");
            AIS = new PdfCosName("/AIS");
            All = new PdfCosName("/All");
            AllPages = new PdfCosName("/AllPages");
            Alt = new PdfCosName("/Alt");
            Alternate = new PdfCosName("/Alternate");
            Alternates = new PdfCosName("/Alternates");
            AN = new PdfCosName("/AN");
            Animation = new PdfCosName("/Animation");
            Annot = new PdfCosName("/Annot");
            Annots = new PdfCosName("/Annots");
            AntiAlias = new PdfCosName("/AntiAlias");
            AP = new PdfCosName("/AP");
            AppDefault = new PdfCosName("/AppDefault");
            Art = new PdfCosName("/Art");
            ArtBox = new PdfCosName("/ArtBox");
            Ascent = new PdfCosName("/Ascent");
            AS = new PdfCosName("/AS");
            ASCII85Decode = new PdfCosName("/ASCII85Decode");
            ASCIIHexDecode = new PdfCosName("/ASCIIHexDecode");
            Asset = new PdfCosName("/Asset");
            Assets = new PdfCosName("/Assets");
            AuthEvent = new PdfCosName("/AuthEvent");
            Author = new PdfCosName("/Author");
            AvgWidth = new PdfCosName("/AvgWidth");
            B = new PdfCosName("/B");
            Background = new PdfCosName("/Background");
            BaseEncoding = new PdfCosName("/BaseEncoding");
            BaseFont = new PdfCosName("/BaseFont");
            BaseVersion = new PdfCosName("/BaseVersion");
            BBox = new PdfCosName("/BBox");
            BC = new PdfCosName("/BC");
            BE = new PdfCosName("/BE");
            BG = new PdfCosName("/BG");
            BibEntry = new PdfCosName("/BibEntry");
            BigFive = new PdfCosName("/BigFive");
            Binding = new PdfCosName("/Binding");
            BindingMaterialName = new PdfCosName("/BindingMaterialName");
            BitsPerComponent = new PdfCosName("/BitsPerComponent");
            BitsPerCoordinate = new PdfCosName("/BitsPerCoordinate");
            BitsPerSample = new PdfCosName("/BitsPerSample");
            Bl = new PdfCosName("/Bl");
            BlackIs1 = new PdfCosName("/BlackIs1");
            BlackPoint = new PdfCosName("/BlackPoint");
            BlockQuote = new PdfCosName("/BlockQuote");
            BleedBox = new PdfCosName("/BleedBox");
            Blinds = new PdfCosName("/Blinds");
            BM = new PdfCosName("/BM");
            Border = new PdfCosName("/Border");
            Bounds = new PdfCosName("/Bounds");
            Box = new PdfCosName("/Box");
            BS = new PdfCosName("/BS");
            Btn = new PdfCosName("/Btn");
            ByteRange = new PdfCosName("/ByteRange");
            C = new PdfCosName("/C");
            C2W = new PdfCosName("/C2W");
            C0 = new PdfCosName("/C0");
            C1 = new PdfCosName("/C1");
            // CA and ca are two separate keys that differ only in case, and each needs its own
            // field. Swapping their literals would silently read or write the wrong entry.
            CA = new PdfCosName("/CA");
            ca = new PdfCosName("/ca");
            CalGray = new PdfCosName("/CalGray");
            CalRGB = new PdfCosName("/CalRGB");
            CapHeight = new PdfCosName("/CapHeight");
            Caption = new PdfCosName("/Caption");
            Catalog = new PdfCosName("/Catalog");
            Category = new PdfCosName("/Category");
            CCITTFaxDecode = new PdfCosName("/CCITTFaxDecode");
            Center = new PdfCosName("/Center");
            CenterWindow = new PdfCosName("/CenterWindow");
            Cert = new PdfCosName("/Cert");
            CF = new PdfCosName("/CF");
            CFM = new PdfCosName("/CFM");
            Ch = new PdfCosName("/Ch");
            CharProcs = new PdfCosName("/CharProcs");
            CI = new PdfCosName("/CI");
            CIDFontType0 = new PdfCosName("/CIDFontType0");
            CIDFontType2 = new PdfCosName("/CIDFontType2");
            CIDSet = new PdfCosName("/CIDSet");
            CIDSystemInfo = new PdfCosName("/CIDSystemInfo");
            CIDToGIDMap = new PdfCosName("/CIDToGIDMap");
            Circle = new PdfCosName("/Circle");
            CMD = new PdfCosName("/CMD");
            CO = new PdfCosName("/CO");
            Code = new PdfCosName("/Code");
            Colors = new PdfCosName("/Colors");
            ColorSpace = new PdfCosName("/ColorSpace");
            Collection = new PdfCosName("/Collection");
            CollectionField = new PdfCosName("/CollectionField");
            CollectionItem = new PdfCosName("/CollectionItem");
            CollectionSchema = new PdfCosName("/CollectionSchema");
            CollectionSort = new PdfCosName("/CollectionSort");
            CollectionSubitem = new PdfCosName("/CollectionSubitem");
            Columns = new PdfCosName("/Columns");
            Condition = new PdfCosName("/Condition");
            Configuration = new PdfCosName("/Configuration");
            Configurations = new PdfCosName("/Configurations");
            ContactInfo = new PdfCosName("/ContactInfo");
            Content = new PdfCosName("/Content");
            Contents = new PdfCosName("/Contents");
            Coords = new PdfCosName("/Coords");
            Count = new PdfCosName("/Count");
            Courier = new PdfCosName("/Courier");
            // The four Courier variants spell out the standard font names exactly, including the
            // hyphen and the "BoldOblique" suffix. A font lookup by name only matches when this
            // text is identical.
            CourierBold = new PdfCosName("/Courier-Bold");
            CourierOblique = new PdfCosName("/Courier-Oblique");
            CourierBoldOblique = new PdfCosName("/Courier-BoldOblique");
            CreationDate = new PdfCosName("/CreationDate");
            Creator = new PdfCosName("/Creator");
            CreatorInfo = new PdfCosName("/CreatorInfo");
            CropBox = new PdfCosName("/CropBox");
            Crypt = new PdfCosName("/Crypt");
            CS = new PdfCosName("/CS");
            CT = new PdfCosName("/CT");
            CuePoint = new PdfCosName("/CuePoint");
            CuePoints = new PdfCosName("/CuePoints");
            D = new PdfCosName("/D");
            DA = new PdfCosName("/DA");
            Data = new PdfCosName("/Data");
            DC = new PdfCosName("/DC");
            DCTDecode = new PdfCosName("/DCTDecode");
            Deactivation = new PdfCosName("/Deactivation");
            Decode = new PdfCosName("/Decode");
            DecodeParms = new PdfCosName("/DecodeParms");
            Default = new PdfCosName("/Default");
            DefaultCryptFilter = new PdfCosName("/DefaultCryptFilter");
            DefaultCMYK = new PdfCosName("/DefaultCMYK");
            DefaultGray = new PdfCosName("/DefaultGray");
            DefaultRGB = new PdfCosName("/DefaultRGB");
            Desc = new PdfCosName("/Desc");
            DescendantFonts = new PdfCosName("/DescendantFonts");
            Descent = new PdfCosName("/Descent");
            Dest = new PdfCosName("/Dest");
            DestOutputProfile = new PdfCosName("/DestOutputProfile");
            Dests = new PdfCosName("/Dests");
            DeviceGray = new PdfCosName("/DeviceGray");
            DeviceRGB = new PdfCosName("/DeviceRGB");
            DeviceCMYK = new PdfCosName("/DeviceCMYK");
            Di = new PdfCosName("/Di");
            Differences = new PdfCosName("/Differences");
            Dissolve = new PdfCosName("/Dissolve");
            Direction = new PdfCosName("/Direction");
            DisplayDocTitle = new PdfCosName("/DisplayDocTitle");
            Div = new PdfCosName("/Div");
            DL = new PdfCosName("/DL");
            Dm = new PdfCosName("/Dm");
            DocMDP = new PdfCosName("/DocMDP");
            DocOpen = new PdfCosName("/DocOpen");
            Domain = new PdfCosName("/Domain");
            DP = new PdfCosName("/DP");
            Draft = new PdfCosName("/Draft");
            DR = new PdfCosName("/DR");
            DS = new PdfCosName("/DS");
            Dur = new PdfCosName("/Dur");
            Duplex = new PdfCosName("/Duplex");
            DuplexFlipShortEdge = new PdfCosName("/DuplexFlipShortEdge");
            DuplexFlipLongEdge = new PdfCosName("/DuplexFlipLongEdge");
            DV = new PdfCosName("/DV");
            DW = new PdfCosName("/DW");
            E = new PdfCosName("/E");
            EA = new PdfCosName("/EA");
            EarlyChange = new PdfCosName("/EarlyChange");
            EF = new PdfCosName("/EF");
            EFF = new PdfCosName("/EFF");
            EFOpen = new PdfCosName("/EFOpen");
            Embedded = new PdfCosName("/Embedded");
            EmbeddedFile = new PdfCosName("/EmbeddedFile");
            EmbeddedFiles = new PdfCosName("/EmbeddedFiles");
            Encode = new PdfCosName("/Encode");
            EncodedByteAlign = new PdfCosName("/EncodedByteAlign");
            Encoding = new PdfCosName("/Encoding");
            Encrypt = new PdfCosName("/Encrypt");
            EncryptMetadata = new PdfCosName("/EncryptMetadata");
            EndOfBlock = new PdfCosName("/EndOfBlock");
            EndOfLine = new PdfCosName("/EndOfLine");
            Extend = new PdfCosName("/Extend");
            Extensions = new PdfCosName("/Extensions");
            ExtensionLevel = new PdfCosName("/ExtensionLevel");
            ExtGState = new PdfCosName("/ExtGState");
            Export = new PdfCosName("/Export");
            ExportState = new PdfCosName("/ExportState");
            Event = new PdfCosName("/Event");
            F = new PdfCosName("/F");
            Far = new PdfCosName("/Far");
            FB = new PdfCosName("/FB");
            FC = new PdfCosName("/FC");
            FDecodeParms = new PdfCosName("/FDecodeParms");
            FDF = new PdfCosName("/FDF");
            Ff = new PdfCosName("/Ff");
            FFilter = new PdfCosName("/FFilter");
            Fields = new PdfCosName("/Fields");
            FileAttachment = new PdfCosName("/FileAttachment");
            Filespec = new PdfCosName("/Filespec");
            Filter = new PdfCosName("/Filter");
            First = new PdfCosName("/First");
            FirstChar = new PdfCosName("/FirstChar");
            FirstPage = new PdfCosName("/FirstPage");
            Fit = new PdfCosName("/Fit");
            FitH = new PdfCosName("/FitH");
            FitV = new PdfCosName("/FitV");
            FitR = new PdfCosName("/FitR");
            FitB = new PdfCosName("/FitB");
            FitBH = new PdfCosName("/FitBH");
            FitBV = new PdfCosName("/FitBV");
            FitWindow = new PdfCosName("/FitWindow");
            Flags = new PdfCosName("/Flags");
            Flash = new PdfCosName("/Flash");
            FlashVars = new PdfCosName("/FlashVars");
            FlateDecode = new PdfCosName("/FlateDecode");
            Fo = new PdfCosName("/Fo");
            Font = new PdfCosName("/Font");
            FontBBox = new PdfCosName("/FontBBox");
            FontDescriptor = new PdfCosName("/FontDescriptor");
            FontFile = new PdfCosName("/FontFile");
            FontFile2 = new PdfCosName("/FontFile2");
            FontFile3 = new PdfCosName("/FontFile3");
            FontMatrix = new PdfCosName("/FontMatrix");
            FontName = new PdfCosName("/FontName");
            Foreground = new PdfCosName("/Foreground");
            Form = new PdfCosName("/Form");
            FormType = new PdfCosName("/FormType");
            FOV = new PdfCosName("/FOV");
            FreeText = new PdfCosName("/FreeText");
            FRM = new PdfCosName("/FRM");
            FS = new PdfCosName("/FS");
            FT = new PdfCosName("/FT");
            FullScreen = new PdfCosName("/FullScreen");
            Function = new PdfCosName("/Function");
            Functions = new PdfCosName("/Functions");
            FunctionType = new PdfCosName("/FunctionType");
            Gamma = new PdfCosName("/Gamma");
            GBK = new PdfCosName("/GBK");
            Glitter = new PdfCosName("/Glitter");
            GoTo = new PdfCosName("/GoTo");
            GoToE = new PdfCosName("/GoToE");
            GoToR = new PdfCosName("/GoToR");
            Group = new PdfCosName("/Group");
            // The underscore here is part of the real name, unlike in the "3D" fields above where
            // it exists only in the identifier.
            GTS_PDFA1 = new PdfCosName("/GTS_PDFA1");
            GTS_PDFX = new PdfCosName("/GTS_PDFX");
            GTS_PDFXVersion = new PdfCosName("/GTS_PDFXVersion");
            H = new PdfCosName("/H");
            H2 = new PdfCosName("/H2");
            H3 = new PdfCosName("/H3");
            H4 = new PdfCosName("/H4");
            H5 = new PdfCosName("/H5");
            H6 = new PdfCosName("/H6");
            HAlign = new PdfCosName("/HAlign");
            Height = new PdfCosName("/Height");
            Helv = new PdfCosName("/Helv");
            Helvetica = new PdfCosName("/Helvetica");
            HelveticaBold = new PdfCosName("/Helvetica-Bold");
            HelveticaOblique = new PdfCosName("/Helvetica-Oblique");
            HelveticaBoldOblique = new PdfCosName("/Helvetica-BoldOblique");
            Hid = new PdfCosName("/Hid");
            Hide = new PdfCosName("/Hide");
            HideMenubar = new PdfCosName("/HideMenubar");
            HideToolbar = new PdfCosName("/HideToolbar");
            HideWindowUI = new PdfCosName("/HideWindowUI");
            Highlight = new PdfCosName("/Highlight");
            HOffset = new PdfCosName("/HOffset");
            I = new PdfCosName("/I");
            IC = new PdfCosName("/IC");
            ICCBased = new PdfCosName("/ICCBased");
            ID = new PdfCosName("/ID");
            Identity = new PdfCosName("/Identity");
            // Identity-H and Identity-V carry their hyphen in the literal, while the field names
            // drop it. Code that compares against the encoding name must use these fields rather
            // than rebuild the string without the hyphen.
            IdentityH = new PdfCosName("/Identity-H");
            IdentityV = new PdfCosName("/Identity-V");
            IF = new PdfCosName("/IF");
            Image = new PdfCosName("/Image");
            ImageB = new PdfCosName("/ImageB");
            ImageC = new PdfCosName("/ImageC");
            ImageI = new PdfCosName("/ImageI");
            ImageMask = new PdfCosName("/ImageMask");
            IN = new PdfCosName("/IN");
            Index = new PdfCosName("/Index");
            Indexed = new PdfCosName("/Indexed");
            Info = new PdfCosName("/Info");
            Ink = new PdfCosName("/Ink");
            InkList = new PdfCosName("/InkList");
            Instances = new PdfCosName("/Instances");
            ImportData = new PdfCosName("/ImportData");
            Intent = new PdfCosName("/Intent");
            Interpolate = new PdfCosName("/Interpolate");
            IsMap = new PdfCosName("/IsMap");
            IRT = new PdfCosName("/IRT");
            ItalicAngle = new PdfCosName("/ItalicAngle");
            ITXT = new PdfCosName("/ITXT");
            IX = new PdfCosName("/IX");
            JavaScript = new PdfCosName("/JavaScript");
            JBIG2Decode = new PdfCosName("/JBIG2Decode");
            JBIG2Globals = new PdfCosName("/JBIG2Globals");
            JPXDecode = new PdfCosName("/JPXDecode");
            JS = new PdfCosName("/JS");
            K = new PdfCosName("/K");
            Keywords = new PdfCosName("/Keywords");
            Kids = new PdfCosName("/Kids");
            L = new PdfCosName("/L");
            L2R = new PdfCosName("/L2R");
            Lab = new PdfCosName("/Lab");
            Lang = new PdfCosName("/Lang");
            Language = new PdfCosName("/Language");
            Last = new PdfCosName("/Last");
            LastChar = new PdfCosName("/LastChar");
            LastPage = new PdfCosName("/LastPage");
            Launch = new PdfCosName("/Launch");
            Lbl = new PdfCosName("/Lbl");
            LBody = new PdfCosName("/LBody");
            LE = new PdfCosName("/LE");
            Leading = new PdfCosName("/Leading");
            Length = new PdfCosName("/Length");
            Length1 = new PdfCosName("/Length1");
            Length2 = new PdfCosName("/Length2");
            Length3 = new PdfCosName("/Length3");
            LI = new PdfCosName("/LI");
            Limits = new PdfCosName("/Limits");
            Line = new PdfCosName("/Line");
            Linear = new PdfCosName("/Linear");
            Link = new PdfCosName("/Link");
            ListMode = new PdfCosName("/ListMode");
            Location = new PdfCosName("/Location");
            Lock = new PdfCosName("/Lock");
            Locked = new PdfCosName("/Locked");
            LS = new PdfCosName("/LS");
            LZWDecode = new PdfCosName("/LZWDecode");
            M = new PdfCosName("/M");
            Material = new PdfCosName("/Material");
            Matrix = new PdfCosName("/Matrix");
            MacExpertEncoding = new PdfCosName("/MacExpertEncoding");
            MacRomanEncoding = new PdfCosName("/MacRomanEncoding");
            Marked = new PdfCosName("/Marked");
            MarkInfo = new PdfCosName("/MarkInfo");
            Mask = new PdfCosName("/Mask");
            // max and Max, and further down min and Min, are distinct case-sensitive keys. The
            // lower-case and upper-case fields are not interchangeable.
            max = new PdfCosName("/max");
            Max = new PdfCosName("/Max");
            MaxLen = new PdfCosName("/MaxLen");
            MaxWidth = new PdfCosName("/MaxWidth");
            MediaBox = new PdfCosName("/MediaBox");
            MCD = new PdfCosName("/MCD");
            MCID = new PdfCosName("/MCID");
            MCR = new PdfCosName("/MCR");
            Metadata = new PdfCosName("/Metadata");
            min = new PdfCosName("/min");
            Min = new PdfCosName("/Min");
            MissingWidth = new PdfCosName("/MissingWidth");
            MK = new PdfCosName("/MK");
            MMType1 = new PdfCosName("/MMType1");
            ModDate = new PdfCosName("/ModDate");
            MR = new PdfCosName("/MR");
            MS = new PdfCosName("/MS");
            Multiply = new PdfCosName("/Multiply");
            N = new PdfCosName("/N");
            // n0 through n4 are lower-case names. They have no counterparts among the other fields
            // beyond their own entries.
            n0 = new PdfCosName("/n0");
            n1 = new PdfCosName("/n1");
            n2 = new PdfCosName("/n2");
            n3 = new PdfCosName("/n3");
            n4 = new PdfCosName("/n4");
            NA = new PdfCosName("/NA");
            Name = new PdfCosName("/Name");
            Named = new PdfCosName("/Named");
            Names = new PdfCosName("/Names");
            Navigation = new PdfCosName("/Navigation");
            NavigationPane = new PdfCosName("/NavigationPane");
            Near = new PdfCosName("/Near");
            NeedAppearances = new PdfCosName("/NeedAppearances");
            NewWindow = new PdfCosName("/NewWindow");
            Next = new PdfCosName("/Next");
            NextPage = new PdfCosName("/NextPage");
            NM = new PdfCosName("/NM");
            None = new PdfCosName("/None");
            NonFullScreenPageMode = new PdfCosName("/NonFullScreenPageMode");
            NonStruct = new PdfCosName("/NonStruct");
            Note = new PdfCosName("/Note");
            NumCopies = new PdfCosName("/NumCopies");
            Nums = new PdfCosName("/Nums");
            O = new PdfCosName("/O");
            Obj = new PdfCosName("/Obj");
            OBJR = new PdfCosName("/OBJR");
            ObjStm = new PdfCosName("/ObjStm");
            OC = new PdfCosName("/OC");
            OCG = new PdfCosName("/OCG");
            OCGs = new PdfCosName("/OCGs");
            OCMD = new PdfCosName("/OCMD");
            OCProperties = new PdfCosName("/OCProperties");
            // Off and OFF are different names. One cannot be substituted for the other when
            // writing a value, because a reader matches the exact case.
            Off = new PdfCosName("/Off");
            OFF = new PdfCosName("/OFF");
            ON = new PdfCosName("/ON");
            OneColumn = new PdfCosName("/OneColumn");
            Open = new PdfCosName("/Open");
            OpenAction = new PdfCosName("/OpenAction");
            // OP and op form another pair that differs only by case, each bound to its own field.
            OP = new PdfCosName("/OP");
            op = new PdfCosName("/op");
            OPM = new PdfCosName("/OPM");
            Opt = new PdfCosName("/Opt");
            Order = new PdfCosName("/Order");
            Ordering = new PdfCosName("/Ordering");
            Oscillating = new PdfCosName("/Oscillating");
            Outlines = new PdfCosName("/Outlines");
            OutputCondition = new PdfCosName("/OutputCondition");
            OutputConditionIdentifier = new PdfCosName("/OutputConditionIdentifier");
            OutputIntent = new PdfCosName("/OutputIntent");
            OutputIntents = new PdfCosName("/OutputIntents");
            P = new PdfCosName("/P");
            Page = new PdfCosName("/Page");
            PageLabels = new PdfCosName("/PageLabels");
            PageLayout = new PdfCosName("/PageLayout");
            PageMode = new PdfCosName("/PageMode");
            Pages = new PdfCosName("/Pages");
            PaintType = new PdfCosName("/PaintType");
            Panose = new PdfCosName("/Panose");
            Params = new PdfCosName("/Params");
            Parent = new PdfCosName("/Parent");
            ParentTree = new PdfCosName("/ParentTree");
            PassContextClick = new PdfCosName("/PassContextClick");
            Pattern = new PdfCosName("/Pattern");
            PatternType = new PdfCosName("/PatternType");
            PC = new PdfCosName("/PC");
            PDF = new PdfCosName("/PDF");
            PdfDocEncoding = new PdfCosName("/PdfDocEncoding");
            Perceptual = new PdfCosName("/Perceptual");
            Perms = new PdfCosName("/Perms");
            Pg = new PdfCosName("/Pg");
            PI = new PdfCosName("/PI");
            // This is the mixed-case counterpart of PickTrayByPDFSize above. The two fields hold
            // different strings, so they never compare equal as names.
            PickTrayByPdfSize = new PdfCosName("/PickTrayByPdfSize");
            PlayCount = new PdfCosName("/PlayCount");
            PO = new PdfCosName("/PO");
            Polygon = new PdfCosName("/Polygon");
            PolyLine = new PdfCosName("/PolyLine");
            Popup = new PdfCosName("/Popup");
            Position = new PdfCosName("/Position");
            Predictor = new PdfCosName("/Predictor");
            Preferred = new PdfCosName("/Preferred");
            Presentation = new PdfCosName("/Presentation");
            PreserveRB = new PdfCosName("/PreserveRB");
            Prev = new PdfCosName("/Prev");
            PrevPage = new PdfCosName("/PrevPage");
            Print = new PdfCosName("/Print");
            PrintArea = new PdfCosName("/PrintArea");
            PrintClip = new PdfCosName("/PrintClip");
            PrintPageRange = new PdfCosName("/PrintPageRange");
            PrintScaling = new PdfCosName("/PrintScaling");
            PrintState = new PdfCosName("/PrintState");
            Private = new PdfCosName("/Private");
            ProcSet = new PdfCosName("/ProcSet");
            Producer = new PdfCosName("/Producer");
            Properties = new PdfCosName("/Properties");
            PS = new PdfCosName("/PS");
            PushPin = new PdfCosName("/PushPin");
            PV = new PdfCosName("/PV");
            Q = new PdfCosName("/Q");
            QuadPoints = new PdfCosName("/QuadPoints");
            Quote = new PdfCosName("/Quote");
            R = new PdfCosName("/R");
            R2L = new PdfCosName("/R2L");
            Range = new PdfCosName("/Range");
            RC = new PdfCosName("/RC");
            RBGroups = new PdfCosName("/RBGroups");
            Reason = new PdfCosName("/Reason");
            Recipients = new PdfCosName("/Recipients");
            Rect = new PdfCosName("/Rect");
            Reference = new PdfCosName("/Reference");
            Registry = new PdfCosName("/Registry");
            RegistryName = new PdfCosName("/RegistryName");
            RelativeColorimetric = new PdfCosName("/RelativeColorimetric");
            Rendition = new PdfCosName("/Rendition");
            ResetForm = new PdfCosName("/ResetForm");
            Resources = new PdfCosName("/Resources");
            RI = new PdfCosName("/RI");
            RichMedia = new PdfCosName("/RichMedia");
            RichMediaActivation = new PdfCosName("/RichMediaActivation");
            RichMediaAnimation = new PdfCosName("/RichMediaAnimation");
            RichMediaCommand = new PdfCosName("/RichMediaCommand");
            RichMediaConfiguration = new PdfCosName("/RichMediaConfiguration");
            RichMediaContent = new PdfCosName("/RichMediaContent");
            RichMediaDeactivation = new PdfCosName("/RichMediaDeactivation");
            RichMediaExecute = new PdfCosName("/RichMediaExecute");
            RichMediaInstance = new PdfCosName("/RichMediaInstance");
            RichMediaParams = new PdfCosName("/RichMediaParams");
            RichMediaPosition = new PdfCosName("/RichMediaPosition");
            RichMediaPresentation = new PdfCosName("/RichMediaPresentation");
            RichMediaSettings = new PdfCosName("/RichMediaSettings");
            RichMediaWindow = new PdfCosName("/RichMediaWindow");
            RM = new PdfCosName("/RM");
            RoleMap = new PdfCosName("/RoleMap");
            Root = new PdfCosName("/Root");
            Rotate = new PdfCosName("/Rotate");
            Rows = new PdfCosName("/Rows");
            RT = new PdfCosName("/RT");
            RunLengthDecode = new PdfCosName("/RunLengthDecode");
            RV = new PdfCosName("/RV");
            S = new PdfCosName("/S");
            Saturation = new PdfCosName("/Saturation");
            SA = new PdfCosName("/SA");
            SC = new PdfCosName("/SC");
            Schema = new PdfCosName("/Schema");
            Screen = new PdfCosName("/Screen");
            Scripts = new PdfCosName("/Scripts");
            Sect = new PdfCosName("/Sect");
            Separation = new PdfCosName("/Separation");
            SetOCGState = new PdfCosName("/SetOCGState");
            Settings = new PdfCosName("/Settings");
            Shading = new PdfCosName("/Shading");
            ShadingType = new PdfCosName("/ShadingType");
            // The hyphen stays in the literal "Shift-JIS", while the identifier uses ShiftJIS.
            ShiftJIS = new PdfCosName("/Shift-JIS");
            Sig = new PdfCosName("/Sig");
            SigFlags = new PdfCosName("/SigFlags");
            SigRef = new PdfCosName("/SigRef");
            Simplex = new PdfCosName("/Simplex");
            SinglePage = new PdfCosName("/SinglePage");
            Size = new PdfCosName("/Size");
            SMask = new PdfCosName("/SMask");
            Sort = new PdfCosName("/Sort");
            Sound = new PdfCosName("/Sound");
            Span = new PdfCosName("/Span");
            Speed = new PdfCosName("/Speed");
            Split = new PdfCosName("/Split");
            Square = new PdfCosName("/Square");
            Squiggly = new PdfCosName("/Squiggly");
            St = new PdfCosName("/St");
            Stamp = new PdfCosName("/Stamp");
            Standard = new PdfCosName("/Standard");
            State = new PdfCosName("/State");
            StateModel = new PdfCosName("/StateModel");
            StdCF = new PdfCosName("/StdCF");
            StemH = new PdfCosName("/StemH");
            StemV = new PdfCosName("/StemV");
            StmF = new PdfCosName("/StmF");
            StrF = new PdfCosName("/StrF");
            StrikeOut = new PdfCosName("/StrikeOut");
            StructParent = new PdfCosName("/StructParent");
            StructParents = new PdfCosName("/StructParents");
            StructTreeRoot = new PdfCosName("/StructTreeRoot");
            Style = new PdfCosName("/Style");
            SubFilter = new PdfCosName("/SubFilter");
            Subj = new PdfCosName("/Subj");
            Subject = new PdfCosName("/Subject");
            SubmitForm = new PdfCosName("/SubmitForm");
            Subtype = new PdfCosName("/Subtype");
            Supplement = new PdfCosName("/Supplement");
            SV = new PdfCosName("/SV");
            SW = new PdfCosName("/SW");
            Symbol = new PdfCosName("/Symbol");
            T = new PdfCosName("/T");
            TA = new PdfCosName("/TA");
            Table = new PdfCosName("/Table");
            Tabs = new PdfCosName("/Tabs");
            TBody = new PdfCosName("/TBody");
            TD = new PdfCosName("/TD");
            Text = new PdfCosName("/Text");
            TF = new PdfCosName("/TF");
            TFoot = new PdfCosName("/TFoot");
            TH = new PdfCosName("/TH");
            THead = new PdfCosName("/THead");
            Thumb = new PdfCosName("/Thumb");
            Threads = new PdfCosName("/Threads");
            TI = new PdfCosName("/TI");
            Time = new PdfCosName("/Time");
            TilingType = new PdfCosName("/TilingType");
            // The standard Times font names keep their hyphenated form in the literal, matching
            // the Courier and Helvetica variants above.
            TimesRoman = new PdfCosName("/Times-Roman");
            TimesBold = new PdfCosName("/Times-Bold");
            TimesItalic = new PdfCosName("/Times-Italic");
            TimesBoldItalic = new PdfCosName("/Times-BoldItalic");
            Title = new PdfCosName("/Title");
            TK = new PdfCosName("/TK");
            TM = new PdfCosName("/TM");
            TOC = new PdfCosName("/TOC");
            TOCI = new PdfCosName("/TOCI");
            Toggle = new PdfCosName("/Toggle");
            Toolbar = new PdfCosName("/Toolbar");
            ToUnicode = new PdfCosName("/ToUnicode");
            TP = new PdfCosName("/TP");
            TR = new PdfCosName("/TR");
            TR2 = new PdfCosName("/TR2");
            Trans = new PdfCosName("/Trans");
            TransformParams = new PdfCosName("/TransformParams");
            TransformMethod = new PdfCosName("/TransformMethod");
            Transparency = new PdfCosName("/Transparency");
            Transparent = new PdfCosName("/Transparent");
            Trapped = new PdfCosName("/Trapped");
            TrimBox = new PdfCosName("/TrimBox");
            TrueType = new PdfCosName("/TrueType");
            TU = new PdfCosName("/TU");
            TwoColumnLeft = new PdfCosName("/TwoColumnLeft");
            TwoColumnRight = new PdfCosName("/TwoColumnRight");
            TwoPageLeft = new PdfCosName("/TwoPageLeft");
            TwoPageRight = new PdfCosName("/TwoPageRight");
            Tx = new PdfCosName("/Tx");
            Type = new PdfCosName("/Type");
            Type0 = new PdfCosName("/Type0");
            Type1 = new PdfCosName("/Type1");
            Type3 = new PdfCosName("/Type3");
            U = new PdfCosName("/U");
            U3D = new PdfCosName("/U3D");
            U3DPath = new PdfCosName("/U3DPath");
            UF = new PdfCosName("/UF");
            UHC = new PdfCosName("/UHC");
            Underline = new PdfCosName("/Underline");
            UR = new PdfCosName("/UR");
            UR3 = new PdfCosName("/UR3");
            URI = new PdfCosName("/URI");
            URL = new PdfCosName("/URL");
            Usage = new PdfCosName("/Usage");
            UseAttachments = new PdfCosName("/UseAttachments");
            UseNone = new PdfCosName("/UseNone");
            UseOC = new PdfCosName("/UseOC");
            UseOutlines = new PdfCosName("/UseOutlines");
            User = new PdfCosName("/User");
            UserProperties = new PdfCosName("/UserProperties");
            UserUnit = new PdfCosName("/UserUnit");
            UseThumbs = new PdfCosName("/UseThumbs");
            V = new PdfCosName("/V");
            V2 = new PdfCosName("/V2");
            VA = new PdfCosName("/VA");
            VAlign = new PdfCosName("/VAlign");
            Version = new PdfCosName("/Version");
            Vertices = new PdfCosName("/Vertices");
            Video = new PdfCosName("/Video");
            View = new PdfCosName("/View");
            Views = new PdfCosName("/Views");
            ViewArea = new PdfCosName("/ViewArea");
            ViewClip = new PdfCosName("/ViewClip");
            ViewerPreferences = new PdfCosName("/ViewerPreferences");
            ViewState = new PdfCosName("/ViewState");
            VisiblePages = new PdfCosName("/VisiblePages");
            VOffset = new PdfCosName("/VOffset");
            W = new PdfCosName("/W");
            W2 = new PdfCosName("/W2");
            Warichu = new PdfCosName("/Warichu");
            WC = new PdfCosName("/WC");
            Widget = new PdfCosName("/Widget");
            Width = new PdfCosName("/Width");
            Widths = new PdfCosName("/Widths");
            Win = new PdfCosName("/Win");
            WinAnsiEncoding = new PdfCosName("/WinAnsiEncoding");
            Window = new PdfCosName("/Window");
            Windowed = new PdfCosName("/Windowed");
            Wipe = new PdfCosName("/Wipe");
            WhitePoint = new PdfCosName("/WhitePoint");
            WP = new PdfCosName("/WP");
            WS = new PdfCosName("/WS");
            X = new PdfCosName("/X");
            XA = new PdfCosName("/XA");
            XD = new PdfCosName("/XD");
            XFA = new PdfCosName("/XFA");
            XHeight = new PdfCosName("/XHeight");
            XML = new PdfCosName("/XML");
            XN = new PdfCosName("/XN");
            XObject = new PdfCosName("/XObject");
            XStep = new PdfCosName("/XStep");
            XRef = new PdfCosName("/XRef");
            XRefStm = new PdfCosName("/XRefStm");
            XYZ = new PdfCosName("/XYZ");
            YStep = new PdfCosName("/YStep");
            ZaDb = new PdfCosName("/ZaDb");
            ZapfDingbats = new PdfCosName("/ZapfDingbats");
            Zoom = new PdfCosName("/Zoom");
            BPC = new PdfCosName("/BPC");
            Color = new PdfCosName("/C");
            Compatible = new PdfCosName("/Compatible");
            Exclude = new PdfCosName("/Exclude");
            Include = new PdfCosName("/Include");
            Movie = new PdfCosName("/Movie");
            Normal = new PdfCosName("/Normal");
            Prefix = new PdfCosName("/Prefix");
            PrinterMark = new PdfCosName("/PrinterMark");
            TC = new PdfCosName("/TC");
            TrapNet = new PdfCosName("/TrapNet");

            // The Pantone colorant names are kept as text: a separation colour space takes its
            // colorant as a string.
            PANTONE_7547_c = "P_7547_C";
            PANTONE_8003_c = "P_8003_C";
            PANTONE_801_c = "P_801_C";
            PANTONE_8021_c = "P_8021_C";
            PANTONE_802_c = "P_802_C";
            PANTONE_803_c = "P_803_C";
            PANTONE_804_c = "P_804_C";
            PANTONE_805_c = "P_805_C";
            PANTONE_8062_c = "P_8062_C";
            PANTONE_806_c = "P_806_C";
            PANTONE_807_c = "P_807_C";
            PANTONE_808_c = "P_808_C";
            PANTONE_809_c = "P_809_C";
            PANTONE_8100_c = "P_8100_C";
            PANTONE_810_c = "P_810_C";
            PANTONE_811_c = "P_811_C";
            PANTONE_812_c = "P_812_C";
            PANTONE_813_c = "P_813_C";
            PANTONE_814_c = "P_814_C";
            PANTONE_8201_c = "P_8201_C";
            PANTONE_8281_c = "P_8281_C";
            PANTONE_8321_c = "P_8321_C";
            PANTONE_871_c = "P_871_C";
            PANTONE_872_c = "P_872_C";
            PANTONE_873_c = "P_873_C";
            PANTONE_874_c = "P_874_C";
            PANTONE_875_c = "P_875_C";
            PANTONE_876_c = "P_876_C";
            PANTONE_877_c = "P_877_C";

            // The table is created only after every name field above is assigned, and before the
            // calls that follow. Any of those calls that adds to optionsSet therefore finds an
            // empty dictionary rather than null. Any that reads a name field finds it already set.
            // Moving this line below the calls, or the calls above the field assignments, would
            // break that order. Keys are compared with the default ordinal string comparer, so
            // lookups are case-sensitive, matching PDF name rules. Adding the same key twice
            // through Add would throw and abort the static constructor.
            optionsSet = new Dictionary<string, PdfCosName>();

            // These calls run in this fixed order, each exactly once, as the last step of type
            // initialisation. They come after both the name fields and optionsSet exist. Any
            // exception they raise surfaces as TypeInitializationException on first use of
            // PdfNames, and the type then stays unusable for the life of the application domain.
            RegisterNamesPart1();
            RegisterNamesPart2();
            RegisterNamesPart3();
            RegisterNamesPart4();
            RegisterNamesPart5();
            RegisterNamesPart6();
            RegisterNamesPart7();
        }
    }
}
