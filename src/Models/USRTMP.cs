/*
 * Holds a login and password pair that sqlite-net can store as two text columns, while
 * DataContract serialization skips both.
 */
using SQLite;
using System;
using System.Runtime.Serialization;

namespace SalesOrders.Models
{
    [DataContract]
    public class USRTMP
    {
        [IgnoreDataMember]
        [MaxLength(30)]
        public String AppLogin { get; set; }
        [MaxLength(30)]
        [IgnoreDataMember]
        public String AppPassword { get; set; }
    }
}
