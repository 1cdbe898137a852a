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
        /// The sort popup's list is bound each time it loads, so it always shows the current
        /// sortingOrderItems.
        /// </summary>
        private void OnOrderItemsSortPopupLoaded(object sender, RoutedEventArgs e)
        {
            OrdItemsSortListView.ItemsSource = sortingOrderItems;
        }

        private void OrdItemsSortAscClicked(object sender, RoutedEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen)
            {
                OrdItemsSortPopup.IsOpen = false;
            }

            Button button = (Button)sender;

            string sortTag = button.Tag.ToString();

            // Tags "1" to "10" each pick one column. Any other tag leaves the order unchanged, but
            // the list is still rebound below. OrderBy is stable, so rows with equal keys keep
            // their previous relative order.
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

            // A new List instance is assigned, so the ListView rebuilds from the sorted copy.
            // Sorting in place would not refresh it.
            OrdItemsListView.ItemsSource = orderitemsList;
        }

        private void OrdItemsSortDescClicked(object sender, RoutedEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen)
            {
                OrdItemsSortPopup.IsOpen = false;
            }

            Button button = (Button)sender;

            string sortTag = button.Tag.ToString();

            // The tags match those of the ascending handler, so the same column button works in
            // either direction.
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
        /// Holding swaps the quantity boxes to show stock balances. Any other HoldingState, meaning
        /// completed or canceled, puts the quantities back. Open popups are closed first so they do
        /// not cover the balances.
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

                // Only rows that have a container are touched. ContainerFromItem returns null for
                // rows that are virtualized away, and FindChildren turns a null parent into null,
                // so the count check skips them.
                foreach (Object itm in OrdItemsListView.Items)
                {
                    ListViewItem listViewItem = (ListViewItem)OrdItemsListView.ContainerFromItem(itm);

                    List<ContentPresenter> childrenA = this.FindChildren<ContentPresenter>(listViewItem);

                    if (childrenA != null && childrenA.Count > 0)
                    {
                        TextBox unitsAtb = FindChild<TextBox>(childrenA[0], "unitsA");
                        grid = (Grid)unitsAtb.Parent;
                        // The row's unitsA Tag holds the line's TliAutoNumber. It must parse as an
                        // int, and a matching line must exist in orderitemsList, or First throws.
                        int tliAutoNumber = Convert.ToInt32(unitsAtb.Tag.ToString());
                        OITMP orderItem = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);

                        if (grid != null && orderItem != null)
                        {
                            // Zero or negative balances are shown in red and positive ones in
                            // green. For example, 0 appears red and 5 appears green.
                            unitsAtb.Text = orderItem.TliYpoloipoA.ToString();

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
                // Quantities of 0 are restored as empty text rather than "0", matching how
                // unedited lines look. The text goes back to blue and normal weight.
                foreach (Object itm in OrdItemsListView.Items)
                {
                    ListViewItem listViewItem = (ListViewItem)OrdItemsListView.ContainerFromItem(itm);

                    List<ContentPresenter> childrenA = this.FindChildren<ContentPresenter>(listViewItem);

                    if (childrenA != null && childrenA.Count > 0)
                    {
                        TextBox unitsAtb = FindChild<TextBox>(childrenA[0], "unitsA");
                        grid = (Grid)unitsAtb.Parent;
                        int tliAutoNumber = Convert.ToInt32(unitsAtb.Tag.ToString());
                        OITMP orderItem = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);

                        if (grid != null && orderItem != null)
                        {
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

                // The flag is cleared only after every row has been restored.
                holding = false;
            }
        }

        private async void TrigSale_Click(object sender, RoutedEventArgs e)
        {
            // The AppFolder container is created if it does not exist. Its values are written
            // before navigation so they are already in local settings when the next page runs.
            ApplicationDataContainer localSettings = Windows.Storage.ApplicationData.Current.LocalSettings;
            ApplicationDataContainer appFoldersettings = localSettings.CreateContainer("AppFolder", Windows.Storage.ApplicationDataCreateDisposition.Always);
            appFoldersettings.Values["appFolder"] = appFolder;
            appFoldersettings.Values["appFolderFullName"] = appFolderFullName;

            this.Frame.Navigate(typeof(SupColl));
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

            // When the selection is cleared, SelectedItem is null, so the last removed item stands
            // in for the row whose buttons get toggled.
            object orderItem = OrdItemsListView.SelectedItem;
            int index = OrdItemsListView.SelectedIndex;

            if (orderItem == null)
            {
                foreach (object removed in e.RemovedItems)
                {
                    orderItem = removed;
                }
            }

            int tliAutoNumber = 0;
            
            // grid is shared page state. It is reset here so a value left over from another
            // handler is not reused.
            grid = null;

            ListViewItem listViewItem = (ListViewItem)OrdItemsListView.ContainerFromItem(orderItem);

            List<ContentPresenter> childListViewItem = this.FindChildren<ContentPresenter>(listViewItem);

            if (childListViewItem != null && childListViewItem.Count > 0)
            {
                List<Button> childButton = this.FindChildren<Button>(childListViewItem[0]);

                if (childButton != null && childButton.Count > 0)
                {
                    for (int i = 0; i < childButton.Count; i++)
                    {
                        Button button = childButton[i];

                        // The DeleteOrderItem button's Tag carries the line's TliAutoNumber, and
                        // its parent Grid also holds the Minus, Plus and CopyOrderItem buttons.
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

                                // Buttons toggle only on orders with no ThrOrderNo, meaning new
                                // orders. Each tap swaps between showing Delete alone and showing
                                // Minus, Plus and Copy. The method returns after the first Delete
                                // button found, so only one row changes.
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
        /// Depth-first search of the visual tree. A matching element is added, but its own
        /// descendants are not searched. A null parent yields null, while a parent with no matches
        /// yields an empty list.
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

        private async void OrderItemCopy_Click(object sender, RoutedEventArgs e)
        {
            grid = (Grid)((Button)sender).Parent;
            int tliAutoNumber = Convert.ToInt32(((Button)sender).Tag.ToString());
            OITMP orderItem = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);

            if (grid != null && orderItem != null)
            {
                if (MyOrder.ThrOrderNo == null)
                {
                    // A copy is made only while the order is new, meaning it has no ThrOrderNo. It
                    // gets a fresh line in the same order, with IsProcessed reset to 0.
                    OITMP orditem = new OITMP();
                    orditem.SupplierId = appSupplierId;
                    orditem.ThrAutonumber = MyOrder.ThrAutonumber;
                    orditem.IteCode = orderItem.IteCode;
                    orditem.MesoposoCode = orderItem.MesoposoCode;

                    OITMM itemMasters = itemmastersVM.GetItem(orderItem.IteCode);

                    if (itemMasters != null)
                    {
                        orditem.IteDescription = itemMasters.IteDescription;

                        // The customer-specific price wins over the item master price. The
                        // purchase discount is applied only when the chosen price is above zero.
                        CUSITEMP custPrice = cusiteprices.GetItemParam(CustomerInfo.CusCode, itemMasters.IteCode);

                        if (custPrice != null)
                        {
                            orditem.TliPrice = Math.Round(custPrice.ItePrice, 2);

                            if (custPrice.ItePrice > 0)
                            {
                                orditem.TliEkptosiPerCent = Math.Round((decimal)custPrice.IteAgorEkp, 2);
                            }
                            else
                            {
                                orditem.TliEkptosiPerCent = 0;
                            }
                        }
                        else
                        {
                            orditem.TliPrice = Math.Round((decimal)itemMasters.ItePrice, 2);

                            if (orditem.TliPrice > 0)
                            {
                                orditem.TliEkptosiPerCent = Math.Round((decimal)itemMasters.IteAgorEkp, 2);
                            }
                            else
                            {
                                orditem.TliEkptosiPerCent = 0;
                            }
                        }

                        orditem.TliPosotitaA = orderItem.TliPosotitaA;
                        orditem.TliPosotitaB = orderItem.TliPosotitaB;
                        orditem.TliPosotitaFreeA = orderItem.TliPosotitaFreeA;
                        orditem.TliPosotitaFreeB = orderItem.TliPosotitaFreeB;
                        orditem.TliYpoloipoA = orderItem.TliYpoloipoA;
                        orditem.TliYpoloipoB = orderItem.TliYpoloipoB;
                        // The copy then takes the source line's percentage discount, replacing the
                        // one looked up above.
                        orditem.TliEkptosiPerCent = orderItem.TliEkptosiPerCent;

                        // Both discounts apply one after the other, on the price already reduced
                        // by the first. For example, price 10.00 at 20% gives 8.00, and a further
                        // 10% gives 7.20. With quantities A=3 and B=2, TliAjia is 10.00×5=50.00
                        // and TliKAjia is 7.20×5=36.00.
                        decimal priceWtDiscount = orditem.TliPrice - (orditem.TliPrice * orditem.TliEkptosiPerCent / 100);
                        decimal finalPrice = priceWtDiscount - (priceWtDiscount * orditem.TliEkptosi2 / 100);
                        orditem.TliAjia = Math.Round((decimal)orditem.TliPrice * (orditem.TliPosotitaA + orditem.TliPosotitaB), 2);
                        orditem.TliKAjia = Math.Round(finalPrice * (orditem.TliPosotitaA + orditem.TliPosotitaB), 2);
                        
                        orditem.MyApcCode = itemMasters.MyApcCode;

                        orditem.IsProcessed = 0;

                        bool inserted = orderitemsVM.InsertOrderItem(orditem);

                        // The list is reloaded from storage so the new line appears with its
                        // stored values, and the totals below are recomputed over the whole order.
                        orderitemsList = orderitemsVM.GetOrderItemsByOrd(MyOrder.ThrAutonumber).ToList();
                        OrdItemsListView.ItemsSource = orderitemsList;

                        oicount.Text = orderitemsList.Count.ToString();
                        oiunitsA.Text = "0";
                        oiunitsB.Text = "0";
                        oitotalprice.Text = "0.00";
                        oifinalprice.Text = "0.00";

                        // Totals are accumulated by parsing the running text back each time.
                        // "##0.00" always writes two decimals and no group separator, for example
                        // 1234.5 becomes "1234.50". Both formatting and Convert.ToDecimal use the
                        // current culture, so the round trip stays consistent. Unit totals include
                        // the free quantities.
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
        }

        private async void OrderItemDelete_Click(object sender, RoutedEventArgs e)
        {
            // Both commands share CommandInvokedHandler, which tells them apart. Enter picks index
            // 0, which deletes, and Escape picks index 1, which cancels.
            var messageDialog = new Windows.UI.Popups.MessageDialog("Διαγραφή Επιλεγμένης Είσόδου", "Νέα Παραγγελία");

            // Add commands and set their callbacks.
            messageDialog.Commands.Add(new Windows.UI.Popups.UICommand("Διαγραφή", new Windows.UI.Popups.UICommandInvokedHandler(this.CommandInvokedHandler)));
            messageDialog.Commands.Add(new Windows.UI.Popups.UICommand("Ακύρωση", new Windows.UI.Popups.UICommandInvokedHandler(this.CommandInvokedHandler)));

            // Set the command that will be invoked by default.
            messageDialog.DefaultCommandIndex = 0;

            // Set the command to be invoked when escape is pressed.
            messageDialog.CancelCommandIndex = 1;

            // Show the message dialog
            await messageDialog.ShowAsync();
        }

        /// <summary>
        /// Rebuilds the whole screen from MyOrder: customer header, document type, payment method,
        /// lines and totals. CustomerInfo must be found for cusCode, since its fields are read
        /// directly.
        /// </summary>
        public void RefreshOrderItemsView()
        {
            cusCode = MyOrder.ThrCusCode;

            CustomerInfo = customersVM.GetCustomer(cusCode);

            textBlock_CustName.Text = CustomerInfo.CusDescription + "   ΑΦΜ: " + CustomerInfo.CusAfm;
            textBlock_CustAdr.Text = CustomerInfo.CusAddress + "   ΤΗΛ: " + CustomerInfo.CusTelefon;

            // Orders without ThrOrderNo are editable. Orders that have a number are read-only, so
            // the add, remarks and save buttons are hidden.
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
            
            if(MyOrder.ThrPrsCode != null)
            {
                APRS paraSt = parastatikaVM.GetParastatiko(MyOrder.ThrPrsCode);

                if (paraSt != null)
                {
                    textBox_prs.Text = paraSt.PrsCode + ": " + paraSt.PrsDescription;
                }

                // When both code and description are empty, the text would read just ":", so it is
                // cleared instead.
                if (textBox_prs.Text.Trim() == ":")
                {
                    textBox_prs.Text = "";
                }
            }

            ATPL tropPliromis;

            // With no payment method on the order, the customer's CusMetrPist code is looked up.
            // The code prefix shown is still MyOrder.ThrTPl, so in that case the text starts with
            // ": ".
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

            if (textBox_tpl.Text.Trim() == ":")
            {
                textBox_tpl.Text = "";
            }

            orderitemsList = orderitemsVM.GetOrderItemsByOrd(MyOrder.ThrAutonumber).ToList();
            OrdItemsListView.ItemsSource = orderitemsList;

            // A new order with no lines has nothing to save, so Save is shown only when at least
            // one line exists.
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

            // These totals use the same calculation as the copy handler. Both must change
            // together.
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
