/*
 * Maps the AMMO table, keyed by MmoCode, with each member serialized under its DataMember name.
 */
using System.Runtime.Serialization;

using SQLite;

namespace SalesOrders.Models {    
    [DataContract]
    public class AMMO {
        /// <summary>
        /// Primary key: inserting a second row with an existing MmoCode fails with a constraint
        /// error.
        /// </summary>
        [PrimaryKey][MaxLength(10)][DataMember(Name = "MmoCode")]
        public string MmoCode { get; set; }
        [MaxLength(100)][DataMember(Name = "MmoDescription")]
        public string MmoDescription { get; set; }
        [MaxLength(20)][DataMember(Name = "UnixTime")]
        public string UnixTime { get; set; }
        [MaxLength(6)][DataMember(Name = "IsActive")]
        public string IsActive { get; set; }
    }
}
