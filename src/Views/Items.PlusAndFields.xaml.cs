/*
 * Handles the plus button and the input fields on each item row of the Items page. A plus press
 * adds one unit to the row and recomputes its total and final price. The first time the row's
 * units rise above zero, it also reveals the row's detail fields and adds a matching line to
 * neworderitemsList; later presses update that line. The new values go to the view-model through
 * itemsVM.UpdateOrderItemPriceAndUnitsAndDiscounts, and the page summary boxes are rebuilt from
 * the whole list. CheckUnitsAB and CheckSyntAB reload the shared ItemInfo field, which the unit-B
 * branch then reads for its conversion factor.
 */
using System;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Controls;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using Windows.UI.Popups;
using Windows.System;
using Windows.UI.Input;
using Windows.UI.Xaml.Input;

namespace SalesOrders.Views
{
    public sealed partial class Items : Page
    {
        /// <summary>
        /// Each press changes only the row whose button was pressed, found through the button's Tag
        /// and its parent Grid, and then refreshes the page-wide totals from every order line.
        /// </summary>
        private void Plus_Click(object sender, RoutedEventArgs e)
        {

            // Closes the sort and category popups first so neither stays open over the list while
            // the row changes.
            if (ItemsSortPopup.IsOpen)
            {
                ItemsSortPopup.IsOpen = false;
            }

            if (CategItemsPopup.IsOpen)
            {
                CategItemsPopup.IsOpen = false;
            }

            // The brush is built on every press but applied only when the row first gets units.
            SolidColorBrush backColor = new SolidColorBrush(Windows.UI.Colors.Transparent);
            backColor.Color = Windows.UI.Color.FromArgb(255, 215, 240, 250);

            Button plusButton = (Button)sender;
            // Tag holds the item code that links this row to itemsList and to the order lines; the
            // row's Grid is stored in the page-level grid field, so that field always points at
            // the row pressed last.
            string stpIteCode = plusButton.Tag.ToString();
            grid = (Grid)plusButton.Parent;

            // The code in Tag must match an entry in itemsList, because First throws when nothing
            // matches.
            ASTP item = itemsList.First(p => p.StpIteCode == stpIteCode);
            if (item != null)
            {
                // FindName searches the row's template namescope, so each name must exist there
                // and be a TextBox, or the cast fails.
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

                // Empty fields are set to "0" so the Convert.ToDecimal calls below do not throw on
                // empty text; zero fields are blanked again at the end of the method.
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

                // Units are captured before the increment so the code can detect the first change
                // from an empty row to a row with units.
                var unitsABefore = Convert.ToDecimal(unitsA.Text);
                var unitsBBefore = Convert.ToDecimal(unitsB.Text);

                // Thelw na auksithei to plithos monadas anektika analogws an oi sygk.monadwn einai diaforetikes i oxi kai tis proipotheseis gia AB metabliti monada
                if (ParamInfo.MmoAB == "1" )//"Yes Simultaneous"
                {
                    // CheckSyntAB returns 2 only when a B unit name exists and StpSyntAB is above
                    // 1. In that case B goes up by one and A is derived as B times StpSyntAB,
                    // rounded to 4 places: B 2 and factor 12 give B 3 and A 36. Otherwise only A
                    // goes up by one.
                    if (CheckSyntAB(item) == 2)//idia escape market
                    {
                        unitsB.Text = (Convert.ToDecimal(unitsB.Text) + 1).ToString();
                        // ItemInfo here is the value CheckSyntAB just loaded for this item, so the
                        // call above must come before this line.
                        unitsA.Text = (Math.Round((Convert.ToDecimal(unitsB.Text)) * (ItemInfo.StpSyntAB), 4)).ToString();
                    }
                    else
                    {
                        unitsA.Text = (Convert.ToDecimal(unitsA.Text) + 1).ToString();
                    }
                }
                else
                {
                    // Here any non-blank B unit name makes B the counted unit, whatever the
                    // factor: with factor 0.5, B 3 becomes 4 and A becomes 2.
                    if (CheckUnitsAB(item))//escape market
                    {
                        unitsB.Text = (Convert.ToDecimal(unitsB.Text) + 1).ToString();
                        unitsA.Text = (Math.Round((Convert.ToDecimal(unitsB.Text)) * (ItemInfo.StpSyntAB), 4)).ToString();
                    }
                    else
                    {
                        unitsA.Text = (Convert.ToDecimal(unitsA.Text) + 1).ToString();
                    }
                }

                // The line value is always based on A units: 3 units at 4.25 give 12.75, rounded
                // to 2 places.
                totalprice.Text = (Math.Round((Convert.ToDecimal(unitsA.Text)) * (Convert.ToDecimal(unitprice.Text)) , 2)).ToString();

                // The two discounts are applied one after the other, not added together. With a
                // total of 100, discA 10 and discB 5, the first step gives 90 and the second gives
                // 85.5. Only the final result is rounded.
                var fprice = Convert.ToDecimal(totalprice.Text) - ((Convert.ToDecimal(totalprice.Text)) * (Convert.ToDecimal(discA.Text) / 100));
                finalprice.Text = (Math.Round(fprice - (fprice * (Convert.ToDecimal(discB.Text) / 100)), 2)).ToString();

                // This is true only on the press that takes both unit fields from zero to a
                // positive value. Because the plus always adds, that is the first press on an
                // empty row.
                if (unitsABefore == 0 && unitsBBefore == 0 && (Convert.ToDecimal(unitsA.Text) > 0 || Convert.ToDecimal(unitsB.Text) > 0))
                {
                    // Rows collapsed to height 1 are opened to 23, and rows at height 0 are opened
                    // to 37; rows of any other height are left as they are.
                    foreach (RowDefinition row in grid.RowDefinitions) // Desmeuse ola ta fields
                    {
                        if (row.Height.Value == 1)
                        {
                            row.Height = new GridLength(23);
                        }
                        if (row.Height.Value == 0)
                        {
                            row.Height = new GridLength(37);
                        }
                    }

                    var textBlock_qtyfA = (TextBlock)grid.FindName("textBlock_qtyfA");
                    var textBlock_qtyfB = (TextBlock)grid.FindName("textBlock_qtyfB");
                    var textBlock_discA = (TextBlock)grid.FindName("textBlock_discA");
                    var textBlock_discB = (TextBlock)grid.FindName("textBlock_discB");
                    var textBlock_totalprice = (TextBlock)grid.FindName("textBlock_totalprice");
                    var textBlock_finalprice = (TextBlock)grid.FindName("textBlock_finalprice");

                    if (lineremark.Visibility == Visibility.Collapsed)
                        lineremark.Visibility = Visibility.Visible;
                    // Free-quantity fields are shown only for a unit whose quantity field is
                    // already visible. The discount and price fields are shown for every row.
                    if (unitsA.Visibility == Visibility.Visible)
                    {
                        if (textBlock_qtyfA.Visibility == Visibility.Collapsed)
                            textBlock_qtyfA.Visibility = Visibility.Visible;
                        if (qtyfA.Visibility == Visibility.Collapsed)
                            qtyfA.Visibility = Visibility.Visible;
                    }
                    if (unitsB.Visibility == Visibility.Visible)
                    {
                        if (textBlock_qtyfB.Visibility == Visibility.Collapsed)
                            textBlock_qtyfB.Visibility = Visibility.Visible;
                        if (qtyfB.Visibility == Visibility.Collapsed)
                            qtyfB.Visibility = Visibility.Visible;
                    }

                    if (textBlock_discA.Visibility == Visibility.Collapsed)
                        textBlock_discA.Visibility = Visibility.Visible;
                    if (discA.Visibility == Visibility.Collapsed)
                        discA.Visibility = Visibility.Visible;
                    if (textBlock_discB.Visibility == Visibility.Collapsed)
                        textBlock_discB.Visibility = Visibility.Visible;
                    if (discB.Visibility == Visibility.Collapsed)
                        discB.Visibility = Visibility.Visible;
                    if (textBlock_totalprice.Visibility == Visibility.Collapsed)
                        textBlock_totalprice.Visibility = Visibility.Visible;
                    if (totalprice.Visibility == Visibility.Collapsed)
                        totalprice.Visibility = Visibility.Visible;
                    if (textBlock_finalprice.Visibility == Visibility.Collapsed)
                        textBlock_finalprice.Visibility = Visibility.Visible;
                    if (finalprice.Visibility == Visibility.Collapsed)
                        finalprice.Visibility = Visibility.Visible;

                    // Tints the row with the light color built at the start, marking it as part of
                    // the order.
                    grid.Background = backColor;

                    // A line is created only when none exists for this item code, so a row whose
                    // units were cleared and then raised again does not get a second line.
                    OITMP existingLine = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);
                    if (existingLine == null)
                    {
                        OITMP neworderitem = new OITMP();

                        // Header fields are copied from MyOrder. TliAutoNumber, TliOrderNo,
                        // TliEkptosi and TliFpa start at fixed values, and the three change
                        // strings take the form "0^" followed by the item's own value.
                        neworderitem.ThrAutonumber = MyOrder.ThrAutonumber;
                        neworderitem.TliAutoNumber = 0;
                        neworderitem.TliOrderNo = "0";
                        neworderitem.TliPrsCode = MyOrder.ThrPrsCode;
                        neworderitem.TliPrsSeira = MyOrder.ThrPrsSeira;
                        neworderitem.TliPrsNumber = MyOrder.ThrPrsNumber;
                        neworderitem.TliIteCode = item.StpIteCode;
                        neworderitem.TliPosotitaA = Convert.ToDecimal(unitsA.Text);
                        neworderitem.TliPrice = Convert.ToDecimal(unitprice.Text);
                        neworderitem.TliAjia = Convert.ToDecimal(totalprice.Text);
                        neworderitem.TliEkptosiPerCent = Convert.ToDecimal(discA.Text);
                        neworderitem.TliEkptosi = 0;
                        neworderitem.TliKAjia = Convert.ToDecimal(finalprice.Text);
                        neworderitem.TliPosotitaB = Convert.ToDecimal(unitsB.Text);
                        neworderitem.TliFpa = 0;
                        neworderitem.TliEkptosi2 = Convert.ToDecimal(discB.Text);
                        neworderitem.TliLineRemark = lineremark.Text;
                        neworderitem.TliPosotitaFreeA = Convert.ToDecimal(qtyfA.Text);
                        neworderitem.TliPosotitaFreeB = Convert.ToDecimal(qtyfB.Text);
                        neworderitem.TliIsDeleted = null;
                        neworderitem.TliYpoloipoA = item.StpYpoloipoA;
                        neworderitem.TliYpoloipoB = item.StpYpoloipoB;
                        neworderitem.TliMonadaA = item.StpMonadaA;
                        neworderitem.TliMonadaB = item.StpMonadaB;
                        neworderitem.IteDescription = item.StpIteDescription;
                        neworderitem.PriceChangeStr = "0" + '^' + item.PriceChange.ToString();
                        neworderitem.DiscountChangeStr = "0" + '^' + item.DiscountChange.ToString();
                        neworderitem.Discount2ChangeStr = "0" + '^' + item.Discount2Change.ToString();
                        neworderitem.MinusKey = item.MinusKey;
                        neworderitem.PlusKey = item.PlusKey;
                        neworderitem.UnitAVisibility = item.UnitAVisibility;
                        neworderitem.UnitBVisibility = item.UnitBVisibility;

                        neworderitemsList.Add(neworderitem);
                    }
                }
                else
                {
                    // Later presses update the existing line in place and leave its header fields
                    // unchanged. If no line exists for the item, nothing is created here.
                    OITMP existingLine = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);
                    if (existingLine != null)
                    {
                        existingLine.TliIteCode = item.StpIteCode;
                        existingLine.TliPrice = Convert.ToDecimal(unitprice.Text);
                        existingLine.TliPosotitaA = Convert.ToDecimal(unitsA.Text);
                        existingLine.TliPosotitaB = Convert.ToDecimal(unitsB.Text);
                        existingLine.TliAjia = Convert.ToDecimal(totalprice.Text);
                        existingLine.TliEkptosiPerCent = Convert.ToDecimal(discA.Text);
                        existingLine.TliEkptosi2 = Convert.ToDecimal(discB.Text);
                        existingLine.TliKAjia = Convert.ToDecimal(finalprice.Text);
                        existingLine.TliLineRemark = lineremark.Text;
                        existingLine.TliPosotitaFreeA = Convert.ToDecimal(qtyfA.Text);
                        existingLine.TliPosotitaFreeB = Convert.ToDecimal(qtyfB.Text);
                    }
                }

                // Copies the new unit counts back onto the item object shown in the list.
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

                // Runs on every press, whether the line was just created or updated, so the
                // view-model always receives the row's current values.
                itemsVM.UpdateOrderItemPriceAndUnitsAndDiscounts(item.StpIteCode, Convert.ToDecimal(unitprice.Text), Convert.ToDecimal(unitsA.Text), Convert.ToDecimal( unitsB.Text),  
                                                                    Convert.ToDecimal(totalprice.Text),Convert.ToDecimal(discA.Text),  Convert.ToDecimal(discB.Text),  Convert.ToDecimal(finalprice.Text),
                                                                    lineremark.Text,  Convert.ToDecimal(qtyfA.Text), Convert.ToDecimal(qtyfB.Text));

                // Zero values are turned back into empty text, undoing the "0" placeholders set
                // earlier, so untouched fields show blank.
                if (Convert.ToDecimal(unitprice.Text) == 0)
                {
                    unitprice.Text = String.Empty;
                }
                if (Convert.ToDecimal(unitsA.Text) == 0)
                {
                    unitsA.Text = String.Empty;
                }
                if (Convert.ToDecimal(unitsB.Text) == 0)
                {
                    unitsB.Text = String.Empty;
                }
                if (Convert.ToDecimal(qtyfA.Text) == 0)
                {
                    qtyfA.Text = String.Empty;
                }
                if (Convert.ToDecimal(qtyfB.Text) == 0)
                {
                    qtyfB.Text = String.Empty;
                }
                if (Convert.ToDecimal(discA.Text) == 0)
                {
                    discA.Text = String.Empty;
                }
                if (Convert.ToDecimal(discB.Text) == 0)
                {
                    discB.Text = String.Empty;
                }
                if (Convert.ToDecimal(totalprice.Text) == 0)
                {
                    totalprice.Text = String.Empty;
                }
                if (Convert.ToDecimal(finalprice.Text) == 0)
                {
                    finalprice.Text = String.Empty;
                }
            }

            // The summaries are rebuilt from every order line, not only the pressed row. They are
            // reset first so the sums do not add onto earlier totals.
            icount.Text = "0";
            itotalprice.Text = "0";
            iunitsA.Text = "0";
            iunitsB.Text = "0";
            ifinalprice.Text = "0";

            icount.Text = (neworderitemsList.Count).ToString();

            // Each running sum is formatted with "##0.00" and parsed again on the next loop. Unit
            // sums include the free quantities: lines with A 2 plus free 1 and A 3 give 6.00.
            for (int i = 0; i < neworderitemsList.Count; i++)
            {

                itotalprice.Text = (Convert.ToDecimal(itotalprice.Text) + neworderitemsList[i].TliAjia).ToString("##0.00");
                iunitsA.Text = (Convert.ToDecimal(iunitsA.Text) + neworderitemsList[i].TliPosotitaA + neworderitemsList[i].TliPosotitaFreeA).ToString("##0.00");
                iunitsB.Text = (Convert.ToDecimal(iunitsB.Text) + neworderitemsList[i].TliPosotitaB + neworderitemsList[i].TliPosotitaFreeB).ToString("##0.00"); ;
                ifinalprice.Text = (Convert.ToDecimal(ifinalprice.Text) + neworderitemsList[i].TliKAjia).ToString("##0.00");
            }
        }

        public Boolean CheckUnitsAB(ASTP item)
        {
            // Reloads the shared ItemInfo field for this item as a side effect; Plus_Click then
            // reads StpSyntAB from it.
            ItemInfo = itemsVM.GetItemInfo(item.StpIteCode);
            // A B unit counts as used only when its name has text after trimming, so a name made
            // only of spaces returns false.
            if (ItemInfo.StpMonadaB.Trim().Length == 0)
            {
                return false;
            }
            return true;
        }

        //1: B unit isn't used; 2: Escape market
        public int CheckSyntAB(ASTP item)
        {
            // Also reloads ItemInfo, which the caller reads right after it returns 2.
            ItemInfo = itemsVM.GetItemInfo(item.StpIteCode);
            if (ItemInfo.StpMonadaB.Trim().Length == 0)
            {
                return 1;
            }

            // A factor of 1 or less returns 1 even when a B unit exists, so Plus_Click then adds
            // to A instead of B.
            if (ItemInfo.StpSyntAB <= 1)
            {
                return 1;
            }
            return 2;
        }

        #region GotFocus

        /// <summary>
        /// Focusing any of these fields runs no code in these handlers.
        /// </summary>
        private void unitprice_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        private void unitsA_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        private void unitsB_GotFocus(object sender, RoutedEventArgs e)
        {
        }        
        private void qtyfA_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        private void qtyfB_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        private void discA_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        private void discB_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region TextChanged
        /// <summary>
        /// Each handler passes its own field name, so textbox_Validation can tell which field on
        /// the row changed; lineremark has no TextChanged handler here.
        /// </summary>
        private void unitprice_TextChanged(object sender, TextChangedEventArgs e)
        {
            textbox_Validation(sender, "unitprice");
        }
        private void unitsA_TextChanged(object sender, TextChangedEventArgs e)
        {
            textbox_Validation(sender, "unitsA");
        }
        private void unitsB_TextChanged(object sender, TextChangedEventArgs e)
        {
            textbox_Validation(sender, "unitsB");
        }
        private void qtyfA_TextChanged(object sender, TextChangedEventArgs e)
        {
            textbox_Validation(sender, "qtyfA");
        }
        private void qtyfB_TextChanged(object sender, TextChangedEventArgs e)
        {
            textbox_Validation(sender, "qtyfB");
        }
        private void discA_TextChanged(object sender, TextChangedEventArgs e)
        {
            textbox_Validation(sender, "discA");
        }
        private void discB_TextChanged(object sender, TextChangedEventArgs e)
        {
            textbox_Validation(sender, "discB");
        }
        #endregion

        #region Calculate

        //Checks for KeyDown Events 
        #region KeyDown

        private void unitprice_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            // Enter runs the same calculation as leaving the field, so a value takes effect
            // without moving focus. Other keys do nothing here, and leaving the field afterwards
            // runs the calculation a second time.
            if (e.Key == VirtualKey.Enter)
            {
                textbox_Calculation(sender, "unitprice");
            }
        }
        private void unitsA_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter)
            {
                textbox_Calculation(sender, "unitsA");
            }
        }
        private void unitsB_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter)
            {
                textbox_Calculation(sender, "unitsB");
            }
        }
        private void qtyfA_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter)
            {
                textbox_Calculation(sender, "qtyfA");
            }
        }
        private void qtyfB_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter)
            {
                textbox_Calculation(sender, "qtyfB");
            }
        }
        private void discA_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter)
            {
                textbox_Calculation(sender, "discA");
            }
        }
        private void discB_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter)
            {
                textbox_Calculation(sender, "discB");
            }
        }

        //Checks for LostFocus Event 
        #endregion
        #region LostFocus

        private void unitprice_LostFocus(object sender, RoutedEventArgs e)
        {
            // Every numeric field also recalculates when it loses focus, so a value typed and left
            // without Enter is still applied.
            textbox_Calculation(sender, "unitprice");
        }
        private void unitsA_LostFocus(object sender, RoutedEventArgs e)
        {
            textbox_Calculation(sender, "unitsA");
        }
        private void unitsB_LostFocus(object sender, RoutedEventArgs e)
        {
            textbox_Calculation(sender, "unitsB");
        }
        /// <summary>
        /// lineremark appears only among the LostFocus handlers, so edits to the remark reach
        /// textbox_Calculation only when focus leaves the field.
        /// </summary>
        private void lineremark_LostFocus(object sender, RoutedEventArgs e)
        {
            textbox_Calculation(sender, "lineremark");
        }       
        private void qtyfA_LostFocus(object sender, RoutedEventArgs e)
        {
            textbox_Calculation(sender, "qtyfA");
        }
        private void qtyfB_LostFocus(object sender, RoutedEventArgs e)
        {
            textbox_Calculation(sender, "qtyfB");
        }
        private void discA_LostFocus(object sender, RoutedEventArgs e)
        {
            textbox_Calculation(sender, "discA");
        }
        /// <summary>
        /// discB is the second, chained discount in the final-price formula used by Plus_Click, so
        /// this handler passes its name like the others.
        /// </summary>
        private void discB_LostFocus(object sender, RoutedEventArgs e)
        {
            textbox_Calculation(sender, "discB");
        }

        #endregion

        #endregion
    }
}
