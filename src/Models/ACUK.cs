/*
 * Holds one transaction row that is stored in SQLite and exchanged through a data contract. No
 * property is marked as primary key, and lookups go through the CUSCODE index. The transaction
 * date is kept as a DateTime and crosses the contract as text through a paired string property.
 */
using System.Runtime.Serialization;
using SQLite;
using System;

namespace SalesOrders.Models
{
    [DataContract()]
    public class ACUK
    {

        [DataMember(Name = "AUTONUMBER")]
        [MaxLength(20)]
        public int AUTONUMBER { get; set; }

        [DataMember(Name = "TRNID")]
        [MaxLength(10)]
        public int TRNID { get; set; }

        [DataMember(Name = "CUSSALESMAN")]
        [MaxLength(20)]
        public string CUSSALESMAN { get; set; }

        [DataMember(Name = "CUSCODE")]
        [Indexed("ACUK_1", 0)]
        [MaxLength(20)]
        public string CUSCODE { get; set; }

        /// <summary>
        /// IgnoreDataMember only keeps this property out of the data contract; it carries no SQLite
        /// Ignore attribute, so SQLite still maps it.
        /// </summary>
        [IgnoreDataMember]
        public DateTime TRNDATE { get; set; }

        /// <summary>
        /// Serialized under the name TRNDATE as a four-digit year, month and day joined by dashes,
        /// which drops any time of day. The setter calls DateTime.Parse, which throws on null or
        /// unparseable text and reads the value using the current culture.
        /// </summary>
        [DataMember(Name = "TRNDATE")]
        [MaxLength(10)]
        public string TrnDateStr
        {
            get { return TRNDATE.ToString("yyyy-MM-dd"); }
            set { TRNDATE = DateTime.Parse(value); }

        }


        [DataMember(Name = "PARAST")]
        [MaxLength(6)]
        public string PARAST { get; set; }


        [DataMember(Name = "SEIRA")]
        [MaxLength(4)]
        public string SEIRA { get; set; }

        [DataMember(Name = "DOCNUMBER")]
        [MaxLength(10)]
        public int DOCNUMBER { get; set; }

        [DataMember(Name = "REASON")]
        [MaxLength(100)]
        public string REASON { get; set; }

        [DataMember(Name = "XREOSI")]
        [MaxLength(18)]
        public decimal XREOSI { get; set; }

        [DataMember(Name = "PISTOSI")]
        [MaxLength(18)]
        public decimal PISTOSI { get; set; }


        [DataMember(Name = "DateChange")]
        [MaxLength(0)]
        public string DateChange { get; set; }

        [DataMember(Name = "CTGID")]
        [MaxLength(10)]
        public int CTGID { get; set; }


        [DataMember(Name = "UnixTime")]
        [MaxLength(20)]
        public string UnixTime { get; set; }

        [DataMember(Name = "IsActive")]
        [MaxLength(6)]
        public string IsActive { get; set; }

    }
}
