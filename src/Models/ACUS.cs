/*
 * Describes one customer row for a local SQLite table and a data contract, keyed on CusCode, with
 * separate indexes on several search fields.
 */
using System.Runtime.Serialization;
using SQLite;

namespace SalesOrders.Models
{
    /// <summary>
    /// Index names ACUS_2 to ACUS_6 each appear on one property only, so each index covers a single
    /// column.
    /// </summary>
    [DataContract()]
    public class ACUS
    {
        /// <summary>
        /// Primary key, so a plain insert of a second row with the same code is rejected.
        /// </summary>
        [DataMember(Name = "CusCode")]
        [PrimaryKey]
        [MaxLength(20)]
        public string CusCode { get; set; }

        [DataMember(Name = "CusDromologio")]
        [MaxLength(11)]
        [Indexed("ACUS_2", 0)]
        public string CusDromologio { get; set; }


        [DataMember(Name = "CusDescription")]
        [MaxLength(50)]
        public string CusDescription { get; set; }

        [DataMember(Name = "CusProfesion")]
        [MaxLength(50)]
        public string CusProfesion { get; set; }

        [DataMember(Name = "CusAddress")]
        [MaxLength(255)]
        public string CusAddress { get; set; }

        [DataMember(Name = "CusDoy")]
        [MaxLength(20)]
        public  string CusDoy { get; set; }

        [DataMember(Name = "CusAfm")]
        [MaxLength(9)]
        public string CusAfm { get; set; }

        [DataMember(Name = "CusTelefon")]
        [MaxLength(255)]
        public string CusTelefon { get; set; }

        [DataMember(Name = "CusEkptosiPerCent")]
        [MaxLength(18)]
        public decimal CusEkptosiPerCent { get; set; }

        [DataMember(Name = "CusMetrPist")]
        [MaxLength(6)]
        public string CusMetrPist { get; set; }

        [DataMember(Name = "CusYpoloipo")]
        [MaxLength(18)]
        public decimal CusYpoloipo { get; set; }

        [DataMember(Name = "CusTimok")]
        [Indexed("ACUS_4", 0)]
        [MaxLength(10)]
        public string CusTimok { get; set; }


        [DataMember(Name = "CusCat")]
        [Indexed("ACUS_3", 0)]
        [MaxLength(11)]
        public string CusCat { get; set; }

        [DataMember(Name = "CusRemarks")]
        [MaxLength(255)]
        public string CusRemarks { get; set; }


        [DataMember(Name = "UnixTime")]
        [MaxLength(20)]
        public string UnixTime { get; set; }

        [DataMember(Name = "IsActive")]
        [MaxLength(6)]
        [Indexed("ACUS_6", 0)]
        public string IsActive { get; set; }



        /// <summary>
        /// Left out of the data contract, so deserialization never fills it and it stays null
        /// unless set locally. Its length of 314 equals 50 + 9 + 255, the limits of CusDescription,
        /// CusAfm and CusAddress, and it has its own index, ACUS_5.
        /// </summary>
        [Indexed("ACUS_5", 0)]
        [MaxLength(314)]
        [IgnoreDataMember]
        public string CusDescriptionAfmAddress { get; set; }

    }
}
