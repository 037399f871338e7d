using System;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.FormattedContent;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents an outline object.
	/// </summary>
	public class PdfFlowHeadingContent : PdfFlowTextContent
	{
		#region Private Fields
		/// <summary>
		/// Determines the heading level value.
		/// </summary>
		private int level;

		/// <summary>
		/// If true makes outline auto-numbered.
		/// </summary>
		private bool autoNumber;

		/// <summary>
		/// Keeps the track of current number for a given counting level. As such level counter is updated for each heading instance.
		/// </summary>
		private int[] headingNumber;
		
		/// <summary>
		/// Contains the formatted number.
		/// </summary>
		private string formattedNumber;

		/// <summary>
		/// Stores the parent heading content.
		/// </summary>
		private PdfFlowHeadingContent parentHeading;

		/// <summary>
		/// Stores the reference page.
		/// </summary>
		private PdfPage referencePage;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes new instance of the PdfFlowHeadingContent class.
		/// </summary>
		/// <param name="content">The formatted content to be used by header.</param>
		public PdfFlowHeadingContent(PdfFormattedContent content)
			:base(content)
		{
			level = 1;
			autoNumber = false;
			headingNumber = new int[0];
		}

		/// <summary>
		/// Clone constructor.
		/// </summary>
		internal PdfFlowHeadingContent(PdfFlowHeadingContent source)
			: base(new PdfFormattedContent(source.FormattedContent))
		{
			// The formatted content is copied, but the number array, the parent and the page are
			// shared with the source.
			level = source.level;
			autoNumber = source.autoNumber;
			headingNumber = source.headingNumber;
			formattedNumber = source.formattedNumber;
			parentHeading = source.parentHeading;
			referencePage = source.referencePage;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the level of heading. The heading level value must be between 1 and 8. Other values will result in exception.
		/// </summary>
		public int Level
		{
			get 
			{ 
				return level;
			}
			set 
			{
				// The heading level is limited to 1 through 8.
				if (value < 1 || value > 8)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221253));
				}

				level = value;
			}
		}

		/// <summary>
		/// Enables the auto-numbering of heading. Auto-numbering is disabled by default.
		/// </summary>
		public bool AutoNumber
		{
			get 
			{ 
				return autoNumber;
			}
			set 
			{
				autoNumber = value;
			}
		}

		/// <summary>
		/// Gets or sets the current outline heading number.
		/// </summary>
		internal int[] HeadingNumber
		{
			get
			{
				return headingNumber;
			}
			set
			{
				headingNumber = value;
			}
		}

		/// <summary>
		/// Gets the heading chapter path.
		/// </summary>
		internal string ChapterPath
		{
			get
			{
				string path = "";

				if (autoNumber)
				{
					// When auto-numbering is on, this needs at least as many entries as the level;
					// the array starts empty.
					for (int index = 0; index < level; index++)
					{												
						// Each level adds its number followed by a separator, so level 2 with
						// numbers 3 and 1 gives two numbers, each followed by the separator.
						path = path + headingNumber[index].ToString() + XmlFileSite.SaveToolbox(145939);
					}
				}

				return path;
			}
		}

		/// <summary>
		/// Gets or sets the formatted number appended to the heading.
		/// </summary>
		internal string BookmarkDestinationName
		{
			get
			{
				return formattedNumber;
			}
			set
			{
				formattedNumber = value;
			}
		}

		/// <summary>
		/// Gets the last parent.
		/// </summary>
		internal PdfFlowHeadingContent ParentHeading
		{
			get
			{
				return parentHeading;
			}
			set
			{
				parentHeading = value;
			}
		}

		/// <summary>
		/// Gets the reference page of heading.
		/// </summary>
		internal PdfPage ReferencePage
		{
			get
			{
				return referencePage;
			}
			set
			{
				referencePage = value;
			}
		}
		#endregion

	}
}
