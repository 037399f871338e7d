using System.Collections.Generic;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// A typed view of a barcode's symbol table (colorID): reading a character with no symbol gives
    /// null instead of throwing, and writing stores the symbol in the table the bars are drawn from.
    /// </summary>
    internal class Pdf1DBarcodeSymbolTable<T> where T : OptionsEditor
    {
        private Dictionary<char, OptionsEditor> symbols;

        /// <summary>
        /// Initializes a new view of the specified symbol table.
        /// </summary>
        /// <param name="symbols">The symbol table.</param>
        internal Pdf1DBarcodeSymbolTable(Dictionary<char, OptionsEditor> symbols)
        {
            this.symbols = symbols;
        }

        /// <summary>
        /// Gets or sets the symbol of a character; null when the table has none.
        /// </summary>
        internal T this[char symbol]
        {
            get
            {
                OptionsEditor result;
                return this.symbols.TryGetValue(symbol, out result) ? result as T : null;
            }
            set
            {
                this.symbols[symbol] = value;
            }
        }

        /// <summary>
        /// Removes every symbol from the table.
        /// </summary>
        internal void Clear()
        {
            this.symbols.Clear();
        }
    }
}
