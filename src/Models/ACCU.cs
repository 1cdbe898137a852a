/*
 * Describes one row of a local SQLite table that is also read and written through a data contract,
 * with each serialized name matching its property.
 */
using SQLite;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract()]
    public class ACCU
    {
        
        [DataMember(Name = "CcuPvl")]
        [MaxLength(20)]
        public string CcuPvl { get; set; }

        /// <summary>
        /// CcuCode is the table key, so two rows with the same code cannot coexist.
        /// </summary>
        [DataMember(Name = "CcuCode")]
        [PrimaryKey]
        [MaxLength(11)]
        public string CcuCode { get; set; }


        [DataMember(Name = "CcuDescription")]
        [Indexed("ACCU_2", 0)]
        [MaxLength(60)]
        public string CcuDescription { get; set; }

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
