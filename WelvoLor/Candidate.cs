/*
 * Immutable record of seventeen string values for one SSID/BSSID candidate. It can only be
 * constructed inside this assembly, and MakeClone makes copies.
 */
namespace WelvoLor
{
    public class Candidate
    {
        /// <summary>
        /// Every argument is a string, so two swapped arguments still compile without error.
        /// MakeClone passes its values in this same order and has to change whenever this parameter
        /// list does.
        /// </summary>
        internal Candidate(string ssid_, string bssid_, string band_, string score_, string lq_, string cat_, string auto_, string scanned_, string load_, string channel_, string classStr_, string security_, string mumimo_, string channelWidths_, string corporate_, string coint_, string ano_)
        {
            ssid = ssid_;
            bssid = bssid_;
            band = band_;
            score = score_;
            lq = lq_;
            cat = cat_;
            auto = auto_;
            scanned = scanned_;
            load = load_;
            channel = channel_;
            classStr = classStr_;
            security = security_;
            mumimo = mumimo_;
            channelwidths = channelWidths_;
            corporate = corporate_;
            coint = coint_;
            ano = ano_;
        }

        /// <summary>
        /// Builds a new instance that holds the same string references. Strings are immutable, so
        /// the copy and the original cannot affect each other.
        /// </summary>
        public Candidate MakeClone()
        {
            return new Candidate(ssid, bssid, band, score, lq, cat, auto, scanned, load, channel, classStr, security, mumimo, channelwidths, corporate, coint, ano);
        }

        public string ssid { get; }
        public string bssid { get; }
        public string band { get; }
        public string score { get; }
        public string lq { get; }
        public string cat { get; }
        public string auto { get; }
        public string scanned { get; }
        public string load { get; }
        public string channel { get; }
        public string classStr { get; }
        public string security { get; }
        public string mumimo { get; }
        /// <summary>
        /// Set from the constructor's channelWidths_ parameter, although the property name is all
        /// lowercase.
        /// </summary>
        public string channelwidths { get; }
        public string corporate { get; }
        public string coint { get; }
        public string ano { get; }
    }
}
