/*
 * Returns the local time zone's UTC offset in effect at a given date and time.
 */
using System;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    class BitmapLayout
    {
        internal static TimeSpan GetUtcOffset(DateTime dateTime)
        {
            return TimeZoneInfo.Local.GetUtcOffset(dateTime);
        }
    }
}
