using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Globalization.DateTimeFormatting;
using Windows.Storage;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using SQLite;
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using SalesOrders.ViewModels;

// The Split App template is documented at http://go.microsoft.com/fwlink/?LinkId=234228

namespace SalesOrders
{
    /// <summary>
    /// Provides application-specific behavior to supplement the default Application class.
    /// </summary>
    sealed partial class App : Application
    {
        /// <summary>
        /// Holds the Database Connection for this session.
        /// </summary>
        public static SQLite.SQLiteConnection conn;

        /// <summary>
        /// Session-wide values shared by every page through these static fields; they hold whatever
        /// was last assigned and are not reset on their own.
        /// </summary>
        public static string UserOffice;                // User Offices
        public static string UserDepartment;            // User Department
        public static string UserDefOffice;             // User Default Office
        public static string UserDefDepartment;         // User Default Department
        public static string DevCode;
        public static string DistinctLoginSalesman;
        public static string DistinctLoginTeam;
        public static string DistinctLoginCountry;
        public static string DistinctLoginManager;
        public static string DefaultCountry;
        public static string DefaultCurrency;
        public static decimal DefaultCurrencyRate;
        /// <summary>
        /// Starts at -1, outside any real percentage, so code can tell that no VAT rate has been
        /// assigned yet.
        /// </summary>
        public static decimal StpVatPerCent = -1;       // FPA %
        public static string FontColor;
        public static string Background;
        public static string BackgroundImage;

        /// <summary>
        /// Cached copy of the active ASTP rows. ShowSelectedOrderItemsInItemsList replaces it after
        /// loading an order's lines, so it is only as fresh as the last reload.
        /// </summary>
        public static List<ASTP> itemsListAll;          // Current Items List

        public static string cancelResult { set; get; } // Cancel Report data
        public static string cancelFields { set; get; } // Cancel Report fields

        public static string IsSearch { set; get; }     // Seperate between Edit and Search Fields

        public static string appCultureInfo;            // Decimal Separator
        public static string appCurInfo;                // Currency Format

        public static string checkConn;                 // Checking Connection result

        public static LoginResult LoginResultData;      // Web Service Login Result Data for Version 1

        public static string PrintDocument { set; get; } // Print Document

        public static DispatcherTimer timer;            // Clock of every page
        public static DateTimeFormatter dateFormater;   // Clock date
        public static DateTimeFormatter timeFormater;   // Clock time


        /// <summary>
        /// Initializes the singleton Application object.  This is the first line of authored code
        /// executed, and as such is the logical equivalent of main() or WinMain().
        /// </summary>
        public App()
        {
            this.InitializeComponent();
            this.Suspending += OnSuspending;
        }

        /// <summary>
        /// Invoked when the application is launched normally by the end user.  Other entry points
        /// will be used such as when the application is launched to open a specific file.
        /// </summary>
        /// <param name="e">Details about the launch request and process.</param>
        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            SQLiteConnectionString.DBPath = System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, "SalesOrders.sqlite");
            SQLiteConnectionString.CreateTables();
            timer = new DispatcherTimer();
            dateFormater = new DateTimeFormatter("shortdate");
            timeFormater = new DateTimeFormatter("longtime");

            // Create a Frame to act as the navigation context and navigate to the first page
            var rootFrame = new Frame();
            // Every launch opens the account page first, whatever the launch arguments ask for. A
            // failed navigation throws, because the window would otherwise have no page to show.
            if (!rootFrame.Navigate(typeof(MainPage)))
            {
                throw new Exception("Failed to create initial page");
            }

            // Place the frame in the current Window
            Window.Current.Content = rootFrame;
            // Transparent title bar colours let the page background show through behind the
            // caption buttons.
            ApplicationView.GetForCurrentView().TitleBar.BackgroundColor = Windows.UI.Colors.Transparent;
            ApplicationView.GetForCurrentView().TitleBar.ButtonBackgroundColor = Windows.UI.Colors.Transparent;

            // Ensure the current window is active
            Window.Current.Activate();
        }

        /// <summary>
        /// Invoked when application execution is being suspended.  Application state is saved
        /// without knowing whether the application will be terminated or resumed with the contents
        /// of memory still intact.
        /// </summary>
        /// <param name="sender">The source of the suspend request.</param>
        /// <param name="e">Details about the suspend request.</param>
        private void OnSuspending(object sender, SuspendingEventArgs e)
        {
            // The deferral completes at once, so nothing is saved on suspend and unsaved state is
            // lost if the app is then terminated.
            var deferral = e.SuspendingOperation.GetDeferral();
            deferral.Complete();
        }
    }
}
