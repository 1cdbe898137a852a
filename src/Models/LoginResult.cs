namespace SalesOrders.Models
{
    /// <summary>
    /// The office's login answer kept in App.LoginResultData.
    /// </summary>
    public class LoginResult
    {
    }
}
