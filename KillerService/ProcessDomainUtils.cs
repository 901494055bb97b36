using System.Text.RegularExpressions;

namespace KillerService
{
    /// <summary>
    /// the name roots the service matches rules with
    /// </summary>
    static class ProcessDomainUtils
    {
        /// <summary>
        /// a process rule matches the process of that name only
        /// </summary>
        internal static string ProcessToRegex(string strProcess)
        {
            // Escaping makes dots and other symbols match literally, and both anchors rule out
            // longer names.
            return "^" + Regex.Escape(strProcess) + "$";
        }

        /// <summary>
        /// a domain rule matches the domain and its subdomains
        /// </summary>
        internal static string DomainToRegex(string strDomain)
        {
            // "example.com" matches itself and "a.example.com", but not "badexample.com".
            return "(^|\\.)" + Regex.Escape(strDomain) + "$";
        }
    }
}
