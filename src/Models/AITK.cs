/*
 * Defines the AITK row, which works both as a sqlite-net table mapping and as a DataContract
 * payload whose wire names come from the DataMember attributes. The date travels as a yyyy-MM-dd
 * string through TrnDateStr, while TRNDATE holds the parsed DateTime. The table has no primary
 * key, so sqlite-net can insert and query these rows but cannot update or delete them by object.
 */
using System;
using System.Runtime.Serialization;

using SQLite;

namespace SalesOrders.Models {
    [DataContract]
    public class AITK {
        [MaxLength(20)][DataMember(Name = "CUSSALESMAN")]
        public string CUSSALESMAN { get; set; }
        /// <summary>
        /// CUSCODE and ITECODE have differently named indexes, so each gets its own single-column
        /// index rather than sharing one composite index.
        /// </summary>
        [MaxLength(20)][Indexed(Name = "AITK_1", Order = 0, Unique = false)][DataMember(Name = "CUSCODE")]
        public string CUSCODE { get; set; }
        [MaxLength(20)][Indexed(Name = "AITK_2", Order = 0, Unique = false)][DataMember(Name = "ITECODE")]
        public string ITECODE { get; set; }
        /// <summary>
        /// Left out of serialization so that only the formatted string goes on the wire; sqlite-net
        /// still stores it as its own column.
        /// </summary>
        [IgnoreDataMember]
        public DateTime TRNDATE { get; set; }
        [MaxLength(10)][DataMember(Name = "TRNDATE")]
        public string TrnDateStr {
            get { return TRNDATE.ToString("yyyy-MM-dd"); }
            // The getter drops any time of day. This setter parses with the current culture and
            // throws ArgumentNullException on null and FormatException on text it cannot read.
            set { TRNDATE = DateTime.Parse(value); }
        }
        [MaxLength(6)][DataMember(Name = "PARAST")]
        public string PARAST { get; set; }
        [MaxLength(4)][DataMember(Name = "SEIRA")]
        public string SEIRA { get; set; }
        [MaxLength(10)][DataMember(Name = "DOCNUMBER")]
        public Int32 DOCNUMBER { get; set; }
        [MaxLength(100)][DataMember(Name = "REASON")]
        public string REASON { get; set; }
        [MaxLength(18)][DataMember(Name = "QUANTITYA")]
        public decimal QUANTITYA { get; set; }
        [MaxLength(18)][DataMember(Name = "QUANTITYB")]
        public decimal QUANTITYB { get; set; }
        [MaxLength(18)][DataMember(Name = "PRICE")]
        public decimal PRICE { get; set; }
        [MaxLength(18)][DataMember(Name = "GROSSVALUE")]
        public decimal GROSSVALUE { get; set; }
        [MaxLength(18)][DataMember(Name = "DISCPCNT")]
        public decimal DISCPCNT { get; set; }
        [MaxLength(18)][DataMember(Name = "DISCPCNT2")]
        public decimal DISCPCNT2 { get; set; }
        [MaxLength(18)][DataMember(Name = "DISCVALUE")]
        public decimal DiscValue { get; set; }
        [MaxLength(18)][DataMember(Name = "NETVALUE")]
        public decimal NETVALUE { get; set; }
        [MaxLength(10)][DataMember(Name = "TRNID")]
        public Int32 TRNID { get; set; }
        [MaxLength(0)][DataMember(Name = "DateChange")]
        public string DateChange { get; set; }
        [MaxLength(10)][DataMember(Name = "CTGID")]
        public Int32 CTGID { get; set; }
        [MaxLength(6)][DataMember(Name = "IsActive")]
        public string IsActive { get; set; }
    }
}
