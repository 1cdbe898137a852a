/*
 * Sends GET or POST requests through HttpWebRequest and returns the whole response body as a
 * string. Both methods catch every exception and return a Greek-prefixed error text instead, so a
 * caller can only tell failure from a body by inspecting the string. The POST variant writes its
 * JSON as UTF-8 before awaiting the response, and traces the URL, body length, response and errors
 * to debug output.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using System.Text;
using System.Net;
using System.Diagnostics;
using System.Runtime.Serialization.Json;


namespace SalesOrders.Models.Json
{
	public class JsonWebClient
	{

		// This class is a simple http client for post/get functionality 

		
		
		public async Task<string> HttpRequestGet(string url)
		{
			try
			{
				String result;

				Uri requestUri = new Uri(url);
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUri);

				httpWebRequest.Method = "GET";
				httpWebRequest.ContentType = "application/json;charset=UTF-8";
				
				// FromAsync wraps the Begin/End pair in a task. A non-success HTTP status makes
				// EndGetResponse throw WebException, which ends in the catch.
				HttpWebResponse httpResponse = (HttpWebResponse) await Task.Factory.FromAsync(httpWebRequest.BeginGetResponse, httpWebRequest.EndGetResponse, null);


				using (httpResponse)
				{
				   Stream responseStream = httpResponse.GetResponseStream();
				   // StreamReader decodes as UTF-8 unless a byte order mark says otherwise,
				   // ignoring any response charset.
				   StreamReader streamReader = new StreamReader(responseStream);
				   result = await streamReader.ReadToEndAsync();
				}

				return result;
			}
			catch (Exception e) 
			{
				return "Απρόσμενο λάθος Response: "+e.ToString();
			}
			
		}
		
		
		public async Task<string> HttpRequestSend(string url,string json)
		{
			try
			{
				string result;
				System.Diagnostics.Debug.WriteLine("dev trace URL request:"+url);
				System.Diagnostics.Debug.WriteLine("dev trace JSON request length:"+(json == null ? 0 : json.Length));

				Uri requestUri = new Uri(url);
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUri);

				httpWebRequest.Method = "POST";
				httpWebRequest.ContentType = "application/json;charset=UTF-8";

				// A null json throws ArgumentNullException here, which the catch turns into the
				// error string.
				byte[] bytes = Encoding.UTF8.GetBytes(json);

				// The body must be fully written and the request stream closed before the response
				// is requested.
				using (Stream stream = await httpWebRequest.GetRequestStreamAsync())
				{
					await stream.WriteAsync(bytes, 0, bytes.Length);

				}
				
				
                HttpWebResponse httpResponse = (HttpWebResponse)await Task.Factory.FromAsync(httpWebRequest.BeginGetResponse, httpWebRequest.EndGetResponse, null);


                using (httpResponse)
				{
				   Stream responseStream = httpResponse.GetResponseStream();
				   StreamReader streamReader = new StreamReader(responseStream);
				   result = await streamReader.ReadToEndAsync();
				}

								System.Diagnostics.Debug.WriteLine("dev trace JSON response:"+result);
				return result;
			}
			catch (Exception e)
			{
				              System.Diagnostics.Debug.WriteLine("dev trace error response: "+e.ToString());
				return "Απρόσμενο λάθος Response: "+e.ToString();
			}

		} 
		
		
		


	}
}
