/*
 * Carries a customer code paired with its CusYpoloipo decimal value through a data contract, and
 * declares no SQLite attributes.
 */
using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract()]
    public class CUSBAL
    {
        [DataMember(Name = "CusCode")]
        public string CusCode { get; set; }
        [DataMember(Name = "CusYpoloipo")]
        public decimal CusYpoloipo { get; set; }
    }
}
