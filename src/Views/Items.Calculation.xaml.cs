/*
 * Partial code of the Items order page. textbox_Calculation recalculates one item row from the
 * TextBoxes in that row's Grid. It keeps the A and B quantities in step through StpSyntAB, prices
 * the row with two stacked percentage discounts, and shows or hides the extra fields. It then
 * adds, updates or removes the row's entry in neworderitemsList, passes the values to itemsVM, and
 * rebuilds the footer totals from that list. The other handlers reload the customer's item list,
 * edit the order remark in OrdRemarksPopup, close the open popups and navigate back, refreshing
 * prices and units through itemsVM first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Windows.UI.Core;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Activation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Automation;
using Windows.UI.StartScreen;
using Windows.Storage;
using Windows.UI.Popups;
using SalesOrders.Models;
using SalesOrders.ViewModels;

namespace SalesOrders.Views
{
    public sealed partial class Items : Page
    {
        /// <summary>
        /// sender is a TextBox inside an item row. Only the fieldName values "unitsA", "unitsB",
        /// "qtyfA" and "qtyfB" convert between the A and B quantities; any other name just reprices
        /// the row with its current values. Example: unitsA 3 and unitprice 2.5 give a total of
        /// 7.50; discounts of 10 and 5 give a final price of 6.41.
        /// </summary>
        private void textbox_Calculation(object sender, string fieldName)
        {
            // noBackColor clears the row background once both quantities are zero; backColor is
            // the fixed ARGB highlight for rows with a quantity.
            SolidColorBrush noBackColor = new SolidColorBrush(Windows.UI.Colors.Transparent);
            SolidColorBrush backColor = new SolidColorBrush(Windows.UI.Colors.Transparent);
            backColor.Color = Windows.UI.Color.FromArgb(255, 215, 240, 250);

            // The row's Tag holds the item code, which is the key into both itemsList and
            // neworderitemsList.
            TextBox senderBox = (TextBox)sender;
            String stpIteCode = null;
            if (senderBox.Tag != null) {
                stpIteCode = (senderBox.Tag).ToString();
            }
            // This writes the page's grid member rather than a local, so the row being edited
            // stays there after the call. The cast throws if the TextBox's parent is not a Grid.
            grid = (Grid)senderBox.Parent;

            if (senderBox.Tag != null && grid != null)
            {
                // First throws when no entry in itemsList has this StpIteCode, so the Tag must
                // always match a loaded item.
                ASTP item = itemsList.First(p => p.StpIteCode == stpIteCode);

                if (item != null)
                {
                    // Every sibling field is found by name inside this row's grid, so each row
                    // must contain controls with exactly these names.
                    TextBox unitprice = (TextBox)grid.FindName("unitprice");
                    TextBox unitsA = (TextBox)grid.FindName("unitsA");
                    TextBox unitsB = (TextBox)grid.FindName("unitsB");
                    TextBox lineremark = (TextBox)grid.FindName("lineremark");
                    TextBox qtyfA = (TextBox)grid.FindName("qtyfA");
                    TextBox qtyfB = (TextBox)grid.FindName("qtyfB");
                    TextBox discA = (TextBox)grid.FindName("discA");
                    TextBox discB = (TextBox)grid.FindName("discB");
                    TextBox totalprice = (TextBox)grid.FindName("totalprice");
                    TextBox finalprice = (TextBox)grid.FindName("finalprice");

                    // Empty fields become "0" so the Convert.ToDecimal calls below can parse them;
                    // the zeroes are blanked again at the end. Text that is not a number in the
                    // current culture still makes Convert.ToDecimal throw.
                    if (unitprice.Text == null || unitprice.Text == "") { unitprice.Text = "0"; }
                    if (unitsA.Text == null || unitsA.Text == "") { unitsA.Text = "0"; }
                    if (unitsB.Text == null || unitsB.Text == "") { unitsB.Text = "0"; }
                    if (qtyfA.Text == null || qtyfA.Text == "") { qtyfA.Text = "0"; }
                    if (qtyfB.Text == null || qtyfB.Text == "") { qtyfB.Text = "0"; }
                    if (discA.Text == null || discA.Text == "") { discA.Text = "0"; }
                    if (discB.Text == null || discB.Text == "") { discB.Text = "0"; }
                    if (totalprice.Text == null || totalprice.Text == "") { totalprice.Text = "0"; }
                    if (finalprice.Text == null || finalprice.Text == "") { finalprice.Text = "0"; }

                    // Editing B multiplies it by StpSyntAB into A, rounded to 4 places. Example:
                    // unitsB 2 with StpSyntAB 12 gives unitsA 24.
                    if (fieldName == "unitsB")
                    {
                        unitsA.Text = Math.Round(Convert.ToDecimal(unitsB.Text) * item.StpSyntAB, 4).ToString();
                    }
                    if (fieldName == "unitsA")
                    {
                        // Editing A resets B to 0 and divides back only when CheckUnitsAB(item)
                        // returns true and StpSyntAB is positive. Example: 24 / 12 gives 2, and a
                        // zero factor leaves B at 0 instead of dividing by zero.
                        unitsB.Text = "0";
                        if (CheckUnitsAB(item) && item.StpSyntAB > 0)
                        {
                            unitsB.Text = Math.Round(Convert.ToDecimal(unitsA.Text) / item.StpSyntAB, 4).ToString();
                        }
                    }
                    // Free quantities follow the same A/B conversion rules as the ordered
                    // quantities.
                    if (fieldName == "qtyfB")
                    {
                        qtyfA.Text = Math.Round(Convert.ToDecimal(qtyfB.Text) * item.StpSyntAB, 4).ToString();
                    }
                    if (fieldName == "qtyfA")
                    {
                        qtyfB.Text = "0";
                        if (CheckUnitsAB(item) && item.StpSyntAB > 0)
                        {
                            qtyfB.Text = Math.Round(Convert.ToDecimal(qtyfA.Text) / item.StpSyntAB, 4).ToString();
                        }
                    }
                    // The total uses only unitsA; B counts only through the A value kept in step
                    // above. Free quantities are not priced.
                    totalprice.Text = Math.Round(Convert.ToDecimal(unitsA.Text) * Convert.ToDecimal(unitprice.Text), 2).ToString();

                    // The discounts compound rather than add: discA reduces the total, then discB
                    // reduces that result. Example: a total of 100 with 10 and 5 gives 90, then
                    // 85.50, not 85.
                    decimal afterDiscA = Convert.ToDecimal(totalprice.Text) - Convert.ToDecimal(totalprice.Text) * (Convert.ToDecimal(discA.Text) / 100);
                    finalprice.Text = Math.Round(afterDiscA - afterDiscA * (Convert.ToDecimal(discB.Text) / 100), 2).ToString();
                    // A row counts as ordered when either quantity is positive. If neither is
                    // positive but one is negative, neither this block nor the collapse below
                    // runs, and the layout stays as it was.
                    if (Convert.ToDecimal(unitsA.Text) > 0 || Convert.ToDecimal(unitsB.Text) > 0)
                    {
                        foreach (var row in grid.RowDefinitions)
                        {
                            // Collapsed rows are marked by heights 1 and 0, which open to 23 and
                            // 37; the collapse branch maps them back. Any other height is left
                            // alone, so the row template must use exactly these values.
                            if (row.Height.Value == 1) { row.Height = new GridLength(23); }
                            if (row.Height.Value == 0) { row.Height = new GridLength(37); }
                        }

                        TextBlock tb_qtyfA = (TextBlock)grid.FindName("textBlock_qtyfA");
                        TextBlock tb_qtyfB = (TextBlock)grid.FindName("textBlock_qtyfB");
                        TextBlock tb_discA = (TextBlock)grid.FindName("textBlock_discA");
                        TextBlock tb_discB = (TextBlock)grid.FindName("textBlock_discB");
                        TextBlock tb_totalprice = (TextBlock)grid.FindName("textBlock_totalprice");
                        TextBlock tb_finalprice = (TextBlock)grid.FindName("textBlock_finalprice");

                        if (lineremark.Visibility == Visibility.Collapsed) { lineremark.Visibility = Visibility.Visible; }

                        // A free-quantity field is revealed only for a unit, A or B, whose
                        // quantity box is itself visible.
                        if (unitsA.Visibility == Visibility.Visible)
                        {
                            if (tb_qtyfA.Visibility == Visibility.Collapsed) { tb_qtyfA.Visibility = Visibility.Visible; }
                            if (qtyfA.Visibility == Visibility.Collapsed) { qtyfA.Visibility = Visibility.Visible; }
                        }
                        if (unitsB.Visibility == Visibility.Visible)
                        {
                            if (tb_qtyfB.Visibility == Visibility.Collapsed) { tb_qtyfB.Visibility = Visibility.Visible; }
                            if (qtyfB.Visibility == Visibility.Collapsed) { qtyfB.Visibility = Visibility.Visible; }
                        }
                        if (tb_discA.Visibility == Visibility.Collapsed) { tb_discA.Visibility = Visibility.Visible; }
                        if (discA.Visibility == Visibility.Collapsed) { discA.Visibility = Visibility.Visible; }
                        if (tb_discB.Visibility == Visibility.Collapsed) { tb_discB.Visibility = Visibility.Visible; }
                        if (discB.Visibility == Visibility.Collapsed) { discB.Visibility = Visibility.Visible; }
                        if (tb_totalprice.Visibility == Visibility.Collapsed) { tb_totalprice.Visibility = Visibility.Visible; }
                        if (totalprice.Visibility == Visibility.Collapsed) { totalprice.Visibility = Visibility.Visible; }
                        if (tb_finalprice.Visibility == Visibility.Collapsed) { tb_finalprice.Visibility = Visibility.Visible; }
                        if (finalprice.Visibility == Visibility.Collapsed) { finalprice.Visibility = Visibility.Visible; }


                        grid.Background = backColor;
                    }
                    // Both quantities at zero hides every extra field, including the line remark,
                    // and clears the highlight.
                    if (Convert.ToDecimal(unitsA.Text) == 0 && Convert.ToDecimal(unitsB.Text) == 0)
                    {
                        foreach (var row in grid.RowDefinitions)
                        {
                            if (row.Height.Value == 23) { row.Height = new GridLength(1); }
                            if (row.Height.Value == 37) { row.Height = new GridLength(0); }
                        }

                        TextBlock tb_qtyfA = (TextBlock)grid.FindName("textBlock_qtyfA");
                        TextBlock tb_qtyfB = (TextBlock)grid.FindName("textBlock_qtyfB");
                        TextBlock tb_discA = (TextBlock)grid.FindName("textBlock_discA");
                        TextBlock tb_discB = (TextBlock)grid.FindName("textBlock_discB");
                        TextBlock tb_totalprice = (TextBlock)grid.FindName("textBlock_totalprice");
                        TextBlock tb_finalprice = (TextBlock)grid.FindName("textBlock_finalprice");

                        if (lineremark.Visibility == Visibility.Visible) { lineremark.Visibility = Visibility.Collapsed; }
                        if (tb_qtyfA.Visibility == Visibility.Visible) { tb_qtyfA.Visibility = Visibility.Collapsed; }
                        if (qtyfA.Visibility == Visibility.Visible) { qtyfA.Visibility = Visibility.Collapsed; }
                        if (tb_qtyfB.Visibility == Visibility.Visible) { tb_qtyfB.Visibility = Visibility.Collapsed; }
                        if (qtyfB.Visibility == Visibility.Visible) { qtyfB.Visibility = Visibility.Collapsed; }
                        if (tb_discA.Visibility == Visibility.Visible) { tb_discA.Visibility = Visibility.Collapsed; }
                        if (discA.Visibility == Visibility.Visible) { discA.Visibility = Visibility.Collapsed; }
                        if (tb_discB.Visibility == Visibility.Visible) { tb_discB.Visibility = Visibility.Collapsed; }
                        if (discB.Visibility == Visibility.Visible) { discB.Visibility = Visibility.Collapsed; }
                        if (tb_totalprice.Visibility == Visibility.Visible) { tb_totalprice.Visibility = Visibility.Collapsed; }
                        if (totalprice.Visibility == Visibility.Visible) { totalprice.Visibility = Visibility.Collapsed; }
                        if (tb_finalprice.Visibility == Visibility.Visible) { tb_finalprice.Visibility = Visibility.Collapsed; }
                        if (finalprice.Visibility == Visibility.Visible) { finalprice.Visibility = Visibility.Collapsed; }

                        grid.Background = noBackColor;
                    }

                    // neworderitemsList holds at most one line per item code here, because a line
                    // is added only when FirstOrDefault finds none.
                    OITMP prevItem = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);

                    if (prevItem == null)
                    {
                        // A line is created only for a positive quantity, so a row edited while
                        // still at zero adds nothing.
                        if (Convert.ToDecimal(unitsA.Text) > 0 || Convert.ToDecimal(unitsB.Text) > 0)
                        {
                            OITMP newItem = new OITMP();

                            // Header-derived fields come from MyOrder. The line's own number,
                            // order number, the amount discount and the tax value start at zero or
                            // "0".
                            newItem.ThrAutonumber = MyOrder.ThrAutonumber;
                            newItem.TliAutoNumber = 0;
                            newItem.TliOrderNo = "0";
                            newItem.TliPrsCode = MyOrder.ThrPrsCode;
                            newItem.TliPrsSeira = MyOrder.ThrPrsSeira;
                            newItem.TliPrsNumber = MyOrder.ThrPrsNumber;
                            newItem.TliIteCode = item.StpIteCode;
                            newItem.TliPosotitaA = Convert.ToDecimal(unitsA.Text);
                            newItem.TliPrice = Convert.ToDecimal(unitprice.Text);
                            newItem.TliAjia = Convert.ToDecimal(totalprice.Text);
                            newItem.TliEkptosiPerCent = Convert.ToDecimal(discA.Text);
                            newItem.TliEkptosi = 0;
                            newItem.TliKAjia = Convert.ToDecimal(finalprice.Text);
                            newItem.TliPosotitaB = Convert.ToDecimal(unitsB.Text);
                            newItem.TliFpa = 0;
                            newItem.TliEkptosi2 = Convert.ToDecimal(discB.Text);
                            newItem.TliLineRemark = lineremark.Text;
                            newItem.TliPosotitaFreeA = Convert.ToDecimal(qtyfA.Text);
                            newItem.TliPosotitaFreeB = Convert.ToDecimal(qtyfB.Text);
                            newItem.TliIsDeleted = null;
                            newItem.TliYpoloipoA = item.StpYpoloipoA;
                            newItem.TliYpoloipoB = item.StpYpoloipoB;
                            newItem.TliMonadaA = item.StpMonadaA;
                            newItem.TliMonadaB = item.StpMonadaB;
                            newItem.IteDescription = item.StpIteDescription;
                            // The three change strings are the item's PriceChange, DiscountChange
                            // and Discount2Change values, each prefixed with "0^".
                            newItem.PriceChangeStr = "0^" + item.PriceChange.ToString();
                            newItem.DiscountChangeStr = "0^" + item.DiscountChange.ToString();
                            newItem.Discount2ChangeStr = "0^" + item.Discount2Change.ToString();
                            newItem.MinusKey = item.MinusKey;
                            newItem.PlusKey = item.PlusKey;
                            newItem.UnitAVisibility = item.UnitAVisibility;
                            newItem.UnitBVisibility = item.UnitBVisibility;

                            neworderitemsList.Add(newItem);
                        }
                    }
                    else
                    {
                        if (Convert.ToDecimal(unitsA.Text) == 0 && Convert.ToDecimal(unitsB.Text) == 0)
                        { //remove from the new list
                            // Zeroing both quantities drops the line from the order.
                            neworderitemsList.Remove(prevItem);
                        }
                        else
                        {
                            // Only the editable values are refreshed; the header fields, balances,
                            // units and change strings keep what was set when the line was
                            // created.
                            prevItem.TliIteCode = item.StpIteCode;
                            prevItem.TliPrice = Convert.ToDecimal(unitprice.Text);
                            prevItem.TliPosotitaA = Convert.ToDecimal(unitsA.Text);
                            prevItem.TliPosotitaB = Convert.ToDecimal(unitsB.Text);
                            prevItem.TliAjia = Convert.ToDecimal(totalprice.Text);
                            prevItem.TliEkptosiPerCent = Convert.ToDecimal(discA.Text);
                            prevItem.TliEkptosi2 = Convert.ToDecimal(discB.Text);
                            prevItem.TliKAjia = Convert.ToDecimal(finalprice.Text);
                            prevItem.TliLineRemark = lineremark.Text;
                            prevItem.TliPosotitaFreeA = Convert.ToDecimal(qtyfA.Text);
                            prevItem.TliPosotitaFreeB = Convert.ToDecimal(qtyfB.Text);
                        }
                    }

                    // The item in itemsList takes the row's quantities, so the list keeps them
                    // when the row is redrawn.
                    if (unitsA.Text == "")
                    {
                        item.UnitsA = 0;
                    }
                    else
                    {
                        item.UnitsA = Convert.ToDecimal(unitsA.Text);
                    }
                    if (unitsB.Text == "")
                    {
                        item.UnitsB = 0;
                    }
                    else
                    {
                        item.UnitsB = Convert.ToDecimal(unitsB.Text);
                    }

                    

                    // The view model receives the same parsed values that were just written to the
                    // order line.
                    itemsVM.UpdateOrderItemPriceAndUnitsAndDiscounts(item.StpIteCode, Convert.ToDecimal(unitprice.Text), Convert.ToDecimal(unitsA.Text), Convert.ToDecimal(unitsB.Text),
                                                                     Convert.ToDecimal(totalprice.Text),
                                                                      Convert.ToDecimal(discA.Text), Convert.ToDecimal(discB.Text), Convert.ToDecimal(finalprice.Text),
                                                                      lineremark.Text,
                                                                     Convert.ToDecimal(qtyfA.Text), Convert.ToDecimal(qtyfB.Text));

                    
                    //blank possible zeroes
                    if (Convert.ToDecimal(discA.Text) == 0 && Convert.ToDecimal(discB.Text) == 0 && Convert.ToDecimal(finalprice.Text) == 0)
                    {
                        // Each field is blanked only after its last Convert.ToDecimal read,
                        // because Convert.ToDecimal throws on an empty string. The final price is
                        // cleared only when both discounts are also zero, so a discounted line
                        // that ends at zero still shows 0.
                        finalprice.Text = string.Empty;
                    }
                    if (Convert.ToDecimal(unitprice.Text) == 0)
                    {
                        unitprice.Text = string.Empty;
                    }
                    if (Convert.ToDecimal(unitsA.Text) == 0)
                    {
                        unitsA.Text = string.Empty;
                    }
                    if (Convert.ToDecimal(unitsB.Text) == 0)
                    {
                        unitsB.Text = string.Empty;
                    }
                    if (Convert.ToDecimal(qtyfA.Text) == 0)
                    {
                        qtyfA.Text = string.Empty;
                    }
                    if (Convert.ToDecimal(qtyfB.Text) == 0)
                    {
                        qtyfB.Text = string.Empty;
                    }
                    if (Convert.ToDecimal(discA.Text) == 0)
                    {
                        discA.Text = string.Empty;
                    }
                    if (Convert.ToDecimal(discB.Text) == 0)
                    {
                        discB.Text = string.Empty;
                    }
                    if (Convert.ToDecimal(totalprice.Text) == 0)
                    {
                        totalprice.Text = string.Empty;
                    }
                    
                }//item not null
                // Footer totals are rebuilt from the whole of neworderitemsList on every call, not
                // changed by this row's difference. The running value is parsed back from the
                // TextBox on each pass.
                icount.Text = "0";
                itotalprice.Text = "0";
                iunitsA.Text = "0";
                iunitsB.Text = "0";
                ifinalprice.Text = "0";

                // icount is the number of lines in the order, not the sum of quantities.
                icount.Text = neworderitemsList.Count.ToString();
                for (int i = 0; i < neworderitemsList.Count; i++)
                {
                    itotalprice.Text = (Convert.ToDecimal(itotalprice.Text) + neworderitemsList[i].TliAjia).ToString("##0.00");
                    // The unit totals include free quantities, while the price totals do not. The
                    // "##0.00" format keeps at least one integer digit and two decimals, so 7.5
                    // shows as "7.50".
                    iunitsA.Text = (Convert.ToDecimal(iunitsA.Text) + neworderitemsList[i].TliPosotitaA + neworderitemsList[i].TliPosotitaFreeA).ToString("##0.00");
                    iunitsB.Text = (Convert.ToDecimal(iunitsB.Text) + neworderitemsList[i].TliPosotitaB + neworderitemsList[i].TliPosotitaFreeB).ToString("##0.00");
                    ifinalprice.Text = (Convert.ToDecimal(ifinalprice.Text) + neworderitemsList[i].TliKAjia).ToString("##0.00");
                }
            }   //tag<>null
        } //Calculation

        
        /// <summary>
        /// Clears the search text, resets prevLen to 0 and reloads the items for the current
        /// customer. ItemsListView and itemsListOrg both take the freshly loaded itemsList.
        /// </summary>
        private void Propose_Click(object sender, RoutedEventArgs e)
        {
            SearchBox itemSearch = (SearchBox)this.FindName("ItemSearch");
            if (itemSearch.QueryText != "") { itemSearch.QueryText = ""; }
            prevLen = 0;
            itemsList = itemsVM.GetItemsByCus(CustInformation.CusCode);
            ItemsListView.ItemsSource = itemsList;
            itemsListOrg = itemsList;
        }

        /// <summary>
        /// Fills the remark box from the order each time the popup loads; a null remark shows as
        /// empty, and with no order the box is left as it was.
        /// </summary>
        private void OnOrdRemarksPopupLoaded(object sender, RoutedEventArgs e)
        {
            if (MyOrder != null)
            {
                if (MyOrder.ThrRemark == null)
                {
                    remarks.Text = "";
                }
                else
                {
                    remarks.Text = MyOrder.ThrRemark;
                }
            }
        }

        /// <summary>
        /// Closes the other two popups first so that only the remarks popup is open.
        /// </summary>
        private void Remarks_Click(object sender, RoutedEventArgs e)
        {
            if (ItemsSortPopup.IsOpen == true)
            {
                ItemsSortPopup.IsOpen = false;
            }
            if (CategItemsPopup.IsOpen == true)
            {
                CategItemsPopup.IsOpen = false;
            }
            if (OrdRemarksPopup.IsOpen != true)
            {
                OrdRemarksPopup.IsOpen = true;
            }
        }

        /// <summary>
        /// With no order, the popup closes without saving anything.
        /// </summary>
        private void OrdRemarksExitClicked(object sender, RoutedEventArgs e)
        {
            if (MyOrder != null)
            {
                // Single quotes are replaced with backticks before the remark is stored and passed
                // to UpdateOrderRemark.
                MyOrder.ThrRemark = remarks.Text.Replace("'", "`");
                orderitemsVM.UpdateOrderRemark(MyOrder);
            }
            if (OrdRemarksPopup.IsOpen == true)
            {
                OrdRemarksPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Unlike GoBack_Click, this also passes MyOrder to UpdateReturnedOrderItems before leaving
        /// the page.
        /// </summary>
        private void Return_Click(object sender, RoutedEventArgs e)
        {
            if (ItemsSortPopup.IsOpen == true)
            {
                ItemsSortPopup.IsOpen = false;
            }
            if (CategItemsPopup.IsOpen == true)
            {
                CategItemsPopup.IsOpen = false;
            }
            if (OrdRemarksPopup.IsOpen == true)
            {
                OrdRemarksPopup.IsOpen = false;
            }
            //update orderitems
            itemsVM.UpdateReturnedOrderItems(MyOrder);
            // Item prices, units and discounts are set up again for the customer's code and
            // CusTimok after the order items are updated and before navigating back.
            itemsVM.SetupItemsPriceAndUnitsAndDiscounts(CustInformation.CusCode, CustInformation.CusTimok);
            this.Frame.GoBack();
        }

        /// <summary>
        /// Closes any open popup, sets up item prices, units and discounts again for the customer,
        /// and goes back without calling UpdateReturnedOrderItems.
        /// </summary>
        private void GoBack_Click(object sender, RoutedEventArgs e)
        {
            if (ItemsSortPopup.IsOpen == true)
            {
                ItemsSortPopup.IsOpen = false;
            }
            if (CategItemsPopup.IsOpen == true)
            {
                CategItemsPopup.IsOpen = false;
            }
            if (OrdRemarksPopup.IsOpen == true)
            {
                OrdRemarksPopup.IsOpen = false;
            }

            itemsVM.SetupItemsPriceAndUnitsAndDiscounts(CustInformation.CusCode, CustInformation.CusTimok);
            this.Frame.GoBack();
        }
    }
}
