/*
 * Defines a row type keyed by the integer ThrAutonumber, which sqlite-net maps to a table and
 * DataContract serialization exchanges under the property names. The last three properties are
 * left out of serialization but carry no SQLite Ignore attribute. They therefore still become
 * table columns, so they can be stored locally without being sent or received.
 */
using SQLite;
using System.Runtime.Serialization;
using Windows.UI.Xaml.Media;

namespace SalesOrders.Models
{
    [DataContract]
    public class ATHR
    {
        /// <summary>
        /// Without AutoIncrement, sqlite-net writes the number held by the object. Each row must
        /// therefore get a distinct value before insert, and two rows left at 0 would clash on the
        /// key.
        /// </summary>
        [PrimaryKey]
        [DataMember(Name = "ThrAutonumber")]
        [MaxLength(20)]
        public int ThrAutonumber { get; set; }
        [DataMember(Name = "ThrOrderNo")]
        [MaxLength(30)]
        public string ThrOrderNo { get; set; }
        [DataMember(Name = "ThrDate")]
        [MaxLength(20)]
        public string ThrDate { get; set; }
        [DataMember(Name = "ThrPrsCode")]
        [MaxLength(6)]
        public string ThrPrsCode { get; set; }
        [DataMember(Name = "ThrPrsSeira")]
        [MaxLength(4)]
        public string ThrPrsSeira { get; set; }
        /// <summary>
        /// ThrPrsNumber is an int, so its MaxLength has no effect on the column.
        /// </summary>
        [DataMember(Name = "ThrPrsNumber")]
        [MaxLength(20)]
        public int ThrPrsNumber { get; set; }
        [DataMember(Name = "ThrTime")]
        [MaxLength(5)]
        public string ThrTime { get; set; }
        [DataMember(Name = "ThrCusCode")]
        [MaxLength(20)]
        public string ThrCusCode { get; set; }
        [DataMember(Name = "ThrCusTrigCode")]
        [MaxLength(20)]
        public string ThrCusTrigCode { get; set; }
        /// <summary>
        /// ThrSynolo, ThrEkptosi, ThrKAjia and ThrFpa are decimals that sqlite-net keeps as
        /// floating-point columns.
        /// </summary>
        [DataMember(Name = "ThrSynolo")]
        [MaxLength(18)]
        public decimal ThrSynolo { get; set; }
        [DataMember(Name = "ThrEkptosi")]
        [MaxLength(18)]
        public decimal ThrEkptosi { get; set; }
        [DataMember(Name = "ThrKAjia")]
        [MaxLength(18)]
        public decimal ThrKAjia { get; set; }
        [DataMember(Name = "ThrRemark")]
        [MaxLength(255)]
        public string ThrRemark { get; set; }
        [DataMember(Name = "ThrCusMetrPist")]
        [MaxLength(6)]
        public string ThrCusMetrPist { get; set; }
        [DataMember(Name = "ThrDeliveryDate")]
        [MaxLength(20)]
        public string ThrDeliveryDate { get; set; }
        [DataMember(Name = "ThrDromologio")]
        [MaxLength(11)]
        public string ThrDromologio { get; set; }
        [DataMember(Name = "ThrIsGot")]
        [MaxLength(11)]
        public string ThrIsGot { get; set; }
        [DataMember(Name = "ThrRest")]
        [MaxLength(5000)]
        public string ThrRest { get; set; }
        [DataMember(Name = "ThrTPl")]
        [MaxLength(8)]
        public string ThrTPl { get; set; }
        [DataMember(Name = "ThrFpa")]
        [MaxLength(18)]
        public decimal ThrFpa { get; set; }

        [IgnoreDataMember]
        [MaxLength(25)]
        public string ThrDateCmb { get; set; }
        [IgnoreDataMember]
        [MaxLength(50)]
        public string PrsDescription { get; set; }
        [IgnoreDataMember]
        [MaxLength(350)]
        public string Customer { get; set; }
    }
}
