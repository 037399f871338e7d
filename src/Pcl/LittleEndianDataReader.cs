namespace Mivoza.Pdf.Pcl
{
	using System.IO;

	/// <summary>
	/// Reads numbers low byte first, as the Windows font metrics (PFM) file stores them.
	/// </summary>
	internal class LittleEndianDataReader : BinaryDataReader
	{
		/// <summary>
		/// Creates the reader over a stream, read from its current position.
		/// </summary>
		internal LittleEndianDataReader(Stream stream)
			: base(stream)
		{
		}

		/// <summary>
		/// Reads an unsigned 16-bit number, low byte first.
		/// </summary>
		internal override ushort ReadUInt16()
		{
			int low = this.ReadByte();
			return (ushort)(low | (this.ReadByte() << 8));
		}

		/// <summary>
		/// Reads an unsigned 32-bit number, low half first.
		/// </summary>
		internal override uint ReadUInt32()
		{
			uint low = this.ReadUInt16();
			return low | ((uint)this.ReadUInt16() << 16);
		}
	}
}
