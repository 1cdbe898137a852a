/*
 * Wires event handlers to page elements: the XAML loader calls Connect once per marked element,
 * passing a connection id and the element as target. The switch picks the element type and events
 * from the id, casts target directly to that type, and subscribes the page's handlers. The casts
 * are direct, so a target of the wrong type throws InvalidCastException before anything is
 * attached for that id. After the switch, every call sets _contentLoaded to true, even when the id
 * matched no case. Warning 1591, which reports public members without XML comments, is switched
 * off for the file.
 */
#pragma warning disable 1591

namespace SalesOrders.Views
{
    public sealed partial class OrderItems : global::Windows.UI.Xaml.Controls.Page, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        /// <summary>
        /// Connect()
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            // The id alone decides which handlers are attached, so the ids must match the
            // connection ids assigned to the page's markup elements; an id outside 1 to 35 falls
            // through and attaches nothing.
            switch(connectionId)
            {
            // The element gets both manipulation handlers; UWP raises these manipulation events
            // only when the element's ManipulationMode is not None.
            case 1:
                {
                    // Casting to UIElement is enough here because both manipulation events are
                    // declared on UIElement.
                    global::Windows.UI.Xaml.UIElement element1 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element1).ManipulationStarted += this.OnManipulationStarted;
                    ((global::Windows.UI.Xaml.UIElement)element1).ManipulationCompleted += this.OnManipulationCompleted;
                }
                break;
            // Loaded is declared on FrameworkElement, so this target needs the narrower cast;
            // Loaded can be raised again if the element leaves and re-enters the visual tree.
            case 2:
                {
                    global::Windows.UI.Xaml.FrameworkElement element2 = (global::Windows.UI.Xaml.FrameworkElement)target;
                    ((global::Windows.UI.Xaml.FrameworkElement)element2).Loaded += this.OnOrdRemarksPopupLoaded;
                }
                break;
            case 3:
                {
                    // Cases 3 through 8 all cast to ButtonBase and differ only in which Click
                    // handler they attach.
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element3 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element3).Click += this.OrdRemarksExitClicked;
                }
                break;
            // Case 4 subscribes GoBack_Click, case 5 AddItems_Click and case 6 Propose_Click, each
            // to its own button.
            case 4:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element4 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element4).Click += this.GoBack_Click;
                }
                break;
            case 5:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element5 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element5).Click += this.AddItems_Click;
                }
                break;
            case 6:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element6 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element6).Click += this.Propose_Click;
                }
                break;
            // Case 7 subscribes Remarks_Click and case 8 Save_Click.
            case 7:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element7 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element7).Click += this.Remarks_Click;
                }
                break;
            case 8:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element8 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element8).Click += this.Save_Click;
                }
                break;
            // SelectionChanged comes from Selector, so any list or combo control deriving from it
            // is accepted.
            case 9:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.Selector element9 = (global::Windows.UI.Xaml.Controls.Primitives.Selector)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.Selector)element9).SelectionChanged += this.OrdItemsListView_SelectionChanged;
                }
                break;
            // OrdrColorCopy_Click gets its own button; OrdrColorAdd_Click is attached separately
            // under id 35.
            case 10:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element10 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element10).Click += this.OrdrColorCopy_Click;
                }
                break;
            // One text box receives three handlers: TextChanged, KeyDown and LostFocus. The same
            // target is cast three times, first to TextBox and then twice to UIElement. If target
            // is not a TextBox, the first cast throws and neither of the other handlers is
            // attached.
            case 11:
                {
                    global::Windows.UI.Xaml.Controls.TextBox element11 = (global::Windows.UI.Xaml.Controls.TextBox)target;
                    ((global::Windows.UI.Xaml.Controls.TextBox)element11).TextChanged += this.unitprice_TextChanged;
                    // KeyDown and LostFocus are UIElement events, so the wider cast of the same
                    // object is enough for them.
                    global::Windows.UI.Xaml.UIElement element12 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element12).KeyDown += this.unitprice_KeyDown;
                    global::Windows.UI.Xaml.UIElement element13 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element13).LostFocus += this.unitprice_LostFocus;
                }
                break;
            // Case 12 follows the same three-event pattern as case 11, with the unitsA handlers.
            case 12:
                {
                    global::Windows.UI.Xaml.Controls.TextBox element14 = (global::Windows.UI.Xaml.Controls.TextBox)target;
                    ((global::Windows.UI.Xaml.Controls.TextBox)element14).TextChanged += this.unitsA_TextChanged;
                    global::Windows.UI.Xaml.UIElement element15 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element15).KeyDown += this.unitsA_KeyDown;
                    global::Windows.UI.Xaml.UIElement element16 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element16).LostFocus += this.unitsA_LostFocus;
                }
                break;
            // Case 13 repeats the pattern with the unitsB handlers; the A and B fields each keep
            // their own handler set.
            case 13:
                {
                    global::Windows.UI.Xaml.Controls.TextBox element17 = (global::Windows.UI.Xaml.Controls.TextBox)target;
                    ((global::Windows.UI.Xaml.Controls.TextBox)element17).TextChanged += this.unitsB_TextChanged;
                    global::Windows.UI.Xaml.UIElement element18 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element18).KeyDown += this.unitsB_KeyDown;
                    global::Windows.UI.Xaml.UIElement element19 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element19).LostFocus += this.unitsB_LostFocus;
                }
                break;
            // Cases 14 and 15 attach Minus_Click and Plus_Click to two separate buttons.
            case 14:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element20 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element20).Click += this.Minus_Click;
                }
                break;
            case 15:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element21 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element21).Click += this.Plus_Click;
                }
                break;
            // OrderItemDelete_Click is attached to the button with id 16.
            case 16:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element22 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element22).Click += this.OrderItemDelete_Click;
                }
                break;
            // Only LostFocus is attached here, through a UIElement cast, so this element can be
            // any UIElement, not only a TextBox.
            case 17:
                {
                    global::Windows.UI.Xaml.UIElement element23 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element23).LostFocus += this.lineremark_LostFocus;
                }
                break;
            // The qtyfA text box takes the same three events as the unit price field.
            case 18:
                {
                    global::Windows.UI.Xaml.Controls.TextBox element24 = (global::Windows.UI.Xaml.Controls.TextBox)target;
                    ((global::Windows.UI.Xaml.Controls.TextBox)element24).TextChanged += this.qtyfA_TextChanged;
                    global::Windows.UI.Xaml.UIElement element25 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element25).KeyDown += this.qtyfA_KeyDown;
                    global::Windows.UI.Xaml.UIElement element26 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element26).LostFocus += this.qtyfA_LostFocus;
                }
                break;
            // The qtyfB field mirrors qtyfA with its own three handlers.
            case 19:
                {
                    global::Windows.UI.Xaml.Controls.TextBox element27 = (global::Windows.UI.Xaml.Controls.TextBox)target;
                    ((global::Windows.UI.Xaml.Controls.TextBox)element27).TextChanged += this.qtyfB_TextChanged;
                    global::Windows.UI.Xaml.UIElement element28 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element28).KeyDown += this.qtyfB_KeyDown;
                    global::Windows.UI.Xaml.UIElement element29 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element29).LostFocus += this.qtyfB_LostFocus;
                }
                break;
            // The discA field is wired the same way: TextChanged, KeyDown and LostFocus.
            case 20:
                {
                    global::Windows.UI.Xaml.Controls.TextBox element30 = (global::Windows.UI.Xaml.Controls.TextBox)target;
                    ((global::Windows.UI.Xaml.Controls.TextBox)element30).TextChanged += this.discA_TextChanged;
                    global::Windows.UI.Xaml.UIElement element31 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element31).KeyDown += this.discA_KeyDown;
                    global::Windows.UI.Xaml.UIElement element32 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element32).LostFocus += this.discA_LostFocus;
                }
                break;
            // Case 21 does the same for discB, which completes the A and B pairs for units, qtyf
            // and disc.
            case 21:
                {
                    global::Windows.UI.Xaml.Controls.TextBox element33 = (global::Windows.UI.Xaml.Controls.TextBox)target;
                    ((global::Windows.UI.Xaml.Controls.TextBox)element33).TextChanged += this.discB_TextChanged;
                    global::Windows.UI.Xaml.UIElement element34 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element34).KeyDown += this.discB_KeyDown;
                    global::Windows.UI.Xaml.UIElement element35 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element35).LostFocus += this.discB_LostFocus;
                }
                break;
            // SortOrdItemList_Click is attached to the button with id 22.
            case 22:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element36 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element36).Click += this.SortOrdItemList_Click;
                }
                break;
            // OnOrderItemsSortPopupLoaded runs when this element is loaded; cases 25 to 28 wire
            // the controls that work with it.
            case 23:
                {
                    global::Windows.UI.Xaml.FrameworkElement element37 = (global::Windows.UI.Xaml.FrameworkElement)target;
                    ((global::Windows.UI.Xaml.FrameworkElement)element37).Loaded += this.OnOrderItemsSortPopupLoaded;
                }
                break;
            // Holding is raised for touch and pen press-and-hold; UWP does not raise it for mouse
            // input by default.
            case 24:
                {
                    global::Windows.UI.Xaml.UIElement element38 = (global::Windows.UI.Xaml.UIElement)target;
                    ((global::Windows.UI.Xaml.UIElement)element38).Holding += this.ShowBalances_Holding;
                }
                break;
            // ItemClick is raised only while the list view's IsItemClickEnabled is true, so this
            // handler stays silent unless the markup sets that property.
            case 25:
                {
                    global::Windows.UI.Xaml.Controls.ListViewBase element39 = (global::Windows.UI.Xaml.Controls.ListViewBase)target;
                    ((global::Windows.UI.Xaml.Controls.ListViewBase)element39).ItemClick += this.OrdItemsSortListView_ItemClick;
                }
                break;
            // The ascending, descending and exit buttons, ids 26 to 28, each get their own Click
            // handler.
            case 26:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element40 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element40).Click += this.OrdItemsSortAscClicked;
                }
                break;
            case 27:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element41 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element41).Click += this.OrdItemsSortDescClicked;
                }
                break;
            case 28:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element42 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element42).Click += this.OrdItemsSortExitClicked;
                }
                break;
            // Cases 29 and 30 attach Loaded handlers to two elements, one for Parast and one for
            // TropPlir.
            case 29:
                {
                    global::Windows.UI.Xaml.FrameworkElement element43 = (global::Windows.UI.Xaml.FrameworkElement)target;
                    ((global::Windows.UI.Xaml.FrameworkElement)element43).Loaded += this.OnParastPopupLoaded;
                }
                break;
            case 30:
                {
                    global::Windows.UI.Xaml.FrameworkElement element44 = (global::Windows.UI.Xaml.FrameworkElement)target;
                    ((global::Windows.UI.Xaml.FrameworkElement)element44).Loaded += this.OnTropPlirPopupLoaded;
                }
                break;
            // TropPlirListView_ItemClick depends on IsItemClickEnabled in the same way as the list
            // view under id 25.
            case 31:
                {
                    global::Windows.UI.Xaml.Controls.ListViewBase element45 = (global::Windows.UI.Xaml.Controls.ListViewBase)target;
                    ((global::Windows.UI.Xaml.Controls.ListViewBase)element45).ItemClick += this.TropPlirListView_ItemClick;
                }
                break;
            // TropPlirExitClicked is attached to the button with id 32.
            case 32:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element46 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element46).Click += this.TropPlirExitClicked;
                }
                break;
            // The Parast list view and its exit button, ids 33 and 34, follow the same pattern as
            // the TropPlir pair.
            case 33:
                {
                    global::Windows.UI.Xaml.Controls.ListViewBase element47 = (global::Windows.UI.Xaml.Controls.ListViewBase)target;
                    ((global::Windows.UI.Xaml.Controls.ListViewBase)element47).ItemClick += this.ParastListView_ItemClick;
                }
                break;
            case 34:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element48 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element48).Click += this.ParastExitClicked;
                }
                break;
            // Id 35 is the last case, and it attaches OrdrColorAdd_Click to a button.
            case 35:
                {
                    global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element49 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                    ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element49).Click += this.OrdrColorAdd_Click;
                }
                break;
            }
            // The flag is set after the switch on every call, so it becomes true on the first
            // call, whichever id that call carried. Each call also adds subscriptions with +=, so
            // connecting the same target twice would attach its handlers twice.
            this._contentLoaded = true;
        }
    }
}
