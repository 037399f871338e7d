/*
 * Three helpers for reading and writing document objects. MenuItemConverter holds the state for
 * one write: a number, the output stream, a security handler, an object offset table, one stored
 * position and an incremental flag. DiskDictionary records where an object sits (position,
 * generation, a kind character) and can later hold the object once it is resolved. FileService
 * wraps a PageDictionary as a streaming transform. PageDictionary is initialized in the
 * constructor, data is fed through ProcessBytes, and Finish flushes the last block; ProcessAll
 * runs both steps in one call.
 */
using System.IO;
using Mivoza.Pdf.Core.Security;
namespace Mivoza.Pdf.Pcl
{
    internal class MenuItemConverter
    {
        private int number;
        private System.IO.Stream stream;
        private PdfSecurityHandler securityHandler;
        private long[] offsets;
        private long offset;
        private bool flag; 
        /// <summary>
        /// Offsets and ListResource are not set here and stay null and zero until a caller assigns
        /// them.
        /// </summary>
        internal MenuItemConverter(int number, System.IO.Stream stream, PdfSecurityHandler securityHandler, bool flag)
        {
            this.number = number;
            this.stream = stream;
            this.flag = flag;
            this.securityHandler = securityHandler;
        }
        internal int ContextId
        {
            get
            {
                return this.number;
            }
        }
        internal System.IO.Stream OutputStream
        {
            get
            {
                return this.stream;
            }
        }
        internal PdfSecurityHandler SecurityHandler
        {
            get
            {
                return this.securityHandler;
            }
            set
            {
                this.securityHandler = value;
            }
        }
        internal long[] ObjectOffsets
        {
            get
            {
                return this.offsets;
            }
            set
            {
                this.offsets = value;
            }
        }
        internal long ListResource
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }
        internal bool IsIncremental
        {
            get
            {
                return this.flag;
            }
        }
        /// <summary>
        /// Grows or shrinks the offset table so that lastIndex is its last valid slot, keeping the
        /// entries that fit. For example, lastIndex 9 gives a length of 10. If the table is still
        /// null, Array.Resize creates a new zeroed array.
        /// </summary>
        internal void ResizeOffsets(long lastIndex) 
        {
            System.Array.Resize<long>(ref this.offsets, (int)(lastIndex + 1));
        }
    }
    internal class DiskDictionary
    {
        private long position;
        private int generation;
        private char kind;
        private Core.Cos.PdfCosObject cosObject;
        internal DiskDictionary(long position, int generation, char kind)
        {
            this.position = position;
            this.generation = generation;
            this.kind = kind;
        }
        /// <summary>
        /// Copies all four fields. The resolved object is the source's ResolvedObject value at the
        /// time of the copy.
        /// </summary>
        internal DiskDictionary(DiskDictionary source)
        {
            this.position = source.position;
            this.generation = source.generation;
            this.kind = source.kind;
            this.cosObject = source.ResolvedObject;
        }
        internal long Offset
        {
            get
            {
                return this.position;
            }
        }
        internal int Generation
        {
            get
            {
                return this.generation;
            }
        }
        internal char Kind
        {
            get
            {
                return this.kind;
            }
        }
        internal Core.Cos.PdfCosObject ResolvedObject
        {
            get
            {
                return this.cosObject;
            }
            set
            {
                this.cosObject = value;
            }
        }
    }    
    internal class FileService
    {
        private PageDictionary pageDictionary;
        public FileService(bool processInitial, byte[] key, byte[] initialData)
        {
            pageDictionary = new PageDictionary();
            // PageDictionary must be initialized before any bytes are processed. The same key and
            // initial data are handed to it here.
            pageDictionary.Initialize(processInitial, initialData, key);
            if (processInitial)
            {
                // When processInitial is set, the initial data is pushed through right away and
                // its output is dropped.
                ProcessBytes(initialData, 0, initialData.Length);
            }
        }
        internal byte[] ProcessBytes(byte[] data)
        {
            return ProcessBytes(data, 0, data.Length);        
        }
        internal byte[] ProcessBytes(byte[] data, int offset, int count)
        {
            // Asks PageDictionary how many bytes this update can produce. When that is zero,
            // result stays null and the method returns null.
            int num = pageDictionary.GetUpdateOutputSize(count);
            byte[] result = null;
            if (num > 0)
            {
                result = new byte[num];
            }
            else
            {
                num = 0;
            }
            pageDictionary.ProcessBytes(data, offset, count, result, 0);
            return result;        
        }
        internal byte[] Finish()
        {
            // The final size is treated as an upper bound. If ProcessFinalBlock writes fewer
            // bytes, for example 16 of 32, only those 16 are copied into a new array and returned.
            int num = pageDictionary.GetFinalOutputSize(0);
            byte[] array = new byte[num];
            int num2 = 0;
            num2 = pageDictionary.ProcessFinalBlock(array, 0);
            if (num2 != array.Length)
            {
                byte[] array2 = new byte[num2];
                System.Array.Copy(array, 0, array2, 0, num2);
                return array2; 
            }
            return array;        
        }
        internal byte[] ProcessAll(byte[] data)
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                byte[] byteArr = ProcessBytes(data, 0, data.Length);
                // A null or empty update result adds nothing to the stream.
                if (byteArr != null && byteArr.Length > 0)
                {
                    memoryStream.Write(byteArr, 0, byteArr.Length);
                }
                // Any exception from Finish is caught, and nothing more is written. The returned
                // array then holds only the update output.
                try
                {
                    byte[] byteArr1 = Finish();
                     memoryStream.Write(byteArr1, 0, byteArr1.Length);
                }
                catch
                { 
                }                
                return memoryStream.ToArray();
            }        
        }
    }
}
