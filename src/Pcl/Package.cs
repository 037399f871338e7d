using System.IO;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Reads the integers of a binary file from a base stream; the subclasses fix the byte order.
    /// </summary>
    internal abstract class Package
    {
        /// <summary>
        /// The stream the values are read from.
        /// </summary>
        protected Stream optionsSet;

        /// <summary>
        /// Initializes a reader over a stream.
        /// </summary>
        /// <param name="stream">The stream to read from.</param>
        internal Package(Stream stream)
        {
            this.optionsSet = stream;
        }

        /// <summary>
        /// Gets the base stream.
        /// </summary>
        internal Stream BaseStream
        {
            get { return this.optionsSet; }
        }

        /// <summary>
        /// Reads a signed 16-bit integer.
        /// </summary>
        internal abstract short ReadInt16();

        /// <summary>
        /// Reads an unsigned 16-bit integer.
        /// </summary>
        internal abstract ushort ReadUInt16();

        /// <summary>
        /// Reads a signed 32-bit integer.
        /// </summary>
        internal abstract int ReadInt32();

        /// <summary>
        /// Reads an unsigned 32-bit integer.
        /// </summary>
        internal abstract uint ReadUInt32();
    }
}
