#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using SalesOrders.Models;
using Windows.UI.Popups;
using Windows.UI.Xaml;

namespace SalesOrders.Views
{
    public sealed partial class OrderItems : global::Windows.UI.Xaml.Controls.Page, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private async void Button_Tapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            // Here the code checks the editor to find if the order has been saved
            // To do this it first reads the stored order and its order items
            // Here we check all the fields for changes, both in the order and in the items
            // When we find something different we set the variable "ord_needs_save" to true
            // If the order is ok we search through the order items and stop at the first changed item
            // After this search, we verdict if the order needs save or not

            if (OrdItemsSortPopup.IsOpen == true) OrdItemsSortPopup.IsOpen = false;
            // All popups are closed first so that none stays open over the dialog or after
            // navigating back.
            if (ParastPopup.IsOpen == true) ParastPopup.IsOpen = false;
            if (TropPlirPopup.IsOpen == true) TropPlirPopup.IsOpen = false;
            if (OrdRemarksPopup.IsOpen == true) OrdRemarksPopup.IsOpen = false;

            // Read the stored copy fresh each time so the comparison is made against what is saved
            // now.
            ATHR controlOrder = ordersVM.GetOrderAthr(MyOrder.ThrAutonumber);
            List<ATLI> controlItems = orderitemsVM.GetOrderItemsByOrdAtli(MyOrder.ThrAutonumber).ToList();

            // Reset on every tap so that a result from an earlier tap does not carry over.
            ord_needs_save = false;

            if (orderitemsList.Count > 0)
            {
                // A null stored order means it was never saved. A different line count means lines
                // were added or removed, so the field checks can be skipped.
                if (controlOrder == null || controlItems.Count() != orderitemsList.Count)
                {
                    ord_needs_save = true;
                }
                else
                {
                    // Each check only ever sets the flag to true, so one difference is never
                    // cleared by a later matching field. All order fields are checked before the
                    // lines.
                    if (controlOrder.ThrAutonumber != MyOrder.ThrAutonumber) ord_needs_save = true;
                    if (controlOrder.ThrOrderNo != MyOrder.ThrOrderNo) ord_needs_save = true;
                    if (controlOrder.ThrDate != MyOrder.ThrDate) ord_needs_save = true;
                    if (controlOrder.ThrPrsCode != MyOrder.ThrPrsCode) ord_needs_save = true;
                    if (controlOrder.ThrPrsSeira != MyOrder.ThrPrsSeira) ord_needs_save = true;
                    if (controlOrder.ThrPrsNumber != MyOrder.ThrPrsNumber) ord_needs_save = true;
                    if (controlOrder.ThrTime != MyOrder.ThrTime) ord_needs_save = true;
                    if (controlOrder.ThrCusCode != MyOrder.ThrCusCode) ord_needs_save = true;
                    if (controlOrder.ThrCusTrigCode != MyOrder.ThrCusTrigCode) ord_needs_save = true;
                    if (controlOrder.ThrSynolo != MyOrder.ThrSynolo) ord_needs_save = true;
                    if (controlOrder.ThrEkptosi != MyOrder.ThrEkptosi) ord_needs_save = true;
                    if (controlOrder.ThrKAjia != MyOrder.ThrKAjia) ord_needs_save = true;
                    if (controlOrder.ThrRemark != MyOrder.ThrRemark) ord_needs_save = true;
                    if (controlOrder.ThrCusMetrPist != MyOrder.ThrCusMetrPist) ord_needs_save = true;
                    if (controlOrder.ThrDeliveryDate != MyOrder.ThrDeliveryDate) ord_needs_save = true;
                    if (controlOrder.ThrDromologio != MyOrder.ThrDromologio) ord_needs_save = true;
                    if (controlOrder.ThrIsGot != MyOrder.ThrIsGot) ord_needs_save = true;
                    if (controlOrder.ThrRest != MyOrder.ThrRest) ord_needs_save = true;
                    if (controlOrder.ThrTPl != MyOrder.ThrTPl) ord_needs_save = true;
                    if (controlOrder.ThrFpa != MyOrder.ThrFpa) ord_needs_save = true;

                    if (ord_needs_save == false)
                    {
                        // Lines are compared by position, so both lists must come back in the same
                        // order. Reordering the same lines counts as a change. The counts are
                        // equal here, so indexing orderitemsList by i stays in range.
                        for (int i = 0; i < controlItems.Count; i++)
                        {
                            if (controlItems[i].ThrAutonumber != orderitemsList[i].ThrAutonumber) ord_needs_save = true;
                            if (controlItems[i].TliAutoNumber != orderitemsList[i].TliAutoNumber) ord_needs_save = true;
                            if (controlItems[i].TliOrderNo != orderitemsList[i].TliOrderNo) ord_needs_save = true;
                            if (controlItems[i].TliPrsCode != orderitemsList[i].TliPrsCode) ord_needs_save = true;
                            if (controlItems[i].TliPrsSeira != orderitemsList[i].TliPrsSeira) ord_needs_save = true;
                            if (controlItems[i].TliPrsNumber != orderitemsList[i].TliPrsNumber) ord_needs_save = true;
                            if (controlItems[i].TliIteCode != orderitemsList[i].TliIteCode) ord_needs_save = true;
                            if (controlItems[i].TliPosotitaA != orderitemsList[i].TliPosotitaA) ord_needs_save = true;
                            if (controlItems[i].TliPrice != orderitemsList[i].TliPrice) ord_needs_save = true;
                            if (controlItems[i].TliAjia != orderitemsList[i].TliAjia) ord_needs_save = true;
                            if (controlItems[i].TliEkptosiPerCent != orderitemsList[i].TliEkptosiPerCent) ord_needs_save = true;
                            if (controlItems[i].TliEkptosi != orderitemsList[i].TliEkptosi) ord_needs_save = true;
                            if (controlItems[i].TliKAjia != orderitemsList[i].TliKAjia) ord_needs_save = true;
                            if (controlItems[i].TliPosotitaB != orderitemsList[i].TliPosotitaB) ord_needs_save = true;
                            if (controlItems[i].TliFpa != orderitemsList[i].TliFpa) ord_needs_save = true;
                            if (controlItems[i].TliEkptosi2 != orderitemsList[i].TliEkptosi2) ord_needs_save = true;
                            if (controlItems[i].TliLineRemark != orderitemsList[i].TliLineRemark) ord_needs_save = true;
                            if (controlItems[i].TliPosotitaFreeA != orderitemsList[i].TliPosotitaFreeA) ord_needs_save = true;
                            if (controlItems[i].TliPosotitaFreeB != orderitemsList[i].TliPosotitaFreeB) ord_needs_save = true;
                            // Stop at the first changed line, since one difference is enough to
                            // ask about saving.
                            if (ord_needs_save == true) break;
                        }
                    }
                }
            }
            else if (controlItems.Count != orderitemsList.Count)
            {
                // The editor has no lines but the stored copy still has some, so lines were
                // removed. When both are empty, the order fields are not compared at all, and the
                // page goes back without asking.
                ord_needs_save = true;
            }

            // If the order has NOT been saved and it has NOT been modified from our last "Save" it means we can return back
            if (Save.Visibility == Visibility.Visible && ord_needs_save == true)
            {
                // If the order has NOT been saved and it has been modified from our last "Save" we need to ask to save what we have
                var dialog = new MessageDialog("Η Παραγγελία δεν έχει αποθηκευτεί. Παρακαλώ επιλέξτε:");
                var saveCommand = new UICommand("Αποθήκευση ...");
                var discardCommand = new UICommand("Ακύρωση ...");
                dialog.Commands.Add(saveCommand);
                dialog.Commands.Add(discardCommand);
                // Enter chooses save and Escape chooses discard.
                dialog.DefaultCommandIndex = 0;
                dialog.CancelCommandIndex = 1;
                IUICommand command = await dialog.ShowAsync();
                // The dialog returns the same command object that was added, so a reference
                // comparison picks the choice.
                if (command == saveCommand)
                {
                    // SavePopupButton goes back once the save succeeds; otherwise the page stays open.
                    SavePopupButton(sender, e);
                }
                else
                {
                    // Clear before dropping the reference, so any other holder of the same list
                    // also sees it empty.
                    if (App.itemsListAll != null)
                    {
                        App.itemsListAll.Clear();
                    }
                    App.itemsListAll = null;
                    this.Frame.GoBack();
                }
            }
            else
            {
                // Same cleanup as the discard path, for when there is nothing unsaved to ask
                // about.
                if (App.itemsListAll != null)
                {
                    App.itemsListAll.Clear();
                }
                App.itemsListAll = null;
                this.Frame.GoBack();
            }
        }
    }
}
