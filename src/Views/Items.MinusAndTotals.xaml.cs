/*
 * Handles the item rows of the Items page. Tapping a row shows or hides its detail fields while
 * its unit boxes are empty, the minus button lowers the row's quantity and reprices it, and
 * ShowOrderTotals sums the order lines into the summary boxes. Both handlers find the row's Grid
 * and look up its TextBoxes and TextBlocks by name, so the row template must keep those names.
 * Minus_Click fills blank boxes with "0" before parsing, updates the matching entry in
 * neworderitemsList and the view model, then blanks zero values again and calls ShowOrderTotals.
 * Both handlers toggle row heights of 1/0 (collapsed) and 23/37 (expanded).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace SalesOrders.Views
{
    public sealed partial class Items : Page
    {
        /// <summary>
        /// Toggles the detail area of a tapped row, but only while both unit boxes are empty; a row
        /// with any quantity keeps its current layout. The state is read from finalprice: collapsed
        /// means expand, visible means collapse.
        /// </summary>
        void ItemsListView_ItemClick(object sender, Windows.UI.Xaml.Controls.ItemClickEventArgs e)
        {
            // Maps the clicked data item back to its ListViewItem container so the row's generated
            // controls can be searched.
            ListViewItem ListItem = (ListViewItem)ItemsListView.ContainerFromItem(e.ClickedItem);
            // The row's controls sit inside the template's ContentPresenter, and only the first
            // presenter found is searched below.
            var cpWrapperList = FindChildren<ContentPresenter>(ListItem);
            if (cpWrapperList != null && cpWrapperList.Count > 0)
            {
                TextBox unitsA = FindChild<TextBox>(cpWrapperList[0], "unitsA"); //Searching child in descendent

                // Stores the row grid in the page field grid (Minus_Click uses a local of the same
                // name instead); every other control is resolved by name from this grid, so unitsA
                // must be a direct child of it.
                grid = (Grid)unitsA.Parent;

                TextBox unitsB = (TextBox)grid.FindName("unitsB");
                TextBox lineremark = (TextBox)grid.FindName("lineremark");
                TextBox qtyfA = (TextBox)grid.FindName("qtyfA");
                TextBox qtyfB = (TextBox)grid.FindName("qtyfB");
                TextBox discA = (TextBox)grid.FindName("discA");
                TextBox discB = (TextBox)grid.FindName("discB");
                TextBox totalprice = (TextBox)grid.FindName("totalprice");
                TextBox finalprice = (TextBox)grid.FindName("finalprice");
               

                // Expand branch. Empty unitsA and unitsB text is the state Minus_Click leaves when
                // it blanks zero quantities, so a row that went back to zero can be expanded
                // again.
                if (finalprice.Visibility == Visibility.Collapsed && unitsA.Text == "" && unitsB.Text == "")
                {
                    // Rows of exactly 1 or 0 pixels are the collapsed markers: 1 becomes 23 and 0
                    // becomes 37, and rows of any other height are left alone. The collapse loops
                    // below reverse exactly this mapping.
                    foreach (RowDefinition rowDef in grid.RowDefinitions)
                    {
                        // Increase Height below item to show alternative ways to space
                        if (rowDef.Height.Value == 1)
                        {
                            rowDef.Height = new GridLength(23);
                        }
                        if (rowDef.Height.Value == 0)
                        {
                            rowDef.Height = new GridLength(37);
                        }
                    }

                    var textBlock_qtyfA = (TextBlock)grid.FindName("textBlock_qtyfA");
                    var textBlock_qtyfB = (TextBlock)grid.FindName("textBlock_qtyfB");
                    var textBlock_discA = (TextBlock)grid.FindName("textBlock_discA");
                    var textBlock_discB = (TextBlock)grid.FindName("textBlock_discB");
                    var textBlock_totalprice = (TextBlock)grid.FindName("textBlock_totalprice");
                    var textBlock_finalprice = (TextBlock)grid.FindName("textBlock_finalprice");

                   
                    // The remark box is shown on every expand.
                    if (lineremark.Visibility == Visibility.Collapsed)
                    {
                        lineremark.Visibility = Visibility.Visible;
                    }
                    // Free-quantity fields appear only for a unit whose box is itself visible, so
                    // a row that hides unitsB never shows qtyfB here. The discount and price
                    // fields that follow are shown whatever the unit visibility.
                    if (unitsA.Visibility == Visibility.Visible)
                    {
                        if (textBlock_qtyfA.Visibility == Visibility.Collapsed)
                        {
                            textBlock_qtyfA.Visibility = Visibility.Visible;
                        }
                        if (qtyfA.Visibility == Visibility.Collapsed)
                        {
                            qtyfA.Visibility = Visibility.Visible;
                        }
                    }
                    if (unitsB.Visibility == Visibility.Visible)
                    {
                        if (textBlock_qtyfB.Visibility == Visibility.Collapsed)
                        {
                            textBlock_qtyfB.Visibility = Visibility.Visible;
                        }
                        if (qtyfB.Visibility == Visibility.Collapsed)
                        {
                            qtyfB.Visibility = Visibility.Visible;
                        }
                    }
                    if (textBlock_discA.Visibility == Visibility.Collapsed)
                    {
                        textBlock_discA.Visibility = Visibility.Visible;
                    }
                    if (discA.Visibility == Visibility.Collapsed)
                    {
                        discA.Visibility = Visibility.Visible;
                    }
                    if (textBlock_discB.Visibility == Visibility.Collapsed)
                    {
                        textBlock_discB.Visibility = Visibility.Visible;
                    }
                    if (discB.Visibility == Visibility.Collapsed)
                    {
                        discB.Visibility = Visibility.Visible;
                    }
                    if (textBlock_totalprice.Visibility == Visibility.Collapsed)
                    {
                        textBlock_totalprice.Visibility = Visibility.Visible;
                    }
                    if (totalprice.Visibility == Visibility.Collapsed)
                    {
                        totalprice.Visibility = Visibility.Visible;
                    }
                    if (textBlock_finalprice.Visibility == Visibility.Collapsed)
                    {
                        textBlock_finalprice.Visibility = Visibility.Visible;
                    }
                    if (finalprice.Visibility == Visibility.Collapsed)
                    {
                        finalprice.Visibility = Visibility.Visible;
                    }

                }
                else if(finalprice.Visibility == Visibility.Visible && unitsA.Text == "" && unitsB.Text == "")
                {
                    // Collapse branch, taken when the details are showing and no quantity was
                    // entered. Heights of 23 return to 1 and 37 to 0, mirroring the expand loop,
                    // and every detail field is hidden without checking unit visibility.
                    foreach (RowDefinition rowDef in grid.RowDefinitions)
                    {
                        if (rowDef.Height.Value == 23)
                        {
                            rowDef.Height = new GridLength(1);
                        }
                        if (rowDef.Height.Value == 37)
                        {
                            rowDef.Height = new GridLength(0);
                        }
                    }

                    var textBlock_qtyfA = (TextBlock)grid.FindName("textBlock_qtyfA");
                    var textBlock_qtyfB = (TextBlock)grid.FindName("textBlock_qtyfB");
                    var textBlock_discA = (TextBlock)grid.FindName("textBlock_discA");
                    var textBlock_discB = (TextBlock)grid.FindName("textBlock_discB");
                    var textBlock_totalprice = (TextBlock)grid.FindName("textBlock_totalprice");
                    var textBlock_finalprice = (TextBlock)grid.FindName("textBlock_finalprice");


                    if (lineremark.Visibility == Visibility.Visible)
                    {
                        lineremark.Visibility = Visibility.Collapsed;
     
                    }
                    if (textBlock_qtyfA.Visibility == Visibility.Visible)
                    {
                          textBlock_qtyfA.Visibility = Visibility.Collapsed;
                    }
                    if (qtyfA.Visibility == Visibility.Visible)
                    {
                         qtyfA.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_qtyfB.Visibility == Visibility.Visible)
                    {
                         textBlock_qtyfB.Visibility = Visibility.Collapsed;
                    }
                    if (qtyfB.Visibility == Visibility.Visible)
                    {
                         qtyfB.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_discA.Visibility == Visibility.Visible)
                    {
                         textBlock_discA.Visibility = Visibility.Collapsed;
                    }
                    if (discA.Visibility == Visibility.Visible)
                    {
                         discA.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_discB.Visibility == Visibility.Visible)
                    {
                         textBlock_discB.Visibility = Visibility.Collapsed;
                    }
                    if (discB.Visibility == Visibility.Visible)
                    {
                         discB.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_totalprice.Visibility == Visibility.Visible)
                    {
                         textBlock_totalprice.Visibility = Visibility.Collapsed;
                    }
                    if (totalprice.Visibility == Visibility.Visible)
                    {
                         totalprice.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_finalprice.Visibility == Visibility.Visible)
                    {
                         textBlock_finalprice.Visibility = Visibility.Collapsed;
                    }
                    if (finalprice.Visibility == Visibility.Visible)
                    {
                         finalprice.Visibility = Visibility.Collapsed;
                    }
                }
            }


        }

        /// <summary>
        /// Lowers the quantity of the row whose minus button was pressed, recalculates its prices,
        /// keeps neworderitemsList, the item and the view model in step, and refreshes the order
        /// totals. A quantity of one or less drops straight to zero rather than going negative.
        /// </summary>
        private void Minus_Click(object sender, RoutedEventArgs e)
        {
            // Any open sort or category popup is closed before the row is changed.
            if (ItemsSortPopup.IsOpen) { ItemsSortPopup.IsOpen = false; }
            if (CategItemsPopup.IsOpen) { CategItemsPopup.IsOpen = false; }

            SolidColorBrush noBackColor = new SolidColorBrush(Colors.Transparent);
            Button bt = (Button)sender;
            // The button must sit directly in the row grid, because FindName below resolves the
            // row's fields from this grid.
            Grid grid = (Grid)bt.Parent;

            // The button Tag carries the item code. First throws if no entry in itemsList has that
            // StpIteCode.
            string stpIteCode = bt.Tag.ToString();
            Models.ASTP item = itemsList.First(p => p.StpIteCode == stpIteCode);
            if (item != null)
            {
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
              
                // Blank boxes are set to "0" so every Convert.ToDecimal below can parse them; they
                // are blanked again at the end when their value is zero. Any other text must be a
                // decimal in the current culture, because Convert.ToDecimal parses it that way.
                if (unitprice.Text == null || unitprice.Text == "")
                {
                    unitprice.Text = "0";
                }
                if (unitsA.Text == null || unitsA.Text == "")
                {
                    unitsA.Text = "0";
                }
                if (unitsB.Text == null || unitsB.Text == "")
                {
                    unitsB.Text = "0";
                }
                if (qtyfA.Text == null || qtyfA.Text == "")
                {
                    qtyfA.Text = "0";
                }
                if (qtyfB.Text == null || qtyfB.Text == "")
                {
                    qtyfB.Text = "0";
                }
                if (discA.Text == null || discA.Text == "")
                {
                    discA.Text = "0";
                }
                if (discB.Text == null || discB.Text == "")
                {
                    discB.Text = "0";
                }
                if (totalprice.Text == null || totalprice.Text == "")
                {
                    totalprice.Text = "0";
                }
                if (finalprice.Text == null || finalprice.Text == "")
                {
                    finalprice.Text = "0";
                }
            
                var quantityChanged = false;
                // Nothing is recalculated when both quantities are already zero. In that case
                // quantityChanged stays false, so the order line is neither changed nor removed.
                if (Convert.ToDecimal(unitsA.Text) > 0 || Convert.ToDecimal(unitsB.Text) > 0)
                {
                    // The code chooses in one of two ways whether unit B drives the line. With
                    // MmoAB set to "1" the test is CheckSyntAB(item) == 2; otherwise it is
                    // CheckUnitsAB(item). In every case the chosen unit is lowered by one, or set
                    // to 0 when it is 1 or less, so 2.5 becomes 1.5 and 0.5 becomes 0.
                    if (ParamInfo.MmoAB == "1")
                    {
                        if (CheckSyntAB(item) == 2)
                        {
                            if (Convert.ToDecimal(unitsB.Text) > 1)
                            {
                                unitsB.Text = (Convert.ToDecimal(unitsB.Text) - 1).ToString();
                            } else { unitsB.Text = "0"; }
                            // Unit A is derived from B by the StpSyntAB factor and rounded to four
                            // places. With B at 3 and a factor of 12, B becomes 2 and A becomes
                            // 24.
                            unitsA.Text = (Math.Round(Convert.ToDecimal(unitsB.Text) * ItemInfo.StpSyntAB, 4)).ToString();
                        }
                        else
                        {
                            // Only unit A is lowered, and unit B keeps its value.
                            if (Convert.ToDecimal(unitsA.Text) > 1)
                            {
                                unitsA.Text = (Convert.ToDecimal(unitsA.Text) - 1).ToString();
                            } else { unitsA.Text = "0"; }
                        }
                    }
                    else
                    {
                        if (CheckUnitsAB(item) == true)
                        {
                            if (Convert.ToDecimal(unitsB.Text) > 1)
                            {
                                unitsB.Text = (Convert.ToDecimal(unitsB.Text) - 1).ToString();
                            }
                            else { unitsB.Text = "0"; }
                            // Unit A is derived from B here in the same way as in the MmoAB
                            // branch.
                            unitsA.Text = (Math.Round(Convert.ToDecimal(unitsB.Text) * ItemInfo.StpSyntAB,4)).ToString();
                        }
                        else
                        {
                            if (Convert.ToDecimal(unitsA.Text) > 1)
                            {
                                unitsA.Text = (Convert.ToDecimal(unitsA.Text) - 1).ToString();
                            }
                            else { unitsA.Text = "0"; }
                        }
                    }
                    // Pricing uses unit A only. Discount A is applied first and discount B to what
                    // remains, each as a percentage. For example, 24 units at 1.50 give 36.00, 10
                    // percent leaves 32.40, and 5 percent then gives a final price of 30.78. Both
                    // prices are rounded to two places.
                    totalprice.Text = (Math.Round(Convert.ToDecimal(unitsA.Text) * Convert.ToDecimal(unitprice.Text), 2)).ToString();
                    decimal afterDiscA;
                    afterDiscA = Convert.ToDecimal(totalprice.Text) - (Convert.ToDecimal(totalprice.Text) * (Convert.ToDecimal(discA.Text) / 100));
                    finalprice.Text = (Math.Round(afterDiscA - (afterDiscA * (Convert.ToDecimal(discB.Text) / 100)),2)).ToString();
         
                   quantityChanged = true;

                    // Only an existing order line is updated here. An item not yet in
                    // neworderitemsList is not added by this handler.
                    var neworderitem = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);
                    if (neworderitem != null)
                    {
                        // The order line is overwritten with the values the row now shows, so the
                        // two match after the press.
                        neworderitem.TliIteCode = item.StpIteCode;
                        neworderitem.TliPrice = Convert.ToDecimal(unitprice.Text);


                        if (unitsA.Text != "")
                        {
                            neworderitem.TliPosotitaA = Convert.ToDecimal(unitsA.Text);
                        }
                        if (unitsB.Text != "")
                        {
                            neworderitem.TliPosotitaB = Convert.ToDecimal(unitsB.Text);
                        }

                        // Composition Price (Selling price = TliAjia, Price with All Disc and Extras = TliKAjia,
                        // Price Disc.A = TliPriceDiscountA)
                        neworderitem.TliAjia = Convert.ToDecimal(totalprice.Text);

                        // Discount A goes into TliEkptosiPerCent and discount B into TliEkptosi2,
                        // both as the percentages entered in the row.
                        neworderitem.TliEkptosiPerCent = Convert.ToDecimal(discA.Text);
                        neworderitem.TliEkptosi2 = Convert.ToDecimal(discB.Text);

                        // The price of with all Extras
                        neworderitem.TliKAjia = Convert.ToDecimal(finalprice.Text);

                        // The remark is copied as typed, even when it is empty.
                        neworderitem.TliLineRemark = lineremark.Text;

                        if (qtyfA.Text != "")
                        {
                            neworderitem.TliPosotitaFreeA = Convert.ToDecimal(qtyfA.Text);
                        }
                        if (qtyfB.Text != "")
                        {
                            neworderitem.TliPosotitaFreeB = Convert.ToDecimal(qtyfB.Text);
                        }
                    }


                }
                // When both quantities reach zero, the row is closed and the item leaves the
                // order. This needs quantityChanged, because a press on a row that was already at zero must
                // not act.
                if (quantityChanged == true && Convert.ToDecimal(unitsA.Text) == 0 && Convert.ToDecimal(unitsB.Text) == 0)
                {
                    // Collapses the row the same way as ItemsListView_ItemClick (23 to 1, 37 to
                    // 0), then hides every detail field.
                    foreach (var row in grid.RowDefinitions)
                    { 
                        if (row.Height.Value == 23)
                        {
                            row.Height = new GridLength(1);
                        }
                        if (row.Height.Value == 37)
                        {
                            row.Height = new GridLength(0);
                        }
                    }



                    var textBlock_qtyfA = (TextBlock)grid.FindName("textBlock_qtyfA");
                    var textBlock_qtyfB = (TextBlock)grid.FindName("textBlock_qtyfB");
                    var textBlock_discA = (TextBlock)grid.FindName("textBlock_discA");
                    var textBlock_discB = (TextBlock)grid.FindName("textBlock_discB");
                    var textBlock_totalprice = (TextBlock)grid.FindName("textBlock_totalprice");
                    var textBlock_finalprice = (TextBlock)grid.FindName("textBlock_finalprice");

                    if (lineremark.Visibility == Visibility.Visible)
                    {
                        lineremark.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_qtyfA.Visibility == Visibility.Visible)
                    {
                        textBlock_qtyfA.Visibility = Visibility.Collapsed;
                    }
                    if (qtyfA.Visibility == Visibility.Visible)
                    {
                        qtyfA.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_qtyfB.Visibility == Visibility.Visible)
                    {
                        textBlock_qtyfB.Visibility = Visibility.Collapsed;
                    }
                    if (qtyfB.Visibility == Visibility.Visible)
                    {
                        qtyfB.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_discA.Visibility == Visibility.Visible)
                    {
                        textBlock_discA.Visibility = Visibility.Collapsed;
                    }
                    if (discA.Visibility == Visibility.Visible)
                    {
                        discA.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_discB.Visibility == Visibility.Visible)
                    {
                        textBlock_discB.Visibility = Visibility.Collapsed;
                    }
                    if (discB.Visibility == Visibility.Visible)
                    {
                        discB.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_totalprice.Visibility == Visibility.Visible)
                    {
                        textBlock_totalprice.Visibility = Visibility.Collapsed;
                    }
                    if (totalprice.Visibility == Visibility.Visible)
                    {
                        totalprice.Visibility = Visibility.Collapsed;
                    }
                    if (textBlock_finalprice.Visibility == Visibility.Visible)
                    {
                        textBlock_finalprice.Visibility = Visibility.Collapsed;
                    }
                    if (finalprice.Visibility == Visibility.Visible)
                    {
                        finalprice.Visibility = Visibility.Collapsed;
                    }

                    // The row background is set to the transparent brush created at the start of
                    // the handler.
                    grid.Background = noBackColor;
                        
                    // Removing the line here lowers icount and the sums when ShowOrderTotals runs
                    // at the end.
                    var removeOrderItem = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);
                    if(removeOrderItem != null)
                    {
                        // if item units is zero remove item from the new order list
                        neworderitemsList.Remove(removeOrderItem);
                    }                    
                }

                // Edit the record in the items list of the category and the popup list
                if (unitsA.Text == "")
                {
                    // The item in itemsList is given the row's new quantities, so the list data
                    // matches what the row shows.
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

                // All row values are passed to itemsVM while the blank boxes still hold "0". This
                // call must run before the blanking below, because Convert.ToDecimal throws on an
                // empty string.
                itemsVM.UpdateOrderItemPriceAndUnitsAndDiscounts(item.StpIteCode, Convert.ToDecimal(unitprice.Text), Convert.ToDecimal(unitsA.Text),
                    Convert.ToDecimal(unitsB.Text), Convert.ToDecimal(totalprice.Text), Convert.ToDecimal(discA.Text),
                    Convert.ToDecimal(discB.Text), Convert.ToDecimal(finalprice.Text), lineremark.Text, Convert.ToDecimal(qtyfA.Text),
                    Convert.ToDecimal(qtyfB.Text));

                // Zero values are shown as empty boxes again, and a value such as 0.00 also counts
                // as zero. This leaves unitsA and unitsB empty at zero, which is the condition
                // ItemsListView_ItemClick checks before it toggles the row.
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
                if (Convert.ToDecimal(finalprice.Text) == 0)
                {
                    finalprice.Text = string.Empty;
                }
            }

            // Totals are recomputed after every press, including a press that changed no quantity.
            ShowOrderTotals();
        }

        /// <summary>
        /// Recomputes the summary boxes from neworderitemsList. icount gets the number of lines,
        /// itotalprice and ifinalprice sum TliAjia and TliKAjia, and iunitsA and iunitsB sum paid
        /// plus free quantities. An empty list leaves every box at "0".
        /// </summary>
        private void ShowOrderTotals()
        {
            // Each box must start at "0" because the loop reads its running total back from the
            // box text.
            icount.Text = "0";
            itotalprice.Text = "0";
            iunitsA.Text = "0";
            iunitsB.Text = "0";
            ifinalprice.Text = "0";

            icount.Text = neworderitemsList.Count.ToString();

            for (int i = 0; i < neworderitemsList.Count(); i++)
            {
                // Each step formats the running sum with "##0.00", so the text always carries two
                // decimals. For example, lines of 36 and 12.5 give "36.00" and then "48.50". A
                // value with more decimals is rounded at each step, before the next line is added.
                itotalprice.Text = (Convert.ToDecimal(itotalprice.Text) + neworderitemsList[i].TliAjia).ToString("##0.00");
                // Free quantities count toward the unit totals. A line with 24 paid and 2 free
                // units adds 26 to iunitsA.
                iunitsA.Text = (Convert.ToDecimal(iunitsA.Text) + neworderitemsList[i].TliPosotitaA + neworderitemsList[i].TliPosotitaFreeA).ToString("##0.00");
                iunitsB.Text = (Convert.ToDecimal(iunitsB.Text) + neworderitemsList[i].TliPosotitaB + neworderitemsList[i].TliPosotitaFreeB).ToString("##0.00");
                ifinalprice.Text = (Convert.ToDecimal(ifinalprice.Text) + neworderitemsList[i].TliKAjia).ToString("##0.00");
            }
        }
    }
}
