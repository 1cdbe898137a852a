/*
 * Shows one order's lines with the customer's details, document type, payment method, a live clock
 * and totals, and lets the user re-sort the lines, view stock balances and delete lines.
 * OnNavigatedTo takes the view models from their pools, loads the order named by the navigation
 * parameter and calls RefreshOrderItemsView. That method fills the header, binds orderitemsList to
 * OrdItemsListView and sums the totals. The sort, hold and selection handlers work on
 * orderitemsList and on the rows that have containers, finding row controls through FindChildren
 * and FindChild. OnNavigatedFrom stops the clock and returns every view model to its pool. Editing
 * controls show only while the order has no ThrOrderNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using SQLite;

namespace SalesOrders.Views
{
    public sealed partial class OrderItems : Page
    {
        /// <summary>
        /// Each view model is taken from its pool in OnNavigatedTo and put back in OnNavigatedFrom.
        /// The lambda is the factory given to the pool, and the field after each pool holds the
        /// instance in use between those two calls.
        /// </summary>
        private ObjectPool<CustomersVM> cusOP = new ObjectPool<CustomersVM>(() => { return new CustomersVM(); });

        private CustomersVM customersVM;

        private ObjectPool<OrdersVM> ordOP = new ObjectPool<OrdersVM>(() => { return new OrdersVM(); });

        private OrdersVM ordersVM;

        private ObjectPool<ItemsVM> iteOP = new ObjectPool<ItemsVM>(() => { return new ItemsVM(); });

        private ItemsVM itemsVM;

        private ObjectPool<OrderItemsVM> ordiOP = new ObjectPool<OrderItemsVM>(() => { return new OrderItemsVM(); });

        private OrderItemsVM orderitemsVM;

        private ObjectPool<ParastatikaVM> parOP = new ObjectPool<ParastatikaVM>(() => { return new ParastatikaVM(); });

        private ParastatikaVM parastatikaVM;

        private ObjectPool<TropPliromisVM> tropOP = new ObjectPool<TropPliromisVM>(() => { return new TropPliromisVM(); });

        private TropPliromisVM troppliromisVM;

        private ObjectPool<ParametersVM> paramOP = new ObjectPool<ParametersVM>(() => { return new ParametersVM(); });

        private ParametersVM parametersVM;

        private ObjectPool<SortingModel> sortOP = new ObjectPool<SortingModel>(() => { return new SortingModel(); });

        private SortingModel sortingVM;

        /// <summary>
        /// The order on show, loaded again on each OnNavigatedTo. A null ThrOrderNo turns on the
        /// editing buttons and the per-row toggle between the delete button and the quantity
        /// buttons.
        /// </summary>
        private OTMP MyOrder;
        /// <summary>
        /// Lines of MyOrder as bound to OrdItemsListView. RefreshOrderItemsView reloads them in
        /// stored order, and the sort handlers replace the list with a reordered copy. The hold and
        /// selection handlers look lines up here by TliAutoNumber.
        /// </summary>
        private List<OITMP> orderitemsList;
        /// <summary>
        /// Sort options stored under the "orderitems" key, which the sort popup lists.
        /// </summary>
        private List<SortingModel> sortingOrderItems;
        private ACUS CustomerInfo;
        private ASTP ItemInfo;
        private APAR ParamInfo;
        private Point initialPosition;
        /// <summary>
        /// Scratch reference to the Grid that holds one row's controls. The hold and selection
        /// handlers overwrite it for each row they touch, so it means nothing between calls.
        /// </summary>
        private Grid grid;
        /// <summary>
        /// The button whose delete was last asked for. It is set before the dialog opens and read
        /// when a command is picked.
        /// </summary>
        private object deleteSender;

        private string cusCode = string.Empty;
        private bool holding = false;
        private bool ord_needs_save = false;

        public OrderItems()
        {
            this.InitializeComponent();
            // handledEventsToo is true, so these handlers still run if the TextBox has already
            // marked the tap as handled.
            textBox_prs.AddHandler(UIElement.TappedEvent, new TappedEventHandler(textBox_prs_Tapped), true);
            textBox_tpl.AddHandler(UIElement.TappedEvent, new TappedEventHandler(textBox_tpl_Tapped), true);
        }

        private void OnManipulationStarted(object sender, ManipulationStartedRoutedEventArgs e)
        {
            // Start point of a swipe. OnManipulationCompleted compares only its X coordinate.
            initialPosition = e.Position;
        }

        /// <summary>
        /// A leftward swipe of at least 500 pixels goes back the way GoBack_Click does.
        /// </summary>
        private void OnManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            if (initialPosition.X - e.Position.X >= 500)
            {
                GoBackNow();
            }
        }

        private void timer_Tick(object sender, object e)
        {
            // Runs once a second while the page is shown and writes the current date and time with
            // the app-wide formatters.
            curdate.Text = App.dateFormater.Format(DateTime.Now) + "   " + App.timeFormater.Format(DateTime.Now);
        }

        /// <summary>
        /// The parameter is the order's ThrAutonumber as text. Orders has already put that order
        /// into OTMP and OITMP (CopyOrderToTmp or CreateOrder), and Items comes back here with the
        /// same parameter, so the order is read again from there each time.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // All eight view models are fetched before anything below uses them.
            // RefreshOrderItemsView needs customersVM, parastatikaVM, troppliromisVM and
            // orderitemsVM.
            customersVM = cusOP.GetObject();
            ordersVM = ordOP.GetObject();
            itemsVM = iteOP.GetObject();
            orderitemsVM = ordiOP.GetObject();
            parastatikaVM = parOP.GetObject();
            troppliromisVM = tropOP.GetObject();
            parametersVM = paramOP.GetObject();
            sortingVM = sortOP.GetObject();

            // App.timer is shared, so each visit adds this handler here and OnNavigatedFrom
            // removes it again.
            App.timer.Tick += timer_Tick;
            App.timer.Interval = TimeSpan.FromSeconds(1);
            App.timer.Start();

            // A parameter that is not a string becomes null, and Convert.ToInt32 turns null into 0
            // instead of throwing. A string that is not a number throws FormatException.
            MyOrder = ordersVM.GetOrder(Convert.ToInt32(e.Parameter as string));
            ParamInfo = parametersVM.GetParameters();
            sortingOrderItems = sortingVM.getSorting("orderitems");

            RefreshOrderItemsView();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // This mirrors OnNavigatedTo: the clock handler is removed, and all eight view models
            // go back to their pools.
            App.timer.Stop();
            App.timer.Tick -= timer_Tick;

            cusOP.PutObject(customersVM);
            ordOP.PutObject(ordersVM);
            iteOP.PutObject(itemsVM);
            ordiOP.PutObject(orderitemsVM);
            parOP.PutObject(parastatikaVM);
            tropOP.PutObject(troppliromisVM);
            paramOP.PutObject(parametersVM);
            sortOP.PutObject(sortingVM);
        }

        private void SortOrdItemList_Click(object sender, RoutedEventArgs e)
        {
            // Only one popup shows at a time, so the other three are closed before the sort popup
            // opens.
            if (ParastPopup.IsOpen) { ParastPopup.IsOpen = false; }

            if (TropPlirPopup.IsOpen) { TropPlirPopup.IsOpen = false; }

            if (OrdRemarksPopup.IsOpen) { OrdRemarksPopup.IsOpen = false; }

            if (!OrdItemsSortPopup.IsOpen)
            {
                OrdItemsSortPopup.IsOpen = true;
            }
        }

        private void OrdItemsSortListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen)
            {
                OrdItemsSortPopup.IsOpen = false;
            }
        }

        private void OnOrderItemsSortPopupLoaded(object sender, RoutedEventArgs e)
        {
            // Binding on load makes the popup list the options that OnNavigatedTo fetched.
            OrdItemsSortListView.ItemsSource = sortingOrderItems;
        }

        private void OrdItemsSortAscClicked(object sender, RoutedEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen)
            {
                OrdItemsSortPopup.IsOpen = false;
            }

            // Each sort button carries a column number in Tag: 1 ThrAutonumber, 2 IteDescription,
            // 3 TliIteCode, 4 TliPrice, 5 TliPosotitaB, 6 TliPosotitaA, 7 TliAjia, 8
            // TliEkptosiPerCent, 9 TliEkptosi2, 10 TliKAjia. Each branch builds a new sorted list.
            // OrderBy is stable, so lines with equal keys keep their previous relative order.
            Button button = (Button)sender;

            string sortTag = button.Tag.ToString();

            if (sortTag == "1")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.ThrAutonumber).ToList();
            }
            if (sortTag == "2")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.IteDescription).ToList();
            }
            if (sortTag == "3")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.TliIteCode).ToList();
            }
            if (sortTag == "4")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.TliPrice).ToList();
            }
            if (sortTag == "5")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.TliPosotitaB).ToList();
            }
            if (sortTag == "6")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.TliPosotitaA).ToList();
            }
            if (sortTag == "7")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.TliAjia).ToList();
            }
            if (sortTag == "8")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.TliEkptosiPerCent).ToList();
            }
            if (sortTag == "9")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.TliEkptosi2).ToList();
            }
            if (sortTag == "10")
            {
                orderitemsList = orderitemsList.OrderBy(c => c.TliKAjia).ToList();
            }

            // Assigning a new list instance makes the ListView rebind. A tag outside 1 to 10
            // leaves the order as it was but still rebinds. The new order lasts only until
            // RefreshOrderItemsView reloads the lines.
            OrdItemsListView.ItemsSource = orderitemsList;
        }

        private void OrdItemsSortDescClicked(object sender, RoutedEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen)
            {
                OrdItemsSortPopup.IsOpen = false;
            }

            // The tag mapping is the same as in the ascending handler, but uses OrderByDescending.
            // For tag 4, prices 5, 2 and 9 come out as 9, 5, 2.
            Button button = (Button)sender;

            string sortTag = button.Tag.ToString();

            if (sortTag == "1")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.ThrAutonumber).ToList();
            }
            if (sortTag == "2")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.IteDescription).ToList();
            }
            if (sortTag == "3")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.TliIteCode).ToList();
            }
            if (sortTag == "4")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.TliPrice).ToList();
            }
            if (sortTag == "5")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.TliPosotitaB).ToList();
            }
            if (sortTag == "6")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.TliPosotitaA).ToList();
            }
            if (sortTag == "7")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.TliAjia).ToList();
            }
            if (sortTag == "8")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.TliEkptosiPerCent).ToList();
            }
            if (sortTag == "9")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.TliEkptosi2).ToList();
            }
            if (sortTag == "10")
            {
                orderitemsList = orderitemsList.OrderByDescending(c => c.TliKAjia).ToList();
            }

            OrdItemsListView.ItemsSource = orderitemsList;
        }

        private void OrdItemsSortExitClicked(object sender, RoutedEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen)
            {
                OrdItemsSortPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Pressing and holding swaps each row's quantity boxes for stock balances. Every later
        /// holding state, whether completed or canceled, puts the ordered quantities back.
        /// </summary>
        private void ShowBalances_Holding(object sender, HoldingRoutedEventArgs e)
        {
            // show balances as foreground of unitA
            if (e.HoldingState == Windows.UI.Input.HoldingState.Started)
            {
                holding = true;

                if (OrdItemsSortPopup.IsOpen)
                {
                    OrdItemsSortPopup.IsOpen = false;
                }
                
                if (ParastPopup.IsOpen)
                {
                    ParastPopup.IsOpen = false;
                }

                if (TropPlirPopup.IsOpen)
                {
                    TropPlirPopup.IsOpen = false;
                }

                if (OrdRemarksPopup.IsOpen)
                {
                    OrdRemarksPopup.IsOpen = false;
                }

                // Only rows with a container are changed. When ContainerFromItem gives none,
                // FindChildren receives null and returns null, so that row is skipped.
                foreach (Object itm in OrdItemsListView.Items)
                {
                    ListViewItem listViewItem = (ListViewItem)OrdItemsListView.ContainerFromItem(itm);

                    List<ContentPresenter> presenters = this.FindChildren<ContentPresenter>(listViewItem);

                    if (presenters != null && presenters.Count > 0)
                    {
                        // The unitsA box carries the line's TliAutoNumber in Tag, and First needs
                        // that number to exist in orderitemsList. unitsB is then looked up by name
                        // from the same row's Grid.
                        TextBox unitsAtb = FindChild<TextBox>(presenters[0], "unitsA");
                        grid = (Grid)unitsAtb.Parent;
                        int tliAutoNumber = Convert.ToInt32(unitsAtb.Tag.ToString());
                        OITMP orderItem = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);

                        if (grid != null && orderItem != null)
                        {
                            unitsAtb.Text = orderItem.TliYpoloipoA.ToString();

                            // A balance above 0 shows green and a balance of 0 or below shows red.
                            // For example, TliYpoloipoA 4 gives a green "4", and 0 gives a red
                            // "0".
                            if (orderItem.TliYpoloipoA > 0)
                            {
                                unitsAtb.Foreground = new SolidColorBrush(Windows.UI.Colors.Green);
                            }
                            else
                            {
                                unitsAtb.Foreground = new SolidColorBrush(Windows.UI.Colors.Red);
                            }
                            unitsAtb.FontWeight = Windows.UI.Text.FontWeights.Bold;

                            TextBox unitsBtb = (TextBox)grid.FindName("unitsB");

                            unitsBtb.Text = orderItem.TliYpoloipoB.ToString();

                            if (orderItem.TliYpoloipoB > 0)
                            {
                                unitsBtb.Foreground = new SolidColorBrush(Windows.UI.Colors.Green);
                            }
                            else
                            {
                                unitsBtb.Foreground = new SolidColorBrush(Windows.UI.Colors.Red);
                            }
                            unitsBtb.FontWeight = Windows.UI.Text.FontWeights.Bold;
                        }
                    }
                }
            }
            else
            {
                foreach (Object itm in OrdItemsListView.Items)
                {
                    ListViewItem listViewItem = (ListViewItem)OrdItemsListView.ContainerFromItem(itm);

                    List<ContentPresenter> presenters = this.FindChildren<ContentPresenter>(listViewItem);

                    if (presenters != null && presenters.Count > 0)
                    {
                        TextBox unitsAtb = FindChild<TextBox>(presenters[0], "unitsA");
                        grid = (Grid)unitsAtb.Parent;
                        int tliAutoNumber = Convert.ToInt32(unitsAtb.Tag.ToString());
                        OITMP orderItem = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);

                        if (grid != null && orderItem != null)
                        {
                            // A zero quantity shows as an empty box rather than "0". Colour is
                            // reset to blue and weight to normal, undoing what the hold set.
                            if (orderItem.TliPosotitaA == 0)
                            {
                                unitsAtb.Text = "";
                            }
                            else
                            {
                                unitsAtb.Text = orderItem.TliPosotitaA.ToString();
                            }
                            unitsAtb.Foreground = new SolidColorBrush(Windows.UI.Colors.Blue);
                            unitsAtb.FontWeight = Windows.UI.Text.FontWeights.Normal;

                            TextBox unitsBtb = (TextBox)grid.FindName("unitsB");

                            if (orderItem.TliPosotitaB == 0)
                            {
                                unitsBtb.Text = "";
                            }
                            else
                            {
                                unitsBtb.Text = orderItem.TliPosotitaB.ToString();
                            }
                            unitsBtb.Foreground = new SolidColorBrush(Windows.UI.Colors.Blue);
                            unitsBtb.FontWeight = Windows.UI.Text.FontWeights.Normal;
                        }
                    }
                }

                holding = false;
            }
        }

        private void OrdItemsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen)
            {
                OrdItemsSortPopup.IsOpen = false;
            }
            
            if (ParastPopup.IsOpen)
            {
                ParastPopup.IsOpen = false;
            }

            if (TropPlirPopup.IsOpen)
            {
                TropPlirPopup.IsOpen = false;
            }

            if (OrdRemarksPopup.IsOpen)
            {
                OrdRemarksPopup.IsOpen = false;
            }

            // On a deselection SelectedItem is null, so the row comes from RemovedItems, taking
            // the last one if there are several.
            object orderItem = OrdItemsListView.SelectedItem;

            if (orderItem == null)
            {
                foreach (object removed in e.RemovedItems)
                {
                    orderItem = removed;
                }
            }

            int tliAutoNumber = 0;
            
            grid = null;

            ListViewItem listViewItem = (ListViewItem)OrdItemsListView.ContainerFromItem(orderItem);

            List<ContentPresenter> presenters = this.FindChildren<ContentPresenter>(listViewItem);

            if (presenters != null && presenters.Count > 0)
            {
                // FindChildren stops at each Button it meets, so only buttons not nested inside
                // another button are listed. The button named DeleteOrderItem identifies the row,
                // and its Tag holds the TliAutoNumber.
                List<Button> rowButtons = this.FindChildren<Button>(presenters[0]);

                if (rowButtons != null && rowButtons.Count > 0)
                {
                    for (int i = 0; i < rowButtons.Count; i++)
                    {
                        Button button = rowButtons[i];

                        if (button.Name == "DeleteOrderItem")
                        {
                            grid = (Grid)button.Parent;
                            tliAutoNumber = Convert.ToInt32(button.Tag.ToString());
                            OITMP itm = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);

                            if (grid != null && itm != null)
                            {
                                Button deleteOrderItem = (Button)grid.FindName("DeleteOrderItem");
                                Button minus = (Button)grid.FindName("Minus");
                                Button plus = (Button)grid.FindName("Plus");
                                Button copyOrderItem = (Button)grid.FindName("CopyOrderItem");

                                // For an order without ThrOrderNo, each selection change flips the
                                // row between showing only the delete button and showing Minus,
                                // Plus and CopyOrderItem. The method returns after the first flip.
                                // A numbered order gets no change.
                                if (deleteOrderItem.Visibility == Visibility.Visible && MyOrder.ThrOrderNo == null)
                                {
                                    deleteOrderItem.Visibility = Visibility.Collapsed;
                                    minus.Visibility = Visibility.Visible;
                                    plus.Visibility = Visibility.Visible;
                                    copyOrderItem.Visibility = Visibility.Visible;
                                    return;
                                }
                                else if (deleteOrderItem.Visibility == Visibility.Collapsed && MyOrder.ThrOrderNo == null)
                                {
                                    deleteOrderItem.Visibility = Visibility.Visible;
                                    minus.Visibility = Visibility.Collapsed;
                                    plus.Visibility = Visibility.Collapsed;
                                    copyOrderItem.Visibility = Visibility.Collapsed;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the elements of type childItem below parent. A matching child is added and not
        /// searched further, and a child that does not match is searched recursively. Only a null
        /// parent gives null. A parent with no matches gives an empty list, so recursive calls on
        /// non-null children always return a list.
        /// </summary>
        private List<childItem> FindChildren<childItem>(DependencyObject parent)
          where childItem : DependencyObject
        {
            if (parent == null) return null;

            List<childItem> childList = new List<childItem>();

            for (int i = 0; i < Windows.UI.Xaml.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = Windows.UI.Xaml.Media.VisualTreeHelper.GetChild(parent, i);

                if (child != null && child is childItem)
                {
                    childList.Add((childItem)child);
                }
                else
                {
                    childList.AddRange(FindChildren<childItem>(child));
                }
            }
            return childList;
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first element of type childItem whose
        /// Name is name. A null parent, or no match, yields null.
        /// </summary>
        private childItem FindChild<childItem>(DependencyObject parent, string name)
          where childItem : FrameworkElement
        {
            if (parent == null) return null;

            for (int i = 0; i < Windows.UI.Xaml.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = Windows.UI.Xaml.Media.VisualTreeHelper.GetChild(parent, i);

                // A child is tested before its own children, and the whole subtree of child i is
                // searched before child i+1.
                if (child is childItem && ((childItem)child).Name == name)
                {
                    return (childItem)child;
                }

                childItem found = FindChild<childItem>(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Asks for confirmation before deleting a line. Both commands lead to
        /// CommandInvokedHandler, which decides by the command's label.
        /// </summary>
        private async void OrderItemDelete_Click(object sender, RoutedEventArgs e)
        {
            // The line to delete is the sender's; CommandInvokedHandler reads it from here.
            deleteSender = sender;

            var messageDialog = new Windows.UI.Popups.MessageDialog("Διαγραφή Επιλεγμένης Είσόδου", "Νέα Παραγγελία");

            // Add commands and set their callbacks.
            messageDialog.Commands.Add(new Windows.UI.Popups.UICommand("Διαγραφή", new Windows.UI.Popups.UICommandInvokedHandler(this.CommandInvokedHandler)));
            // Index 0 is the delete command and index 1 the cancel command. The two index settings
            // below depend on that order, so Enter picks delete and Escape picks cancel.
            messageDialog.Commands.Add(new Windows.UI.Popups.UICommand("Ακύρωση", new Windows.UI.Popups.UICommandInvokedHandler(this.CommandInvokedHandler)));

            // Set the command that will be invoked by default.
            messageDialog.DefaultCommandIndex = 0;

            // Set the command to be invoked when escape is pressed.
            messageDialog.CancelCommandIndex = 1;

            // Show the message dialog
            await messageDialog.ShowAsync();
        }

        /// <summary>
        /// "Διαγραφή" deletes the line whose delete was asked for, as OrdrColorDelete_Click does;
        /// "Ακύρωση" does nothing.
        /// </summary>
        private void CommandInvokedHandler(Windows.UI.Popups.IUICommand command)
        {
            // The comparison must match the first UICommand's label exactly. Any other command,
            // including the one Escape picks, does nothing.
            if (command.Label == "Διαγραφή")
            {
                OrdrColorDelete_Click(deleteSender, null);
            }
        }

        /// <summary>
        /// Rebuilds the page from MyOrder and the stored lines. It replaces orderitemsList with the
        /// lines in stored order, so any sort the user applied is dropped.
        /// </summary>
        public void RefreshOrderItemsView()
        {
            cusCode = MyOrder.ThrCusCode;

            // No null check follows, so ThrCusCode needs a matching customer in customersVM.
            CustomerInfo = customersVM.GetCustomer(cusCode);

            textBlock_CustName.Text = CustomerInfo.CusDescription + "   ΑΦΜ: " + CustomerInfo.CusAfm;
            textBlock_CustAdr.Text = CustomerInfo.CusAddress + "   ΤΗΛ: " + CustomerInfo.CusTelefon;

            // A null ThrOrderNo marks an order without a number. Only then are AddItems, Remarks
            // and Save shown.
            if (MyOrder.ThrOrderNo == null) // νέα παραγγελία
            {
                AddItems.Visibility = Visibility.Visible;
                Remarks.Visibility = Visibility.Visible;
                Save.Visibility = Visibility.Visible;
            }
            else
            {
                AddItems.Visibility = Visibility.Collapsed;
                Remarks.Visibility = Visibility.Collapsed;
                Save.Visibility = Visibility.Collapsed;
            }

            textBox_crdt.Text = MyOrder.ThrDate + " " + MyOrder.ThrTime;
            textBox_ekdt.Text = MyOrder.ThrDate;
            
            // If no document type is found, the box keeps its earlier text. If the code and the
            // description are both empty, the text is ": ", which trims to ":" and is cleared.
            if(MyOrder.ThrPrsCode != null)
            {
                APRS paraSt = parastatikaVM.GetParastatiko(MyOrder.ThrPrsCode);

                if (paraSt != null)
                {
                    textBox_prs.Text = paraSt.PrsCode + ": " + paraSt.PrsDescription;
                }

                if (textBox_prs.Text.Trim() == ":")
                {
                    textBox_prs.Text = "";
                }
            }

            ATPL tropPliromis;

            // The payment method comes from the order when it has one, otherwise from the
            // customer's CusMetrPist.
            if (MyOrder.ThrTPl != null)
            {
                tropPliromis = troppliromisVM.GetTropPliromis(MyOrder.ThrTPl);
            }
            else
            {
                tropPliromis = troppliromisVM.GetTropPliromis(CustomerInfo.CusMetrPist);
            }

            if (tropPliromis != null)
            {
                textBox_tpl.Text = MyOrder.ThrTPl + ": " + tropPliromis.TplDescription;
            }

            // Same rule as for the document type: text that trims to ":" means both parts were
            // empty, so it is cleared.
            if (textBox_tpl.Text.Trim() == ":")
            {
                textBox_tpl.Text = "";
            }

            orderitemsList = orderitemsVM.GetOrderItemsByOrd(MyOrder.ThrAutonumber).ToList();
            OrdItemsListView.ItemsSource = orderitemsList;

            // Save shows only for an order without a number that has at least one line, overriding
            // the visibility set above.
            if (MyOrder.ThrOrderNo == null)
            {
                if (orderitemsList.Count == 0)
                {
                    Save.Visibility = Visibility.Collapsed;
                }
                else
                {
                    Save.Visibility = Visibility.Visible;
                }
            }

            // The running sums are kept in the controls' text and parsed back with
            // Convert.ToDecimal on each pass, so "##0.00" rounds each partial sum to two decimals.
            // Unit totals include free quantities. For example, one line with TliPosotitaA 3 and
            // TliPosotitaFreeA 1 plus another with 2 and 0 gives oiunitsA "6.00". With no lines,
            // the units stay "0" and the prices stay "0.00".
            oicount.Text = orderitemsList.Count.ToString();
            oiunitsA.Text = "0";
            oiunitsB.Text = "0";
            oitotalprice.Text = "0.00";
            oifinalprice.Text = "0.00";

            for (int i = 0; i < orderitemsList.Count; i++)
            {
                oiunitsA.Text = (Convert.ToDecimal(oiunitsA.Text) + orderitemsList[i].TliPosotitaA + orderitemsList[i].TliPosotitaFreeA).ToString("##0.00");
                oiunitsB.Text = (Convert.ToDecimal(oiunitsB.Text) + orderitemsList[i].TliPosotitaB + orderitemsList[i].TliPosotitaFreeB).ToString("##0.00");
                oitotalprice.Text = (Convert.ToDecimal(oitotalprice.Text) + orderitemsList[i].TliAjia).ToString("##0.00");
                oifinalprice.Text = (Convert.ToDecimal(oifinalprice.Text) + orderitemsList[i].TliKAjia).ToString("##0.00");
            }
        }
    }
}
