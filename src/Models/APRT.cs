/*
 * Defines a row type with no primary key, mapped by sqlite-net and serialized under its property
 * names. PrtTimokCode and PrtIteCode are indexed separately and not uniquely, so several rows may
 * share a code and a search on either one alone can use its index.
 */
using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract]
    public class APRT
    {
        [MaxLength(100)]
        [DataMember(Name = "PrtAutoNumber")]
        public string PrtAutoNumber { get; set; }
        [Indexed(Name = "APRT_1", Order = 0, Unique = false)]
        [DataMember(Name = "PrtTimokCode")]
        [MaxLength(11)]
        public string PrtTimokCode { get; set; }
        [Indexed(Name = "APRT_2", Order = 0, Unique = false)]
        [DataMember(Name = "PrtIteCode")]
        [MaxLength(20)]
        public string PrtIteCode { get; set; }
        /// <summary>
        /// sqlite-net keeps this decimal as a floating-point column.
        /// </summary>
        [DataMember(Name = "PrtPriceXond")]
        [MaxLength(18)]
        public decimal PrtPriceXond { get; set; }
        [DataMember(Name = "DateChange")]
        [MaxLength(0)]
        public string DateChange { get; set; }
        [DataMember(Name = "UnixTime")]
        [MaxLength(20)]
        public string UnixTime { get; set; }
        [DataMember(Name = "IsActive")]
        [MaxLength(6)]
        public string IsActive { get; set; }
        [DataMember(Name = "PrtSalesman")]
        [MaxLength(20)]
        public string PrtSalesman { get; set; }
    }
}
