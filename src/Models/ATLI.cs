/*
 * Maps one ATLI row, keyed by TliAutoNumber and indexed on ThrAutonumber, for both sqlite-net
 * storage and DataContract serialization. The serialized members end at TliPosotitaFreeB. The
 * members after it carry IgnoreDataMember, so they are stored as local columns but are never sent
 * or read on the wire. The explicit parameterless constructor does nothing beyond what the default
 * constructor would do.
 */
using System;
using System.Runtime.Serialization;

using SQLite;

namespace SalesOrders.Models {
    [DataContract]
    public class ATLI {
        /// <summary>
        /// Integer primary key without AutoIncrement, so the caller has to give each row a distinct
        /// value before insert. A duplicate fails with a constraint error, and an unassigned key is
        /// stored as zero.
        /// </summary>
        [MaxLength(20)][PrimaryKey][DataMember(Name = "TliAutoNumber")]
        public Int32 TliAutoNumber { get; set; }
        /// <summary>
        /// Has the same name as OTMP's primary key. The index lets all ATLI rows that carry one
        /// ThrAutonumber value be fetched without scanning the table.
        /// </summary>
        [MaxLength(20)][Indexed(Name = "ATLI_2", Order = 0, Unique = false)][DataMember(Name = "ThrAutonumber")]
        public Int32 ThrAutonumber { get; set; }
        [MaxLength(30)][DataMember(Name = "TliOrderNo")]
        public string TliOrderNo { get; set; }
        [MaxLength(11)][DataMember(Name = "TliPrsCode")]
        public string TliPrsCode { get; set; }
        [MaxLength(6)][DataMember(Name = "TliPrsSeira")]
        public string TliPrsSeira { get; set; }
        [MaxLength(20)][DataMember(Name = "TliPrsNumber")]
        public Int32 TliPrsNumber { get; set; }
        [MaxLength(20)][DataMember(Name = "TliIteCode")]
        public string TliIteCode { get; set; }
        [MaxLength(18)][DataMember(Name = "TliPosotitaA")]
        public decimal TliPosotitaA { get; set; }
        [MaxLength(18)][DataMember(Name = "TliPrice")]
        public decimal TliPrice { get; set; }
        [MaxLength(18)][DataMember(Name = "TliAjia")]
        public decimal TliAjia { get; set; }
        [MaxLength(18)][DataMember(Name = "TliEkptosiPerCent")]
        public decimal TliEkptosiPerCent { get; set; }
        [MaxLength(18)][DataMember(Name = "TliEkptosi")]
        public decimal TliEkptosi { get; set; }
        [MaxLength(18)][DataMember(Name = "TliKAjia")]
        public decimal TliKAjia { get; set; }
        [MaxLength(18)][DataMember(Name = "TliPosotitaB")]
        public decimal TliPosotitaB { get; set; }
        [MaxLength(18)][DataMember(Name = "TliFpa")]
        public decimal TliFpa { get; set; }
        [MaxLength(18)][DataMember(Name = "TliEkptosi2")]
        public decimal TliEkptosi2 { get; set; }
        [MaxLength(255)][DataMember(Name = "TliLineRemark")]
        public string TliLineRemark { get; set; }
        [MaxLength(18)][DataMember(Name = "TliPosotitaFreeA")]
        public decimal TliPosotitaFreeA { get; set; }
        [MaxLength(18)][DataMember(Name = "TliPosotitaFreeB")]
        public decimal TliPosotitaFreeB { get; set; }

        /// <summary>
        /// Deserialized rows leave these fields at their defaults, so they hold values only once
        /// local code sets them.
        /// </summary>
        [MaxLength(3)]
        [IgnoreDataMember]
        public string TliIsDeleted { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal TliYpoloipoA { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal TliYpoloipoB { get; set; }
        [MaxLength(10)]
        [IgnoreDataMember]
        public string TliMonadaA { get; set; }
        [MaxLength(10)]
        [IgnoreDataMember]
        public string TliMonadaB { get; set; }
        [MaxLength(10)]
        [IgnoreDataMember]
        public string TliMonadaFreeA { get; set; }
        [MaxLength(10)]
        [IgnoreDataMember]
        public string TliMonadaFreeB { get; set; }
        [MaxLength(255)]
        [IgnoreDataMember]
        public string IteDescription { get; set; }
        /// <summary>
        /// Held as strings here, unlike the Boolean PriceChange, DiscountChange and Discount2Change
        /// on ASTP.
        /// </summary>
        [MaxLength(40)]
        [IgnoreDataMember]
        public string PriceChangeStr { get; set; }
        [MaxLength(40)]
        [IgnoreDataMember]
        public string DiscountChangeStr { get; set; }
        [MaxLength(40)]
        [IgnoreDataMember]
        public string Discount2ChangeStr { get; set; }
        [MaxLength(40)]
        [IgnoreDataMember]
        public string MinusKey { get; set; }
        [MaxLength(40)]
        [IgnoreDataMember]
        public string PlusKey { get; set; }
        [MaxLength(10)]
        [IgnoreDataMember]
        public string UnitAVisibility { get; set; }
        [MaxLength(10)]
        [IgnoreDataMember]
        public string UnitBVisibility { get; set; }

        /// <summary>
        /// sqlite-net creates each row through a parameterless constructor, so this one has to stay
        /// if other constructors are added.
        /// </summary>
        public ATLI() {
        }
    }
}
