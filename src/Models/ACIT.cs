/*
 * Maps one record to both a SQLite table and a data contract; CitCode is the primary key and
 * CitDescription carries an index for lookups.
 */
using System.Runtime.Serialization;
using SQLite;

namespace SalesOrders.Models
{
    [DataContract()]
    public class ACIT
    {
        [DataMember(Name = "CitCode")]
        [PrimaryKey]
        [MaxLength(11)]
        public string CitCode { get; set; }


        /// <summary>
        /// No other property shares the name ACIT_2, so this index covers this column alone.
        /// </summary>
        [DataMember(Name = "CitDescription")]
        [Indexed("ACIT_2", 0)]
        [MaxLength(60)]
        public string CitDescription { get; set; }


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
