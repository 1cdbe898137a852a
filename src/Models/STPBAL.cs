/*
 * Pairs an item code with two decimal values, StpYpoloipoA and StpYpoloipoB, for exchange through
 * a data contract, and declares no key, index or length.
 */
using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract()]
    public class STPBAL
    {
        [DataMember(Name = "StpIteCode")]     
        public string StpIteCode { get; set; }
        [DataMember(Name = "StpYpoloipoA")]
        public decimal StpYpoloipoA { get; set; }
        [DataMember(Name = "StpYpoloipoB")]
        public decimal StpYpoloipoB { get; set; }
    }
}
