namespace KillerAddIn
{
    /// many times, we need to create a list of addins
    /// this class can be useful there
    public class KillerAddInDetail : IKillerAddInDetail
    {
        /// the id uniquely identifies the addin
        public string ID { get; private set; }

        /// stores the type for windowed / window less
        public KillerAddInTypes AddInType { get; private set; }

        /// constructor parameters are read only
        public KillerAddInDetail(
            /*in*/  string strID,
            /*in*/  KillerAddInTypes killerAddInType
            )
        {
            // The id is stored as given, with no check for null, empty or duplicate ids; private
            // setters keep both values fixed.
            ID = strID;

            AddInType = killerAddInType;
        }
    }
}
