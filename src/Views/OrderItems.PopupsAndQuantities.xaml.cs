/*
 * Runs the order-lines page's popups and per-line quantity buttons, and routes the line text
 * boxes' events to shared handlers. Picking an APRS record writes it to MyOrder and to every line
 * in orderitemsList, and picking an ATPL record writes it to MyOrder; each then saves MyOrder
 * through orderitemsVM. Plus and minus buttons find their line by the button's Tag, change
 * quantity A or B, recompute the line value after two percentage discounts, save the line and
 * rebuild the page totals from orderitemsList. CheckUnitsAB and CheckSyntAB load ItemInfo, which
 * the quantity code then reads, so they must run first. The four popups are kept to one open at a
 * time by closing the others before one opens.
 */
using SalesOrders.Models;
using SalesOrders.ViewModels;
using System;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace SalesOrders.Views
{
    public sealed partial class OrderItems : Page
    {

        #region Methods (Phone - PC)
        /// <summary>
        /// Opens ParastPopup only while MyOrder.ThrOrderNo is null; once that number is set, a tap
        /// does nothing. The other three popups are closed first so that only one popup is open at
        /// a time.
        /// </summary>
        private void textBox_prs_Tapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            if (MyOrder.ThrOrderNo == null)
            {
                if (OrdItemsSortPopup.IsOpen == true)
                    OrdItemsSortPopup.IsOpen = false;
                if (TropPlirPopup.IsOpen == true)
                    TropPlirPopup.IsOpen = false;
                if (OrdRemarksPopup.IsOpen == true)
                    OrdRemarksPopup.IsOpen = false;
                if (ParastPopup.IsOpen == false)
                    ParastPopup.IsOpen = true;
            }
        }
        /// <summary>
        /// Runs each time the popup's Loaded event fires, so the list is fetched again from
        /// parastatikaVM on every opening.
        /// </summary>
        private void OnParastPopupLoaded(object sender, RoutedEventArgs e)
        {
            ParastListView.ItemsSource = parastatikaVM.GetParastatika();
        }
        /// <summary>
        /// Copies the clicked APRS record into the order header and into every line, then saves the
        /// header. Only MyOrder is passed to UpdateOrderPrs; the line objects are changed in memory
        /// here.
        /// </summary>
        private void ParastListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ParastPopup.IsOpen == true)
            {
                // The popup is closed before the null check, so any click dismisses it even when
                // there is no clicked item.
                ParastPopup.IsOpen = false;
                object selectedItem = e.ClickedItem;
                if (selectedItem != null)
                {
                    // Shown as code, colon, description: PrsCode "X1" with PrsDescription "Sample"
                    // gives "X1: Sample".
                    textBox_prs.Text = ((APRS)(selectedItem)).PrsCode + ": " + ((APRS)(selectedItem)).PrsDescription;
                    MyOrder.ThrPrsCode = ((APRS)(selectedItem)).PrsCode;
                    MyOrder.ThrPrsSeira = ((APRS)(selectedItem)).PrsSeira;
                    MyOrder.ThrPrsNumber = ((APRS)(selectedItem)).PrsNumber;

                    // Keeps each line's TliPrs fields equal to the header's ThrPrs fields, so
                    // lines and header refer to the same APRS record.
                    for (int i = 0; i < orderitemsList.Count; i++)
                    {
                        orderitemsList[i].TliPrsCode = ((APRS)(selectedItem)).PrsCode;
                        orderitemsList[i].TliPrsSeira = ((APRS)(selectedItem)).PrsSeira;
                        orderitemsList[i].TliPrsNumber = ((APRS)(selectedItem)).PrsNumber;
                    }

                    // Runs only when an item was clicked, after both header and lines hold the new
                    // values.
                    orderitemsVM.UpdateOrderPrs(MyOrder);
                }
            }
        }
        /// <summary>
        /// Closes the popup without changing the order.
        /// </summary>
        private void ParastExitClicked(object sender, RoutedEventArgs e)
        {
            if (ParastPopup.IsOpen == true)
                ParastPopup.IsOpen = false;
        }
        #endregion

        #region Methods (Phone - PC)
        /// <summary>
        /// Same rule as textBox_prs_Tapped: TropPlirPopup opens only while ThrOrderNo is null,
        /// after the other popups are closed.
        /// </summary>
        private void textBox_tpl_Tapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            if (MyOrder.ThrOrderNo == null)
            {
                if (OrdItemsSortPopup.IsOpen == true)
                    OrdItemsSortPopup.IsOpen = false;
                if (ParastPopup.IsOpen == true)
                    ParastPopup.IsOpen = false;
                if (OrdRemarksPopup.IsOpen == true)
                    OrdRemarksPopup.IsOpen = false;
                if (TropPlirPopup.IsOpen == false)
                    TropPlirPopup.IsOpen = true;
            }
        }
        /// <summary>
        /// Refills the list from troppliromisVM on every Loaded event of the popup.
        /// </summary>
        private void OnTropPlirPopupLoaded(object sender, RoutedEventArgs e)
        {
            TropPlirListView.ItemsSource = troppliromisVM.GetTropPliromon();
        }
        /// <summary>
        /// Stores the clicked ATPL record's TplCode in MyOrder.ThrTPl and saves the header. Unlike
        /// the APRS selection, no line in orderitemsList is changed.
        /// </summary>
        private void TropPlirListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (TropPlirPopup.IsOpen == true)
            {
                // Closed before the null check, so any click dismisses the popup.
                TropPlirPopup.IsOpen = false;
                object selectedItem = e.ClickedItem;
                if (selectedItem != null)
                {
                    // Displayed as "TplCode: TplDescription", the same pattern as the APRS text
                    // box.
                    textBox_tpl.Text = ((ATPL)(selectedItem)).TplCode + ": " + ((ATPL)(selectedItem)).TplDescription;
                    MyOrder.ThrTPl = ((ATPL)(selectedItem)).TplCode;

                    orderitemsVM.UpdateOrderTpl(MyOrder);
                }
            }
        }
        /// <summary>
        /// Dismisses the popup and leaves ThrTPl as it was.
        /// </summary>
        private void TropPlirExitClicked(object sender, RoutedEventArgs e)
        {
            if (TropPlirPopup.IsOpen == true)
                TropPlirPopup.IsOpen = false;
        }
        #endregion
                
        #region Methods (Phone - PC)
        /// <summary>
        /// μεταβιβαζει τα στοιχεια της παραγγελιας και της πελατειας στην σελιδα ειδων
        /// για να προστεθουν ειδη
        /// <paramref name="sender"></paramref>
        /// <paramref name="e"></paramref>
        /// </summary>
        private void AddItems_Click(object sender, RoutedEventArgs e)
        {
            // Closes every popup before leaving the page. The remarks popup is handled separately
            // because its text is saved first.
            if (OrdItemsSortPopup.IsOpen == true)
                OrdItemsSortPopup.IsOpen = false;
            if (ParastPopup.IsOpen == true)
                ParastPopup.IsOpen = false;
            if (TropPlirPopup.IsOpen == true)
                TropPlirPopup.IsOpen = false;

            // Typed remarks are saved only when the remarks popup is still open; if it was closed
            // earlier, nothing is written here.
            if (OrdRemarksPopup.IsOpen == true)
            {
                if (MyOrder != null)
                {
                    // Apostrophes become backticks before the remark is stored: "it's" is saved as
                    // "it`s".
                    MyOrder.ThrRemark = remarks.Text.Replace("'", "`");
                    orderitemsVM.UpdateOrderRemark(MyOrder);
                }

                OrdRemarksPopup.IsOpen = false;
            }

            System.Threading.Tasks.Task.Delay(15000);

            // Hands the order's autonumber to itemsVM before navigation, so the items page can
            // mark this order's lines.
            itemsVM.ShowSelectedOrderItemsInItemsList(MyOrder.ThrAutonumber);
            
            // The navigation parameter joins three parts with '^': customer code, order autonumber
            // and "0". For example, cusCode "C10" and autonumber 57 give "C10^57^0".
            this.Frame.Navigate(typeof(Items), cusCode + "^" + MyOrder.ThrAutonumber + "^0");
        }
        #endregion

        #region Methods (Phone - PC)
        /// <summary>
        /// Lowers one line's quantity by one step, recomputes and saves that line, deletes the line
        /// when both quantities reach zero, and rebuilds the page totals. It acts only while the
        /// Save button is visible.
        /// </summary>
        private void Minus_Click(object sender, RoutedEventArgs e)
        {
            if (Save.Visibility == Visibility.Visible)
            {
                if (OrdItemsSortPopup.IsOpen == true)
                    OrdItemsSortPopup.IsOpen = false;
                if (ParastPopup.IsOpen == true)
                    ParastPopup.IsOpen = false;
                if (TropPlirPopup.IsOpen == true)
                    TropPlirPopup.IsOpen = false;
                if (OrdRemarksPopup.IsOpen == true)
                    OrdRemarksPopup.IsOpen = false;

                // The button's Tag holds the line's TliAutoNumber as text. Its parent Grid holds
                // that line's text boxes, which are found below by name with FindName.
                Button minusButton = (Button)sender;
                Grid containerControl = (Grid)minusButton.Parent;
                int tliAutoNumber = Convert.ToInt32(minusButton.Tag.ToString());
                // First throws InvalidOperationException when no line in orderitemsList has this
                // autonumber.
                OITMP itemP = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);

                if (itemP != null)
                {
                    TextBox orditemprice = (TextBox)containerControl.FindName("unitprice"),
                         orditemunitsA = (TextBox)containerControl.FindName("unitsA"),
                         orditemunitsB = (TextBox)containerControl.FindName("unitsB"),
                         orditemremark = (TextBox)containerControl.FindName("lineremark"),
                         orditemfreeunitsA = (TextBox)containerControl.FindName("qtyfA"),
                         orditemfreeunitsB = (TextBox)containerControl.FindName("qtyfB"),
                         orditemdisc = (TextBox)containerControl.FindName("discA"),
                         orditemdisc2 = (TextBox)containerControl.FindName("discB"),
                         orditemtotalprice = (TextBox)containerControl.FindName("totalprice"),
                         orditemfinalprice = (TextBox)containerControl.FindName("finalprice");
                    
                    // Empty boxes are set to "0" so that every Convert.ToDecimal below can parse
                    // them. Text that is not a number would still make Convert.ToDecimal throw.
                    if (orditemprice.Text == null || orditemprice.Text == "")
                        orditemprice.Text = "0";
                    if (orditemunitsA.Text == null || orditemunitsA.Text == "")
                        orditemunitsA.Text = "0";
                    if (orditemunitsB.Text == null || orditemunitsB.Text == "")
                        orditemunitsB.Text = "0";
                    if (orditemfreeunitsA.Text == null || orditemfreeunitsA.Text == "")
                        orditemfreeunitsA.Text = "0";
                    if (orditemfreeunitsB.Text == null || orditemfreeunitsB.Text == "")
                        orditemfreeunitsB.Text = "0";
                    if (orditemdisc.Text == null || orditemdisc.Text == "")
                        orditemdisc.Text = "0";
                    if (orditemdisc2.Text == null || orditemdisc2.Text == "")
                        orditemdisc2.Text = "0";
                    if (orditemtotalprice.Text == null || orditemtotalprice.Text == "")
                        orditemtotalprice.Text = "0";
                    if (orditemfinalprice.Text == null || orditemfinalprice.Text == "")
                        orditemfinalprice.Text = "0";
                    
                    // Nothing is lowered, recomputed or saved when both quantities are already
                    // zero. The zero check further down still runs in that case.
                    if ((Convert.ToDecimal(orditemunitsA.Text) > 0) || (Convert.ToDecimal(orditemunitsB.Text) > 0))
                    {
                        // ParamInfo.MmoAB "1" selects CheckSyntAB, which needs a second unit and
                        // StpSyntAB above 1. Any other value selects CheckUnitsAB, which needs
                        // only a non-blank second unit. Both calls also load ItemInfo, which the
                        // lines that follow read.
                        if (ParamInfo.MmoAB == "1")
                        {
                            // B-driven line: B drops by one, with a floor of zero, and A is
                            // derived from it. For example, B 3 and StpSyntAB 12 give B 2 and A
                            // 24. A B of 0.5 goes straight to 0, not to -0.5.
                            if (CheckSyntAB(itemP) == 2)
                            {
                                if (Convert.ToDecimal(orditemunitsB.Text) > 1) 
                                    orditemunitsB.Text = (Convert.ToDecimal(orditemunitsB.Text) - 1).ToString(); 
                                else 
                                    orditemunitsB.Text = "0";
                                // Reads ItemInfo.StpSyntAB from the CheckSyntAB call just above;
                                // without that call the value would belong to whichever item was
                                // looked up last.
                                orditemunitsA.Text = (Math.Round(Convert.ToDecimal(orditemunitsB.Text) * ItemInfo.StpSyntAB, 4)).ToString();
                            }                           
                            else
                            {
                                // A-driven line: only A drops by one, with a floor of zero, and B
                                // is left as typed.
                                if (Convert.ToDecimal(orditemunitsA.Text) > 1) 
                                    orditemunitsA.Text = (Convert.ToDecimal(orditemunitsA.Text) - 1).ToString(); 
                                else 
                                    orditemunitsA.Text = "0";                        
                            }
                        }
                        else
                        {
                            // Same stepping as the branch above, but any item with a non-blank
                            // second unit is treated as B-driven, even when StpSyntAB is 1 or
                            // less.
                            if (CheckUnitsAB(itemP))
                            {
                                if (Convert.ToDecimal(orditemunitsB.Text) > 1) 
                                    orditemunitsB.Text = (Convert.ToDecimal(orditemunitsB.Text) - 1).ToString(); 
                                else 
                                    orditemunitsB.Text = "0";
                                orditemunitsA.Text = (Math.Round(Convert.ToDecimal(orditemunitsB.Text) * ItemInfo.StpSyntAB, 4)).ToString();                            
                            }                            
                            else
                            {
                                if (Convert.ToDecimal(orditemunitsA.Text) > 1) 
                                    orditemunitsA.Text = (Convert.ToDecimal(orditemunitsA.Text) - 1).ToString(); 
                                else 
                                    orditemunitsA.Text = "0";
                            }
                        }

                        // Line value is A times unit price, rounded to 2 decimals, and B does not
                        // enter it. The two discounts are then applied one after the other.
                        // Example: A 24 and price 1.50 give 36.00; discA 10 leaves 32.40; discB 5
                        // leaves 30.78. Only the final figure is rounded, and afterDiscA keeps
                        // full precision.
                        orditemtotalprice.Text = Math.Round((Convert.ToDecimal(orditemunitsA.Text) * Convert.ToDecimal(orditemprice.Text)), 2).ToString();
                        Decimal afterDiscA = Convert.ToDecimal(orditemtotalprice.Text) - Convert.ToDecimal(orditemtotalprice.Text) * (Convert.ToDecimal(orditemdisc.Text) / 100);
                        orditemfinalprice.Text = Math.Round((afterDiscA - afterDiscA * (Convert.ToDecimal(orditemdisc2.Text) / 100)), 2).ToString();

                        // Every box is copied back, including the remark, free quantities and
                        // discounts, so edits typed into the row but not yet calculated are saved
                        // together with the new quantity.
                        itemP.TliPrice = Convert.ToDecimal(orditemprice.Text);
                        itemP.TliPosotitaA = Convert.ToDecimal(orditemunitsA.Text);
                        itemP.TliPosotitaB = Convert.ToDecimal(orditemunitsB.Text);
                        itemP.TliAjia = Convert.ToDecimal(orditemtotalprice.Text);
                        itemP.TliEkptosiPerCent = Convert.ToDecimal(orditemdisc.Text);
                        itemP.TliEkptosi2 = Convert.ToDecimal(orditemdisc2.Text);
                        itemP.TliKAjia = Convert.ToDecimal(orditemfinalprice.Text);
                        itemP.TliLineRemark = orditemremark.Text;
                        itemP.TliPosotitaFreeA = Convert.ToDecimal(orditemfreeunitsA.Text);
                        itemP.TliPosotitaFreeB = Convert.ToDecimal(orditemfreeunitsB.Text);

                        // Saves the line by its autonumber; itemP is the same object held in
                        // orderitemsList, so the totals below see the new values.
                        orderitemsVM.UpdateOrderItem(tliAutoNumber, itemP);
                    }

                    // A line whose quantities are both zero is removed through the row's
                    // DeleteOrderItem button, with null event arguments. This also applies when
                    // the quantities were already zero before the click.
                    if (Convert.ToDecimal(orditemunitsA.Text) == 0 && Convert.ToDecimal(orditemunitsB.Text) == 0)
                        this.OrderItemDelete_Click((Button)containerControl.FindName("DeleteOrderItem"), null);

                    // Zeros are shown as empty boxes only after they have been parsed and stored.
                    // The next click turns the empty boxes back into "0" through the block above.
                    if (Convert.ToDecimal(orditemprice.Text) == 0)
                        orditemprice.Text = string.Empty;
                    if (Convert.ToDecimal(orditemunitsA.Text) == 0)
                        orditemunitsA.Text = string.Empty;
                    if (Convert.ToDecimal(orditemunitsB.Text) == 0)
                        orditemunitsB.Text = string.Empty;
                    if (Convert.ToDecimal(orditemfreeunitsA.Text) == 0)
                        orditemfreeunitsA.Text = string.Empty;
                    if (Convert.ToDecimal(orditemfreeunitsB.Text) == 0)
                        orditemfreeunitsB.Text = string.Empty;
                    if (Convert.ToDecimal(orditemdisc.Text) == 0)
                        orditemdisc.Text = string.Empty;
                    if (Convert.ToDecimal(orditemdisc2.Text) == 0)
                        orditemdisc2.Text = string.Empty;
                    if (Convert.ToDecimal(orditemtotalprice.Text) == 0)
                        orditemtotalprice.Text = string.Empty;
                    if (Convert.ToDecimal(orditemfinalprice.Text) == 0)
                        orditemfinalprice.Text = string.Empty;
                }


                // Page totals are rebuilt from orderitemsList, not from the row boxes. Each
                // running sum is parsed back from its text box on every pass, and results use the
                // "##0.00" format, so 5 shows as "5.00".
                oitotalprice.Text = "0"; oiunitsA.Text = "0"; oiunitsB.Text = "0"; oifinalprice.Text = "0";

                oicount.Text = orderitemsList.Count.ToString();
                for (int i = 0; i < orderitemsList.Count; i++)
                {
                    oitotalprice.Text = (Convert.ToDecimal(oitotalprice.Text) + orderitemsList[i].TliAjia).ToString("##0.00");
                    // Quantity totals include free quantities: a line with A 24 and free A 2 adds
                    // 26 to oiunitsA, while its value adds only to oitotalprice and oifinalprice.
                    oiunitsA.Text = (Convert.ToDecimal(oiunitsA.Text) + orderitemsList[i].TliPosotitaA + orderitemsList[i].TliPosotitaFreeA).ToString("##0.00");
                    oiunitsB.Text = (Convert.ToDecimal(oiunitsB.Text) + orderitemsList[i].TliPosotitaB + orderitemsList[i].TliPosotitaFreeB).ToString("##0.00");
                    oifinalprice.Text = (Convert.ToDecimal(oifinalprice.Text) + orderitemsList[i].TliKAjia).ToString("##0.00");
                }
            }
        }
        #endregion

        #region Methods (Phone - PC)
        /// <summary>
        /// Raises one line's quantity by one step, recomputes and saves that line, and rebuilds the
        /// page totals; it acts only while Save is visible. It never deletes a line, and it runs
        /// even when both quantities are zero.
        /// </summary>
        private void Plus_Click(object sender, RoutedEventArgs e)
        {
            if (Save.Visibility == Visibility.Visible)
            {
                if (OrdItemsSortPopup.IsOpen == true)
                    OrdItemsSortPopup.IsOpen = false;
                if (ParastPopup.IsOpen == true)
                    ParastPopup.IsOpen = false;
                if (TropPlirPopup.IsOpen == true)
                    TropPlirPopup.IsOpen = false;
                if (OrdRemarksPopup.IsOpen == true)
                    OrdRemarksPopup.IsOpen = false;

                Button plusButton = (Button)sender;
                // Unlike Minus_Click, the row Grid is kept in the grid field rather than in a
                // local, so it stays set after the handler returns.
                grid = (Grid)plusButton.Parent;
                int tliAutoNumber = Convert.ToInt32(plusButton.Tag.ToString());
                // Throws InvalidOperationException when no line has the autonumber from the Tag.
                OITMP itemP = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);

                if (itemP != null)
                {
                    TextBox orditemprice = (TextBox)grid.FindName("unitprice"),
                         orditemunitsA = (TextBox)grid.FindName("unitsA"),
                         orditemunitsB = (TextBox)grid.FindName("unitsB"),
                         orditemremark = (TextBox)grid.FindName("lineremark"),
                         orditemfreeunitsA = (TextBox)grid.FindName("qtyfA"),
                         orditemfreeunitsB = (TextBox)grid.FindName("qtyfB"),
                         orditemdisc = (TextBox)grid.FindName("discA"),
                         orditemdisc2 = (TextBox)grid.FindName("discB"),
                         orditemtotalprice = (TextBox)grid.FindName("totalprice"),
                         orditemfinalprice = (TextBox)grid.FindName("finalprice");

                    // Blank boxes become "0" so that the parsing below does not fail on empty
                    // text.
                    if (orditemprice.Text == null || orditemprice.Text == "")
                        orditemprice.Text = "0";
                    if (orditemunitsA.Text == null || orditemunitsA.Text == "")
                        orditemunitsA.Text = "0";
                    if (orditemunitsB.Text == null || orditemunitsB.Text == "")
                        orditemunitsB.Text = "0";
                    if (orditemfreeunitsA.Text == null || orditemfreeunitsA.Text == "")
                        orditemfreeunitsA.Text = "0";
                    if (orditemfreeunitsB.Text == null || orditemfreeunitsB.Text == "")
                        orditemfreeunitsB.Text = "0";
                    if (orditemdisc.Text == null || orditemdisc.Text == "")
                        orditemdisc.Text = "0";
                    if (orditemdisc2.Text == null || orditemdisc2.Text == "")
                        orditemdisc2.Text = "0";
                    if (orditemtotalprice.Text == null || orditemtotalprice.Text == "")
                        orditemtotalprice.Text = "0";
                    if (orditemfinalprice.Text == null || orditemfinalprice.Text == "")
                        orditemfinalprice.Text = "0";
                                        
                    // The branch rule matches Minus_Click. In a B-driven line, B 2 and StpSyntAB
                    // 12 become B 3 and A 36, with A rounded to 4 decimals. Otherwise only A gains
                    // one, so A 0 becomes 1.
                    if (ParamInfo.MmoAB == "1")
                    {
                        if (CheckSyntAB(itemP) == 2)
                        {
                            orditemunitsB.Text = (Convert.ToDecimal(orditemunitsB.Text) + 1).ToString();
                            // Uses ItemInfo as loaded by CheckSyntAB just above.
                            orditemunitsA.Text = (Math.Round(Convert.ToDecimal(orditemunitsB.Text) * ItemInfo.StpSyntAB, 4)).ToString();                            
                        }                        
                        else
                            orditemunitsA.Text = (Convert.ToDecimal(orditemunitsA.Text) + 1).ToString();
                    }
                    else
                    {
                        if (CheckUnitsAB(itemP))
                        {
                            orditemunitsB.Text = (Convert.ToDecimal(orditemunitsB.Text) + 1).ToString();
                            orditemunitsA.Text = (Math.Round(Convert.ToDecimal(orditemunitsB.Text) * ItemInfo.StpSyntAB, 4)).ToString();
                        }
                        else
                            orditemunitsA.Text = (Convert.ToDecimal(orditemunitsA.Text) + 1).ToString();
                    }

                    // Same value and discount chain as Minus_Click: A times price rounded to 2,
                    // then discA and discB applied in turn, with only the final figure rounded.
                    orditemtotalprice.Text = Math.Round((Convert.ToDecimal(orditemunitsA.Text) * Convert.ToDecimal(orditemprice.Text)), 2).ToString();
                    Decimal afterDiscA = Convert.ToDecimal(orditemtotalprice.Text) - Convert.ToDecimal(orditemtotalprice.Text) * (Convert.ToDecimal(orditemdisc.Text) / 100);
                    orditemfinalprice.Text = Math.Round((afterDiscA - afterDiscA * (Convert.ToDecimal(orditemdisc2.Text) / 100)), 2).ToString();

                    // All row boxes are written to the line, so the remark, free quantities and
                    // discounts in the row are saved with the new quantity.
                    itemP.TliPrice = Convert.ToDecimal(orditemprice.Text);
                    itemP.TliPosotitaA = Convert.ToDecimal(orditemunitsA.Text);
                    itemP.TliPosotitaB = Convert.ToDecimal(orditemunitsB.Text);
                    itemP.TliAjia = Convert.ToDecimal(orditemtotalprice.Text);
                    itemP.TliEkptosiPerCent = Convert.ToDecimal(orditemdisc.Text);
                    itemP.TliEkptosi2 = Convert.ToDecimal(orditemdisc2.Text);
                    itemP.TliKAjia = Convert.ToDecimal(orditemfinalprice.Text);
                    itemP.TliLineRemark = orditemremark.Text;
                    itemP.TliPosotitaFreeA = Convert.ToDecimal(orditemfreeunitsA.Text);
                    itemP.TliPosotitaFreeB = Convert.ToDecimal(orditemfreeunitsB.Text);

                    orderitemsVM.UpdateOrderItem(tliAutoNumber, itemP);

                    // Zero values are cleared for display after saving; the stored line keeps 0.
                    if (Convert.ToDecimal(orditemprice.Text) == 0)
                        orditemprice.Text = string.Empty;
                    if (Convert.ToDecimal(orditemunitsA.Text) == 0)
                        orditemunitsA.Text = string.Empty;
                    if (Convert.ToDecimal(orditemunitsB.Text) == 0)
                        orditemunitsB.Text = string.Empty;
                    if (Convert.ToDecimal(orditemfreeunitsA.Text) == 0)
                        orditemfreeunitsA.Text = string.Empty;
                    if (Convert.ToDecimal(orditemfreeunitsB.Text) == 0)
                        orditemfreeunitsB.Text = string.Empty;
                    if (Convert.ToDecimal(orditemdisc.Text) == 0)
                        orditemdisc.Text = string.Empty;
                    if (Convert.ToDecimal(orditemdisc2.Text) == 0)
                        orditemdisc2.Text = string.Empty;
                    if (Convert.ToDecimal(orditemtotalprice.Text) == 0)
                        orditemtotalprice.Text = string.Empty;
                    if (Convert.ToDecimal(orditemfinalprice.Text) == 0)
                        orditemfinalprice.Text = string.Empty;
                }

                // Totals are rebuilt from every line in the list, with A and B including free
                // quantities, in the "##0.00" format.
                oitotalprice.Text = "0"; oiunitsA.Text = "0"; oiunitsB.Text = "0"; oifinalprice.Text = "0";

                oicount.Text = orderitemsList.Count.ToString();
                for (int i = 0; i < orderitemsList.Count; i++)
                {
                    oitotalprice.Text = (Convert.ToDecimal(oitotalprice.Text) + orderitemsList[i].TliAjia).ToString("##0.00");
                    oiunitsA.Text = (Convert.ToDecimal(oiunitsA.Text) + orderitemsList[i].TliPosotitaA + orderitemsList[i].TliPosotitaFreeA).ToString("##0.00");
                    oiunitsB.Text = (Convert.ToDecimal(oiunitsB.Text) + orderitemsList[i].TliPosotitaB + orderitemsList[i].TliPosotitaFreeB).ToString("##0.00");
                    oifinalprice.Text = (Convert.ToDecimal(oifinalprice.Text) + orderitemsList[i].TliKAjia).ToString("##0.00");
                }
            }
        }
        #endregion
        
        #region Methods (Phone - PC)
        /// <summary>
        /// Loads the line's item into the ItemInfo field, a side effect the callers depend on.
        /// Returns true when StpMonadaB has any non-blank text, so "  " counts as no second unit.
        /// </summary>
        public bool CheckUnitsAB(OITMP orderitem)
        {
            ItemInfo = itemsVM.GetItemInfo(orderitem.TliIteCode);            
            if (ItemInfo.StpMonadaB.Trim().Length == 0)
            {
                return false;
            }
                        
            return true;
        }
        /// <summary>
        /// Returns 2 only when the item has a non-blank StpMonadaB and StpSyntAB is above 1;
        /// otherwise it returns 1. For example, StpSyntAB 1 gives 1, so the buttons step quantity
        /// A. Like CheckUnitsAB, it leaves the looked-up item in ItemInfo.
        /// </summary>
        public int CheckSyntAB(OITMP orderitem)
        {
            ItemInfo = itemsVM.GetItemInfo(orderitem.TliIteCode);
            if (ItemInfo.StpMonadaB.Trim().Length == 0)
            {
                return 1;
            }

            // A StpSyntAB of 1 or less makes the item A-driven even when it has a second unit.
            if (ItemInfo.StpSyntAB <= 1)
            {
                return 1;
            }

            return 2;
        }
        #endregion

        #region Methods (Phone - PC)
        /// <summary>
        /// Every keystroke in a numeric box goes to textbox_Validation with the box's name. The
        /// line remark has no handler here, so its text is not checked.
        /// </summary>
        private void unitprice_TextChanged(object sender, TextChangedEventArgs e) { textbox_Validation(sender, "unitprice"); }
        private void unitsA_TextChanged(object sender, TextChangedEventArgs e) { textbox_Validation(sender, "unitsA"); }
        private void unitsB_TextChanged(object sender, TextChangedEventArgs e) { textbox_Validation(sender, "unitsB"); }
        private void qtyfA_TextChanged(object sender, TextChangedEventArgs e) { textbox_Validation(sender, "qtyfA"); }
        private void qtyfB_TextChanged(object sender, TextChangedEventArgs e) { textbox_Validation(sender, "qtyfB"); }
        private void discA_TextChanged(object sender, TextChangedEventArgs e) { textbox_Validation(sender, "discA"); }
        private void discB_TextChanged(object sender, TextChangedEventArgs e) { textbox_Validation(sender, "discB"); }
        #endregion
        
        #region Methods (Phone - PC)
        /// <summary>
        /// Only Enter triggers textbox_Calculation; all other keys pass through unhandled.
        /// </summary>
        private void unitprice_KeyDown(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                textbox_Calculation(sender, "unitprice");
            }
        }
        private void unitsA_KeyDown(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                textbox_Calculation(sender, "unitsA");
            }
        }
        private void unitsB_KeyDown(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                textbox_Calculation(sender, "unitsB");
            }
        }
        private void qtyfA_KeyDown(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                textbox_Calculation(sender, "qtyfA");
            }
        }
        private void qtyfB_KeyDown(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                textbox_Calculation(sender, "qtyfB");
            }
        }
        private void discA_KeyDown(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                textbox_Calculation(sender, "discA");
            }
        }
        private void discB_KeyDown(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                textbox_Calculation(sender, "discB");
            }
        }
        #endregion
        
        #region Methods (Phone - PC)
        /// <summary>
        /// Leaving a box also runs textbox_Calculation, so a box where Enter was pressed and that
        /// then loses focus is calculated twice. lineremark is calculated only here, since it has
        /// no KeyDown handler.
        /// </summary>
        private void unitprice_LostFocus(object sender, RoutedEventArgs e) { textbox_Calculation(sender, "unitprice"); }
        private void unitsA_LostFocus(object sender, RoutedEventArgs e) { textbox_Calculation(sender, "unitsA"); }
        private void unitsB_LostFocus(object sender, RoutedEventArgs e) { textbox_Calculation(sender, "unitsB"); }
        private void lineremark_LostFocus(object sender, RoutedEventArgs e) { textbox_Calculation(sender, "lineremark"); }
        private void qtyfA_LostFocus(object sender, RoutedEventArgs e) { textbox_Calculation(sender, "qtyfA"); }
        private void qtyfB_LostFocus(object sender, RoutedEventArgs e) { textbox_Calculation(sender, "qtyfB"); }
        private void discA_LostFocus(object sender, RoutedEventArgs e) { textbox_Calculation(sender, "discA"); }
        private void discB_LostFocus(object sender, RoutedEventArgs e) { textbox_Calculation(sender, "discB"); }
        #endregion
    }
}
