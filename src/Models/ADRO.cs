/*
 * Describes one row of a SQLite table that is also exchanged through a data contract, keyed on
 * DroCode.
 */
using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract()]
    public class ADRO
    {
        
        [DataMember(Name = "DroPvl")]
        [MaxLength(20)]
        public string DroPvl { get; set; }

        [DataMember(Name = "DroCode")]
        [PrimaryKey]
        [MaxLength(11)]
        public string DroCode { get; set; }


        /// <summary>
        /// Indexed under ADRO_2 so rows can be looked up or ordered by description without a full
        /// scan.
        /// </summary>
        [DataMember(Name = "DroDescription")]
        [MaxLength(60)]
        [Indexed("ADRO_2", 0)]
        public string DroDescription { get; set; }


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
