/*
 * Links a customer code to an item code in a SQLite table and a data contract. No primary key is
 * declared, so duplicate pairs are not rejected, and each code column has its own index.
 */
using System.Runtime.Serialization;
using SQLite;

namespace SalesOrders.Models
{
    [DataContract()]
    public class ASCU
    {
        
        [DataMember(Name = "CusCode")]
        [Indexed("ASCU_1", 0)]
        [MaxLength(20)]
        public string CusCode { get; set; }


        [DataMember(Name = "IteCode")]
        [MaxLength(4000)]
        [Indexed("ASCU_2", 0)]
        public string IteCode { get; set; }

        [DataMember(Name = "UnixTime")]
        [MaxLength(20)]
        public string UnixTime { get; set; }

        [DataMember(Name = "IsActive")]
        [MaxLength(6)]
        public string IsActive { get; set; }
     
    }
}
