using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    /// <summary>
    /// Payment terms keyed by TplCode; ATHR.ThrTPl holds a code of this length or less.
    /// </summary>
    [DataContract]
    public class ATPL
    {
        [MaxLength(10)]
        [DataMember(Name = "TplCode")]
        [PrimaryKey]
        public string TplCode { get; set; }
        [MaxLength(200)]
        [DataMember(Name = "TplDescription")]
        public string TplDescription { get; set; }
        /// <summary>
        /// Zero declared length; not enforced by SQLite.
        /// </summary>
        [DataMember(Name = "DateChange")]
        [MaxLength(0)]
        public string DateChange { get; set; }
        [DataMember(Name = "UnixTime")]
        [MaxLength(20)]
        public string UnixTime { get; set; }
        [DataMember(Name = "IsActive")]
        [MaxLength(6)]
        public string IsActive { get; set; }
    }
}
