/*
 * Defines a row type with no primary key, stored by sqlite-net and serialized under its property
 * names. PriCusCode and PriIteCode each get a separate non-unique index, so many rows may share
 * either code and a lookup on either one alone can use its index.
 */
using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract]
    public class APRI
    {
        [MaxLength(50)]
        [DataMember(Name = "PriAutoNumber")]
        public string PriAutoNumber { get; set; }
        [Indexed(Name = "APRI_1", Order = 0, Unique = false)]
        [MaxLength(20)]
        [DataMember(Name = "PriCusCode")]
        public string PriCusCode { get; set; }
        [Indexed(Name = "APRI_2", Order = 0, Unique = false)]
        [MaxLength(20)]
        [DataMember(Name = "PriIteCode")]
        public string PriIteCode { get; set; }
        [MaxLength(20)]
        [DataMember(Name = "PriSalesman")]
        public string PriSalesman { get; set; }
        /// <summary>
        /// sqlite-net stores the decimal properties as floating-point columns, so MaxLength does
        /// not bound them.
        /// </summary>
        [MaxLength(18)]
        [DataMember(Name = "PriPriceXond")]
        public decimal PriPriceXond { get; set; }
        [MaxLength(18)]
        [DataMember(Name = "PriEkptosi")]
        public decimal PriEkptosi { get; set; }
        [DataMember(Name = "DateChange")]
        [MaxLength(0)]
        public string DateChange { get; set; }
        [DataMember(Name = "UnixTime")]
        [MaxLength(20)]
        public string UnixTime { get; set; }
        [DataMember(Name = "IsActive")]
        [MaxLength(6)]
        public string IsActive { get; set; }
        [DataMember(Name = "PriEkptosi2")]
        [MaxLength(18)]
        public decimal PriEkptosi2 { get; set; }
    }
}
