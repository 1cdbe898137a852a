/*
 * Maps the OTMP table, keyed by ThrAutonumber, whose name matches the indexed ThrAutonumber column
 * on ATLI and OITMP. Dates and times are kept as plain strings with no parsing, unlike AITK's
 * date, so no format is checked on read or write. ThrDateCmb, PrsDescription and Customer are
 * stored columns that are excluded from serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using SQLite;

namespace SalesOrders.Models {
    [DataContract]
    public class OTMP {
        /// <summary>
        /// Integer primary key without AutoIncrement, so each row needs a distinct value assigned
        /// before insert.
        /// </summary>
        [PrimaryKey]
        [MaxLength(20)][DataMember(Name = "ThrAutonumber")]
        public Int32 ThrAutonumber { get; set; }
        [MaxLength(30)][DataMember(Name = "ThrOrderNo")]
        public string ThrOrderNo { get; set; }
        /// <summary>
        /// ThrDate, ThrTime and ThrDeliveryDate are free strings. Sorting or comparing them as text
        /// matches chronological order only if every writer uses one fixed, zero-padded format.
        /// </summary>
        [MaxLength(20)][DataMember(Name = "ThrDate")]
        public string ThrDate { get; set; }
        [MaxLength(6)][DataMember(Name = "ThrPrsCode")]
        public string ThrPrsCode { get; set; }
        [MaxLength(4)][DataMember(Name = "ThrPrsSeira")]
        public string ThrPrsSeira { get; set; }
        [MaxLength(20)][DataMember(Name = "ThrPrsNumber")]
        public Int32 ThrPrsNumber { get; set; }
        [MaxLength(5)][DataMember(Name = "ThrTime")]
        public string ThrTime { get; set; }
        [MaxLength(20)][DataMember(Name = "ThrCusCode")]
        public string ThrCusCode { get; set; }
        [MaxLength(20)][DataMember(Name = "ThrCusTrigCode")]
        public string ThrCusTrigCode { get; set; }
        [MaxLength(18)][DataMember(Name = "ThrSynolo")]
        public decimal ThrSynolo { get; set; }
        [MaxLength(18)][DataMember(Name = "ThrEkptosi")]
        public decimal ThrEkptosi { get; set; }
        [MaxLength(18)][DataMember(Name = "ThrKAjia")]
        public decimal ThrKAjia { get; set; }
        [MaxLength(255)][DataMember(Name = "ThrRemark")]
        public string ThrRemark { get; set; }
        [MaxLength(6)][DataMember(Name = "ThrCusMetrPist")]
        public string ThrCusMetrPist { get; set; }
        [MaxLength(20)][DataMember(Name = "ThrDeliveryDate")]
        public string ThrDeliveryDate { get; set; }
        [MaxLength(11)][DataMember(Name = "ThrDromologio")]
        public string ThrDromologio { get; set; }
        [MaxLength(11)][DataMember(Name = "ThrIsGot")]
        public string ThrIsGot { get; set; }
        /// <summary>
        /// ThrRest is the widest column here. SQLite does not enforce the declared length, so
        /// longer text is stored as it is.
        /// </summary>
        [MaxLength(5000)][DataMember(Name = "ThrRest")]
        public string ThrRest { get; set; }
        [MaxLength(8)][DataMember(Name = "ThrTPl")]
        public string ThrTPl { get; set; }
        [MaxLength(18)][DataMember(Name = "ThrFpa")]
        public decimal ThrFpa { get; set; }

        /// <summary>
        /// These three are filled in locally and are not serialized, so a deserialized row has them
        /// null until they are set.
        /// </summary>
        [IgnoreDataMember]
        [MaxLength(25)]
        public string ThrDateCmb { get; set; }
        [MaxLength(50)]
        [IgnoreDataMember]
        public string PrsDescription { get; set; }
        [MaxLength(350)]
        [IgnoreDataMember]
        public string Customer { get; set; }

    }
}
