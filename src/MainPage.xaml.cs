using SalesOrders.Models.Json;
using static SalesOrders.Models.Json.JsonModels;
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace SalesOrders
{
    /// <summary>
    /// Basakh selidha.
    /// Checks the syncro status between the tablet DB and the Central DB
    ///  on the cloud if connection fails try to use the local DB 
    /// </summary>
    public sealed partial class MainPage : Windows.UI.Xaml.Controls.Page
    {
        /// <summary>
        /// Cool things going on to our game
        ///  First the timer ticks and updates data and time every second
        ///  The logins are checked against server and in case of failure againt local db
        ///  The synchro is working if the login succeess.
        /// </summary>
        private InternetConnection IC;
        private JsonWebClient JWC;
        private JsonDeserialization JD;
        private Synchronization SYNC;

        // Obj Pool for the above objects
        private ObjectPool<InternetConnection> icOP = new ObjectPool<InternetConnection>(() => new InternetConnection());
        private ObjectPool<JsonWebClient> jwcOP = new ObjectPool<JsonWebClient>(() => new JsonWebClient());
        private ObjectPool<JsonDeserialization> jdOP = new ObjectPool<JsonDeserialization>(() => new JsonDeserialization());
        private ObjectPool<Synchronization> syncOP = new ObjectPool<Synchronization>(() => new Synchronization());

        public MainPage()
        {
            this.InitializeComponent();
        }

        Windows.Foundation.Point initialPosition;

        /// Slide effects
        private void OnManipulationStarted(object sender, Windows.UI.Xaml.Input.ManipulationStartedRoutedEventArgs e)
        {
            this.initialPosition = e.Position;
        }

        private void OnManipulationCompleted(object sender, Windows.UI.Xaml.Input.ManipulationCompletedRoutedEventArgs e)
        {
            // A horizontal swipe of at least 500 pixels to the left exits the app; one to the
            // right acts as Start. Only one of the two can fire for a given swipe.
            if (this.initialPosition.X - e.Position.X >= 500) { Windows.UI.Xaml.Application.Current.Exit(); }
            if (e.Position.X - this.initialPosition.X >= 500) { Start_Click(sender, e); }
        }

        /// Clock timer for updating date time
        private void timer_Tick(object sender, object e)
        {
            // The date and the time are separated by three spaces, using the formatters held by
            // App.
            curdate.Text = App.dateFormater.Format(DateTime.Now) + "   " + App.timeFormater.Format(DateTime.Now);
        }

        /// <summary>
        /// OnNavigated we create our objects and show initial animations 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            IC = icOP.GetObject();
            JWC = jwcOP.GetObject();
            JD = jdOP.GetObject();
            SYNC = syncOP.GetObject();

            // App.timer is shared. The handler is added here and removed in OnNavigatedFrom;
            // without the removal, each return to this page would add another handler to the same
            // timer.
            App.timer.Tick += timer_Tick;
            App.timer.Interval = TimeSpan.FromSeconds(1);
            App.timer.Start();

            // Animation for in
            Storyboard s = new Storyboard();

            // Slides the page in from 1000 pixels to the left over 0.2 seconds.
            DoubleAnimation tr = new DoubleAnimation()
            {
                From = -1000,
                To = 0,
                Duration = TimeSpan.FromSeconds(.2)
            };
            Storyboard.SetTarget(tr, this.translate);
            // Animates the X property of translate.
            Storyboard.SetTargetProperty(tr, "X");
            s.Children.Add(tr);

            s.Begin();
        }
        
        /// <summary>
        /// OnNavigatedFrom we release objects to pool and detach event handlers
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // The objects go back to their pools and are taken again in the next OnNavigatedTo.
            this.icOP.PutObject(IC);
            this.jwcOP.PutObject(JWC);
            this.jdOP.PutObject(JD);
            this.syncOP.PutObject(SYNC);

            App.timer.Stop();
            App.timer.Tick -= timer_Tick;
        }

        /// <summary>
        /// Prepares the system for use
        /// Check the logins (internet or local).
        /// Start syncro if logins ok
        /// </summary>
        private async void Start_Click(object sender, RoutedEventArgs e)
        {
            //Declare the is internet available
            string result = string.Empty;
            
            string url_ret = string.Empty;
            string url_ret2 = string.Empty;
            bool conn = false;

            // Check if conditions are met for login
            TextBox userid = (TextBox)this.FindName("userid");
            PasswordBox password = (PasswordBox)this.FindName("password");

            // This check also keeps the Substring(Length - 1) calls below in range, since both
            // strings have at least one character. An entry of just "$" passes and is looked up
            // locally as an empty string.
            if (userid.Text == "" || password.Password == "")
            {
                MessageDialog md = new MessageDialog("Πρέπει να εισάγετε Χρήστη και Κωδικό ...");
                await md.ShowAsync();
            }
            else
            {
                // Check internet connection available
                result = this.IC.InternetConnectionCheck();

                // Skipping internet stuff for testing reasons
                if (result != "ok" && userid.Text.Substring(userid.Text.Length-1,1) == "$" 
                    && password.Password.Substring(password.Password.Length-1, 1) == "$")
                {
                    // Try intrenal connection for super user
                    using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
                    {
                        // Offline path: the trailing "$" is stripped from both values before
                        // comparing with USRTMP, so "admin$" is matched against AppLogin "admin".
                        var query1 = db.Table<USRTMP>().Where(c => c.AppLogin == userid.Text.Substring(0, userid.Text.Length - 1) 
                                           && c.AppPassword == password.Password.Substring(0, password.Password.Length - 1));
                                                              
                        // SingleOrDefault returns null when no row matches and throws when more
                        // than one row matches.
                        var l = query1.SingleOrDefault();
                        if (l != null) { conn = true; }
                    }

                    if (conn) { this.Frame.Navigate(typeof(Views.Customers)); }
                    else { await new MessageDialog("Μη έγκυρος συνδυασμός για Χρήστη και Κωδικό ...").ShowAsync(); }
                }
                else
                {
                    if (result != "ok")
                    {
                        MessageDialog md2 = new MessageDialog(result);
                        await md2.ShowAsync();
                    }
                    else
                    {
                        // Escaping keeps characters such as & or = inside the login or password
                        // from breaking the query string.
                        url_ret = "http://orders.example/webs/orders/getete.php?login=" + Uri.EscapeDataString(userid.Text) +
                                                             "&password=" + Uri.EscapeDataString(password.Password);

                        // final string in the Http GET
                        url_ret = await JWC.HttpRequestGet(url_ret);
                        
                        // Only the first five characters are compared, so any reply starting with
                        // "Error" counts as a failed login. Replies of up to four characters are
                        // kept whole, so "[]" (two characters) stays "[]".
                        if (url_ret.Length > 4) { url_ret2 = url_ret.Substring(0, 5); }
                        else { url_ret2 = url_ret; }

                        // "[]" matches only when the whole reply is exactly "[]", because a longer
                        // reply has already been cut to five characters.
                        if (url_ret2 == "Error" || url_ret2 == "[]") 
                        {
                            MessageDialog md2 = new MessageDialog("Μη έγκυρος συνδυασμός για Χρήστη και Κωδικό ...");
                            await md2.ShowAsync();
                        } 
                        else
                        {
                            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
                            {
                                // A user already in the local table goes straight to Customers.
                                // Only a user not found locally triggers synchronization from the
                                // server reply.
                                var query = db.Table<USRTMP>().Where(c => c.AppLogin == userid.Text && c.AppPassword == password.Password);
                                var l = query.SingleOrDefault();
                                if (l != null) { conn = true; }
                            }

                            if (conn)
                            {
                                this.Frame.Navigate(typeof(Views.Customers));
                            }
                            else
                            {
                                // Deserialize json to List
                                List<InitJson> m = JD.DeserializeJSon<List<InitJson>>(url_ret);

                                //foreach Url address to synchronize
                                foreach (var item in m)
                                {
                                    // we are about to synchronize
                                    ApplicationDataContainer roamingSettings = Windows.Storage.ApplicationData.Current.RoamingSettings;

                                    // the value in location
                                    roamingSettings.Values["Url"] = item.Url;

                                    // Disable the controls and release the DB's
                                    this.pring.IsActive = true;
                                    // The Start button stays hidden while each target is being
                                    // synchronized, so it can't be pressed again during the await.
                                    this.pringmsg.Visibility = Visibility.Visible;
                                    this.Start.Visibility = Visibility.Collapsed;

                                    //async
                                    conn = await SYNC.Synchronize(item.Url, item.Login, item.Password);

                                    // Enable the controls again
                                    this.Start.Visibility = Visibility.Visible;
                                    this.pring.IsActive = false;
                                    this.pringmsg.Visibility = Visibility.Collapsed;

                                    // A failed target ends the synchronization as failed
                                    if (!conn) { break; }
                                }
                                // The loop stops at the first failed target, so true here means
                                // every target synced. An empty reply list leaves conn false from
                                // the local lookup, so the failure dialog is shown.
                                if (conn == true)
                                {
                                    this.Frame.Navigate(typeof(Views.Customers));
                                }
                                else
                                {
                                    // If syncro fails abandon
                                    MessageDialog md3 = new MessageDialog("Ο Συγχρονισμός απέτυχε. Δοκιμάστε αργότερα ...");
                                    await md3.ShowAsync();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the entered login in the roaming settings
        /// </summary>
        private void userid_TextChanged(object sender, Windows.UI.Xaml.Controls.TextChangedEventArgs e)
        {
            ApplicationDataContainer roamingSettings = Windows.Storage.ApplicationData.Current.RoamingSettings;
            // Written on every keystroke, so roaming settings always hold the current text.
            roamingSettings.Values["UserId"] = userid.Text;
        }

        private void password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ApplicationDataContainer roamingSettings = Windows.Storage.ApplicationData.Current.RoamingSettings;
            // Written on every change, the same as UserId.
            roamingSettings.Values["Password"] = password.Password;
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Windows.UI.Xaml.Application.Current.Exit();
        }
    }
}
