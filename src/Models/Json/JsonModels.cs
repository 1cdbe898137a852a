/*
 * Declares the data contracts exchanged as JSON with the server: login and address parameters sent
 * to it, and an order number read back.
 */
using System.Runtime.Serialization.Json;


using System.Runtime.Serialization;


namespace SalesOrders.Models.Json
{
	public class JsonModels
	{
		#region InitJson  class for passing params to server
		/// <summary>
		/// Each DataMember Name fixes the JSON key, independent of the C# property name.
		/// </summary>
		[DataContract]
		public class InitJson
		{
			[DataMember(Name = "Login")]
			public string Login { get; set; }

			[DataMember(Name = "Password")]
			public string Password { get; set; }

			[DataMember(Name = "Url")]
			public string Url { get; set; }
			
			[DataMember(Name = "UrlLocal")] 
			public string UrlLocal { get; set; }
		}
		#endregion InitJson class
		
		#region Get OrderNo Json
		
		[DataContract]
        public class OrderNoJson
        {
            /// <summary>
            /// The wire key is ThrParag, so an incoming object with that key fills OrderNo, and
            /// that property name never appears in the JSON.
            /// </summary>
            [DataMember(Name = "ThrParag")]
            public string OrderNo { get; set; }
        }
		
		#endregion
	}
}
