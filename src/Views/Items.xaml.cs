/*
 * Shows the stock items for one customer order and lets the user narrow that list by category, by
 * a delayed text search and by sorting, and press and hold to see stock balances. On navigation
 * the page takes its view models from object pools and loads the customer, order, parameters,
 * order lines and sort options, and it gives the view models back when it is left. Three lists
 * hold the shared state: itemsListAll has every item, itemsListOrg is the baseline of the current
 * category or customer selection, and itemsList is what the list view shows after search and
 * sorting. A category change clears the search box and prevLen and then resets both itemsList and
 * itemsListOrg; a search narrows itemsList, and a shorter query starts again from itemsListOrg.
 */
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.ViewManagement;
using Windows.UI.Text;

namespace SalesOrders.Views
{
    public sealed partial class Items : Page
    {
        /// <summary>
        /// Each view model has a pool and a field. OnNavigatedTo takes one object from each pool
        /// and OnNavigatedFrom puts it back, so these fields hold live objects only between those
        /// two events.
        /// </summary>
        private ObjectPool<ItemsVM> iteOP = new ObjectPool<ItemsVM>(() => { return new ItemsVM(); });

        private ItemsVM itemsVM;

        private ObjectPool<CategItemsVM> citOP = new ObjectPool<CategItemsVM>(() => { return new CategItemsVM(); });

        private CategItemsVM categitemsVM;

        private ObjectPool<OrderItemsVM> ordiOP = new ObjectPool<OrderItemsVM>(() => { return new OrderItemsVM(); });

        private OrderItemsVM orderitemsVM;

        private ObjectPool<CustomersVM> cusOP = new ObjectPool<CustomersVM>(() => { return new CustomersVM(); });

        private CustomersVM customersVM;

        private ObjectPool<OrdersVM> ordOP = new ObjectPool<OrdersVM>(() => { return new OrdersVM(); });

        private OrdersVM ordersVM;

        private ObjectPool<ParametersVM> parOP = new ObjectPool<ParametersVM>(() => { return new ParametersVM(); });

        private ParametersVM parametersVM;

        private ObjectPool<SortingModel> sortOP = new ObjectPool<SortingModel>(() => { return new SortingModel(); });

        private SortingModel sortingVM;

        private List<ASTP> itemsListAll;
        private List<ASTP> itemsListOrg;
        private List<OITMP> neworderitemsList;
        private List<ACIT> categitemsList;
        private List<ACIT> categitemspopupList;
        /// <summary>
        /// Filled from getSorting("items") on navigation and bound to the sort popup's list when
        /// that popup loads.
        /// </summary>
        private List<SortingModel> sortingItems;
        private ACUS CustInformation;
        private OTMP MyOrder;
        private APAR ParamInfo;
        private ASTP ItemInfo;
        private Grid grid;
        private Point initialPosition;
        /// <summary>
        /// The category last selected in the docked list, or null. ShowItemCategs_Click reads it to
        /// decide whether to show all items. Only CategItemsListView_SelectionChanged sets it,
        /// because the ItemClick handler declares a local of the same name.
        /// </summary>
        object cit;
        private bool holding;

        /// <summary>
        /// Counts 100 ms ticks in TimerTick. Only search query events start it, and it stops when
        /// the filter runs, when the query is emptied or when the page is left.
        /// </summary>
        private DispatcherTimer InputTimer = new DispatcherTimer();
        private int TimerTick;
        /// <summary>
        /// Length of the previous query. When a query is shorter than this, characters were
        /// deleted, so itemsList goes back to itemsListOrg before it is filtered again.
        /// </summary>
        private int prevLen;
        /// <summary>
        /// Holds the latest non-empty query text at the time the timer is started.
        /// </summary>
        private string Query_Text;

        public Items()
        {
            this.InitializeComponent();

            // With the threshold of 5 ticks in InputTimer_Tick, this interval decides the typing
            // pause needed before filtering.
            InputTimer.Interval = TimeSpan.FromMilliseconds(100);
            InputTimer.Tick += InputTimer_Tick;
        }

        /// <summary>
        /// Stores the point where a swipe starts. OnManipulationCompleted compares the end point
        /// with it.
        /// </summary>
        private void OnManipulationStarted(object sender, ManipulationStartedRoutedEventArgs e)
        {
            initialPosition = e.Position;
        }

        private void OnManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            // Start X minus end X is positive only for a leftward swipe. For example, a start at X
            // 700 and an end at X 150 gives 550, so GoBack_Click is called. A swipe to the right
            // gives a negative value and does nothing.
            if (initialPosition.X - e.Position.X >= 500)
            {
                GoBack_Click(sender, null);
            }
        }

        /// <summary>
        /// Runs on the shared App.timer once a second and writes the current date and time,
        /// separated by three spaces, using the App formatters.
        /// </summary>
        private void timer_Tick(object sender, object e)
        {
            curdate.Text = App.dateFormater.Format(DateTime.Now) + "   " + App.timeFormater.Format(DateTime.Now);
        }

        /// <summary>
        /// The parameter is "cusCode^ThrAutonumber^flag": flag "0" (add items) lists all items, "1"
        /// (propose items) lists the customer's items, as Propose_Click does.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            itemsVM = iteOP.GetObject();
            categitemsVM = citOP.GetObject();
            orderitemsVM = ordiOP.GetObject();
            customersVM = cusOP.GetObject();
            ordersVM = ordOP.GetObject();
            parametersVM = parOP.GetObject();
            sortingVM = sortOP.GetObject();

            // App.timer is shared with other pages. The handler is attached here and detached in
            // OnNavigatedFrom, so this page's clock updates only while the page is shown, and the
            // interval is set back to one second on each visit.
            App.timer.Tick += timer_Tick;
            App.timer.Interval = TimeSpan.FromSeconds(1);
            App.timer.Start();

            // Convert.ToInt32 throws if the second part is not a number, and a parameter with
            // fewer than three parts fails on indexing.
            string[] param = ((string)e.Parameter).Split('^');

            CustInformation = customersVM.GetCustomer(param[0]);
            MyOrder = ordersVM.GetOrder(Convert.ToInt32(param[1]));
            ParamInfo = parametersVM.GetParameters();
            // The order lines are loaded by MyOrder.ThrAutonumber, so GetOrder must have returned
            // an order.
            neworderitemsList = orderitemsVM.GetOrderItemsByOrd(MyOrder.ThrAutonumber);
            sortingItems = sortingVM.getSorting("items");

            // This is the same list object as App.itemsListAll, not a copy.
            itemsListAll = App.itemsListAll;

            if (param[2] == "1")
            {
                itemsList = itemsVM.GetItemsByCus(CustInformation.CusCode);
            }
            else
            {
                itemsList = itemsListAll;
            }
            // At first the baseline and the shown list are the same object. Filtering and sorting
            // build new lists with ToList, so the baseline is not changed by them.
            itemsListOrg = itemsList;
            ItemsListView.ItemsSource = itemsList;
            ShowOrderTotals();

            RefreshCategItemsView();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // InputTimer is stopped as well, so a pending search filter cannot run after the page
            // is left.
            App.timer.Stop();
            App.timer.Tick -= timer_Tick;
            InputTimer.Stop();

            // Gives each view model back to its pool. The fields keep their references, but
            // OnNavigatedTo replaces them on the next visit.
            iteOP.PutObject(itemsVM);
            citOP.PutObject(categitemsVM);
            ordiOP.PutObject(orderitemsVM);
            cusOP.PutObject(customersVM);
            ordOP.PutObject(ordersVM);
            parOP.PutObject(parametersVM);
            sortOP.PutObject(sortingVM);
        }

        /// <summary>
        /// Counts 100 ms ticks; each keystroke sets TimerTick back to 0, so the list is filtered
        /// with MatchesQuery only after half a second without typing.
        /// </summary>
        private void InputTimer_Tick(object sender, object e)
        {
            TimerTick++;

            if (TimerTick >= 5)
            {
                InputTimer.Stop();
                TimerTick = 0;

                // The filter applies to the current itemsList, not to the baseline, so each longer
                // query narrows the previous result. For example, "ab" and then "abc" filters the
                // list already cut down for "ab".
                itemsList = itemsList.Where(MatchesQuery).ToList();
                ItemsListView.ItemsSource = itemsList;
            }
        }

        private void ItemSearchBox_QueryChanged(SearchBox sender, SearchBoxQueryChangedEventArgs args)
        {
            // Setting the count back to zero on every change pushes the filter back, so it runs
            // once after the user pauses rather than on each key.
            TimerTick = 0;

            if (args.QueryText.Length < prevLen)
            {
                itemsList = itemsListOrg;
            }

            if (args.QueryText.Length > 0)
            {
                Query_Text = args.QueryText;
                InputTimer.Start();
            }
            else
            {
                // An empty query cancels any pending filter and shows itemsList. If the text was
                // deleted down to nothing, the step above has already reset it to the baseline.
                InputTimer.Stop();
                ItemsListView.ItemsSource = itemsList;
            }

            prevLen = args.QueryText.Length;
        }

        /// <summary>
        /// Walks the visual tree under parent and returns the first element of type T whose Name is
        /// name, or null.
        /// </summary>
        private T FindChild<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            if (parent == null) return null;

            // The search is depth-first: each child is tested before its own descendants, and an
            // earlier sibling's whole subtree is searched before a later sibling.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                if (child is T && child is FrameworkElement && ((FrameworkElement)child).Name == name)
                {
                    return (T)child;
                }

                T found = FindChild<T>(child, name);
                if (found != null) return found;
            }

            return null;
        }

        private void ItemSearch_QuerySubmitted(SearchBox sender, SearchBoxQuerySubmittedEventArgs args)
        {
            // Closes all three popups before the search runs, then repeats the steps of
            // ItemSearchBox_QueryChanged.
            if (CategItemsPopup.IsOpen) { CategItemsPopup.IsOpen = false; }

            if (OrdRemarksPopup.IsOpen) { OrdRemarksPopup.IsOpen = false; }

            if (ItemsSortPopup.IsOpen) { ItemsSortPopup.IsOpen = false; }

            TimerTick = 0;

            if (args.QueryText.Length < prevLen)
            {
                itemsList = itemsListOrg;
            }

            if (args.QueryText.Length > 0)
            {
                // An empty query starts no timer; it shows the list reset above instead.
                Query_Text = args.QueryText;
                InputTimer.Start();
            }
            else
            {
                InputTimer.Stop();
                ItemsListView.ItemsSource = itemsList;
            }

            prevLen = args.QueryText.Length;

        }

        /// <summary>
        /// Clears the search and shows the baseline without waiting for the timer. prevLen is set
        /// to 0 so the next text typed is not treated as a deletion.
        /// </summary>
        private void ItemSearch_DoubleTapped(Object sender, DoubleTappedRoutedEventArgs e)
        {
            SearchBox sb = (SearchBox)FindName("ItemSearch");

            if (sb.QueryText != "")
            {
                sb.QueryText = "";
            }

            prevLen = 0;

            ItemsListView.ItemsSource = itemsListOrg;
            itemsList = itemsListOrg;
        }

        /// <summary>
        /// Does the same reset as a double tap, and also puts focus back in the search box so the
        /// user can type again straight away.
        /// </summary>
        private void ClearSearchBox_Click(Object sender, RoutedEventArgs e)
        {
            SearchBox sb = (SearchBox)FindName("ItemSearch");

            if (sb.QueryText != "")
            {
                sb.QueryText = "";
            }

            prevLen = 0;

            ItemsListView.ItemsSource = itemsListOrg;
            sb.Focus(FocusState.Programmatic);
            itemsList = itemsListOrg;
        }

        private void SortItemList_Click(object sender, RoutedEventArgs e)
        {
            // Closes the other popups before opening the sort popup, so only one popup is open at
            // a time.
            if (CategItemsPopup.IsOpen) { CategItemsPopup.IsOpen = false; }

            if (OrdRemarksPopup.IsOpen) { OrdRemarksPopup.IsOpen = false; }

            if (!ItemsSortPopup.IsOpen)
            {
                ItemsSortPopup.IsOpen = true;
            }
        }

        private void ItemsSortListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ItemsSortPopup.IsOpen)
            {
                ItemsSortPopup.IsOpen = false;
            }
        }

        private void OnItemsSortPopupLoaded(object sender, RoutedEventArgs e)
        {
            ItemsSortListView.ItemsSource = sortingItems;
        }

        /// <summary>
        /// The button Tag picks the key: "1" sorts by description and "2" sorts by code. Any other
        /// tag leaves the order as it is but still rebinds the list. Only itemsList is sorted, so
        /// the baseline keeps its own order, and a shortened query brings that unsorted order back.
        /// </summary>
        private void ItemsSortAscClicked(object sender, RoutedEventArgs e)
        {
            if (ItemsSortPopup.IsOpen)
            {
                ItemsSortPopup.IsOpen = false;
            }

            Button b = (Button)sender;
            String sortId = b.Tag.ToString();

            if (sortId == "1")
            {
                itemsList = itemsList.OrderBy(c => c.StpIteDescription).ToList();
            }

            if (sortId == "2")
            {
                itemsList = itemsList.OrderBy(c => c.StpIteCode).ToList();
            }
            ItemsListView.ItemsSource = itemsList;
        }

        /// <summary>
        /// Works like ItemsSortAscClicked, with the same Tag values, but sorts in descending order.
        /// </summary>
        private void ItemsSortDescClicked(object sender, RoutedEventArgs e)
        {
            if (ItemsSortPopup.IsOpen)
            {
                ItemsSortPopup.IsOpen = false;
            }

            Button b = (Button)sender;
            String sortId = b.Tag.ToString();

            if (sortId == "1")
            {
                itemsList = itemsList.OrderByDescending(c => c.StpIteDescription).ToList();
            }

            if (sortId == "2")
            {
                itemsList = itemsList.OrderByDescending(c => c.StpIteCode).ToList();
            }
            ItemsListView.ItemsSource = itemsList;
        }

        private void ItemsSortExitClicked(object sender, RoutedEventArgs e)
        {

            if (ItemsSortPopup.IsOpen)
            {
                ItemsSortPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// When a hold starts, each realized row's unitsA and unitsB boxes show the balances
        /// StpYpoloipoA and StpYpoloipoB in bold, green when above zero and red otherwise, so a
        /// balance of 0 shows a red "0". For any other holding state, the boxes return to the
        /// entered quantities UnitsA and UnitsB in normal blue text, and a quantity of 0 shows as
        /// empty.
        /// </summary>
        private void ShowBalances_Holding(object sender, HoldingRoutedEventArgs e)
        {
            if (e.HoldingState == Windows.UI.Input.HoldingState.Started)
            {
                holding = true;

                if (ItemsSortPopup.IsOpen)
                {
                    ItemsSortPopup.IsOpen = false;
                }

                if (CategItemsPopup.IsOpen)
                {
                    CategItemsPopup.IsOpen = false;
                }

                foreach (Object item in ItemsListView.Items)
                {
                    // ContainerFromItem gives null for rows that have no container. FindChildren
                    // then returns null, and that row is skipped.
                    ListViewItem myListViewItem = (ListViewItem)(ItemsListView.ContainerFromItem(item));
                    List<ContentPresenter> presenter = FindChildren<ContentPresenter>(myListViewItem);

                    if (presenter != null)
                    {
                        if (presenter.Count > 0)
                        {
                            // The unitsA box's Tag carries the item code, which finds the matching
                            // item in itemsList. unitsB is then looked up by name inside the same
                            // parent grid.
                            TextBox unitsAtb = FindChild<TextBox>(presenter[0], "unitsA");
                            grid = (unitsAtb.Parent as Grid);
                            String iteCode = unitsAtb.Tag.ToString();
                            ASTP AstpItem = itemsList.First(p => p.StpIteCode == iteCode);

                            if (grid != null && AstpItem != null)
                            {
                                unitsAtb.Text = AstpItem.StpYpoloipoA.ToString();
                                if (AstpItem.StpYpoloipoA > 0)
                                {
                                    unitsAtb.Foreground = new SolidColorBrush(Colors.Green);
                                }
                                else
                                {
                                    unitsAtb.Foreground = new SolidColorBrush(Colors.Red);
                                }
                                unitsAtb.FontWeight = FontWeights.Bold;

                                TextBox unitsBtb = (TextBox)grid.FindName("unitsB");
                                unitsBtb.Text = AstpItem.StpYpoloipoB.ToString();
                                if (AstpItem.StpYpoloipoB > 0)
                                {
                                    unitsBtb.Foreground = new SolidColorBrush(Colors.Green);
                                }
                                else
                                {
                                    unitsBtb.Foreground = new SolidColorBrush(Colors.Red);
                                }
                                unitsBtb.FontWeight = FontWeights.Bold;
                            }
                        }
                    }
                }
            }
            else
            {

                foreach (Object item in ItemsListView.Items)
                {
                    ListViewItem myListViewItem = (ListViewItem)(ItemsListView.ContainerFromItem(item));
                    List<ContentPresenter> presenter = FindChildren<ContentPresenter>(myListViewItem);

                    if (presenter != null)
                    {
                        if (presenter.Count > 0)
                        {
                            TextBox unitsAtb = FindChild<TextBox>(presenter[0], "unitsA");
                            grid = (unitsAtb.Parent as Grid);
                            String iteCode = unitsAtb.Tag.ToString();
                            ASTP AstpItem = itemsList.First(p => p.StpIteCode == iteCode);

                            if (grid != null && AstpItem != null)
                            {
                                if (AstpItem.UnitsA == 0)
                                {
                                    unitsAtb.Text = "";
                                }
                                else
                                {
                                    unitsAtb.Text = AstpItem.UnitsA.ToString();
                                }
                                unitsAtb.Foreground = new SolidColorBrush(Colors.Blue);
                                unitsAtb.FontWeight = FontWeights.Normal;

                                TextBox unitsBtb = (TextBox)grid.FindName("unitsB");

                                if (AstpItem.UnitsB == 0)
                                {
                                    unitsBtb.Text = "";
                                }
                                else
                                {
                                    unitsBtb.Text = AstpItem.UnitsB.ToString();
                                }
                                unitsBtb.Foreground = new SolidColorBrush(Colors.Blue);
                                unitsBtb.FontWeight = FontWeights.Normal;
                            }
                        }
                    }
                }

                holding = false;
            }
        }

        /// <summary>
        /// Collects every descendant of the given type without going down into a match. Children
        /// that do not match are searched recursively. It returns null only for a null parent and
        /// an empty list when nothing matches.
        /// </summary>
        private List<childItem> FindChildren<childItem>(DependencyObject parent) where childItem : DependencyObject
        {
            if (parent == null) return null;

            List<childItem> retList = new List<childItem>();

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                if (child != null && child is childItem)
                {
                    retList.Add((childItem)child);
                }
                else
                {
                    retList.AddRange(FindChildren<childItem>(child));
                }
            }

            return retList;
        }

        /// <summary>
        /// Loads the categories from the view model again on each call, which also clears any
        /// category search filter shown in the docked list.
        /// </summary>
        public void RefreshCategItemsView()
        {
            categitemsList = categitemsVM.GetCategItems();

            CategItemsListView.ItemsSource = categitemsList;
        }

        /// <summary>
        /// Matches case-insensitively by upper-casing both sides and testing for a substring. Each
        /// query filters the full categitemsList, so deleting characters widens the result, and an
        /// empty query matches every category.
        /// </summary>
        private void CitSearchBox_QueryChanged(SearchBox sender, SearchBoxQueryChangedEventArgs args)
        {
            if ((args.QueryText != null))
            {
                CategItemsListView.ItemsSource =
                    categitemsList.Where(c => c.CitDescription.ToUpper().Contains(args.QueryText.ToUpper())).ToList();
            }
        }

        /// <summary>
        /// Clears the item search, reloads the categories and makes the full item list both the
        /// shown list and the baseline.
        /// </summary>
        private void ShowAllCats_Click(object sender, RoutedEventArgs e)
        {
            SearchBox sb = (SearchBox)FindName("ItemSearch");
            if (sb.QueryText != "")
            {
                sb.QueryText = "";
            }

            prevLen = 0;

            RefreshCategItemsView();
            ItemsListView.ItemsSource = itemsListAll;
            itemsList = itemsListAll;
            itemsListOrg = itemsListAll;
        }

        /// <summary>
        /// Shows the button that reopens categories again. The docked panel and splitter are hidden
        /// only in landscape; the orientation is compared by its enum name.
        /// </summary>
        private void CategItemsExitClicked(object sender, RoutedEventArgs e)
        {
            string orient = ((ApplicationView.GetForCurrentView().Orientation).ToString());

            ShowItemCategs.Visibility = Windows.UI.Xaml.Visibility.Visible;
            if (orient == "Landscape")
            {
                CategItemsPanel.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                SplitterPanel.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            }

        }

        private void CategItemsListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            SearchBox sb = (SearchBox)FindName("ItemSearch");
            if (sb.QueryText != "")
            {
                sb.QueryText = "";
            }

            prevLen = 0;
            // This local shadows the cit field, so a click does not change the category that
            // ShowItemCategs_Click checks.
            var cit = e.ClickedItem;

            // Items are kept when StpIteCat equals the category's CitCode. The result becomes the
            // new baseline for searching.
            itemsList = itemsListAll.Where(c => c.StpIteCat == ((ACIT)cit).CitCode).ToList();
            ItemsListView.ItemsSource = itemsList;
            itemsListOrg = itemsList;
        }

        private void CategItemsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SearchBox sb = (SearchBox)FindName("ItemSearch");
            if (sb.QueryText != "")
            {
                sb.QueryText = "";
            }

            prevLen = 0;

            cit = CategItemsListView.SelectedItem;

            // A null selection, such as after a deselection, shows all items and makes them the
            // baseline.
            if (cit == null)
            {
                ItemsListView.ItemsSource = itemsListAll;
                itemsList = itemsListAll;
                itemsListOrg = itemsListAll;
                return;
            }

            itemsList = itemsListAll.Where(c => c.StpIteCat == ((ACIT)cit).CitCode).ToList();

            ItemsListView.ItemsSource = itemsList;
            itemsListOrg = itemsList;
        }

        /// <summary>
        /// In landscape it shows the docked category panel and picks the list to show: all items if
        /// no category is selected, otherwise the current itemsList. In portrait it opens the
        /// category popup instead.
        /// </summary>
        private void ShowItemCategs_Click(object sender, RoutedEventArgs e)
        {
            string orient = ((ApplicationView.GetForCurrentView().Orientation).ToString());

            ShowItemCategs.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

            if (orient == "Landscape")
            {
                CategItemsPanel.Visibility = Windows.UI.Xaml.Visibility.Visible;
                SplitterPanel.Visibility = Windows.UI.Xaml.Visibility.Visible;

                if (cit == null)
                {
                    ItemsListView.ItemsSource = itemsListAll;
                    itemsList = itemsListAll;
                    itemsListOrg = itemsListAll;
                }
                else if (itemsList != null)
                {
                    ItemsListView.ItemsSource = itemsList;
                }
                else
                {
                    ItemsListView.ItemsSource = itemsListAll;
                    itemsList = itemsListAll;
                    itemsListOrg = itemsListAll;
                }
            }

            if (orient == "Portrait")
            {
                if (!CategItemsPopup.IsOpen)
                {
                    CategItemsPopup.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// The popup's category list is loaded again each time the popup loads.
        /// </summary>
        private void OnCategItemsPopupLoaded(object sender, RoutedEventArgs e)
        {
            RefreshCategItemsPopupView();
        }

        public void RefreshCategItemsPopupView()
        {
            categitemspopupList = categitemsVM.GetCategItems();

            CategItemsPopupListView.ItemsSource = categitemspopupList;
        }

        /// <summary>
        /// Works like the docked category search, but filters the popup's own list.
        /// </summary>
        private void CitPopupSearchBox_QueryChanged(SearchBox sender, SearchBoxQueryChangedEventArgs args)
        {
            if ((args.QueryText != null))
            {
                CategItemsPopupListView.ItemsSource =
                    categitemspopupList.Where(c => c.CitDescription.ToUpper().Contains(args.QueryText.ToUpper())).ToList();
            }

        }

        /// <summary>
        /// Works like ShowAllCats_Click but does not reload the categories. It closes the popup and
        /// shows the button that reopens categories.
        /// </summary>
        private void ShowAllCatsP_Click(object sender, RoutedEventArgs e)
        {
            SearchBox sb = (SearchBox)FindName("ItemSearch");
            if (sb.QueryText != "")
            {
                sb.QueryText = "";
            }

            prevLen = 0;
            ShowItemCategs.Visibility = Windows.UI.Xaml.Visibility.Visible;
            CategItemsPopup.IsOpen = false;

            ItemsListView.ItemsSource = itemsListAll;
            itemsList = itemsListAll;
            itemsListOrg = itemsListAll;
        }

        /// <summary>
        /// The popup is closed only in portrait, but the button that reopens categories is shown in
        /// either orientation.
        /// </summary>
        private void CategItemsExitPClicked(object sender, RoutedEventArgs e)
        {
            string orient = ((ApplicationView.GetForCurrentView().Orientation).ToString());

            ShowItemCategs.Visibility = Windows.UI.Xaml.Visibility.Visible;
            if (orient == "Portrait")
            {
                if (CategItemsPopup.IsOpen)
                {
                    CategItemsPopup.IsOpen = false;
                }
            }

        }

        private void CategItemsPopupListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The IsOpen guard lets only one handler act. Whichever of this handler and the
            // SelectionChanged handler runs first closes the popup, and the other then does
            // nothing.
            if (CategItemsPopup.IsOpen)
            {
                SearchBox sb = (SearchBox)FindName("ItemSearch");
                if (sb.QueryText != "")
                {
                    sb.QueryText = "";
                }

                prevLen = 0;

                ShowItemCategs.Visibility = Windows.UI.Xaml.Visibility.Visible;
                CategItemsPopup.IsOpen = false;

                var citpopup = e.ClickedItem;

                // Filters by the clicked category's CitCode, as the docked list does, and makes
                // the result the new baseline.
                itemsList = itemsListAll.Where(c => c.StpIteCat == ((ACIT)citpopup).CitCode).ToList();

                ItemsListView.ItemsSource = itemsList;
                itemsListOrg = itemsList;
            }
        }

        private void CategItemsPopupListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CategItemsPopup.IsOpen)
            {
                SearchBox sb = (SearchBox)FindName("ItemSearch");
                if (sb.QueryText != "")
                {
                    sb.QueryText = "";
                }

                prevLen = 0;

                ShowItemCategs.Visibility = Windows.UI.Xaml.Visibility.Visible;
                CategItemsPopup.IsOpen = false;

                var citpopup = CategItemsPopupListView.SelectedItem;

                // A null popup selection shows all items and makes them the baseline.
                if (citpopup == null)
                {
                    ItemsListView.ItemsSource = itemsListAll;
                    itemsList = itemsListAll;
                    itemsListOrg = itemsListAll;
                    return;
                }

                itemsList = itemsListAll.Where(c => c.StpIteCat == ((ACIT)citpopup).CitCode).ToList();

                ItemsListView.ItemsSource = itemsList;
                itemsListOrg = itemsList;

            }
        }

        /// <summary>
        /// Does the same reset as ShowAllCats_Click: it clears the search, reloads the categories
        /// and makes all items both shown and the baseline.
        /// </summary>
        private void ShowItems_Click(object sender, RoutedEventArgs e)
        {
            SearchBox sb = (SearchBox)FindName("ItemSearch");
            if (sb.QueryText != "")
            {
                sb.QueryText = "";
            }

            prevLen = 0;
            RefreshCategItemsView();
            ItemsListView.ItemsSource = itemsListAll;
            itemsList = itemsListAll;
            itemsListOrg = itemsListAll;
        }
    }
}
