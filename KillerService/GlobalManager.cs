namespace KillerService
{
    /// <summary>
    /// settings that hold for the whole client; RivetOnly limits the Wi-Fi lists to Killer (Rivet) adapters
    /// </summary>
    public class GlobalManager : IGlobalManager
    {
        /// <summary>
        /// This field is static, so RivetOnly is shared by every GlobalManager instance in the
        /// process.
        /// </summary>
        internal static bool _BriterelOnly = false;

        public bool RivetOnly
        {
            get { return _BriterelOnly; }
            set { _BriterelOnly = value; }
        }
    }
}
