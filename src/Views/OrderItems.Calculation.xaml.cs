/*
 * Recalculates one order line whenever one of its row fields is edited, and handles the popups and
 * navigation around the order's remarks. The calculation finds the line by the TextBox's Tag and
 * reads the sibling fields of the same Grid row. It converts between A and B quantities through
 * the item's StpSyntAB ratio, prices the line with two discounts applied one after the other, and
 * writes everything back through orderitemsVM. It then rebuilds the page totals. Opening the
 * remarks popup first closes the other popups, and each path that closes it stores the edited
 * remark on MyOrder through orderitemsVM.UpdateOrderRemark.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Networking.Connectivity;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using Windows.Web.Http;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using Windows.Storage;
using Windows.UI.Text;

namespace SalesOrders.Views
{
    public sealed partial class OrderItems : Page
    {
        /// <summary>
        /// Recalculates the row that holds sender; fieldName names the field just edited and
        /// decides which A/B conversion runs. Nothing happens unless the Save button is visible.
        /// </summary>
        private void textbox_Calculation(object sender, string fieldName)
        {
            if (Save.Visibility == Windows.UI.Xaml.Visibility.Visible)
            {
                var textbox = (TextBox)sender;
                int tliAutoNumber = 0;
                if (textbox.Tag != null)
                {
                    // The Tag carries the line's TliAutoNumber, which links the row's controls to
                    // the entry in orderitemsList.
                    tliAutoNumber = Convert.ToInt32(textbox.Tag.ToString());
                }
                // The row fields are siblings in this Grid and are fetched below by their names.
                grid = (Grid)textbox.Parent;

                if ((textbox.Tag != null) && (grid != null))
                {
                    var myOrderItem = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);
                    if(myOrderItem != null)
                    {
                        // ItemInfo supplies StpSyntAB, the number of A units in one B unit, which
                        // is used by all four conversions below.
                        ItemInfo = itemsVM.GetItemInfo(myOrderItem.TliIteCode);
                        var unitprice = (TextBox)grid.FindName("unitprice");
                        var unitsA = (TextBox)grid.FindName("unitsA");
                        var unitsB = (TextBox)grid.FindName("unitsB");
                        var lineremark = (TextBox)grid.FindName("lineremark");
                        var qtyfA = (TextBox)grid.FindName("qtyfA");
                        var qtyfB = (TextBox)grid.FindName("qtyfB");
                        var discA = (TextBox)grid.FindName("discA");
                        var discB = (TextBox)grid.FindName("discB");
                        var totalprice = (TextBox)grid.FindName("totalprice");
                        var finalprice = (TextBox)grid.FindName("finalprice");

                        // Blank fields are set to "0" so every Convert.ToDecimal call below can
                        // parse them; the zeros are blanked again at the end.
                        if (unitprice.Text == null || unitprice.Text == "") unitprice.Text = "0";
                        if (unitsA.Text == null || unitsA.Text == "") unitsA.Text = "0";
                        if (unitsB.Text == null || unitsB.Text == "") unitsB.Text = "0";
                        if (qtyfA.Text == null || qtyfA.Text == "") qtyfA.Text = "0";
                        if (qtyfB.Text == null || qtyfB.Text == "") qtyfB.Text = "0";
                        if (discA.Text == null || discA.Text == "") discA.Text = "0";
                        if (discB.Text == null || discB.Text == "") discB.Text = "0";
                        if (totalprice.Text == null || totalprice.Text == "") totalprice.Text = "0";
                        if (finalprice.Text == null || finalprice.Text == "") finalprice.Text = "0";


                        // Editing B sets A to B times the ratio, rounded to 4 places; for example,
                        // a ratio of 12 and 2 B units gives 24 A units.
                        if(fieldName == "unitsB")
                        {
                            unitsA.Text = Math.Round(Convert.ToDecimal(unitsB.Text) * ItemInfo.StpSyntAB, 4).ToString();
                        }

                        if (fieldName == "unitsA")
                        {
                            // When A is edited, B is cleared first, so it stays 0 unless
                            // CheckUnitsAB passes and the ratio is positive; the positive check
                            // also keeps the division from dividing by zero. With a ratio of 12,
                            // 24 A units give 2 B units.
                            unitsB.Text = "0";

                            if (CheckUnitsAB(myOrderItem) && ItemInfo.StpSyntAB > 0)
                            {
                                unitsB.Text = Math.Round(Convert.ToDecimal(unitsA.Text) / ItemInfo.StpSyntAB, 4).ToString();
                            }
                        }

                        // Free quantities follow the same A/B conversion rules as the paid units.
                        if (fieldName == "qtyfB")
                        {
                            qtyfA.Text = Math.Round(Convert.ToDecimal(qtyfB.Text) * ItemInfo.StpSyntAB, 4).ToString();
                        }

                        if (fieldName == "qtyfA")
                        {
                            qtyfB.Text = "0";

                            if (CheckUnitsAB(myOrderItem) && ItemInfo.StpSyntAB > 0)
                            {
                                qtyfB.Text = Math.Round(Convert.ToDecimal(qtyfA.Text) / ItemInfo.StpSyntAB, 4).ToString();
                            }
                        }

                        // Only paid A units enter the price; free quantities and B units do not
                        // change it.
                        totalprice.Text = Math.Round((Convert.ToDecimal(unitsA.Text) * Convert.ToDecimal(unitprice.Text)), 2).ToString();
                        // The discounts compound: discB applies to the amount left after discA. A
                        // total of 100 with discA 10 and discB 5 gives 90, then 85.50.
                        var afterDiscA = (Convert.ToDecimal(totalprice.Text) - (Convert.ToDecimal(totalprice.Text) * (Convert.ToDecimal(discA.Text) / 100)));
                        finalprice.Text = Math.Round((afterDiscA - (afterDiscA * (Convert.ToDecimal(discB.Text) / 100))), 2).ToString();

                        // A line whose A and B units are both zero is removed through the row's
                        // own delete button handler, with null event args. The update below still
                        // runs afterwards.
                        if (Convert.ToDecimal(unitsA.Text) == 0 && Convert.ToDecimal(unitsB.Text) == 0)
                        {
                            this.OrderItemDelete_Click((Button)grid.FindName("DeleteOrderItem"), null);
                        }
                        // The values written back are parsed from the field texts while the zero
                        // placeholders are still in place.
                        myOrderItem.TliPrice = Convert.ToDecimal(unitprice.Text);
                        myOrderItem.TliPosotitaA = Convert.ToDecimal(unitsA.Text);
                        myOrderItem.TliPosotitaB = Convert.ToDecimal(unitsB.Text);
                        myOrderItem.TliAjia = Convert.ToDecimal(totalprice.Text);
                        myOrderItem.TliEkptosiPerCent = Convert.ToDecimal(discA.Text);
                        myOrderItem.TliEkptosi2 = Convert.ToDecimal(discB.Text);
                        myOrderItem.TliKAjia = Convert.ToDecimal(finalprice.Text);
                        myOrderItem.TliLineRemark = lineremark.Text;
                        myOrderItem.TliPosotitaFreeA = Convert.ToDecimal(qtyfA.Text);
                        myOrderItem.TliPosotitaFreeB = Convert.ToDecimal(qtyfB.Text);

                        // Persists the recalculated line, keyed by its auto number.
                        orderitemsVM.UpdateOrderItem(tliAutoNumber, myOrderItem);

                        // The final price is shown empty only when there are no discounts and it
                        // is zero; with a 100% discount the zero stays visible.
                        if (Convert.ToDecimal(discA.Text) == 0 && Convert.ToDecimal(discB.Text) == 0 && Convert.ToDecimal(finalprice.Text) == 0)
                        {
                            finalprice.Text = string.Empty;
                        }

                        // Zero values are shown as empty fields, so the page shows only entered
                        // amounts; the next recalculation turns the blanks back into "0".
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
                    }
                    // The page totals are rebuilt from scratch over every line, including lines
                    // other than the edited one, and each step is summed through the text fields.
                    oitotalprice.Text = "0";
                    oiunitsA.Text = "0";
                    oiunitsB.Text = "0";
                    oifinalprice.Text = "0";
                    // The line count comes from the list size.
                    oicount.Text = orderitemsList.Count.ToString();
                    for (int i = 0; i < orderitemsList.Count; i++)
                    {
                        // Each running sum is formatted "##0.00" and parsed back on the next pass,
                        // so every step rounds to two decimals.
                        oitotalprice.Text = (Convert.ToDecimal(oitotalprice.Text) + orderitemsList[i].TliAjia).ToString("##0.00");
                        // Unit totals add free quantities to paid ones, unlike the line prices.
                        oiunitsA.Text = (Convert.ToDecimal(oiunitsA.Text) + orderitemsList[i].TliPosotitaA + orderitemsList[i].TliPosotitaFreeA).ToString("##0.00");
                        oiunitsB.Text = (Convert.ToDecimal(oiunitsB.Text) + orderitemsList[i].TliPosotitaB + orderitemsList[i].TliPosotitaFreeB).ToString("##0.00");
                        oifinalprice.Text = (Convert.ToDecimal(oifinalprice.Text) + orderitemsList[i].TliKAjia).ToString("##0.00");

                    }                   
                }
            }
        }

        /// <summary>
        /// Closes the other popups, stores any remarks still open, marks the order's items as
        /// selected in the item list, and goes to the Items page.
        /// </summary>
        private void Propose_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if(OrdItemsSortPopup.IsOpen)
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
                if(MyOrder != null) 
                { 
                    // Every apostrophe in the remark is stored as a backtick.
                    MyOrder.ThrRemark = remarks.Text.Replace("'", "`");
                    orderitemsVM.UpdateOrderRemark(MyOrder);
                }
                OrdRemarksPopup.IsOpen = false;
            }
            itemsVM.ShowSelectedOrderItemsInItemsList(MyOrder.ThrAutonumber);
            // The Items page receives the customer code, the order's auto number and 1, joined by
            // "^".
            Frame.Navigate(typeof(Items), cusCode + "^" + MyOrder.ThrAutonumber + "^1");

        }

        /// <summary>
        /// Fills the remarks box from the order each time the popup loads; a null remark becomes an
        /// empty box.
        /// </summary>
        private void OnOrdRemarksPopupLoaded(object sender, Windows.UI.Xaml.RoutedEventArgs e)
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
        /// Keeps only one popup open: the others close before the remarks popup opens.
        /// </summary>
        private void Remarks_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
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
            if (OrdRemarksPopup.IsOpen == false)
            {
                OrdRemarksPopup.IsOpen = true;
            }
        }

        /// <summary>
        /// Stores the edited remark on the order, with apostrophes replaced the same way, before
        /// closing the popup.
        /// </summary>
        private void OrdRemarksExitClicked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            if (MyOrder != null)
            {
                MyOrder.ThrRemark = remarks.Text.Replace("'", "`");
                orderitemsVM.UpdateOrderRemark(MyOrder);
            }
            if (OrdRemarksPopup.IsOpen)
            {
                OrdRemarksPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Remarks still open in the popup are stored before saving, so the order carries the
        /// latest text.
        /// </summary>
        private void Save_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Remarks are stored here only while the popup is open; every path in this page that
            // closes the popup has already stored them.
            if (OrdRemarksPopup.IsOpen && MyOrder != null)
            { 
                MyOrder.ThrRemark = remarks.Text.Replace("'", "`");
                orderitemsVM.UpdateOrderRemark(MyOrder);
            }
            SavePopupButton(sender, e);
        }

        /// <summary>
        /// Shares the closing steps of GoBackNow, so this button and other callers leave the page
        /// the same way.
        /// </summary>
        private void GoBack_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            GoBackNow();
        }

        /// <summary>
        /// Closes the page's popups, saving open remarks first, then hands on to Button_Tapped, which
        /// asks to save unsaved changes and goes back.
        /// </summary>
        public void GoBackNow()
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
            // Remarks are stored before the popup closes, so leaving the page does not drop text
            // typed but not yet stored.
            if (OrdRemarksPopup.IsOpen == true)
            {
                if (MyOrder != null)
                {
                    MyOrder.ThrRemark = remarks.Text.Replace("'", "`");
                    orderitemsVM.UpdateOrderRemark(MyOrder);
                }
                OrdRemarksPopup.IsOpen = false;
            }

            // The page itself is passed as sender, with null event args.
            Button_Tapped(this, null);
        }
    }
}
