/*
 * Checks whether the current network profile reports internet access and returns the string "ok"
 * or a Greek message. Callers must compare text, since no boolean is returned, and any exception
 * is also folded into a message.
 */
using System;
using Windows.Web.Http;

using Windows.Networking.Connectivity;


namespace SalesOrders
{
	public class InternetConnection
	{
		public string InternetConnectionCheck()
		{
			
			string res = string.Empty;
			try
			{
				ConnectionProfile connection = NetworkInformation.GetInternetConnectionProfile();  
				// A null profile means no active connection, and the short-circuit keeps
				// GetNetworkConnectivityLevel from being called on it.
				bool internet = connection != null && connection.GetNetworkConnectivityLevel() == NetworkConnectivityLevel.InternetAccess;
				if (internet)
				{
					res = "ok";
				}
				else
				{
					res = "Δεν υπάρχει διαθέσιμη σύνδεση για το Internet ...";
				}
			}
			catch (Exception e)
			{
				res = "Απρόσμενο λάθος στον έλεγχο σύνδεσης για το Internet: " + e.ToString();
			}
			return res;
		}

		
	}
}
