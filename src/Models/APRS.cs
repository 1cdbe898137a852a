/*
 * Defines a row type keyed by the text PrsCode, mapped by sqlite-net to a table and serialized
 * under its property names.
 */
using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract]
    public class APRS
    {
        /// <summary>
        /// As the primary key, PrsCode can't repeat across rows; MaxLength 6 declares a
        /// six-character text column.
        /// </summary>
        [PrimaryKey]
        [DataMember(Name = "PrsCode")]
        [MaxLength(6)]
        public string PrsCode { get; set; }
        [DataMember(Name = "PrsDescription")]
        [MaxLength(50)]
        public string PrsDescription { get; set; }
        [DataMember(Name = "PrsSalesman")]
        [MaxLength(20)]
        public string PrsSalesman { get; set; }
        [DataMember(Name = "PrsSeira")]
        [MaxLength(6)]
        public string PrsSeira { get; set; }
        /// <summary>
        /// PrsNumber is an int, so its MaxLength has no effect on the column.
        /// </summary>
        [DataMember(Name = "PrsNumber")]
        [MaxLength(20)]
        public int PrsNumber { get; set; }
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
