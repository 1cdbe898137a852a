/*
 * Maps the OITMP table, whose members, primary key, indexed column and DataMember names match
 * ATLI's one for one. It is a separate table, so rows held here and rows held in ATLI are stored
 * independently. As in ATLI, the members from TliIsDeleted onward are ignored for serialization
 * but are still stored as columns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using SQLite;

namespace SalesOrders.Models {
    [DataContract]
    public class OITMP {
        /// <summary>
        /// Integer primary key with no AutoIncrement. Values have to be assigned before insert and
        /// must be distinct within this table, independent of ATLI's keys.
        /// </summary>
        [PrimaryKey]
        [MaxLength(20)][DataMember(Name = "TliAutoNumber")]
        public Int32 TliAutoNumber { get; set; }
        /// <summary>
        /// Named OITMP_2 rather than reusing ATLI_2 because all SQLite index names share one
        /// namespace per database. With a reused name, sqlite-net's CREATE INDEX IF NOT EXISTS
        /// would skip creating this index.
        /// </summary>
        [MaxLength(20)][Indexed(Name = "OITMP_2", Order = 0, Unique = false)][DataMember(Name = "ThrAutonumber")]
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
        /// <summary>
        /// sqlite-net stores decimal columns as SQLite float values, so amounts round-trip through
        /// double precision. Digits beyond about fifteen significant places are not kept.
        /// </summary>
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
        /// Whatever is set here stays in the local table and is not sent with the serialized row.
        /// </summary>
        [IgnoreDataMember][MaxLength(3)]
        public string TliIsDeleted { get; set; }
        [IgnoreDataMember]
        [MaxLength(18)]
        public decimal TliYpoloipoA { get; set; }
        [IgnoreDataMember]
        [MaxLength(18)]                
        public decimal TliYpoloipoB { get; set; }
        [IgnoreDataMember]
        [MaxLength(10)]                
        public string TliMonadaA { get; set; }
        [IgnoreDataMember]
        [MaxLength(10)]                
        public string TliMonadaB { get; set; }
        [IgnoreDataMember]
        [MaxLength(10)]                
        public string TliMonadaFreeA { get; set; }
        [IgnoreDataMember]
        [MaxLength(10)]                
        public string TliMonadaFreeB { get; set; }
        [IgnoreDataMember]
        [MaxLength(255)]                
        public string IteDescription { get; set; }        
        /// <summary>
        /// These three are strings here, while ASTP's PriceChange, DiscountChange and
        /// Discount2Change are Booleans.
        /// </summary>
        [IgnoreDataMember]
        [MaxLength(40)]
        public string PriceChangeStr { get; set; }        
        [IgnoreDataMember]
        [MaxLength(40)]
        public string DiscountChangeStr { get; set; }        
        [IgnoreDataMember]
        [MaxLength(40)]
        public string Discount2ChangeStr { get; set; }        
        [IgnoreDataMember]
        [MaxLength(40)]
        public string MinusKey { get; set; }
        [IgnoreDataMember]
        [MaxLength(40)]
        public string PlusKey { get; set; }
        [IgnoreDataMember]
        [MaxLength(10)]
        public string UnitAVisibility { get; set; }
        [IgnoreDataMember]
        [MaxLength(10)]
        public string UnitBVisibility { get; set; }
    }
}
