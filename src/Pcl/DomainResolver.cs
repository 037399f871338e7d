using System.Text;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Prepares an AES-256 password with the SASLprep profile of stringprep (RFC 4013).
    /// </summary>
    internal static class DomainResolver
    {
        /// <summary>
        /// Maps non-ASCII spaces to a space, drops the characters mapped to nothing and
        /// normalizes the result with NFKC through MenuFactory.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>The prepared password.</returns>
        internal static string PreparePassword(string password)
        {
            StringBuilder builder = new StringBuilder(password.Length);
            foreach (char c in password)
            {
                if (c == '\u00A0' || c == '\u1680' || (c >= '\u2000' && c <= '\u200B') || c == '\u202F' || c == '\u205F' || c == '\u3000')
                {
                    builder.Append(' ');
                }
                else if (c != '\u00AD' && c != '\u034F' && c != '\u1806' && (c < '\u180B' || c > '\u180D') && (c < '\u200C' || c > '\u200D') && c != '\u2060' && (c < '\uFE00' || c > '\uFE0F') && c != '\uFEFF')
                {
                    builder.Append(c);
                }
            }
            return MenuFactory.Normalize(builder.ToString());
        }
    }
}
