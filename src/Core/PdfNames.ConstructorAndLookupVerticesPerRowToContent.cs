/*
 * Fills the static optionsSet of PdfNames by pairing PdfNames members with keys that
 * XmlFileSite.SaveToolbox returns for fixed numbers. The work is split across RegisterNamesPart1
 * and RegisterNamesPart2. The two methods share nothing but optionsSet and read only PdfNames' own
 * static members besides calling SaveToolbox, so each entry stores whatever value its member holds
 * when the method runs. Neither method creates optionsSet, so it has to be in place before they
 * are called, and the members on the right should already be assigned. The public constructor
 * plays no part in this registration.
 */
using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core
{
	public partial class PdfNames
	{
		/// <summary>
		/// The body is empty, so creating an instance adds nothing to optionsSet; both registration
		/// methods are static and need no instance to run.
		/// </summary>
		public PdfNames ()
		{
		}

		/// <summary>
		/// Writes the first share of entries, from VerticesPerRow through BatesN, into optionsSet.
		/// Each line passes its literal number to XmlFileSite.SaveToolbox to get the key, then
		/// stores the PdfNames member named on the right under that key. No line reads what another
		/// line wrote, so each pairing can be changed on its own without touching its neighbours.
		/// </summary>
		private static void RegisterNamesPart1 ()
		{
			// This line shows the pattern every line follows: SaveToolbox(175393) produces the
			// key, and PdfNames.VerticesPerRow is the value written. Changing 175393 changes the
			// key this value is stored under, while the value itself stays the same.
			optionsSet [XmlFileSite.SaveToolbox (175393)] = PdfNames.VerticesPerRow;
			optionsSet [XmlFileSite.SaveToolbox (175424)] = PdfNames.BitsPerFlag;
			optionsSet [XmlFileSite.SaveToolbox (175449)] = PdfNames.RO;
			optionsSet [XmlFileSite.SaveToolbox (175456)] = PdfNames.OverlayText;
			// Most numbers here climb from one line to the next, but this one (1124) and others
			// further down, such as 140267, 1806 and 443, are much smaller. Each number goes to
			// SaveToolbox exactly as written, so the lines do not need to be sorted by their
			// numbers.
			optionsSet [XmlFileSite.SaveToolbox (1124)] = PdfNames.Redact;
			optionsSet [XmlFileSite.SaveToolbox (175481)] = PdfNames.VP;
			optionsSet [XmlFileSite.SaveToolbox (175488)] = PdfNames.Cloud;
			optionsSet [XmlFileSite.SaveToolbox (175501)] = PdfNames.LAT;
			optionsSet [XmlFileSite.SaveToolbox (175510)] = PdfNames.LON;
			optionsSet [XmlFileSite.SaveToolbox (175519)] = PdfNames.ALT;
			optionsSet [XmlFileSite.SaveToolbox (175528)] = PdfNames.XPTS;
			optionsSet [XmlFileSite.SaveToolbox (175539)] = PdfNames.GPTS;
			optionsSet [XmlFileSite.SaveToolbox (175550)] = PdfNames.LPTS;
			optionsSet [XmlFileSite.SaveToolbox (175561)] = PdfNames.KM;
			optionsSet [XmlFileSite.SaveToolbox (175568)] = PdfNames.USFT;
			optionsSet [XmlFileSite.SaveToolbox (175579)] = PdfNames.MI;
			optionsSet [XmlFileSite.SaveToolbox (175586)] = PdfNames.SQM;
			optionsSet [XmlFileSite.SaveToolbox (175595)] = PdfNames.HA;
			optionsSet [XmlFileSite.SaveToolbox (175602)] = PdfNames.SQKM;
			optionsSet [XmlFileSite.SaveToolbox (175613)] = PdfNames.SQFT;
			optionsSet [XmlFileSite.SaveToolbox (175624)] = PdfNames.SQMI;
			optionsSet [XmlFileSite.SaveToolbox (175635)] = PdfNames.DEG;
			optionsSet [XmlFileSite.SaveToolbox (175644)] = PdfNames.GRD;
			optionsSet [XmlFileSite.SaveToolbox (175653)] = PdfNames.CMapName;
			optionsSet [XmlFileSite.SaveToolbox (175672)] = PdfNames.OneByteIdentityH;
			optionsSet [XmlFileSite.SaveToolbox (175707)] = PdfNames.G;
			optionsSet [XmlFileSite.SaveToolbox (175712)] = PdfNames.GCS;
			optionsSet [XmlFileSite.SaveToolbox (175721)] = PdfNames.DCS;
			optionsSet [XmlFileSite.SaveToolbox (175730)] = PdfNames.PDU;
			optionsSet [XmlFileSite.SaveToolbox (175739)] = PdfNames.GEOGCS;
			optionsSet [XmlFileSite.SaveToolbox (175754)] = PdfNames.PROJCS;
			optionsSet [XmlFileSite.SaveToolbox (175769)] = PdfNames.EPSG;
			optionsSet [XmlFileSite.SaveToolbox (175780)] = PdfNames.WKT;
			optionsSet [XmlFileSite.SaveToolbox (175789)] = PdfNames.CXY;
			optionsSet [XmlFileSite.SaveToolbox (175798)] = PdfNames.Y;
			optionsSet [XmlFileSite.SaveToolbox (175803)] = PdfNames.SS;
			optionsSet [XmlFileSite.SaveToolbox (175810)] = PdfNames.RD;
			optionsSet [XmlFileSite.SaveToolbox (175817)] = PdfNames.FD;
			optionsSet [XmlFileSite.SaveToolbox (175824)] = PdfNames.NumberFormat;
			optionsSet [XmlFileSite.SaveToolbox (140267)] = PdfNames.RL;
			optionsSet [XmlFileSite.SaveToolbox (175851)] = PdfNames.GEO;
			optionsSet [XmlFileSite.SaveToolbox (175860)] = PdfNames.PtData;
			optionsSet [XmlFileSite.SaveToolbox (175875)] = PdfNames.Measure;
			optionsSet [XmlFileSite.SaveToolbox (175892)] = PdfNames.Viewport;
			// From OS through NR the numbers drop into the small range again. These lines are
			// still written one pair at a time, the same way as the rest.
			optionsSet [XmlFileSite.SaveToolbox (1806)] = PdfNames.OS;
			optionsSet [XmlFileSite.SaveToolbox (1820)] = PdfNames.OB;
			optionsSet [XmlFileSite.SaveToolbox (443)] = PdfNames.DIS;
			optionsSet [XmlFileSite.SaveToolbox (457)] = PdfNames.TB;
			optionsSet [XmlFileSite.SaveToolbox (2344)] = PdfNames.CV;
			optionsSet [XmlFileSite.SaveToolbox (1455)] = PdfNames.IV;
			optionsSet [XmlFileSite.SaveToolbox (464)] = PdfNames.NP;
			optionsSet [XmlFileSite.SaveToolbox (2792)] = PdfNames.NR;
			optionsSet [XmlFileSite.SaveToolbox (175911)] = PdfNames.SigFieldLock;
			optionsSet [XmlFileSite.SaveToolbox (175938)] = PdfNames.Yes;
			optionsSet [XmlFileSite.SaveToolbox (175947)] = PdfNames.Child;
			optionsSet [XmlFileSite.SaveToolbox (175960)] = PdfNames.Folder;
			optionsSet [XmlFileSite.SaveToolbox (175975)] = PdfNames.Folders;
			optionsSet [XmlFileSite.SaveToolbox (175992)] = PdfNames.OnInstantiate;
			optionsSet [XmlFileSite.SaveToolbox (145)] = PdfNames.GoTo3DView;
			optionsSet [XmlFileSite.SaveToolbox (176021)] = PdfNames.DeviceN;
			optionsSet [XmlFileSite.SaveToolbox (176038)] = PdfNames.DefaultForPrinting;
			optionsSet [XmlFileSite.SaveToolbox (176077)] = PdfNames.PickTrayByPDFSize;
			optionsSet [XmlFileSite.SaveToolbox (176114)] = PdfNames.Pagination;
			// BatesN ends the first share, and names from PieceInfo onward are written by
			// RegisterNamesPart2. Which method a new line goes into only decides which call puts
			// it into optionsSet, so a name added to either method is missing until that method
			// has run.
			optionsSet [XmlFileSite.SaveToolbox (32489)] = PdfNames.BatesN;
		}

		/// <summary>
		/// Fills a second share of the same static optionsSet, covering names from PieceInfo
		/// through Content. It follows the same rules as RegisterNamesPart1: only the number-to-name
		/// pairing on each line matters, and the table is not complete for these names until this
		/// method has run.
		/// </summary>
		private static void RegisterNamesPart2 ()
		{
			// PieceInfo through Matte are written ahead of the roughly alphabetical run that
			// starts at _3D.
			optionsSet [XmlFileSite.SaveToolbox (176137)] = PdfNames.PieceInfo;
			optionsSet [XmlFileSite.SaveToolbox (176158)] = PdfNames.OPI;
			optionsSet [XmlFileSite.SaveToolbox (176167)] = PdfNames.Subtype2;
			optionsSet [XmlFileSite.SaveToolbox (176186)] = PdfNames.Ref;
			optionsSet [XmlFileSite.SaveToolbox (176195)] = PdfNames.Matte;
			// The members from _3D to _3DView carry a leading underscore, since a C# identifier
			// cannot begin with a digit. As on every other line, the key comes only from the
			// number passed to SaveToolbox.
			optionsSet [XmlFileSite.SaveToolbox (1117)] = PdfNames._3D;
			optionsSet [XmlFileSite.SaveToolbox (176208)] = PdfNames._3DA;
			optionsSet [XmlFileSite.SaveToolbox (176217)] = PdfNames._3DAnimationStyle;
			optionsSet [XmlFileSite.SaveToolbox (176252)] = PdfNames._3DBG;
			optionsSet [XmlFileSite.SaveToolbox (176263)] = PdfNames._3DD;
			optionsSet [XmlFileSite.SaveToolbox (176272)] = PdfNames._3DRenderMode;
			optionsSet [XmlFileSite.SaveToolbox (176299)] = PdfNames._3DView;
			// From here the members run in roughly alphabetical order. Keeping new lines in that
			// order makes them easier to find, but nothing in optionsSet depends on it.
			optionsSet [XmlFileSite.SaveToolbox (382)] = PdfNames.A;
			optionsSet [XmlFileSite.SaveToolbox (176314)] = PdfNames.AA;
			optionsSet [XmlFileSite.SaveToolbox (176321)] = PdfNames.AbsoluteColorimetric;
			optionsSet [XmlFileSite.SaveToolbox (176364)] = PdfNames.AC;
			optionsSet [XmlFileSite.SaveToolbox (157086)] = PdfNames.AcroForm;
			optionsSet [XmlFileSite.SaveToolbox (176371)] = PdfNames.Action;
			optionsSet [XmlFileSite.SaveToolbox (176386)] = PdfNames.Activation;
			optionsSet [XmlFileSite.SaveToolbox (176409)] = PdfNames.ADBE;
			optionsSet [XmlFileSite.SaveToolbox (176420)] = PdfNames.ActualText;
			// AESV2 here, like AcroForm, Annots, AuthEvent and ASCII85Decode nearby, uses a number
			// far from its neighbours in the 176000 range. The pairing on the line is what
			// matters, not the size of the number.
			optionsSet [XmlFileSite.SaveToolbox (158285)] = PdfNames.AESV2;
			optionsSet [XmlFileSite.SaveToolbox (408)] = PdfNames.AIS;
			optionsSet [XmlFileSite.SaveToolbox (176443)] = PdfNames.All;
			optionsSet [XmlFileSite.SaveToolbox (176452)] = PdfNames.AllPages;
			// Alt here and ALT in the first share are separate members whose names differ only in
			// case. Each is written under the key from its own number, 176471 here and 175519
			// there.
			optionsSet [XmlFileSite.SaveToolbox (176471)] = PdfNames.Alt;
			optionsSet [XmlFileSite.SaveToolbox (176480)] = PdfNames.Alternate;
			optionsSet [XmlFileSite.SaveToolbox (176501)] = PdfNames.Alternates;
			optionsSet [XmlFileSite.SaveToolbox (176524)] = PdfNames.AN;
			optionsSet [XmlFileSite.SaveToolbox (176531)] = PdfNames.Animation;
			optionsSet [XmlFileSite.SaveToolbox (176552)] = PdfNames.Annot;
			optionsSet [XmlFileSite.SaveToolbox (156723)] = PdfNames.Annots;
			optionsSet [XmlFileSite.SaveToolbox (176565)] = PdfNames.AntiAlias;
			optionsSet [XmlFileSite.SaveToolbox (176586)] = PdfNames.AP;
			optionsSet [XmlFileSite.SaveToolbox (176593)] = PdfNames.AppDefault;
			optionsSet [XmlFileSite.SaveToolbox (176616)] = PdfNames.Art;
			optionsSet [XmlFileSite.SaveToolbox (176625)] = PdfNames.ArtBox;
			optionsSet [XmlFileSite.SaveToolbox (176640)] = PdfNames.Ascent;
			optionsSet [XmlFileSite.SaveToolbox (1139)] = PdfNames.AS;
			optionsSet [XmlFileSite.SaveToolbox (140196)] = PdfNames.ASCII85Decode;
			optionsSet [XmlFileSite.SaveToolbox (140156)] = PdfNames.ASCIIHexDecode;
			optionsSet [XmlFileSite.SaveToolbox (176655)] = PdfNames.Asset;
			optionsSet [XmlFileSite.SaveToolbox (176668)] = PdfNames.Assets;
			optionsSet [XmlFileSite.SaveToolbox (158484)] = PdfNames.AuthEvent;
			optionsSet [XmlFileSite.SaveToolbox (176683)] = PdfNames.Author;
			optionsSet [XmlFileSite.SaveToolbox (176698)] = PdfNames.AvgWidth;
			optionsSet [XmlFileSite.SaveToolbox (14221)] = PdfNames.B;
			optionsSet [XmlFileSite.SaveToolbox (176717)] = PdfNames.Background;
			optionsSet [XmlFileSite.SaveToolbox (176740)] = PdfNames.BaseEncoding;
			optionsSet [XmlFileSite.SaveToolbox (176767)] = PdfNames.BaseFont;
			optionsSet [XmlFileSite.SaveToolbox (176786)] = PdfNames.BaseVersion;
			optionsSet [XmlFileSite.SaveToolbox (176811)] = PdfNames.BBox;
			optionsSet [XmlFileSite.SaveToolbox (176822)] = PdfNames.BC;
			optionsSet [XmlFileSite.SaveToolbox (176829)] = PdfNames.BE;
			optionsSet [XmlFileSite.SaveToolbox (176836)] = PdfNames.BG;
			optionsSet [XmlFileSite.SaveToolbox (176843)] = PdfNames.BibEntry;
			optionsSet [XmlFileSite.SaveToolbox (176862)] = PdfNames.BigFive;
			optionsSet [XmlFileSite.SaveToolbox (176879)] = PdfNames.Binding;
			optionsSet [XmlFileSite.SaveToolbox (176896)] = PdfNames.BindingMaterialName;
			optionsSet [XmlFileSite.SaveToolbox (140474)] = PdfNames.BitsPerComponent;
			optionsSet [XmlFileSite.SaveToolbox (176937)] = PdfNames.BitsPerCoordinate;
			optionsSet [XmlFileSite.SaveToolbox (176974)] = PdfNames.BitsPerSample;
			optionsSet [XmlFileSite.SaveToolbox (177003)] = PdfNames.Bl;
			optionsSet [XmlFileSite.SaveToolbox (33131)] = PdfNames.BlackIs1;
			optionsSet [XmlFileSite.SaveToolbox (177010)] = PdfNames.BlackPoint;
			optionsSet [XmlFileSite.SaveToolbox (177033)] = PdfNames.BlockQuote;
			optionsSet [XmlFileSite.SaveToolbox (177056)] = PdfNames.BleedBox;
			optionsSet [XmlFileSite.SaveToolbox (177075)] = PdfNames.Blinds;
			optionsSet [XmlFileSite.SaveToolbox (177090)] = PdfNames.BM;
			optionsSet [XmlFileSite.SaveToolbox (177097)] = PdfNames.Border;
			optionsSet [XmlFileSite.SaveToolbox (177112)] = PdfNames.Bounds;
			optionsSet [XmlFileSite.SaveToolbox (177127)] = PdfNames.Box;
			optionsSet [XmlFileSite.SaveToolbox (177136)] = PdfNames.BS;
			optionsSet [XmlFileSite.SaveToolbox (177143)] = PdfNames.Btn;
			optionsSet [XmlFileSite.SaveToolbox (177152)] = PdfNames.ByteRange;
			optionsSet [XmlFileSite.SaveToolbox (14116)] = PdfNames.C;
			optionsSet [XmlFileSite.SaveToolbox (177173)] = PdfNames.C2W;
			optionsSet [XmlFileSite.SaveToolbox (177182)] = PdfNames.C0;
			optionsSet [XmlFileSite.SaveToolbox (177189)] = PdfNames.C1;
			optionsSet [XmlFileSite.SaveToolbox (2916)] = PdfNames.CA;
			// CA on the line above and ca here are two members that differ only in case. They are
			// written with different numbers, 2916 and 177196, so changing one line does not
			// affect the other.
			optionsSet [XmlFileSite.SaveToolbox (177196)] = PdfNames.ca;
			optionsSet [XmlFileSite.SaveToolbox (177203)] = PdfNames.CalGray;
			optionsSet [XmlFileSite.SaveToolbox (177220)] = PdfNames.CalRGB;
			optionsSet [XmlFileSite.SaveToolbox (177235)] = PdfNames.CapHeight;
			optionsSet [XmlFileSite.SaveToolbox (177256)] = PdfNames.Caption;
			optionsSet [XmlFileSite.SaveToolbox (177273)] = PdfNames.Catalog;
			optionsSet [XmlFileSite.SaveToolbox (177290)] = PdfNames.Category;
			optionsSet [XmlFileSite.SaveToolbox (140306)] = PdfNames.CCITTFaxDecode;
			optionsSet [XmlFileSite.SaveToolbox (177309)] = PdfNames.Center;
			optionsSet [XmlFileSite.SaveToolbox (177324)] = PdfNames.CenterWindow;
			optionsSet [XmlFileSite.SaveToolbox (177351)] = PdfNames.Cert;
			optionsSet [XmlFileSite.SaveToolbox (158522)] = PdfNames.CF;
			optionsSet [XmlFileSite.SaveToolbox (158276)] = PdfNames.CFM;
			optionsSet [XmlFileSite.SaveToolbox (177362)] = PdfNames.Ch;
			optionsSet [XmlFileSite.SaveToolbox (177369)] = PdfNames.CharProcs;
			optionsSet [XmlFileSite.SaveToolbox (177390)] = PdfNames.CI;
			optionsSet [XmlFileSite.SaveToolbox (177397)] = PdfNames.CIDFontType0;
			optionsSet [XmlFileSite.SaveToolbox (177424)] = PdfNames.CIDFontType2;
			optionsSet [XmlFileSite.SaveToolbox (177451)] = PdfNames.CIDSet;
			optionsSet [XmlFileSite.SaveToolbox (177466)] = PdfNames.CIDSystemInfo;
			optionsSet [XmlFileSite.SaveToolbox (177495)] = PdfNames.CIDToGIDMap;
			optionsSet [XmlFileSite.SaveToolbox (870)] = PdfNames.Circle;
			optionsSet [XmlFileSite.SaveToolbox (177520)] = PdfNames.CMD;
			optionsSet [XmlFileSite.SaveToolbox (2785)] = PdfNames.CO;
			optionsSet [XmlFileSite.SaveToolbox (177529)] = PdfNames.Code;
			optionsSet [XmlFileSite.SaveToolbox (140509)] = PdfNames.Colors;
			optionsSet [XmlFileSite.SaveToolbox (140133)] = PdfNames.ColorSpace;
			optionsSet [XmlFileSite.SaveToolbox (177540)] = PdfNames.Collection;
			optionsSet [XmlFileSite.SaveToolbox (177563)] = PdfNames.CollectionField;
			optionsSet [XmlFileSite.SaveToolbox (177596)] = PdfNames.CollectionItem;
			optionsSet [XmlFileSite.SaveToolbox (177627)] = PdfNames.CollectionSchema;
			optionsSet [XmlFileSite.SaveToolbox (177662)] = PdfNames.CollectionSort;
			optionsSet [XmlFileSite.SaveToolbox (177693)] = PdfNames.CollectionSubitem;
			optionsSet [XmlFileSite.SaveToolbox (140094)] = PdfNames.Columns;
			optionsSet [XmlFileSite.SaveToolbox (32259)] = PdfNames.Condition;
			optionsSet [XmlFileSite.SaveToolbox (177730)] = PdfNames.Configuration;
			optionsSet [XmlFileSite.SaveToolbox (177759)] = PdfNames.Configurations;
			optionsSet [XmlFileSite.SaveToolbox (158563)] = PdfNames.ContactInfo;
			// Content is the last entry this method writes. If SaveToolbox or the optionsSet
			// indexer throws on any earlier line, the method stops there, and every later entry
			// down to this one is left unwritten.
			optionsSet [XmlFileSite.SaveToolbox (177790)] = PdfNames.Content;
		}
	}
}
