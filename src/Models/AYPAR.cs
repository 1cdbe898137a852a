/*
 * Holds one item line tied to a customer for SQLite storage and a data contract, with two
 * quantities and two discount values kept as decimals. No primary key is declared, so nothing
 * stops duplicate rows, and only CUSCODE is indexed.
 */
using System.Runtime.Serialization;
using SQLite;

namespace SalesOrders.Models
{
    [DataContract()]
    public class AYPAR
    {

        [DataMember(Name = "AUTONUMBER")]
        [MaxLength(20)]
        public int AUTONUMBER { get; set; }

        [DataMember(Name = "CUSSALESMAN")]
        [MaxLength(20)]
        public string CUSSALESMAN { get; set; }

        /// <summary>
        /// The AYPAR_1 index serves lookups of all lines for one customer code.
        /// </summary>
        [DataMember(Name = "CUSCODE")]
        [Indexed("AYPAR_1", 0)]
        [MaxLength(20)]
        public string CUSCODE { get; set; }


        /// <summary>
        /// ITECODE has no index, so filtering on it alone scans the table.
        /// </summary>
        [DataMember(Name = "ITECODE")]
        [MaxLength(20)]
        public string ITECODE { get; set; }

        [DataMember(Name = "QUANTITYA")]
        [MaxLength(18)]
        public decimal QUANTITYA { get; set; }

        [DataMember(Name = "QUANTITYB")]
        [MaxLength(18)]
        public decimal QUANTITYB { get; set; }

        [DataMember(Name = "DISCPCNT")]
        [MaxLength(18)]
        public decimal DISCPCNT { get; set; }

        [DataMember(Name = "DISCPCNT2")]
        [MaxLength(18)]
        public decimal DISCPCNT2 { get; set; }

        [DataMember(Name = "LINEREMARK")]
        [MaxLength(255)]
        public string LINEREMARK { get; set; }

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
