/*
 * Handles the add, copy and delete buttons on the order lines of this page. Each handler first
 * closes the sort, ParastPopup, TropPlirPopup and remarks popups. Copy and delete find their line
 * through the TliAutoNumber held in the button's Tag. They then change the stored order items
 * through orderitemsVM and make the same change in orderitemsList. After that they rebind
 * OrdItemsListView and recompute the line count and the footer totals. A copy only goes ahead when
 * the order's customer and the line's item both report IsActive "1".
 */
using SalesOrders.Models;
using SalesOrders.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace SalesOrders.Views
{
    public sealed partial class OrderItems : Page
    {
        /// <summary>
        /// Closes any open popup and then only shows a message dialog; no order data is read or
        /// changed.
        /// </summary>
        async private void OrdrColorAdd_Click(object sender, RoutedEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen == true) OrdItemsSortPopup.IsOpen = false;
            if (ParastPopup.IsOpen == true) ParastPopup.IsOpen = false;
            if (TropPlirPopup.IsOpen == true) TropPlirPopup.IsOpen = false;
            if (OrdRemarksPopup.IsOpen == true) OrdRemarksPopup.IsOpen = false;

            MessageDialog sdialog = new MessageDialog("Πρός το παρόν δεν έχει υλοποιηθεί ...");
            await sdialog.ShowAsync();
        }
        async private void OrdrColorCopy_Click(object sender, RoutedEventArgs e)
        {
            if (OrdItemsSortPopup.IsOpen == true) OrdItemsSortPopup.IsOpen = false;
            if (ParastPopup.IsOpen == true) ParastPopup.IsOpen = false;
            if (TropPlirPopup.IsOpen == true) TropPlirPopup.IsOpen = false;
            if (OrdRemarksPopup.IsOpen == true) OrdRemarksPopup.IsOpen = false;

            // The button's Tag must hold the line's TliAutoNumber as text, since Convert.ToInt32
            // parses it to find the matching entry in orderitemsList.
            Button button = (Button)sender;
            var tliAutoNumber = Convert.ToInt32(button.Tag.ToString());

            var selItem = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);
            if (selItem == null)
            {
                return;
            }
            // CustomerInfo and ItemInfo are page fields, so these calls overwrite whatever
            // customer and item they held before.
            CustomerInfo = customersVM.GetCustomer(MyOrder.ThrCusCode);
            if (CustomerInfo.IsActive == "1")
            {
                ItemInfo = itemsVM.GetItemInfo(selItem.TliIteCode);
                if (ItemInfo.IsActive == "1")
                {
                    // New lines get a negative TliAutoNumber one below the smallest existing one,
                    // or -1 when none is negative. If the smallest is -3 the copy gets -4; if the
                    // smallest is 5 it gets -1.
                    int minId = -1;
                    decimal posotitaA = 1, posotitaB = 0;
                    if (orderitemsList.Count > 0)
                    {
                        minId = orderitemsList.Min(m => m.TliAutoNumber);
                        if (minId < 0)
                            minId--;
                        else
                            minId = -1;
                    }
                    // When CheckUnitsAB accepts the line, the copy starts with one B unit and
                    // StpSyntAB A units. Otherwise it starts with one A unit and no B units.
                    if (CheckUnitsAB(selItem))
                    {
                        posotitaA = ItemInfo.StpSyntAB;
                        posotitaB = 1;
                    }
                    else
                    {
                        posotitaA = 1;
                        posotitaB = 0;
                    }
                    // Price, second discount, remark and free quantities come from the source
                    // line. Stock, units, description and change flags come from the freshly read
                    // ItemInfo. TliAjia is price times A quantity rounded to 2 places, so 2.50 ×
                    // 12 gives 30.00; TliKAjia starts at 0.
                    var copiedItem = new OITMP
                    {
                        ThrAutonumber = MyOrder.ThrAutonumber,
                        TliAutoNumber = minId,
                        TliOrderNo = "0",
                        TliPrsCode = selItem.TliPrsCode,
                        TliPrsSeira = selItem.TliPrsSeira,
                        TliPrsNumber = selItem.TliPrsNumber,
                        TliIteCode = selItem.TliIteCode,
                        TliPosotitaA = posotitaA,
                        TliPrice = selItem.TliPrice,
                        TliAjia = Math.Round((selItem.TliPrice * posotitaA), 2),
                        TliEkptosiPerCent = 100,
                        TliEkptosi = 0,
                        TliKAjia = 0,
                        TliPosotitaB = posotitaB,
                        TliFpa = 0,
                        TliEkptosi2 = selItem.TliEkptosi2,
                        TliLineRemark = selItem.TliLineRemark,
                        TliPosotitaFreeA = selItem.TliPosotitaFreeA,
                        TliPosotitaFreeB = selItem.TliPosotitaFreeB,
                        TliIsDeleted = null,
                        TliYpoloipoA = ItemInfo.StpYpoloipoA,
                        TliYpoloipoB = ItemInfo.StpYpoloipoB,
                        TliMonadaA = ItemInfo.StpMonadaA,
                        TliMonadaB = ItemInfo.StpMonadaB,
                        IteDescription = ItemInfo.StpIteDescription,
                        PriceChangeStr = "0^" + ItemInfo.PriceChange,
                        DiscountChangeStr = "0^" + ItemInfo.DiscountChange,
                        Discount2ChangeStr = "0^" + ItemInfo.Discount2Change,
                        MinusKey = ItemInfo.MinusKey,
                        PlusKey = ItemInfo.PlusKey,
                        UnitAVisibility = ItemInfo.UnitAVisibility,
                        UnitBVisibility = ItemInfo.UnitBVisibility
                    };
                    // The line is stored through the view model before it is added to the
                    // in-memory list, so the list and the store both hold it.
                    orderitemsVM.CreateOrderItem(copiedItem);  //apothikeysi stin ArOitemp
                    orderitemsList.Add(copiedItem);            //prosthiki stin lista
                    // Clearing ItemsSource before reassigning the same list makes the ListView
                    // re-read it and show the added line.
                    OrdItemsListView.ItemsSource = null;
                    OrdItemsListView.ItemsSource = orderitemsList;
                    oicount.Text = orderitemsList.Count.ToString();

                    //oisum
                    oiunitsA.Text = "0"; oiunitsB.Text = "0"; oitotalprice.Text = "0"; oifinalprice.Text = "0";
                    // The totals are rebuilt from scratch, and each running sum lives in its
                    // TextBox text and is parsed back on every pass. A lines of 2+1 free and 3+0
                    // give an A total of "6.00"; TliAjia and TliKAjia are summed the same way.
                    for (int i = 0; i < orderitemsList.Count; i++)
                    {
                        oiunitsA.Text = (Convert.ToDecimal(oiunitsA.Text) + (orderitemsList[i].TliPosotitaA + orderitemsList[i].TliPosotitaFreeA)).ToString("##0.00");
                        oiunitsB.Text = (Convert.ToDecimal(oiunitsB.Text) + (orderitemsList[i].TliPosotitaB + orderitemsList[i].TliPosotitaFreeB)).ToString("##0.00");
                        oitotalprice.Text = (Convert.ToDecimal(oitotalprice.Text) + orderitemsList[i].TliAjia).ToString("##0.00");
                        oifinalprice.Text = (Convert.ToDecimal(oifinalprice.Text) + orderitemsList[i].TliKAjia).ToString("##0.00");
                    }
                }
                else
                {
                    // When the item or the customer is inactive, nothing is stored or added; the
                    // user only sees a dialog.
                    var sdialog = new MessageDialog("Το Προϊόν δεν θα αντιγραφεί γιατί δεν είναι Ενεργό ...");
                    await sdialog.ShowAsync();
                    return;
                }
            }
            else
            {
                var sdialog = new MessageDialog("Το Προϊόν δεν θα αντιγραφεί γιατί ο Πελάτης της Παραγγελίας δεν είναι Ενεργός ...");
                await sdialog.ShowAsync();
                return;
            }
        }
        async private void OrdrColorDelete_Click(object sender, RoutedEventArgs e)
        {
            // Selection is switched off while the delete runs and set back to Single at the end.
            // The restore runs on both outcomes.
            OrdItemsListView.SelectionMode = ListViewSelectionMode.None;
            if (OrdItemsSortPopup.IsOpen == true) OrdItemsSortPopup.IsOpen = false;
            if (ParastPopup.IsOpen == true) ParastPopup.IsOpen = false;
            if (TropPlirPopup.IsOpen == true) TropPlirPopup.IsOpen = false;
            if (OrdRemarksPopup.IsOpen == true) OrdRemarksPopup.IsOpen = false;

            Button button = (Button)sender;
            var tliAutoNumber = Convert.ToInt32(button.Tag.ToString());
            var itemToDelete = orderitemsList.First(p => p.TliAutoNumber == tliAutoNumber);
            if (itemToDelete != null)
            {
                // The stored line is deleted first; the list entry is removed and the totals
                // refreshed only when the view model returns "ok".
                var deleteResult = orderitemsVM.DeleteOrderItem(itemToDelete);
                if (deleteResult == "ok")
                {
                    orderitemsList.Remove(itemToDelete);
                    OrdItemsListView.ItemsSource = null;
                    OrdItemsListView.ItemsSource = orderitemsList;
                    oicount.Text = orderitemsList.Count.ToString();

                    //oisum
                    oiunitsA.Text = "0"; oiunitsB.Text = "0"; oitotalprice.Text = "0"; oifinalprice.Text = "0";
                    for (int i = 0; i < orderitemsList.Count; i++)
                    {
                        oiunitsA.Text = (Convert.ToDecimal(oiunitsA.Text) + (orderitemsList[i].TliPosotitaA + orderitemsList[i].TliPosotitaFreeA)).ToString("##0.00");
                        oiunitsB.Text = (Convert.ToDecimal(oiunitsB.Text) + (orderitemsList[i].TliPosotitaB + orderitemsList[i].TliPosotitaFreeB)).ToString("##0.00");
                        oitotalprice.Text = (Convert.ToDecimal(oitotalprice.Text) + orderitemsList[i].TliAjia).ToString("##0.00");
                        oifinalprice.Text = (Convert.ToDecimal(oifinalprice.Text) + orderitemsList[i].TliKAjia).ToString("##0.00");
                    }
                }
                else
                {
                    // Any other result string is shown to the user as it stands, and the line
                    // stays in the list.
                    var dialog = new MessageDialog(deleteResult);
                    await dialog.ShowAsync();
                }
            }
            OrdItemsListView.SelectionMode = ListViewSelectionMode.Single;
        }
    }
}
