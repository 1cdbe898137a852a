/*
 * Wires the page's event handlers to the elements declared in its XAML markup. The XAML loading
 * code calls Connect once for each numbered element and passes that element as target. Connect
 * casts the target to the type that owns the wanted event and subscribes this page's handler
 * methods to it. The only state it changes is those subscriptions and the _contentLoaded flag,
 * which it sets on every call. The ids here must match the ids in the markup: an unknown id
 * attaches nothing, and an element of the wrong type makes the cast throw.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Markup;

namespace SalesOrders.Views
{
    public sealed partial class Items : Page, IComponentConnector
    {
        /// <summary>
        /// connectionId selects the element, and target must be of the type that the matching case
        /// casts to. Otherwise the cast throws InvalidCastException and none of that element's
        /// handlers are attached. Every subscription uses +=, so a second call with the same id and
        /// element would add the handlers again, and each would then run twice per event.
        /// </summary>
        public void Connect(int connectionId, object target)
        {
            // An id with no case, such as 0 or 39, matches nothing, and the call only sets
            // _contentLoaded.
            switch (connectionId)
            {
                // Manipulation events are defined on UIElement, so only that base type is needed
                // here. The two handlers cover the start and the completion of one manipulation.
                case 1:
                    ((UIElement)target).ManipulationStarted += OnManipulationStarted;
                    ((UIElement)target).ManipulationCompleted += OnManipulationCompleted;
                    break;
                // The Loaded handler is attached while the markup is still being connected, before
                // the element is loaded, so it still gets that element's Loaded event.
                case 2:
                    ((FrameworkElement)target).Loaded += OnOrdRemarksPopupLoaded;
                    break;
                case 3:
                    ((ButtonBase)target).Click += OrdRemarksExitClicked;
                    break;
                case 4:
                    ((ButtonBase)target).Click += GoBack_Click;
                    break;
                case 5:
                    ((ButtonBase)target).Click += ShowItems_Click;
                    break;
                case 6:
                    ((ButtonBase)target).Click += Propose_Click;
                    break;
                case 7:
                    ((ButtonBase)target).Click += Remarks_Click;
                    break;
                case 8:
                    ((ButtonBase)target).Click += Return_Click;
                    break;
                case 9:
                    ((FrameworkElement)target).Loaded += OnCategItemsPopupLoaded;
                    break;
                // The same list gets both ItemClick and SelectionChanged, so one tap on an item
                // can run both handlers. Both casts succeed on a ListView because Selector is a
                // base class of ListViewBase.
                case 10:
                    ((ListViewBase)target).ItemClick += CategItemsPopupListView_ItemClick;
                    ((Selector)target).SelectionChanged += CategItemsPopupListView_SelectionChanged;
                    break;
                case 11:
                    ((SearchBox)target).QueryChanged += CitPopupSearchBox_QueryChanged;
                    break;
                case 12:
                    ((ButtonBase)target).Click += ShowAllCatsP_Click;
                    break;
                case 13:
                    ((ButtonBase)target).Click += CategItemsExitPClicked;
                    break;
                case 14:
                    ((ListViewBase)target).ItemClick += ItemsListView_ItemClick;
                    break;
                // Each numeric TextBox in cases 15 to 17 and 21 to 24 gets the same four events:
                // text changed, key down, got focus and lost focus. The braces scope the local
                // variable, so each case can declare its own box.
                case 15:
                    {
                        var unitPriceBox = (TextBox)target;
                        unitPriceBox.TextChanged += unitprice_TextChanged;
                        unitPriceBox.KeyDown += unitprice_KeyDown;
                        unitPriceBox.GotFocus += unitprice_GotFocus;
                        unitPriceBox.LostFocus += unitprice_LostFocus;
                    }
                    break;
                case 16:
                    {
                        var unitsABox = (TextBox)target;
                        unitsABox.TextChanged += unitsA_TextChanged;
                        unitsABox.KeyDown += unitsA_KeyDown;
                        unitsABox.GotFocus += unitsA_GotFocus;
                        unitsABox.LostFocus += unitsA_LostFocus;
                    }
                    break;
                case 17:
                    {
                        var unitsBBox = (TextBox)target;
                        unitsBBox.TextChanged += unitsB_TextChanged;
                        unitsBBox.KeyDown += unitsB_KeyDown;
                        unitsBBox.GotFocus += unitsB_GotFocus;
                        unitsBBox.LostFocus += unitsB_LostFocus;
                    }
                    break;
                case 18:
                    ((ButtonBase)target).Click += Minus_Click;
                    break;
                case 19:
                    ((ButtonBase)target).Click += Plus_Click;
                    break;
                case 20:
                    ((UIElement)target).LostFocus += lineremark_LostFocus;
                    break;
                case 21:
                    {
                        var qtyfABox = (TextBox)target;
                        qtyfABox.TextChanged += qtyfA_TextChanged;
                        qtyfABox.KeyDown += qtyfA_KeyDown;
                        qtyfABox.GotFocus += qtyfA_GotFocus;
                        qtyfABox.LostFocus += qtyfA_LostFocus;
                    }
                    break;
                case 22:
                    {
                        var qtyfBBox = (TextBox)target;
                        qtyfBBox.TextChanged += qtyfB_TextChanged;
                        qtyfBBox.KeyDown += qtyfB_KeyDown;
                        qtyfBBox.GotFocus += qtyfB_GotFocus;
                        qtyfBBox.LostFocus += qtyfB_LostFocus;
                    }
                    break;
                case 23:
                    {
                        var discABox = (TextBox)target;
                        discABox.TextChanged += discA_TextChanged;
                        discABox.KeyDown += discA_KeyDown;
                        discABox.GotFocus += discA_GotFocus;
                        discABox.LostFocus += discA_LostFocus;
                    }
                    break;
                case 24:
                    {
                        var discBBox = (TextBox)target;
                        discBBox.TextChanged += discB_TextChanged;
                        discBBox.KeyDown += discB_KeyDown;
                        discBBox.GotFocus += discB_GotFocus;
                        discBBox.LostFocus += discB_LostFocus;
                    }
                    break;
                // The item search box gets a double-tap handler as well as query-changed and
                // query-submitted handlers. Those query events belong to SearchBox, so the cast is
                // to SearchBox and not to a base type.
                case 25:
                    {
                        var itemSearchBox = (SearchBox)target;
                        itemSearchBox.DoubleTapped += ItemSearch_DoubleTapped;
                        itemSearchBox.QueryChanged += ItemSearchBox_QueryChanged;
                        itemSearchBox.QuerySubmitted += ItemSearch_QuerySubmitted;
                    }
                    break;
                case 26:
                    ((ButtonBase)target).Click += SortItemList_Click;
                    break;
                case 27:
                    ((ButtonBase)target).Click += ClearSearchBox_Click;
                    break;
                // Holding is the press-and-hold gesture on a UIElement and is separate from Click,
                // so ShowBalances_Holding runs only on a long press.
                case 28:
                    ((UIElement)target).Holding += ShowBalances_Holding;
                    break;
                case 29:
                    ((FrameworkElement)target).Loaded += OnItemsSortPopupLoaded;
                    break;
                case 30:
                    ((ListViewBase)target).ItemClick += ItemsSortListView_ItemClick;
                    break;
                case 31:
                    ((ButtonBase)target).Click += ItemsSortAscClicked;
                    break;
                case 32:
                    ((ButtonBase)target).Click += ItemsSortDescClicked;
                    break;
                case 33:
                    ((ButtonBase)target).Click += ItemsSortExitClicked;
                    break;
                // This case mirrors case 10 for a second category list. Cases 9 to 13 and cases 34
                // to 37 subscribe parallel handler sets, and the handlers in the first set carry
                // Popup or a P suffix in their names.
                case 34:
                    ((ListViewBase)target).ItemClick += CategItemsListView_ItemClick;
                    ((Selector)target).SelectionChanged += CategItemsListView_SelectionChanged;
                    break;
                case 35:
                    ((SearchBox)target).QueryChanged += CitSearchBox_QueryChanged;
                    break;
                case 36:
                    ((ButtonBase)target).Click += ShowAllCats_Click;
                    break;
                case 37:
                    ((ButtonBase)target).Click += CategItemsExitClicked;
                    break;
                case 38:
                    ((ButtonBase)target).Click += ShowItemCategs_Click;
                    break;
            }
            // The flag is set after the switch on every call, including calls whose id matched no
            // case.
            _contentLoaded = true;
        }
    }
}
