/*
 * Checks the value typed into one field of a sales-order item row and filters the item list
 * against a search text. Each row's boxes share a parent Grid, and each box's Tag holds the item
 * code. The validator uses that code to find the item in the static itemsList and any matching
 * order line in neworderitemsList. A rejected value turns the box red, shows a dialog and, after
 * the dialog closes, leaves the box empty. Discount rules compare the edited box with its partner
 * discount box in the same grid, so the order in which A and B are typed matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.ViewManagement;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using SalesOrders.DataAccessLayer;
using Windows.UI.Xaml.Navigation;
using Windows.Foundation;


namespace SalesOrders.Views
{
    public sealed partial class Items : Page
    {

        /// <summary>
        /// An item matches when every space-separated word of the upper-cased query occurs in its
        /// IteCodeDescription; the Contains test is case-sensitive, so only descriptions stored in
        /// upper case match reliably. For example, "ab cd" becomes "AB" and "CD", and both must
        /// occur. An empty query or a double space produces an empty word, and Contains("") is
        /// true, so such words match every item.
        /// </summary>
        bool MatchesQuery(SalesOrders.Models.ASTP x)
        {
            return Query_Text.ToUpper().Split(' ').All(x.IteCodeDescription.Contains);
        }
        /// <summary>
        /// Shared by all Items pages and null until assigned; the validator calls First on it, so
        /// it must hold the row's item before any field is edited.
        /// </summary>
        public static List<SalesOrders.Models.ASTP> itemsList = null;

        /// <summary>
        /// Validates one order-line field as its text changes; fieldName is the x:Name of the box
        /// to check inside the sender's parent grid. Numbers only; each discount at most 100; the
        /// two discounts together at most 100; discount B needs a non-zero discount A below 100. On
        /// a rejected value the user is warned and the field is emptied.
        /// </summary>
        private async void textbox_Validation(object sender, string fieldName)
        {
            // While holding is set, text changes are ignored, so no validation or dialog runs.
            if (holding)
                return;

            // New brushes on each call; warningBrush is white like whiteBrush and is used as the
            // text colour on the red background.
            Windows.UI.Xaml.Media.SolidColorBrush whiteBrush = new Windows.UI.Xaml.Media.SolidColorBrush(Colors.White);
            Windows.UI.Xaml.Media.SolidColorBrush blueBrush = new Windows.UI.Xaml.Media.SolidColorBrush(Colors.Blue);
            Windows.UI.Xaml.Media.SolidColorBrush redBrush = new Windows.UI.Xaml.Media.SolidColorBrush(Colors.Red);
            Windows.UI.Xaml.Media.SolidColorBrush warningBrush = new Windows.UI.Xaml.Media.SolidColorBrush(Colors.White);
            // Both start at 0, so an empty partner discount box counts as no discount in the sum
            // checks.
            decimal discAper = 0;
            decimal discBper = 0;

            TextBox senderBox = (TextBox)sender;
            String stpIteCode = null;
            // The Tag carries the item code that links this row to its ASTP entry; a box without a
            // Tag is never validated.
            if (senderBox.Tag != null) stpIteCode = senderBox.Tag.ToString();
            // Stored in the page's grid field; every box of one order line sits in this grid, so
            // FindName reaches the sibling boxes.
            grid = (Grid)senderBox.Parent;
            if (senderBox.Tag != null && grid != null)
            {
                // The checked box is the one named by fieldName, which need not be the sender.
                TextBox qtyTB = (TextBox)grid.FindName(fieldName);
                // An empty box is skipped, so a field cleared after a rejection triggers no second
                // warning.
                if (qtyTB.Text != null && qtyTB.Text != "")
                {
                    // First picks the first item whose code equals the Tag, even if several share
                    // it.
                    SalesOrders.Models.ASTP item = itemsList.First(p => p.StpIteCode == stpIteCode);
                    if (item != null)
                    {
                        // A trailing point is turned into a comma: "12." becomes "12,". Replace
                        // changes every point, so "1.2." becomes "1,2,", which the pattern below
                        // then rejects. The caret is moved to the end because setting Text moves
                        // it.
                        if ((qtyTB.Text[qtyTB.Text.Length - 1]) == '.')
                        {
                            qtyTB.Text = qtyTB.Text.Replace(".", ",");
                            qtyTB.SelectionStart = qtyTB.Text.Length;
                        }

                        // Digits with at most one comma and no sign; a lone "," is refused, as
                        // Convert.ToDecimal cannot read it.
                        if (qtyTB.Text != "," && Regex.IsMatch(qtyTB.Text, @"^[0-9]*(\,)?[0-9]*$"))
                        {
                            // Only the two discount fields are limited: "150" or "100,5" is
                            // refused, while "100" passes.
                            if ((fieldName == "discA") || (fieldName == "discB"))
                                if (Convert.ToDecimal(qtyTB.Text) > 100)
                                {
                                    // The box stays red while the awaited dialog is open, and its
                                    // colours are restored only after the user dismisses it.
                                    qtyTB.Background = redBrush;
                                    qtyTB.Foreground = warningBrush;
                                    var messageDialog = new MessageDialog("Η Έκπτωση δεν πρέπει να υπερβαίνει το 100% ...");
                                    await messageDialog.ShowAsync();
                                    qtyTB.Background = whiteBrush;
                                    qtyTB.Foreground = blueBrush;
                                    // An existing order line for this item takes precedence over
                                    // the item's own defaults; TliEkptosiPerCent pairs with discA
                                    // and TliEkptosi2 with discB.
                                    var orderLine = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);
                                    if (orderLine != null)
                                    {
                                        if (fieldName == "discA") qtyTB.Text = orderLine.TliEkptosiPerCent.ToString();
                                        if (fieldName == "discB") qtyTB.Text = orderLine.TliEkptosi2.ToString();
                                    }
                                    else
                                    {
                                        if (fieldName == "discA") qtyTB.Text = item.DiscountA.ToString();
                                        if (fieldName == "discB") qtyTB.Text = item.DiscountB.ToString();
                                    }
                                    // Whatever was just restored is cleared, so the user sees an
                                    // empty field after any rejection.
                                    if (qtyTB.Text != "")
                                        qtyTB.Text = "";
                                    return;
                                }


                            // When A and B are both exactly 100, B is emptied and counts as 0, so
                            // A's 100 passes the sum check.
                            if (fieldName == "discA")
                            {
                                // Example: A=60 with B=50 gives 110 and is refused, and A=100 with
                                // B=5 gives 105 and is refused. A=100 with B=100 clears B, so the
                                // sum is 100 and passes.
                                TextBox discBBox = (TextBox)grid.FindName("discB");
                                if (discBBox.Text != "")
                                { discBper = Convert.ToDecimal(discBBox.Text); }

                                if ((Convert.ToDecimal(qtyTB.Text) == 100) && (discBper == 100))
                                {
                                    discBBox.Text = "";
                                    discBper = 0;
                                }

                                // The sum is checked after the 100/100 case, so a cleared B no
                                // longer counts.
                                if ((Convert.ToDecimal(qtyTB.Text) + discBper) > 100)
                                {
                                    qtyTB.Background = redBrush;
                                    qtyTB.Foreground = warningBrush;
                                    var messageDialog = new MessageDialog("Το άθροισμα των 2 εκπτώσεων στην γραμμή δεν πρέπει να υπερβαίνει το 100% ...");
                                    await messageDialog.ShowAsync();
                                    qtyTB.Background = whiteBrush;
                                    qtyTB.Foreground = blueBrush;
                                    qtyTB.Text = "";
                                    return;
                                }

                            }

                            // A B of 0 skips every check, so zero is accepted whatever A holds.
                            if (fieldName == "discB")
                            {
                                TextBox discABox = (TextBox)grid.FindName("discA");
                                if (discABox.Text != "")
                                { discAper = Convert.ToDecimal(discABox.Text); }
                                // Each rule below applies only to a positive B, and the first rule
                                // that fails ends the call.
                                if (Convert.ToDecimal(qtyTB.Text) > 0)
                                {
                                    // With A at 100 the price is already fully discounted, so any
                                    // positive B is refused, for example A=100 with B=1.
                                    if ((discAper == 100))
                                    {
                                        qtyTB.Background = redBrush;
                                        qtyTB.Foreground = warningBrush;
                                        var messageDialog = new MessageDialog("Δεν επιτρέπεται Έκπτωση B, αφού η Έκπτωση A είναι 100% ...");
                                        await messageDialog.ShowAsync();
                                        qtyTB.Background = whiteBrush;
                                        qtyTB.Foreground = blueBrush;
                                        var orderLine = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);
                                        if (orderLine != null)
                                        {
                                            qtyTB.Text = orderLine.TliEkptosi2.ToString();
                                        }
                                        else
                                        {
                                            qtyTB.Text = item.DiscountB.ToString();
                                        }
                                        if (qtyTB.Text != "")
                                            qtyTB.Text = "";

                                        return;
                                    }
                                    // An empty or zero A also lands here, because discAper stays
                                    // 0.
                                    if (discAper == 0)
                                    {
                                        qtyTB.Background = redBrush;
                                        qtyTB.Foreground = warningBrush;
                                        var messageDialog = new MessageDialog("Εισάγετε πρώτα την Έκπτωση Α ...");
                                        await messageDialog.ShowAsync();
                                        qtyTB.Background = whiteBrush;
                                        qtyTB.Foreground = blueBrush;
                                        var orderLine = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);
                                        if (orderLine != null)
                                        {
                                            qtyTB.Text = orderLine.TliEkptosi2.ToString();
                                        }
                                        else
                                        {
                                            qtyTB.Text = item.DiscountB.ToString();
                                        }
                                        if (qtyTB.Text != "")
                                        {
                                            qtyTB.Text = "";
                                            // The variable is reused to reach the discA box of the
                                            // same grid, so focus moves to the field the user must
                                            // fill first.
                                            qtyTB = (TextBox)grid.FindName("discA");
                                            qtyTB.Focus(FocusState.Pointer);
                                        }
                                        return;
                                    }

                                    // Example: A=30 with B=80 gives 110 and is refused, while A=30
                                    // with B=70 gives exactly 100 and is accepted.
                                    if ((Convert.ToDecimal(qtyTB.Text) + discAper) > 100)
                                    {
                                        qtyTB.Background = redBrush;
                                        qtyTB.Foreground = warningBrush;
                                        var messageDialog = new MessageDialog("Το άθροισμα των 2 εκπτώσεων στην γραμμή δεν πρέπει να υπερβαίνει το 100% ...");
                                        await messageDialog.ShowAsync();
                                        qtyTB.Background = whiteBrush;
                                        qtyTB.Foreground = blueBrush;
                                        qtyTB.Text = "";
                                        return;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Reached for any text the pattern refuses, such as "12a", "-5" or
                            // "1,2,3", in any of the validated fields.
                            qtyTB.Background = redBrush;
                            qtyTB.Foreground = warningBrush;
                            var messageDialog = new MessageDialog("Πρέπει να εισάγετε μόνο νούμερα ...");
                            await messageDialog.ShowAsync();
                            qtyTB.Background = whiteBrush;
                            qtyTB.Foreground = blueBrush;
                            var orderLine = neworderitemsList.FirstOrDefault(n => n.TliIteCode == item.StpIteCode);
                            if (orderLine != null)
                            {
                                // These are the field names this method knows how to restore; each
                                // maps to an order-line property.
                                if (fieldName == "unitprice") qtyTB.Text = orderLine.TliPrice.ToString();
                                if (fieldName == "unitsA") qtyTB.Text = orderLine.TliPosotitaA.ToString();
                                if (fieldName == "unitsB") qtyTB.Text = orderLine.TliPosotitaB.ToString();
                                if (fieldName == "qtyfA") qtyTB.Text = orderLine.TliPosotitaFreeA.ToString();
                                if (fieldName == "qtyfB") qtyTB.Text = orderLine.TliPosotitaFreeB.ToString();
                                if (fieldName == "discA") qtyTB.Text = orderLine.TliEkptosiPerCent.ToString();
                                if (fieldName == "discB") qtyTB.Text = orderLine.TliEkptosi2.ToString();
                            }
                            else
                            {
                                // Without an order line, the restored value comes from the item's
                                // defaults.
                                if (fieldName == "unitprice") qtyTB.Text = item.UnitPrice.ToString();
                                if (fieldName == "unitsA") qtyTB.Text = item.UnitsA.ToString();
                                if (fieldName == "unitsB") qtyTB.Text = item.UnitsB.ToString();
                                if (fieldName == "qtyfA") qtyTB.Text = item.QtyFreeA.ToString();
                                if (fieldName == "qtyfB") qtyTB.Text = item.QtyFreeB.ToString();
                                if (fieldName == "discA") qtyTB.Text = item.DiscountA.ToString();
                                if (fieldName == "discB") qtyTB.Text = item.DiscountB.ToString();
                            }
                            // As in the other rejection paths, the field always ends up empty.
                            if (qtyTB.Text != "")
                            {
                                qtyTB.Text = "";
                            }


                        }
                    }
                }
            }

        }
    }

}
