/*
 * Defines a record that sqlite-net maps to a table and that DataContract serialization reads and
 * writes under names equal to the property names. Every value is held as a short string except
 * ThrAutonumber, which is an int.
 */
using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract]
    public class APAR
    {
        /// <summary>
        /// ParAutoNumber is the primary key, so no two rows can share a value; MaxLength only sets
        /// the declared width of the text column.
        /// </summary>
        [MaxLength(20)]
        [PrimaryKey]
        [DataMember(Name = "ParAutoNumber")]
        public string ParAutoNumber { get; set; }
        [DataMember(Name = "ParChangeDiscountYes")]
        [MaxLength(11)]
        public string ParChangeDiscountYes { get; set; }
        [DataMember(Name = "ParChangePriceYes")]
        [MaxLength(11)]
        public string ParChangePriceYes { get; set; }
        [DataMember(Name = "DiscountItems")]
        [MaxLength(11)]
        public string DiscountItems { get; set; }
        [DataMember(Name = "DiscountCustomers")]
        [MaxLength(11)]
        public string DiscountCustomers { get; set; }
        [DataMember(Name = "DiscountCustItems")]
        [MaxLength(11)]
        public string DiscountCustItems { get; set; }
        [DataMember(Name = "DateChange")]
        [MaxLength(0)]
        public string DateChange { get; set; }
        [DataMember(Name = "UnixTime")]
        [MaxLength(20)]
        public string UnixTime { get; set; }
        /// <summary>
        /// Same name and int type as the key of ATHR; MaxLength only sizes string columns, so it
        /// puts no limit on this integer.
        /// </summary>
        [DataMember(Name = "ThrAutonumber")]
        [MaxLength(20)]
        public int ThrAutonumber { get; set; }
        [DataMember(Name = "IsActive")]
        [MaxLength(6)]
        public string IsActive { get; set; }
        [DataMember(Name = "ParChangeDiscount2Yes")]
        [MaxLength(5)]
        public string ParChangeDiscount2Yes { get; set; }
        [DataMember(Name = "MmoAB")]
        [MaxLength(11)]
        public string MmoAB { get; set; }
    }
}
