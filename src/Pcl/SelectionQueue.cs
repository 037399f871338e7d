/*
 * Flags enum with one member, optionsSet = 1, which is the lowest bit.
 */
using System;

namespace Mivoza.Pdf.Pcl
{
    [Flags]
    internal enum SelectionQueue
    {
        optionsSet = 1 << 0,
    }
}
