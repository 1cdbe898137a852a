/*
 * Describes one ASTP row keyed by StpIteCode, stored by sqlite-net and exchanged through
 * DataContract serialization. Members up to StpEnal are serialized under their DataMember names.
 * The members after StpEnal are marked IgnoreDataMember, so they exist only in the local table and
 * in memory and never go on the wire. Four differently named indexes cover the description, the
 * category, the active flag and the combined IteCodeDescription column.
 */
using System;
using System.Runtime.Serialization;

using SQLite;

namespace SalesOrders.Models {
    [DataContract]
    public class ASTP {
        /// <summary>
        /// String primary key. Inserting a duplicate StpIteCode raises a constraint error, and
        /// sqlite-net's update and delete find the row by this value.
        /// </summary>
        [PrimaryKey][MaxLength(20)][DataMember(Name = "StpIteCode")]
        public string StpIteCode { get; set; }
        [MaxLength(20)][DataMember(Name = "StpSalesman")]
        public string StpSalesman { get; set; }
        /// <summary>
        /// Index names must be unique across the whole SQLite database, so each one carries the
        /// table prefix. sqlite-net creates indexes with IF NOT EXISTS, so a reused name would
        /// silently leave the second index uncreated.
        /// </summary>
        [MaxLength(255)][Indexed(Name = "ASTP_3", Order = 0, Unique = false)][DataMember(Name = "StpIteDescription")]
        public string StpIteDescription { get; set; }
        [MaxLength(18)][DataMember(Name = "StpVatPerCent")]
        public decimal StpVatPerCent { get; set; }
        [MaxLength(18)][DataMember(Name = "StpPriceXond")]
        public decimal StpPriceXond { get; set; }
        [MaxLength(18)][DataMember(Name = "StpPriceLian")]
        public decimal StpPriceLian { get; set; }
        [MaxLength(18)][DataMember(Name = "StpEkptvsiPerCent")]
        public decimal StpEkptvsiPerCent { get; set; }
        [MaxLength(10)][DataMember(Name = "StpMonadaA")]
        public string StpMonadaA { get; set; }
        [MaxLength(10)][DataMember(Name = "StpMonadaB")]
        public string StpMonadaB { get; set; }
        [MaxLength(18)][DataMember(Name = "StpYpoloipoA")]
        public decimal StpYpoloipoA { get; set; }
        [MaxLength(18)][DataMember(Name = "StpYpoloipoB")]
        public decimal StpYpoloipoB { get; set; }
        [MaxLength(18)][DataMember(Name = "StpSyntAB")]
        public decimal StpSyntAB { get; set; }
        [MaxLength(20)][DataMember(Name = "StpCodeBarcode")]
        public string StpCodeBarcode { get; set; }
        [MaxLength(0)][DataMember(Name = "DateChange")]
        public string DateChange { get; set; }
        [MaxLength(11)][Indexed(Name = "ASTP_2", Order = 0, Unique = false)][DataMember(Name = "StpIteCat")]
        public string StpIteCat { get; set; }
        [MaxLength(10)][DataMember(Name = "StpMiktoBaros")]
        public decimal StpMiktoBaros { get; set; }
        [MaxLength(20)][DataMember(Name = "StpCodeReference")]
        public string StpCodeReference { get; set; }
        [MaxLength(255)][DataMember(Name = "StpRemarks")]
        public string StpRemarks { get; set; }
        [MaxLength(20)][DataMember(Name = "UnixTime")]
        public string UnixTime { get; set; }
        [MaxLength(6)][Indexed(Name = "ASTP_5", Order = 0, Unique = false)][DataMember(Name = "IsActive")]
        public string IsActive { get; set; }
        [MaxLength(10)][DataMember(Name = "StpMMO1")]
        public string StpMMO1 { get; set; }
        [MaxLength(10)][DataMember(Name = "StpMMO2")]
        public string StpMMO2 { get; set; }
        [MaxLength(60)][DataMember(Name = "StpEnal")]
        public string StpEnal { get; set; }

        /// <summary>
        /// Not serialized, but still a stored and indexed column, so searches over it only find
        /// rows after local code has filled it in.
        /// </summary>
        [MaxLength(275)][Indexed(Name = "ASTP_4", Order = 0, Unique = false)]
        [IgnoreDataMember]
        public string IteCodeDescription { get; set; }
        /// <summary>
        /// From here on the fields are local working values with no wire counterpart. A row
        /// produced by deserialization leaves them at their defaults: zero, null or false.
        /// </summary>
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal UnitPrice { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal DiscountA { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal DiscountB { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal UnitsA { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal UnitsB { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal TotalPrice { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal FinalPrice { get; set; }
        /// <summary>
        /// This is an Int32 column despite MaxLength(20), because sqlite-net applies the length
        /// attribute only to string columns.
        /// </summary>
        [MaxLength(20)]
        [IgnoreDataMember]
        public Int32 TliAutoNumber { get; set; }
        [MaxLength(255)]
        [IgnoreDataMember]
        public string LineRemark { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal QtyFreeA { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal QtyFreeB { get; set; }
        [MaxLength(10)]
        [IgnoreDataMember]
        public string StpMonadaFreeA { get; set; }
        [MaxLength(10)]
        [IgnoreDataMember]
        public string StpMonadaFreeB { get; set; }
        /// <summary>
        /// sqlite-net stores these Boolean flags as integer columns holding 0 or 1, and MaxLength
        /// has no effect on them.
        /// </summary>
        [MaxLength(1)]
        [IgnoreDataMember]
        public Boolean PriceChange { get; set; }
        [MaxLength(1)]
        [IgnoreDataMember]
        public Boolean DiscountChange { get; set; }
        [MaxLength(1)]
        [IgnoreDataMember]
        public Boolean Discount2Change { get; set; }
        [MaxLength(18)]
        [IgnoreDataMember]
        public decimal Zero { get; set; }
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
    }
}
