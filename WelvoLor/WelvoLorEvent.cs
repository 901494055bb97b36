/*
 * Mutable event record: namespace, category, type, timestamp, a state flag and five free-form data
 * strings, with a ToString that joins most of them.
 */
namespace WelvoLor
{
    public class WelvoLorEvent
    {
        public string evtNamespace { get; set; }
        public string evtCategory { get; set; }
        public string evtType { get; set; }
        public string evtTimestamp { get; set; }
        public bool evtState { get; set; }
        public string evtData1 { get; set; }
        public string evtData2 { get; set; }
        public string evtData3 { get; set; }
        public string evtData4 { get; set; }
        public string evtData5 { get; set; }

        /// <summary>
        /// Leaves out evtTimestamp. For example N, C, T, true and data a through e give
        /// "N.C.T.True:a,b,c,d,e", and any null part becomes empty text.
        /// </summary>
        public override string ToString()
        {
            return evtNamespace + "." + evtCategory + "." + evtType + "." + evtState + ":" + evtData1 + "," + evtData2 + "," + evtData3 + "," + evtData4 + "," + evtData5;
        }
    }
}
