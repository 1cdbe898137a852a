/*
 * Lists sales orders for the customer code passed in at navigation, or for all customers when none
 * is passed, and lets the user create, open, copy, delete, sort and send them. OnNavigatedTo takes
 * a connection helper and each view model from its object pool, hooks the shared timer and window
 * resize, and calls RefreshOrderView to load ordersList, ordtype, sortingOrders and the totals;
 * OnNavigatedFrom unhooks them and returns the objects, so the handlers expect to run between
 * those two calls. Clicking, swiping right or creating an order prepares item pricing for its
 * customer and navigates to OrderItems with the order's autonumber as text. Sending builds a JSON
 * string by concatenation, posts it with stored credentials, and saves the order number taken from
 * a reply that begins with the ThrParag key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SalesOrders.DataAccessLayer;
using SalesOrders.Models.Json;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using Windows.Storage;
using Windows.UI;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace SalesOrders.Views
{
    public sealed partial class Orders : Page
    {
        /// <summary>
        /// Each pool builds new objects through its factory lambda. OnNavigatedTo takes one object
        /// from each pool into the paired field below, and OnNavigatedFrom puts it back.
        /// </summary>
        private ObjectPool<InternetConnection> icOP = new ObjectPool<InternetConnection>(() => { return new InternetConnection(); });

        private InternetConnection IC;

        private ObjectPool<CustomersVM> cusOP = new ObjectPool<CustomersVM>(() => { return new CustomersVM(); });

        private CustomersVM customersVM;

        private ObjectPool<OrdersVM> ordOP = new ObjectPool<OrdersVM>(() => { return new OrdersVM(); });

        private OrdersVM ordersVM;

        private ObjectPool<ItemsVM> iteOP = new ObjectPool<ItemsVM>(() => { return new ItemsVM(); });

        private ItemsVM itemsVM;

        private ObjectPool<OrderItemsVM> ordiOP = new ObjectPool<OrderItemsVM>(() => { return new OrderItemsVM(); });

        private OrderItemsVM orderitemsVM;

        private ObjectPool<TropPliromisVM> tropOP = new ObjectPool<TropPliromisVM>(() => { return new TropPliromisVM(); });

        private TropPliromisVM troppliromisVM;

        private ObjectPool<SortingModel> sortOP = new ObjectPool<SortingModel>(() => { return new SortingModel(); });

        private SortingModel sortingVM;

        /// <summary>
        /// Orders bound to OrdListView. The sort handlers replace it with a reordered copy, and
        /// RefreshOrderView reloads it from the view model.
        /// </summary>
        private List<ATHR> ordersList;
        /// <summary>
        /// Entries shown in the sort popup, loaded by sortingVM.getSorting for the current ordtype.
        /// </summary>
        private List<SortingModel> sortingOrders;
        /// <summary>
        /// Cached customer record. RefreshOrderView and OrderSend_Click always reload it. The open
        /// and new-order paths look it up only when it is null, and OnNavigatedFrom clears it.
        /// </summary>
        private ACUS CustomerInfo;
        private ASTP ItemInfo;
        /// <summary>
        /// Touch point recorded when a manipulation starts and compared with the end point in
        /// OnManipulationCompleted.
        /// </summary>
        private Point initialPosition;
        /// <summary>
        /// Last clicked or selected list item, held as object and cast to ATHR where used. The
        /// right swipe opens it only when it is not null.
        /// </summary>
        object ord;

        /// <summary>
        /// Replaced in OnNavigatedTo by the navigation parameter. A null value puts the page in
        /// all-customers mode.
        /// </summary>
        private string cusCode = string.Empty;
        /// <summary>
        /// Either "ord_single" or "ord_multi", set by RefreshOrderView. It selects which
        /// tag-to-field numbering the sort handlers apply.
        /// </summary>
        private string ordtype = "ord_single";

        public Orders()
        {
            this.InitializeComponent();
        }

        private void OnManipulationStarted(object sender, ManipulationStartedRoutedEventArgs e)
        {
            initialPosition = e.Position;
        }

        /// <summary>
        /// The two swipe checks are independent. A left swipe of at least 500 pixels that started
        /// above Y = 180 goes back; for example, a swipe from (900, 100) to (350, 120) covers 550
        /// pixels and navigates back. A right swipe of at least 500 pixels opens the current order,
        /// the same way OrdListView_ItemClick does.
        /// </summary>
        private void OnManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            if (initialPosition.X - e.Position.X >= 500 && initialPosition.Y < 180)
            {
                Frame.GoBack();
            }
            if (e.Position.X - initialPosition.X >= 500 && ord != null)
            {
                // The order is copied through CopyOrderToTmp first, and the copy's ThrCusCode is
                // used when no customer is cached yet.
                OTMP ord2tmp = ordersVM.CopyOrderToTmp(((ATHR)ord).ThrAutonumber);
                if (CustomerInfo == null)
                {
                    CustomerInfo = customersVM.GetCustomer(ord2tmp.ThrCusCode);
                }
                // Every path that opens an order calls this with the customer's CusCode and
                // CusTimok just before navigating to OrderItems.
                itemsVM.SetupItemsPriceAndUnitsAndDiscounts(CustomerInfo.CusCode, CustomerInfo.CusTimok);
                Frame.Navigate(typeof(OrderItems), ((ATHR)ord).ThrAutonumber.ToString());
            }
        }

        private void timer_Tick(object sender, object e)
        {
            // Runs once per second while the page is shown, writing the date and time through the
            // App-level formatters.
            curdate.Text = App.dateFormater.Format(DateTime.Now) + "   " + App.timeFormater.Format(DateTime.Now);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Each pooled object is taken here and given back in OnNavigatedFrom, so these fields
            // are only set while the page is shown.
            IC = icOP.GetObject();
            customersVM = cusOP.GetObject();
            ordersVM = ordOP.GetObject();
            itemsVM = iteOP.GetObject();
            orderitemsVM = ordiOP.GetObject();
            troppliromisVM = tropOP.GetObject();
            sortingVM = sortOP.GetObject();

            // Applies the orientation visual state once at start. Later changes arrive through
            // Current_SizeChanged.
            Rect r = Window.Current.CoreWindow.Bounds;
            RefreshView(r.Width);
            Window.Current.SizeChanged += Current_SizeChanged;
            // App.timer is shared across the app. The page attaches its own tick handler, sets a
            // one-second interval and starts the timer, then stops and detaches it in
            // OnNavigatedFrom.
            App.timer.Tick += timer_Tick;
            App.timer.Interval = TimeSpan.FromSeconds(1);
            App.timer.Start();

            // The as-cast yields null when the parameter is missing or not a string.
            // RefreshOrderView then lists every order and hides the customer header.
            cusCode = e.Parameter as string;

            RefreshOrderView();

            // Slides the content in along its X translation, from -1000 to 0 over 0.2 seconds.
            Storyboard sb = new Storyboard();

            DoubleAnimation animation = new DoubleAnimation() { From = -1000, To = 0, Duration = TimeSpan.FromSeconds(0.2) };
            Storyboard.SetTarget(animation, translate);
            Storyboard.SetTargetProperty(animation, "X");
            sb.Children.Add(animation);
            sb.Begin();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Detaching here keeps the shared timer and the window resize event from calling into
            // this page after navigation away.
            App.timer.Stop();
            App.timer.Tick -= timer_Tick;
            Window.Current.SizeChanged -= Current_SizeChanged;

            // Returns the pooled objects for reuse. The fields keep their references until the
            // next OnNavigatedTo overwrites them.
            icOP.PutObject(IC);
            cusOP.PutObject(customersVM);
            ordOP.PutObject(ordersVM);
            iteOP.PutObject(itemsVM);
            ordiOP.PutObject(orderitemsVM);
            tropOP.PutObject(troppliromisVM);
            sortOP.PutObject(sortingVM);

            // Empties the lists, unbinds both list views and clears the cached records, so the
            // next visit starts from RefreshOrderView.
            if (ordersList != null)
            {
                ordersList.Clear();
            }
            if (sortingOrders != null)
            {
                sortingOrders.Clear();
            }
            OrdListView.ItemsSource = null;
            OrdSortListView.ItemsSource = null;

            CustomerInfo = null;
            ItemInfo = null;
            ord = null;
            ordersList = null;
            sortingOrders = null;
        }

        private void Current_SizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            double width = e.Size.Width;
            RefreshView(width);
        }

        private void RefreshView(double width)
        {
            // The width argument is not used. The visual state name is the orientation enum's
            // text, either "Landscape" or "Portrait", so the XAML states must carry those names.
            string state = ApplicationView.GetForCurrentView().Orientation.ToString();
            VisualStateManager.GoToState(this, state, false);
        }

        private void NewOrder_Click(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
            if (CustInfoPopup.IsOpen)
            {
                CustInfoPopup.IsOpen = false;
            }

            // A new order needs a customer. In all-customers mode cusCode is null, so the page
            // goes back without creating anything.
            if (cusCode == null)
            {
                Frame.GoBack();
                return;
            }

            string cDate = string.Empty;
            string cTime = string.Empty;

            // The date is a two-digit day, month and year joined by the culture's date separator,
            // because "/" in a custom format is replaced by that separator. The time is in 24-hour
            // hours and minutes.
            cDate = string.Format("{0:dd/MM/yy}", DateTime.Now);
            cTime = string.Format("{0:HH:mm}", DateTime.Now);

            string CustPrsCode = string.Empty;
            string CustPrsSeira = string.Empty;
            string CustTpl = string.Empty;
            int CustPrsNumber = 0;

            // The series fields ThrPrsCode, ThrPrsSeira and ThrPrsNumber come from this customer's
            // last order. When that order's code is blank, they come from the last order of any
            // customer. With no previous order for the customer, they stay empty and 0, and so
            // does CustTpl.
            ATHR lastcustorder = ordersVM.GetLastCustOrder(cusCode);
            if (lastcustorder != null)
            {
                if (lastcustorder.ThrPrsCode != "")
                {
                    CustPrsCode = lastcustorder.ThrPrsCode;
                    CustPrsSeira = lastcustorder.ThrPrsSeira;
                    CustPrsNumber = lastcustorder.ThrPrsNumber;
                }
                else
                {
                    ATHR lastorder = ordersVM.GetLastOrder();
                    if (lastorder != null)
                    {
                        CustPrsCode = lastorder.ThrPrsCode;
                        CustPrsSeira = lastorder.ThrPrsSeira;
                        CustPrsNumber = lastorder.ThrPrsNumber;
                    }
                }

                // ThrTPl is taken from the customer's last order. When it is blank, it is looked
                // up through troppliromisVM using the customer's CusMetrPist.
                if (lastcustorder.ThrTPl != "")
                {
                    CustTpl = lastcustorder.ThrTPl;
                }
                else
                {
                    // CustomerInfo is filled at this point because RefreshOrderView loads it
                    // whenever cusCode is not null, which the early return above guarantees.
                    ATPL TPL = troppliromisVM.GetTropPliromis(CustomerInfo.CusMetrPist);
                    if (TPL != null)
                    {
                        CustTpl = TPL.TplCode;
                    }
                }
            }

            // The order starts with autonumber 0, no ThrOrderNo, zero amounts and ThrIsGot "0". A
            // null ThrOrderNo is what later marks it as unsent in the totals and the row toggle.
            OTMP newOrder = new OTMP()
            {
                ThrAutonumber = 0,
                ThrOrderNo = null,
                ThrDate = cDate,
                ThrPrsCode = CustPrsCode,
                ThrPrsSeira = CustPrsSeira,
                ThrPrsNumber = CustPrsNumber,
                ThrTime = cTime,
                ThrCusCode = cusCode,
                ThrCusTrigCode = null,
                ThrSynolo = 0,
                ThrEkptosi = 0,
                ThrKAjia = 0,
                ThrRemark = null,
                ThrCusMetrPist = null,
                ThrDeliveryDate = null,
                ThrDromologio = null,
                ThrIsGot = "0",
                ThrRest = null,
                ThrTPl = CustTpl,
                ThrFpa = 0,
                ThrDateCmb = null,
                PrsDescription = null,
            };

            // The navigation below reads newOrder.ThrAutonumber after this call returns, so any
            // value CreateOrder stores on the object is the one passed to OrderItems.
            ordersVM.CreateOrder(newOrder);

            if (CustomerInfo == null)
            {
                CustomerInfo = customersVM.GetCustomer(cusCode);
            }
            itemsVM.SetupItemsPriceAndUnitsAndDiscounts(CustomerInfo.CusCode, CustomerInfo.CusTimok);
            Frame.Navigate(typeof(OrderItems), newOrder.ThrAutonumber.ToString());
        }

        /// <summary>
        /// The two popups are kept exclusive: opening one closes the other.
        /// </summary>
        private void SortOrders_Click(object sender, RoutedEventArgs e)
        {
            if (CustInfoPopup.IsOpen)
            {
                CustInfoPopup.IsOpen = false;
            }
            if (!(OrdSortPopup.IsOpen))
            {
                OrdSortPopup.IsOpen = true;
            }
        }

        /// <summary>
        /// Choosing an entry only closes the popup. The sorting itself happens in the ascending and
        /// descending button handlers.
        /// </summary>
        private void OrdSortListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Binds the sort entries each time the popup loads, so it shows the list loaded by the
        /// latest RefreshOrderView.
        /// </summary>
        private void OnOrdersSortPopupLoaded(object sender, RoutedEventArgs e)
        {
            OrdSortListView.ItemsSource = sortingOrders;
        }

        private void OrdSortAscClicked(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }

            // The clicked button's Tag picks the sort key. In single-customer mode 1 to 4 mean
            // ThrAutonumber, ThrOrderNo, ThrSynolo and ThrPrsCode. In multi mode 1 is ThrCusCode
            // and the same four keys move to 2 to 5. An unmatched tag leaves the order as it is
            // but still rebinds the list.
            Button btn = (Button)sender;
            string tag = btn.Tag.ToString();

            if (ordtype == "ord_single")
            {
                if (tag == "1")
                {
                    // OrderBy returns a new sequence, so the field is replaced and rebound at the
                    // end. Rows with equal keys keep their previous relative order.
                    ordersList = ordersList.OrderBy(c => c.ThrAutonumber).ToList();
                }
                if (tag == "2")
                {
                    ordersList = ordersList.OrderBy(c => c.ThrOrderNo).ToList();
                }
                if (tag == "3")
                {
                    ordersList = ordersList.OrderBy(c => c.ThrSynolo).ToList();
                }
                if (tag == "4")
                {
                    ordersList = ordersList.OrderBy(c => c.ThrPrsCode).ToList();
                }
            }

            if (ordtype == "ord_multi")
            {
                if (tag == "1")
                {
                    ordersList = ordersList.OrderBy(c => c.ThrCusCode).ToList();
                }
                if (tag == "2")
                {
                    ordersList = ordersList.OrderBy(c => c.ThrAutonumber).ToList();
                }
                if (tag == "3")
                {
                    ordersList = ordersList.OrderBy(c => c.ThrOrderNo).ToList();
                }
                if (tag == "4")
                {
                    ordersList = ordersList.OrderBy(c => c.ThrSynolo).ToList();
                }
                if (tag == "5")
                {
                    ordersList = ordersList.OrderBy(c => c.ThrPrsCode).ToList();
                }
            }

            // Assigning the new list instance is what makes the ListView show the new order.
            OrdListView.ItemsSource = ordersList;
        }

        /// <summary>
        /// Uses the same tag numbering as OrdSortAscClicked, with each key sorted in descending
        /// order.
        /// </summary>
        private void OrdSortDescClicked(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }

            Button btn = (Button)sender;
            string tag = btn.Tag.ToString();

            if (ordtype == "ord_single")
            {
                if (tag == "1")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrAutonumber).ToList();
                }
                if (tag == "2")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrOrderNo).ToList();
                }
                if (tag == "3")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrSynolo).ToList();
                }
                if (tag == "4")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrPrsCode).ToList();
                }
            }

            if (ordtype == "ord_multi")
            {
                if (tag == "1")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrCusCode).ToList();
                }
                if (tag == "2")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrAutonumber).ToList();
                }
                if (tag == "3")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrOrderNo).ToList();
                }
                if (tag == "4")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrSynolo).ToList();
                }
                if (tag == "5")
                {
                    ordersList = ordersList.OrderByDescending(c => c.ThrPrsCode).ToList();
                }
            }

            OrdListView.ItemsSource = ordersList;
        }

        private void OrdSortExitClicked(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
        }

        private void CustInfo_Click(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
            if (!(CustInfoPopup.IsOpen))
            {
                CustInfoPopup.IsOpen = true;
            }
        }

        /// <summary>
        /// The popup fields are filled only when a customer is cached, so in all-customers mode
        /// before any customer lookup they keep whatever they showed before.
        /// </summary>
        private void CustInfoPopupLoaded(object sender, RoutedEventArgs e)
        {
            if (CustomerInfo != null)
            {
                CIName.Text = CustomerInfo.CusDescription;
                CIProf.Text = CustomerInfo.CusProfesion;
                CIAddr.Text = CustomerInfo.CusAddress;
                CIPhone.Text = CustomerInfo.CusTelefon;
                CIAfm.Text = CustomerInfo.CusAfm;
                CIDoy.Text = CustomerInfo.CusDoy;
                // "##0.00" always gives two decimals and at least one integer digit; for example
                // 1234.5 shows as "1234.50" and 0 as "0.00".
                CIBal.Text = CustomerInfo.CusYpoloipo.ToString("##0.00");
                CIDisc.Text = CustomerInfo.CusEkptosiPerCent.ToString("##0.00");
                CIRem.Text = CustomerInfo.CusRemarks;
            }
        }

        /// <summary>
        /// Closes both popups before navigating, so neither stays open over the Customers page.
        /// </summary>
        private void CustListClicked(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
            if (CustInfoPopup.IsOpen)
            {
                CustInfoPopup.IsOpen = false;
            }

            Frame.Navigate(typeof(Customers));
        }

        private void CustInfoExitClicked(object sender, RoutedEventArgs e)
        {
            if (CustInfoPopup.IsOpen)
            {
                CustInfoPopup.IsOpen = false;
            }
        }

        private void OrdListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }

            // The clicked item is also stored in ord, so a later right swipe reopens the same
            // order.
            ord = e.ClickedItem;
            OTMP ord2tmp = ordersVM.CopyOrderToTmp(((ATHR)ord).ThrAutonumber);
            if (CustomerInfo == null)
            {
                CustomerInfo = customersVM.GetCustomer(ord2tmp.ThrCusCode);
            }
            itemsVM.SetupItemsPriceAndUnitsAndDiscounts(CustomerInfo.CusCode, CustomerInfo.CusTimok);
            Frame.Navigate(typeof(OrderItems), ((ATHR)ord).ThrAutonumber.ToString());
        }

        private void OrdListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }

            // sbSelected starts transparent and is then set to an opaque colour. It highlights a
            // row whose delete button is being shown.
            SolidColorBrush sbTrans = new SolidColorBrush(Colors.Transparent);
            SolidColorBrush sbSelected = new SolidColorBrush(Colors.Transparent); sbSelected.Color = Color.FromArgb(255, 245, 215, 255);

            ord = OrdListView.SelectedItem;

            // When a selection is cleared, SelectedItem is null. The row just deselected, taken
            // from RemovedItems, is then used, so deselecting toggles that row as well.
            if (ord == null)
            {
                IList<object> items = e.RemovedItems;
                foreach (object removed in items)
                {
                    ord = removed;
                }
            }

            Grid gr = null;
            ATHR o = (ATHR)ord;
            // The row container is searched for ContentPresenters, and the buttons inside the
            // first one are scanned. Only the Grid that is the parent of the button named
            // DeleteOrder is changed, and its sibling buttons are found by name.
            var lvi = (ListViewItem)(OrdListView.ContainerFromItem(ord));
            List<ContentPresenter> presenters = FindChildren<ContentPresenter>(lvi);
            if (presenters != null && presenters.Count > 0)
            {
                List<Button> btns = FindChildren<Button>(presenters[0]);
                if (btns != null && btns.Count > 0)
                {
                    for (int i = 0; i < btns.Count; i++)
                    {
                        Button btn = btns[i];
                        if (btn.Name == "DeleteOrder")
                        {
                            gr = (Grid)btn.Parent;
                            if (gr != null)
                            {
                                // Only saved orders (autonumber above 0) that are not yet sent
                                // (null ThrOrderNo) toggle. Each selection change flips the row
                                // between showing DeleteOrder with the highlight and showing
                                // CopyOrder and SendOrder on a transparent background.
                                if (o.ThrAutonumber > 0)
                                {
                                    Button DelOrder = (Button)gr.FindName("DeleteOrder");
                                    Button CopyOrder = (Button)gr.FindName("CopyOrder");
                                    Button SendOrder = (Button)gr.FindName("SendOrder");

                                    if (DelOrder.Visibility == Visibility.Visible && o.ThrOrderNo == null)
                                    {
                                        DelOrder.Visibility = Visibility.Collapsed;
                                        CopyOrder.Visibility = Visibility.Visible;
                                        SendOrder.Visibility = Visibility.Visible;
                                        gr.Background = sbTrans;
                                        return;
                                    }

                                    if (DelOrder.Visibility == Visibility.Collapsed && o.ThrOrderNo == null)
                                    {
                                        DelOrder.Visibility = Visibility.Visible;
                                        CopyOrder.Visibility = Visibility.Collapsed;
                                        SendOrder.Visibility = Visibility.Collapsed;
                                        gr.Background = sbSelected;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches depth first. A child of the requested type is added and its own descendants are
        /// not searched; any other child is searched recursively. Returns null only for a null
        /// parent, otherwise a list that may be empty.
        /// </summary>
        private List<childItem> FindChildren<childItem>(DependencyObject parent) where childItem : DependencyObject
        {
            if (parent == null) return null;

            List<childItem> list = new List<childItem>();

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child != null && child is childItem)
                    list.Add((childItem)child);
                else
                    list.AddRange(FindChildren<childItem>(child));
            }

            return list;
        }

        private async void OrderCopy_Click(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
            if (CustInfoPopup.IsOpen)
            {
                CustInfoPopup.IsOpen = false;
            }

            Button btn = (Button)sender;
            // Each row button's Tag carries the order's ThrAutonumber as text, which is used to
            // find the order in ordersList.
            int thrAutonumber = Convert.ToInt32(btn.Tag.ToString());
            ATHR order = ordersList.First(p => p.ThrAutonumber == thrAutonumber);
            if (order != null)
            {
                // CopyOrder returns "ok" on success; any other text is shown as the error message.
                // RefreshOrderView then reloads the list and the totals from the view model.
                string result = ordersVM.CopyOrder(order);
                if (result == "ok")
                {
                    ordersList.Add(order);
                    RefreshOrderView();
                }
                else
                {
                    await new MessageDialog(result).ShowAsync();
                }
            }
        }

        private async void OrderSend_Click(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
            if (CustInfoPopup.IsOpen)
            {
                CustInfoPopup.IsOpen = false;
            }

            String connection = string.Empty;
            // InternetConnectionCheck returns "ok" or a message text, which is shown as-is before
            // stopping.
            connection = IC.InternetConnectionCheck();
            if (connection != "ok")
            {
                await new MessageDialog(connection).ShowAsync();
            }
            else
            {
                var roamingSettings = ApplicationData.Current.RoamingSettings;
                // Url, UserId and Password all come from roaming settings. If any one is missing,
                // a message is shown and nothing is sent.
                if (!roamingSettings.Values.ContainsKey("Url") ||
                    !roamingSettings.Values.ContainsKey("UserId") ||
                    !roamingSettings.Values.ContainsKey("Password"))
                {
                    await new MessageDialog("Η Αποστολή απέτυχε. Ο Χρήστης έχει αποσυνδεθεί, πρέπει να εισάγετε πάλι Χρήστη και Κωδικό ...").ShowAsync();
                }
                else
                {
                    // serialize
                    JsonWebClient wc = new JsonWebClient();

                    Regex regexEncoding = new Regex(@"\\u([0-9A-Fa-f]{4})");

                    Button btn = (Button)sender;
                    Grid gr = (Grid)btn.Parent;
                    // The ordnumber TextBox sits in the same Grid as the send button and receives
                    // the returned order number.
                    TextBox ordnumber = (TextBox)gr.FindName("ordnumber");

                    string objectString = "";

                    int thrAutonumber = Convert.ToInt32(btn.Tag.ToString());
                    ATHR order = ordersList.First(p => p.ThrAutonumber == thrAutonumber);
                    if (order == null)
                    {
                        await new MessageDialog("Η Αποστολή απέτυχε. Πιθανόν η τρέχουσα Παραγγελία έχει διαγραφεί ...").ShowAsync();
                    }
                    else
                    {
                        // The customer is reloaded from the order's own ThrCusCode and must have
                        // IsActive "1" before anything is sent.
                        CustomerInfo = customersVM.GetCustomer(order.ThrCusCode);
                        if (CustomerInfo.IsActive != "1")
                        {
                            await new MessageDialog("Η Αποστολή δεν μπορεί να γίνει, γιατί ο Πελάτης της Παραγγελίας δεν είναι Ενεργός ...").ShowAsync();
                        }
                        else
                        {
                            string cusTrigcode = "";
                            string remark = "";

                            if (order.ThrCusTrigCode != null)
                            {
                                cusTrigcode = order.ThrCusTrigCode.Trim();
                            }
                            if (order.ThrRemark != null)
                            {
                                remark = order.ThrRemark.Trim();
                            }

                            // Every value is sent as a quoted string. Numbers have commas replaced
                            // with dots, so 12,5 from a comma-decimal culture becomes "12.5".
                            // ThrDeliveryDate carries ThrDate. In remarks, & becomes a space,
                            // backslash becomes slash, newline becomes a space and double quote
                            // becomes a backtick, so the text cannot end the JSON string early.
                            objectString = "{\"ThrDeliveryDate\": \"" + order.ThrDate.Trim() + "\","
                                + "\"ThrEkptosi\": \"" + order.ThrEkptosi.ToString().Replace(",", ".") + "\","
                                + "\"ThrPrsCode\": \"" + order.ThrPrsCode.Trim() + "\","
                                + "\"ThrCusTrigCode\": \"" + cusTrigcode + "\","
                                + "\"ThrDate\": \"" + order.ThrDate.Trim() + "\","
                                + "\"ThrRemark\": \"" + remark.Replace("&", " ").Replace("\\", "/").Replace(System.Environment.NewLine, " ").Replace("\"", "`") + "\","
                                + "\"ThrKAjia\": \"" + order.ThrKAjia.ToString().Replace(",", ".") + "\","
                                + "\"ThrCusCode\": \"" + order.ThrCusCode.Trim() + "\","
                                + "\"ThrTpl\": \"" + order.ThrTPl.Trim() + "\","
                                + "\"ThrItems\": [";

                            int act = 0;
                            string inactiveItemCodes = "";

                            // With no lines the send stops with a message. Otherwise the full JSON
                            // is built before any line check is applied.
                            List<ATLI> orderitems = orderitemsVM.GetOrderItemsByOrdAtli(thrAutonumber);
                            if (orderitems.Count == 0)
                            {
                                await new MessageDialog("Η Αποστολή δεν μπορεί να γίνει, γιατί η Παραγγελία δεν έχει γραμμές ...").ShowAsync();
                            }
                            else
                            {
                                /// Per Item
                                bool AreQtiesNOK = false;
                                // One pass over the lines collects inactive item codes, flags any
                                // line whose TliPosotitaA and TliPosotitaB are both zero or
                                // negative, and appends each line as a JSON object. TliEkptosi2
                                // goes out as TliEkptosiPerCent2, and the free quantities go out
                                // as DiscPoso and DiscPoso2.
                                for (int i = 0; i < orderitems.Count; i++)
                                {
                                    ItemInfo = itemsVM.GetItemInfo(orderitems[i].TliIteCode);
                                    if (ItemInfo.IsActive == "1")
                                    {
                                        act++;
                                    }
                                    else
                                    {
                                        // Codes are joined with ", ", so two inactive items A1 and
                                        // B2 are listed as "A1, B2" in the message.
                                        if (inactiveItemCodes == "")
                                        {
                                            inactiveItemCodes = orderitems[i].TliIteCode;
                                        }
                                        else
                                        {
                                            inactiveItemCodes = inactiveItemCodes + ", " + orderitems[i].TliIteCode;
                                        }
                                    }

                                    if (orderitems[i].TliPosotitaA <= 0 && orderitems[i].TliPosotitaB <= 0)
                                    {
                                        AreQtiesNOK = true;
                                    }

                                    // The first object has no leading comma and every later one
                                    // starts with ",", which keeps the array valid JSON.
                                    if (i == 0)
                                    {
                                        objectString += "{";
                                    }
                                    else
                                    {
                                        objectString += ",{";
                                    }

                                    objectString += "\"TliEkptosi\": \"" + orderitems[i].TliEkptosi.ToString().Replace(",", ".") + "\"," +
                                                     "\"TliEkptosiPerCent\": \"" + orderitems[i].TliEkptosiPerCent.ToString().Replace(",", ".") + "\"," +
                                                     "\"TliKAjia\": \"" + orderitems[i].TliKAjia.ToString().Replace(",", ".") + "\"," +
                                                     "\"TliPosotitaB\": \"" + orderitems[i].TliPosotitaB.ToString().Replace(",", ".") + "\"," +
                                                     "\"TliEkptosiPerCent2\": \"" + orderitems[i].TliEkptosi2.ToString().Replace(",", ".") + "\"," +
                                                     "\"TliIteCode\": \"" + orderitems[i].TliIteCode.Trim() + "\"," +
                                                     "\"TliPosotitaA\": \"" + orderitems[i].TliPosotitaA.ToString().Replace(",", ".") + "\"," +
                                                     "\"TliAjia\": \"" + orderitems[i].TliAjia.ToString().Replace(",", ".") + "\"," +
                                                     "\"TliPrice\": \"" + orderitems[i].TliPrice.ToString().Replace(",", ".") + "\"," +
                                                     "\"DiscPoso\": \"" + orderitems[i].TliPosotitaFreeA.ToString().Replace(",", ".") + "\"," +
                                                     "\"DiscPoso2\": \"" + orderitems[i].TliPosotitaFreeB.ToString().Replace(",", ".") + "\"," +
                                                     "\"LineRemark\": \"" + orderitems[i].TliLineRemark.Replace("&", " ").Replace("\\", "/").Replace(System.Environment.NewLine, " ").Replace("\"", "`") + "\"}";
                                }

                                // Closes the item array and adds ThrSynolo, ThrTime and an empty
                                // ThrParag, which completes the top-level object.
                                objectString += "],\"ThrSynolo\": \"" + order.ThrSynolo.ToString().Replace(",", ".") + "\",\"ThrTime\": \"" + order.ThrTime.Trim() + "\",\"ThrParag\": \"\"}";

                                // Inactive items are reported before zero quantities, so an order
                                // with both problems only shows the inactive-item message.
                                if (inactiveItemCodes != "")
                                {
                                    await new MessageDialog("Η Αποστολή δεν μπορεί να γίνει, γιατί η Παραγγελία περιέχει μη ενεργά Είδη: " + inactiveItemCodes + ".").ShowAsync();
                                }
                                else
                                {
                                    if (AreQtiesNOK)
                                    {
                                        await new MessageDialog("Η Αποστολή δεν μπορεί να γίνει, γιατί η Παραγγελία περιέχει Είδη με μηδενικές Ποσότητες ...").ShowAsync();
                                    }
                                    else
                                    {
                                        // The stored Url is joined directly to "sendorders.php",
                                        // so it must end with a slash.
                                        string url = "http://" + roamingSettings.Values["Url"].ToString() + "sendorders.php";
                                        // Sent as form data; each value is escaped with
                                        // Uri.EscapeDataString, so characters such as & or =
                                        // inside the JSON or the credentials do not split the
                                        // fields.
                                        string postData = "login=" + Uri.EscapeDataString(roamingSettings.Values["UserId"].ToString()) + "&password=" + Uri.EscapeDataString(roamingSettings.Values["Password"].ToString()) + "&jathr=" + Uri.EscapeDataString(objectString);
                                        string retString = await wc.HttpRequestSend(url, postData);

                                        // A reply of "[]" is a failure and is shown. A reply
                                        // longer than 10 characters counts as success only if its
                                        // first 10 characters are {"ThrParag. Any other reply of
                                        // 10 characters or fewer shows no message.
                                        if (retString.Trim() == "[]")
                                        {
                                            await new MessageDialog("Η Αποστολή απέτυχε ..." + "\n" + retString).ShowAsync();
                                        }
                                        else if (retString.Length > 10)
                                        {
                                            if (retString.Substring(0, 10) == "{\"ThrParag")
                                            {
                                                retString = regexEncoding.Replace(retString, match => ((char)int.Parse(match.Value.Substring(2), System.Globalization.NumberStyles.HexNumber)).ToString());
                                                // Skips the 13-character prefix {"ThrParag":" and
                                                // drops the last three characters, then removes
                                                // backslashes. A 20-character reply, for instance,
                                                // yields the 4 characters at positions 13 to 16.
                                                string ordNumber = retString.Substring(13, retString.Length - 16).Replace("\\", "");

                                                // The number is written to the row, to the in-memory
                                                // order and to storage. The send button is then
                                                // hidden and the row greyed before the list is
                                                // reloaded.
                                                ordnumber.Text = ordNumber;
                                                order.ThrOrderNo = ordNumber;
                                                ordersVM.UpdateOrderNo(thrAutonumber, ordNumber);
                                                btn.Visibility = Visibility.Collapsed;
                                                gr.Background = new SolidColorBrush(Color.FromArgb(255, 230, 230, 230));
                                                RefreshOrderView();
                                            }
                                            else
                                            {
                                                await new MessageDialog("Η Αποστολή απέτυχε ..." + "\n" + retString).ShowAsync();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private async void OrderDelete_Click(object sender, RoutedEventArgs e)
        {
            // Selection is switched off for the duration of the delete and set back to Single at
            // the end, including after a failure message.
            OrdListView.SelectionMode = ListViewSelectionMode.None;
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
            if (CustInfoPopup.IsOpen)
            {
                CustInfoPopup.IsOpen = false;
            }

            Button btn = (Button)sender;
            int thrAutonumber = Convert.ToInt32(btn.Tag.ToString());
            ATHR order = ordersList.First(p => p.ThrAutonumber == thrAutonumber);
            if (order != null)
            {
                // DeleteOrder returns "ok" on success, and the list and totals are then reloaded.
                // Any other text is shown as the error message.
                string result = ordersVM.DeleteOrder(order);
                if (result == "ok")
                {
                    ordersList.Remove(order);
                    RefreshOrderView();
                }
                else
                {
                    await new MessageDialog(result).ShowAsync();
                }
            }

            OrdListView.SelectionMode = ListViewSelectionMode.Single;
        }

        /// <summary>
        /// Reloads the data for the current mode. With a customer code it refreshes the customer
        /// header and lists that customer's orders as "ord_single"; without one it hides the header
        /// and lists every order as "ord_multi". It then recomputes all the count and total fields.
        /// </summary>
        public void RefreshOrderView()
        {
            if (cusCode != null)
            {
                CustomerInfo = customersVM.GetCustomer(cusCode);
                textBlock_CustName.Text = CustomerInfo.CusDescription + "   ΑΦΜ: " + CustomerInfo.CusAfm;
                textBlock_CustAdr.Text = CustomerInfo.CusAddress + "   ΤΗΛ: " + CustomerInfo.CusTelefon;
                CustInfo.Visibility = Visibility.Visible;
                ordersList = ordersVM.GetOrdersByCus(cusCode);
                ordtype = "ord_single";
                sortingOrders = sortingVM.getSorting(ordtype);
            }
            else
            {
                CustInfo.Visibility = Visibility.Collapsed;
                ordersList = ordersVM.GetOrders();
                ordtype = "ord_multi";
                sortingOrders = sortingVM.getSorting(ordtype);
            }
            OrdListView.ItemsSource = ordersList;

            oscount.Text = "0";
            ossynolo.Text = "0.00";
            otcount.Text = "0";
            otsynolo.Text = "0.00";

            ocount.Text = ordersList.Count.ToString();
            osynolo.Text = "0.00";

            // Totals are kept as text in the TextBlocks and parsed back on each pass. An order
            // with a non-empty ThrOrderNo counts as sent, and anything else counts as unsent. For
            // example, a sent order with ThrKAjia 10 and an unsent one with 5.5 give oscount 1,
            // otcount 1 and osynolo 15.5.
            for (int i = 0; i < ordersList.Count; i++)
            {
                if (ordersList[i].ThrOrderNo != "" && ordersList[i].ThrOrderNo != null)
                {
                    oscount.Text = (Convert.ToInt32(oscount.Text) + 1).ToString();
                    ossynolo.Text = (Convert.ToDecimal(ossynolo.Text) + ordersList[i].ThrKAjia).ToString();
                }
                else
                {
                    otcount.Text = (Convert.ToInt32(otcount.Text) + 1).ToString();
                    otsynolo.Text = (Convert.ToDecimal(otsynolo.Text) + ordersList[i].ThrKAjia).ToString();
                }
                // osynolo is recomputed on every pass as the sent total plus the unsent total, so
                // after the loop it holds their sum. With no orders it keeps "0.00".
                osynolo.Text = (Convert.ToDecimal(ossynolo.Text) + Convert.ToDecimal(otsynolo.Text)).ToString();
            }
        }

        /// <summary>
        /// Closes any open popup before leaving, so neither stays open after navigating back.
        /// </summary>
        private void GoBack_Click(object sender, RoutedEventArgs e)
        {
            if (OrdSortPopup.IsOpen)
            {
                OrdSortPopup.IsOpen = false;
            }
            if (CustInfoPopup.IsOpen)
            {
                CustInfoPopup.IsOpen = false;
            }

            Frame.GoBack();
        }
    }
}
