/*
 * Shows the customer list page and lets the user narrow it by free-text search, by customer
 * category or by route, then open that customer's orders. On arrival it takes its view models and
 * helpers from per-page object pools, loads every customer and keeps that full list so any filter
 * can be undone. It hooks the app-wide clock timer and the window size event, and it slides the
 * page in. On leaving it unhooks those handlers, closes both popups, returns the pooled objects
 * and clears the lists. A sync button refreshes the data from a server whose address and
 * credentials come from roaming settings, and a horizontal swipe of 500 or more pixels navigates
 * back or forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using SalesOrders.DataAccessLayer;
using SalesOrders.ViewModels;
using SalesOrders.Models;
using Windows.Storage;
using Windows.System;
using Windows.UI.ApplicationSettings;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.ViewManagement;

namespace SalesOrders.Views
{
    public sealed partial class Customers : Page
    {
        /// <summary>
        /// Taken from icOP on arrival; its InternetConnectionCheck result decides whether
        /// Synchronize_Click may go on.
        /// </summary>
        private InternetConnection IC;
        private Synchronization SYNC;
        /// <summary>
        /// Each pool is a field of this page, so GetObject in OnNavigatedTo and PutObject in
        /// OnNavigatedFrom must stay paired for every helper and view model below.
        /// </summary>
        private ObjectPool<InternetConnection> icOP = new ObjectPool<InternetConnection>(() => { return new InternetConnection(); });
        private ObjectPool<Synchronization> syncOP = new ObjectPool<Synchronization>(() => { return new Synchronization(); });

        private CustomersVM customersVM;
        private ObjectPool<CustomersVM> cusOP = new ObjectPool<CustomersVM>(() => { return new CustomersVM(); });

        private CategCustomersVM categcustomersVM;
        private ObjectPool<CategCustomersVM> catOP = new ObjectPool<CategCustomersVM>(() => { return new CategCustomersVM(); });

        private DromCustomersVM dromcustomersVM;
        private ObjectPool<DromCustomersVM> droOP = new ObjectPool<DromCustomersVM>(() => { return new DromCustomersVM(); });

        private ItemsVM itemsVM;
        private ObjectPool<ItemsVM> iteOP = new ObjectPool<ItemsVM>(() => { return new ItemsVM(); });

        /// <summary>
        /// The list the customer search filters; after a category or route pick it holds only that
        /// subset, so a search then looks inside the subset.
        /// </summary>
        private List<ACUS> customersList;
        /// <summary>
        /// The full customer list as loaded on arrival or after a good sync; the "All" buttons and
        /// CustList_Click copy it back into customersList to undo a filter.
        /// </summary>
        private List<ACUS> customersListOrg;
        private List<ACCU> cusctgList;
        private List<ADRO> cusdroList;

        private Point initialPosition;

        /// <summary>
        /// The last clicked or selected customer, an ACUS boxed as object; a right swipe uses its
        /// CusCode, and null means Orders opens with no customer.
        /// </summary>
        private Object cus;

        public Customers()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Stores the touch start point so OnManipulationCompleted can measure how far the finger
        /// moved along X.
        /// </summary>
        private void OnManipulationStarted(object sender, ManipulationStartedRoutedEventArgs e)
        {
            initialPosition = e.Position;
        }

        private void OnManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            // A drag to the left of 500 or more pixels goes back, e.g. start X 800 and end X 250
            // gives 550. The two tests take opposite signs of the same difference, so at most one
            // of them fires.
            if (initialPosition.X - e.Position.X >= 500)
            {
                Frame.GoBack();
            }

            // A drag to the right of 500 or more pixels opens Orders, e.g. start X 100 and end X
            // 700 gives 600.
            if (e.Position.X - initialPosition.X >= 500)
            {
                if (cus != null)
                {
                    Frame.Navigate(typeof(Orders), ((ACUS)cus).CusCode);
                }
                else
                {
                    // The popups are closed only on this path; with a customer chosen, the page is
                    // left with them as they are until OnNavigatedFrom closes them.
                    if (CustCatsPopup.IsOpen)
                    {
                        CustCatsPopup.IsOpen = false;
                    }

                    if (CustDromPopup.IsOpen)
                    {
                        CustDromPopup.IsOpen = false;
                    }

                    Frame.Navigate(typeof(Orders), null);
                }
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Every helper and view model is fetched fresh on each visit because OnNavigatedFrom
            // hands them all back to their pools.
            IC = icOP.GetObject();
            SYNC = syncOP.GetObject();
            customersVM = cusOP.GetObject();
            itemsVM = iteOP.GetObject();
            categcustomersVM = catOP.GetObject();
            dromcustomersVM = droOP.GetObject();

            var bounds = Window.Current.CoreWindow.Bounds;

            // Applies the visual state once at arrival, since Current_SizeChanged only fires on
            // later size changes.
            RefreshView(bounds.Width);

            Window.Current.SizeChanged += Current_SizeChanged;

            // App.timer is shared with the rest of the app, so this handler is removed again in
            // OnNavigatedFrom; otherwise a page that is no longer shown would keep writing the
            // clock.
            App.timer.Tick += timer_Tick;
            App.timer.Interval = TimeSpan.FromSeconds(1);
            App.timer.Start();

            customersList = customersVM.GetCustomers();

            CusListView.ItemsSource = customersList;

            // Both fields point to the same list object at this point, so the full list can be put
            // back after a category, route or search filter.
            customersListOrg = customersList;

            // Slides the element behind translate in from 1000 pixels to the left to its normal
            // place over 0.2 seconds.
            var sb = new Storyboard();

            var da = new DoubleAnimation();

            da.From = -1000;

            da.To = 0;

            da.Duration = TimeSpan.FromSeconds(0.2);

            Storyboard.SetTarget(da, translate);

            Storyboard.SetTargetProperty(da, "X");

            sb.Children.Add(da);

            sb.Begin();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Stops the shared timer before unhooking; the next page that uses it is expected to
            // set its own interval and start it again.
            App.timer.Stop();

            App.timer.Tick -= timer_Tick;

            Window.Current.SizeChanged -= Current_SizeChanged;

            // Popups left open would stay over the next page
            CustCatsPopup.IsOpen = false;
            CustDromPopup.IsOpen = false;

            // The pooled objects are handed back before the lists are cleared; the view models are
            // not used again by this page after this point.
            icOP.PutObject(IC);

            syncOP.PutObject(SYNC);

            cusOP.PutObject(customersVM);

            iteOP.PutObject(itemsVM);

            catOP.PutObject(categcustomersVM);

            droOP.PutObject(dromcustomersVM);

            if (customersList != null)
            {
                customersList.Clear();
            }

            if (customersListOrg != null)
            {
                customersListOrg.Clear();
            }

            if (cusctgList != null)
            {
                cusctgList.Clear();
            }

            if (cusdroList != null)
            {
                cusdroList.Clear();
            }

            // Detaching the ItemsSource of each list view lets the views drop their items before
            // the fields are set to null.
            this.CusListView.ItemsSource = null;

            this.CusCtgListView.ItemsSource = null;

            this.CusDroListView.ItemsSource = null;

            customersList = null;

            customersListOrg = null;

            cusctgList = null;

            cusdroList = null;

            cus = null;
        }

        void timer_Tick(object sender, object e)
        {
            // Runs once a second and writes the current date and time with the app's shared
            // formatters, separated by three spaces.
            curdate.Text = App.dateFormater.Format(DateTime.Now) + "   " + App.timeFormater.Format(DateTime.Now);
        }

        /// <summary>
        /// Any window resize, for example a snap or a rotation, re-applies the visual state.
        /// </summary>
        void Current_SizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            double width = e.Size.Width;

            RefreshView(width);
        }

        /// <summary>
        /// The state name is taken from the current view's orientation, Landscape or Portrait, so
        /// the XAML must define visual states with exactly those names.
        /// </summary>
        private void RefreshView(double width)
        {
            string view = ApplicationView.GetForCurrentView().Orientation.ToString();

            VisualStateManager.GoToState(this, view, false);
        }

        private async void Synchronize_Click(object sender, RoutedEventArgs e)
        {
            // Both popups are closed first so neither stays open over the progress display.
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }

            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }

            string returnstr = String.Empty;

            returnstr = IC.InternetConnectionCheck();

            // Any text other than "ok" from the check is treated as an error message and shown to
            // the user as it is.
            if (returnstr != "ok")
            {
                var dialog = new MessageDialog(returnstr);

                await dialog.ShowAsync();
            }
            else
            {
                var roamingSettings = ApplicationData.Current.RoamingSettings;

                // Url, UserId and Password must all be present in roaming settings; if any of the
                // keys is missing the sync never starts.
                if ((!roamingSettings.Values.ContainsKey("Url")) || (!roamingSettings.Values.ContainsKey("UserId")) || (!roamingSettings.Values.ContainsKey("Password")))
                {
                    var dialog = new MessageDialog("Πρέπει να επιστρέψτε στην οθόνη εισαγωγής και να εισάγετε πάλι Χρήστη και Κωδικό ...");

                    await dialog.ShowAsync();
                }
                else
                {
                    // A key that is present but holds an empty string gets the same dialog as a
                    // missing key.
                    if ((roamingSettings.Values["Url"].ToString() == "") || (roamingSettings.Values["UserId"].ToString() == "") || (roamingSettings.Values["Password"].ToString() == ""))
                    {
                        var dialog = new MessageDialog("Πρέπει να επιστρέψτε στην οθόνη εισαγωγής και να εισάγετε πάλι Χρήστη και Κωδικό ...");

                        await dialog.ShowAsync();
                    }
                    else
                    {
                        // The list is detached while syncing; if the sync fails it is not
                        // re-attached here, so the list stays empty until the user restores it,
                        // e.g. with CustList_Click.
                        CusListView.ItemsSource = null;

                        bool sync = false;

                        // During the sync the progress ring and its message are shown, and the
                        // buttons, search box and labels are collapsed so no other action can
                        // start.
                        pring.IsActive = true;

                        pringmsg.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        Synchronize.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        CustCats.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        CustDrom.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        textBlock_Search.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        CustSearch.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        textBlock_Afm.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        CustList.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        OrdList.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        // A separate pooled instance, local to this click, is taken for the sync
                        // and returned right after it finishes. This holds whether the sync
                        // succeeds or fails.
                        Synchronization clickSync = syncOP.GetObject();

                        sync = await clickSync.Synchronize(roamingSettings.Values["Url"].ToString(), roamingSettings.Values["UserId"].ToString(),  roamingSettings.Values["Password"].ToString());

                        // The controls are restored before the result is checked, so the page is
                        // usable again whether the sync worked or not.
                        pring.IsActive = false;

                        pringmsg.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

                        Synchronize.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        CustCats.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        CustDrom.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        textBlock_Search.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        CustSearch.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        textBlock_Afm.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        CustList.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        OrdList.Visibility = Windows.UI.Xaml.Visibility.Visible;

                        syncOP.PutObject(clickSync);

                        if (sync == true)
                        {
                            // After a good sync the customers are reloaded and become both the
                            // shown list and the new full list, which drops any filter that was
                            // set before.
                            customersList = customersVM.GetCustomers();

                            CusListView.ItemsSource = customersList;

                            customersListOrg = customersList;
                        }
                        else
                        {
                            var dialog = new MessageDialog("Ο Συγχρονισμός απέτυχε. Δοκιμάστε αργότερα ...");

                            await dialog.ShowAsync();

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picking up the search box closes any open popup before the list is filtered.
        /// </summary>
        private void CusSearchBox_QueryChanged(SearchBox sender, SearchBoxQueryChangedEventArgs args)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }

            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }

            if (args.QueryText != null)
            {
                if (customersList != null)
                {
                    // The query loses its accents through RemoveTonous and is split on spaces; a
                    // customer stays only if every word is contained in its normalized
                    // CusDescriptionAfmAddress. For example "ΑΘΗΝΑ 123" keeps a customer whose
                    // text holds both "ΑΘΗΝΑ" and "123" in any order. The result only sets
                    // ItemsSource, so customersList itself is left unfiltered.
                    CusListView.ItemsSource = customersList.Where(x => TextSearch.RemoveTonous(args.QueryText, true).Split(' ').All(TextSearch.RemoveTonous(x.CusDescriptionAfmAddress, true).Contains)).ToList();
                }
            }
        }

        private void CusListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }

            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }

            // Stores the clicked customer and opens its orders at once with its CusCode.
            cus = e.ClickedItem;

            Frame.Navigate(typeof(Orders), ((ACUS)cus).CusCode);
        }

        private void CusListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }

            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }

            // Tracks the selection only, so a later right swipe can open that customer's orders.
            cus = CusListView.SelectedItem;
        }

        /// <summary>
        /// Closing the route popup first keeps at most one popup open at a time; CustDrom_Click
        /// does the same the other way round.
        /// </summary>
        private void CustCats_Click(object sender, RoutedEventArgs e)
        {
            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }

            if (!CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = true;
            }
        }

        private void CustCatsAllClicked(object sender, RoutedEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;

                // Undoes a category pick by putting back the full list kept in customersListOrg.
                customersList = customersListOrg;

                CusListView.ItemsSource = customersList;
            }
        }

        private void OnCustCatsPopupLoaded(object sender, RoutedEventArgs e)
        {
            // The categories are fetched each time the popup's Loaded event fires, and the result
            // is kept for CcuSearchBox_QueryChanged to filter.
            cusctgList = categcustomersVM.GetCategCustomers();

            CusCtgListView.ItemsSource = cusctgList;
        }

        private void CusCtgListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;

                object categ = e.ClickedItem;

                // The chosen category's customers replace customersList; customersListOrg is left
                // unchanged so "All" can undo the pick.
                customersList = customersVM.GetCategoryCustomers(((ACCU)categ).CcuCode);

                CusListView.ItemsSource = customersList;
            }
        }

        private void CcuSearchBox_QueryChanged(SearchBox sender, SearchBoxQueryChangedEventArgs args)
        {
            if (CustCatsPopup.IsOpen)
            {
                if (args.QueryText != null)
                {
                    if (cusctgList != null)
                    {
                        // Matches each query word against the category code and description joined
                        // with no separator between them.
                        CusCtgListView.ItemsSource = cusctgList.Where(c => TextSearch.RemoveTonous(args.QueryText, true).Split(' ').All(TextSearch.RemoveTonous(c.CcuCode + c.CcuDescription, true).Contains)).ToList();
                    }
                }
            }
        }

        private void CustDrom_Click(object sender, RoutedEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }

            if (!CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = true;
            }
        }

        private void CustDromAllClicked(object sender, RoutedEventArgs e)
        {
            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;

               // Undoes a route pick the same way CustCatsAllClicked undoes a category pick.
               customersList = customersListOrg;

                CusListView.ItemsSource = customersList;
            }
        }

        private void OnCustDromPopupLoaded(object sender, RoutedEventArgs e)
        {
            // Fetches the routes each time the popup loads and keeps them for
            // DroSearchBox_QueryChanged.
            cusdroList = dromcustomersVM.GetDromCustomers();

            CusDroListView.ItemsSource = cusdroList;
        }

        private void CusDroListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;

                object dromolog = e.ClickedItem;

                // The chosen route's customers replace customersList, and the full list stays in
                // customersListOrg.
                customersList = customersVM.GetDromologioCustomers(((ADRO)dromolog).DroCode);

                CusListView.ItemsSource = customersList;
            }
        }

        private void DroSearchBox_QueryChanged(SearchBox sender, SearchBoxQueryChangedEventArgs args)
        {
            if (CustDromPopup.IsOpen)
            {
                if (args.QueryText != null)
                {
                    if (cusdroList != null)
                    {
                        // Matches each query word against the route code and description joined
                        // with no separator between them.
                        CusDroListView.ItemsSource = cusdroList.Where(c => TextSearch.RemoveTonous(args.QueryText, true).Split(' ').All(TextSearch.RemoveTonous(c.DroCode + c.DroDescription, true).Contains)).ToList();
                    }
                }
            }
        }

        private void CustList_Click(object sender, RoutedEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }

            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }

            // Clears any category or route filter by showing the full list again.
            customersList = customersListOrg;

            CusListView.ItemsSource = customersList;
        }

        private void OrdList_Click(object sender, RoutedEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }

            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }

            // Opens Orders with no customer parameter, the same as a right swipe with nothing
            // selected.
            Frame.Navigate(typeof(Orders), null);
        }

        private void CustCatsExitClicked(object sender, RoutedEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }
        }

        private void CustDromExitClicked(object sender, RoutedEventArgs e)
        {
            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Closes any open popup before going back in the frame.
        /// </summary>
        private void GoBack_Click(object sender, RoutedEventArgs e)
        {
            if (CustCatsPopup.IsOpen)
            {
                CustCatsPopup.IsOpen = false;
            }

            if (CustDromPopup.IsOpen)
            {
                CustDromPopup.IsOpen = false;
            }

            Frame.GoBack();
        }
    }
}
