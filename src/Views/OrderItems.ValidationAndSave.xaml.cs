/*
 * Checks the numbers typed into order-line TextBoxes and saves the whole order. textbox_Validation
 * is called with the edited TextBox and a field name. It uses the sender's Tag to find the
 * matching OITMP in orderitemsList, and the sender's parent Grid to reach that row's other boxes.
 * On a bad value it turns the box red, shows a modal MessageDialog, then restores the colours and
 * clears the box; it writes the page-level grid field and reads holding and the Save button's
 * visibility. SavePopupButton closes the page's popups, requires a document type, a payment method
 * and at least one line, then passes MyOrder and orderitemsList to ordersVM.SaveOrder and
 * navigates back when it returns "ok".
 */
using System;
using System.Linq;
using SalesOrders.Models;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Popups;
using Windows.ApplicationModel.Core;
using Windows.Storage;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Text;
using Windows.Globalization;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Windows.Networking.Connectivity;
using Windows.ApplicationModel;
using System.Text.RegularExpressions;

namespace SalesOrders.Views
{
    /// <summary>
    /// A basic page that provides characteristics common to most applications.
    /// </summary>
    public sealed partial class OrderItems : Page
    {
        /// <summary>
        /// Validates one line-item field when a TextBox tied to an order line changes. The
        /// TextBox's Tag holds the line's TliAutoNumber, and fieldName names the sibling field to
        /// check in the same Grid. On an invalid value it shows a dialog, then resets the field.
        /// </summary>
        private async void textbox_Validation(object sender, string fieldName)
        {
            // Skips every check while holding is true or the Save button is not visible, so boxes
            // are only checked while the order can be saved.
            if (holding || Save.Visibility != Visibility.Visible)
            {
                return;
            }

            // The box turns red with white text while a dialog is open, then goes back to a white
            // background with blue text; warningBrush is the white used for that text.
            Brush whiteBrush = new SolidColorBrush(Windows.UI.Colors.White);
            Brush blueBrush = new SolidColorBrush(Windows.UI.Colors.Blue);
            Brush redBrush = new SolidColorBrush(Windows.UI.Colors.Red);
            Brush warningBrush = new SolidColorBrush(Windows.UI.Colors.White);

            decimal lPerEkpt = 0;
            decimal lPerEkptFpa = 0;
            TextBox lTextBox = (TextBox)sender;

            // Stays 0 when the Tag is null, and the Tag check below then skips the rest of the
            // method, so 0 never reaches the lookup.
            Int32 lAutoNumber = 0;
            if (lTextBox.Tag != null)
            {
                lAutoNumber = Convert.ToInt32(lTextBox.Tag.ToString());
            }

            // Stores the row's Grid in the page-level grid field; FindName on it reaches this
            // row's named boxes such as discA and discB.
            grid = (Grid)lTextBox.Parent;

            if (lTextBox.Tag != null && grid != null)
            {
                // The box to check is looked up by name in this row's Grid, so it may be the
                // sender itself or a sibling box.
                TextBox lfield = (TextBox)grid.FindName(fieldName);

                // An empty box is accepted without any check.
                if (lfield.Text != null && lfield.Text != "")
                {
                    // First throws when no line has this TliAutoNumber, so every tagged box must
                    // belong to a line still in orderitemsList.
                    OITMP orderitem = orderitemsList.First(x => x.TliAutoNumber == lAutoNumber);

                    if (orderitem != null)
                    {
                        // A trailing dot becomes a comma and the caret moves to the end, so typing
                        // "15." gives "15," which passes the pattern below; Replace also turns any
                        // earlier dots into commas, so "1.5." becomes "1,5," and is refused.
                        if (lfield.Text[lfield.Text.Length - 1] == '.')
                        {
                            lfield.Text = lfield.Text.Replace(".", ",");
                            lfield.SelectionStart = lfield.Text.Length;
                        }
                        // Accepts only digits with at most one comma, and an empty middle part.
                        // Examples are "15", "15,5" and ",5". A lone "," is refused, as the
                        // Convert.ToDecimal calls below cannot read it.
                        if (lfield.Text != "," && Regex.IsMatch(lfield.Text, @"^[0-9]*(\,)?[0-9]*$"))
                        {
                            // Only the two discount boxes get range checks; the price and quantity
                            // boxes only have to pass the pattern.
                            if (fieldName == "discA" || fieldName == "discB")
                            {
                                // Any single discount over 100 is refused, e.g. 120 in discA; the
                                // stored discount is written back and then cleared because it is
                                // not empty, so the box ends empty.
                                if (Convert.ToDecimal(lfield.Text) > 100)
                                {
                                    lfield.Background = redBrush;
                                    lfield.Foreground = warningBrush;
                                    MessageDialog m = new MessageDialog("Η Έκπτωση δεν πρέπει να υπερβαίνει το 100% ...");
                                    await m.ShowAsync();
                                    lfield.Background = whiteBrush;
                                    lfield.Foreground = blueBrush;
                                    if (fieldName == "discA")
                                    {
                                        lfield.Text = orderitem.TliEkptosiPerCent.ToString();
                                    }
                                    if (fieldName == "discB")
                                    {
                                        lfield.Text = orderitem.TliEkptosi2.ToString();
                                    }
                                    if (lfield.Text != "")
                                    {
                                        lfield.Text = "";
                                    }
                                }
                                else if (fieldName == "discA")
                                {
                                    // Reads this row's second discount so the pair is checked
                                    // together; an empty discB counts as 0.
                                    TextBox discB;
                                    discB = (TextBox)grid.FindName("discB");
                                    if (discB.Text != "")
                                    {
                                        lPerEkptFpa = Convert.ToDecimal(discB.Text);
                                    }
                                    // When both discounts are 100, discB is cleared first and
                                    // counts as 0, so discA = 100 passes the sum check below.
                                    if (Convert.ToDecimal(lfield.Text) == 100 && lPerEkptFpa == 100)   // Αν Έκπτωση Φ.Π.Α.=100 καθαρίζουμε το άλλο πεδίο
                                    {
                                        discB.Text = "";
                                        lPerEkptFpa = 0;
                                    }
                                    // Example: discA 60 with discB 50 gives 110, so discA is
                                    // cleared and discB is kept.
                                    if (Convert.ToDecimal(lfield.Text) + lPerEkptFpa > 100)
                                    {
                                        lfield.Background = redBrush;
                                        lfield.Foreground = warningBrush;
                                        MessageDialog m = new MessageDialog("Το άθροισμα των 2 εκπτώσεων στην γραμμή δεν πρέπει να υπερβαίνει το 100% ...");
                                        await m.ShowAsync();
                                        lfield.Background = whiteBrush;
                                        lfield.Foreground = blueBrush;
                                        lfield.Text = "";
                                    }
                                }
                                else if (fieldName == "discB")
                                {
                                    // Reads this row's first discount; an empty discA counts as 0
                                    // and falls into the "enter discount A first" case below.
                                    TextBox discA = (TextBox)grid.FindName("discA");
                                    if (discA.Text != "")
                                    {
                                        lPerEkpt = Convert.ToDecimal(discA.Text);
                                    }
                                    // A discB of 0 skips the checks below.
                                    if (Convert.ToDecimal(lfield.Text) > 0)
                                    {
                                        // With discA at 100 no second discount is allowed, e.g.
                                        // discA 100 with discB 5 is refused and discB is cleared.
                                        if (lPerEkpt == 100)
                                        {
                                            lfield.Background = redBrush;
                                            lfield.Foreground = warningBrush;
                                            MessageDialog m = new MessageDialog("Δεν επιτρέπεται Έκπτωση B, αφού η Έκπτωση A είναι 100% ...");
                                            await m.ShowAsync();
                                            lfield.Background = whiteBrush;
                                            lfield.Foreground = blueBrush;
                                            lfield.Text = orderitem.TliEkptosi2.ToString();
                                            if (lfield.Text != "")
                                            {
                                                lfield.Text = "";
                                            }
                                        }
                                        else if (lPerEkpt == 0)
                                        {
                                            // A zero or empty discA means discB has nothing to add
                                            // to; discB is cleared and focus moves to discA so
                                            // that one is filled in first.
                                            lfield.Background = redBrush;
                                            lfield.Foreground = warningBrush;
                                            MessageDialog m = new MessageDialog("Εισάγετε πρώτα την Έκπτωση Α ...");
                                            await m.ShowAsync();
                                            lfield.Background = whiteBrush;
                                            lfield.Foreground = blueBrush;
                                            lfield.Text = orderitem.TliEkptosi2.ToString();
                                            if (lfield.Text != "")
                                            {
                                                lfield.Text = "";
                                                // Rebinds lfield to this row's discA so the focus
                                                // call below lands on the first discount rather than
                                                // the refused box.
                                                lfield = (TextBox)grid.FindName("discA");
                                                lfield.Focus(FocusState.Programmatic);
                                            }
                                        }
                                        else  // Έλεγχος στο άθροισμα των 2 Εκπτώσεων
                                        {
                                            // Otherwise the sum is checked: discA 30 with discB 80
                                            // gives 110, so discB is cleared and discA kept.
                                            if (Convert.ToDecimal(lfield.Text) + lPerEkpt > 100)
                                            {
                                                lfield.Background = redBrush;
                                                lfield.Foreground = warningBrush;
                                                MessageDialog m = new MessageDialog("Το άθροισμα των 2 εκπτώσεων στην γραμμή δεν πρέπει να υπερβαίνει το 100% ...");
                                                await m.ShowAsync();
                                                lfield.Background = whiteBrush;
                                                lfield.Foreground = blueBrush;
                                                lfield.Text = "";
                                            }
                                        }
                                    }
                                }
                            }  // fieldName == "discA" || fieldName == "discB"
                        }  // Regex
                        else
                        {
                            // Input that fails the pattern, such as letters, two commas or a lone
                            // comma, is refused for every field name, not only the discounts.
                            lfield.Background = redBrush;
                            lfield.Foreground = warningBrush;
                            MessageDialog m = new MessageDialog("Πρέπει να εισάγετε μόνο νούμερα ...");
                            await m.ShowAsync();
                            lfield.Background = whiteBrush;
                            lfield.Foreground = blueBrush;
                            // Each field name maps to its stored OITMP value: unitprice to
                            // TliPrice, unitsA and unitsB to the two quantities, qtyfA and qtyfB
                            // to the free quantities, discA and discB to the two discounts.
                            if (fieldName == "unitprice")
                            {
                                lfield.Text = orderitem.TliPrice.ToString();
                            }
                            if (fieldName == "unitsA")
                            {
                                lfield.Text = orderitem.TliPosotitaA.ToString();
                            }
                            if (fieldName == "unitsB")
                            {
                                lfield.Text = orderitem.TliPosotitaB.ToString();
                            }
                            if (fieldName == "qtyfA")
                            {
                                lfield.Text = orderitem.TliPosotitaFreeA.ToString();
                            }
                            if (fieldName == "qtyfB")
                            {
                                lfield.Text = orderitem.TliPosotitaFreeB.ToString();
                            }
                            if (fieldName == "discA")
                            {
                                lfield.Text = orderitem.TliEkptosiPerCent.ToString();
                            }
                            if (fieldName == "discB")
                            {
                                lfield.Text = orderitem.TliEkptosi2.ToString();
                            }
                            // After the stored value is written back the box holds text, so this
                            // step leaves the field empty.
                            if (lfield.Text != "")
                            {
                                lfield.Text = "";
                            }
                        }
                    }
                }
            }
        }
               
        /// <summary>
        /// Click handler that saves the order; checks run in order (document type, payment method,
        /// at least one line), and the first failure shows its dialog and nothing is saved.
        /// </summary>
        private async void SavePopupButton(object sender, RoutedEventArgs e)
        {
            // Closes the sort, document-type, payment-method and remarks popups before any check
            // runs.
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

            // Text that is only whitespace counts as empty; textBox_prs holds the document type
            // the order needs.
            if (textBox_prs.Text.Trim() != null && textBox_prs.Text.Trim() != "")
            {
                // textBox_tpl holds the payment method, which must also be filled in.
                if (textBox_tpl.Text.Trim() != null && textBox_tpl.Text.Trim() != "")
                {
                    // An order with no lines is never passed to SaveOrder.
                    if (orderitemsList.Count > 0)
                    {
                        // SaveOrder receives the header's ThrAutonumber, the header and all lines;
                        // only the exact string "ok" counts as success.
                        string res = ordersVM.SaveOrder(MyOrder.ThrAutonumber, MyOrder, orderitemsList);
                        if (res == "ok")
                        {
                            // Closes the popups once more before navigating away from the page.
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
                            // Returns to the previous page only after a successful save.
                            this.Frame.GoBack();
                        }
                        else
                        {
                            // Any result other than "ok" shows a generic failure message and keeps
                            // the page open with its data.
                            MessageDialog m = new MessageDialog("Η αποθήκευση της Παραγγελίας απέτυχε για απροσδιόριστους λόγους.");
                            await m.ShowAsync();
                        }
                    }
                    else
                    {
                        // Tells the user the order cannot be saved without products.
                        MessageDialog m = new MessageDialog("Η Παραγγελία δεν μπορεί να αποθηκευτεί χωρίς να έχει Προϊόντα.");
                        await m.ShowAsync();
                    }
                }
                else
                {
                    // Asks for the payment method and leaves the page as it is.
                    MessageDialog m = new MessageDialog("Συμπληρώστε τον Τρόπο Πληρωμής και δοκιμάστε πάλι ...");
                    await m.ShowAsync();
                }
            }
            else
            {
                // Asks for the document type and leaves the page as it is.
                MessageDialog m = new MessageDialog("Συμπληρώστε τον Τύπο Παραστατικού και δοκιμάστε πάλι ...");
                await m.ShowAsync();
            }
        }

    }
}
