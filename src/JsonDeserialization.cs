/*
 * Turns a JSON string into an object of type T with DataContractJsonSerializer, so T should be a
 * data contract such as those in JsonModels.
 */
using System;
using System.IO;
using System.Text;

using System.Runtime.Serialization.Json;

using SalesOrders.Models.Json;
namespace SalesOrders
{
	public class JsonDeserialization
	{
		public T DeserializeJSon<T>(String jsonString)
		{                       
			T result = default(T);   
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));           
			// A null jsonString throws here, and no exception is caught, so callers see every
			// failure.
			using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(jsonString)))
			{                             
				result = (T)serializer.ReadObject(stream);                         
			}          
			return result;
		}
	}
}
