/*
 * Holds one parsed image directory field: its tag, field type, a single integer value and a count.
 * MethodSite keeps these keyed by tag and reads Value as width, height, photometric
 * interpretation, compression and predictor.
 */
using System;


namespace Mivoza.Pdf.Pcl
{
	internal class PluginList
	{
		#region Fields

		ActivatorAttribute m_tag;
		NodeInvoker m_type;
		int m_value;
		int m_count;
		#endregion

		#region Constructors

		internal PluginList()
		{
		}
		#endregion

		#region Properties

		internal ActivatorAttribute Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		internal NodeInvoker FieldType
		{
			get { return m_type; }
			set { m_type = value; }
		}

		internal int Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		internal int Count
		{
			get { return m_count; }
			set { m_count = value; }
		}
		#endregion
	}
}
