/*
 * Plain data holder for an account record. It does not inherit BaseEntity and keeps its own
 * lowercase id. Codes such as DataType, TypeId, AccAccountType and BalanceEnforcement are bare
 * ints, and nothing checks their range.
 */
namespace VelviMex.Core.Domian
{
    public class Account
    {
        public int id { get; set; }
        public string Name { get; set; }
        public string number { get; set; }
        public int DataType { get; set; }
        public int TypeId { get; set; }
        /// <summary>
        /// ParentId is a non-nullable int, so an account with no parent cannot store null here.
        /// </summary>
        public int ParentId { get; set; }
        public string Comment { get; set; }
        public int AccAccountType { get; set; }
        public string NumberPre { get; set; }
        public int accBalanceSheetType { get; set; }
        public string prop1 { get; set; }
        public string prop2 { get; set; }
        public string prop3 { get; set; }
        public string prop4 { get; set; }
        public string prop5 { get; set; }
        public bool isDefault { get; set; }
        public int membersCodeLen { get; set; }
        public int BalanceType { get; set; }
        public int BalanceEnforcement { get; set; }
        public string NickName { get; set; }
        public string SerializedProps { get; set; }
    }
}
