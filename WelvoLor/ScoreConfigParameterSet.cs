/*
 * Six mutable unsigned limits used for scoring; each one starts at 0 until it is assigned.
 */
namespace WelvoLor
{
    public class ScoreConfigParameterSet
    {
        public uint SQMax { get; set; } = 0;
        public uint PNMax { get; set; } = 0;
        public uint MUMIMOMax { get; set; } = 0;
        public uint MBPSBumpMax { get; set; } = 0;
        public uint QBSSBumpMax { get; set; } = 0;
        public uint NOISEMax { get; set; } = 0;
    }
}
