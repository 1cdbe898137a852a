#pragma warning disable 1591
// The part of Orders that the XAML compiler generates, written by hand because that compiler
// does not run on this build machine.
namespace SalesOrders.Views
{
    partial class Orders : global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Media.TranslateTransform translate;
        private global::Windows.UI.Xaml.Controls.TextBlock curdate;
        private global::Windows.UI.Xaml.Controls.Button CustInfo;
        private global::Windows.UI.Xaml.Controls.TextBlock textBlock_CustName;
        private global::Windows.UI.Xaml.Controls.TextBlock textBlock_CustAdr;
        private global::Windows.UI.Xaml.Controls.TextBlock ocount;
        private global::Windows.UI.Xaml.Controls.TextBlock osynolo;
        private global::Windows.UI.Xaml.Controls.TextBlock oscount;
        private global::Windows.UI.Xaml.Controls.TextBlock ossynolo;
        private global::Windows.UI.Xaml.Controls.TextBlock otcount;
        private global::Windows.UI.Xaml.Controls.TextBlock otsynolo;
        private global::Windows.UI.Xaml.Controls.ListView OrdListView;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup OrdSortPopup;
        private global::Windows.UI.Xaml.Controls.ListView OrdSortListView;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup CustInfoPopup;
        private global::Windows.UI.Xaml.Controls.TextBlock CIName;
        private global::Windows.UI.Xaml.Controls.TextBlock CIProf;
        private global::Windows.UI.Xaml.Controls.TextBlock CIAddr;
        private global::Windows.UI.Xaml.Controls.TextBlock CIPhone;
        private global::Windows.UI.Xaml.Controls.TextBlock CIAfm;
        private global::Windows.UI.Xaml.Controls.TextBlock CIDoy;
        private global::Windows.UI.Xaml.Controls.TextBlock CIBal;
        private global::Windows.UI.Xaml.Controls.TextBlock CIDisc;
        private global::Windows.UI.Xaml.Controls.TextBlock CIRem;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Orders.xaml"));
            translate = (global::Windows.UI.Xaml.Media.TranslateTransform)this.FindName("translate");
            curdate = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("curdate");
            CustInfo = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CustInfo");
            textBlock_CustName = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("textBlock_CustName");
            textBlock_CustAdr = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("textBlock_CustAdr");
            ocount = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ocount");
            osynolo = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("osynolo");
            oscount = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("oscount");
            ossynolo = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ossynolo");
            otcount = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("otcount");
            otsynolo = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("otsynolo");
            OrdListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("OrdListView");
            OrdSortPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("OrdSortPopup");
            OrdSortListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("OrdSortListView");
            CustInfoPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("CustInfoPopup");
            CIName = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIName");
            CIProf = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIProf");
            CIAddr = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIAddr");
            CIPhone = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIPhone");
            CIAfm = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIAfm");
            CIDoy = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIDoy");
            CIBal = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIBal");
            CIDisc = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIDisc");
            CIRem = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CIRem");
        }

        public void Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
                ((global::Windows.UI.Xaml.UIElement)target).ManipulationStarted += this.OnManipulationStarted;
                ((global::Windows.UI.Xaml.UIElement)target).ManipulationCompleted += this.OnManipulationCompleted;
                break;
            case 2:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.GoBack_Click;
                break;
            case 3:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.NewOrder_Click;
                break;
            case 4:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.SortOrders_Click;
                break;
            case 5:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustInfo_Click;
                break;
            case 6:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustListClicked;
                break;
            case 7:
                ((global::Windows.UI.Xaml.Controls.ListViewBase)target).ItemClick += this.OrdListView_ItemClick;
                ((global::Windows.UI.Xaml.Controls.Primitives.Selector)target).SelectionChanged += this.OrdListView_SelectionChanged;
                break;
            case 8:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.OrderCopy_Click;
                break;
            case 9:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.OrderSend_Click;
                break;
            case 10:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.OrderDelete_Click;
                break;
            case 11:
                ((global::Windows.UI.Xaml.FrameworkElement)target).Loaded += this.OnOrdersSortPopupLoaded;
                break;
            case 12:
                ((global::Windows.UI.Xaml.Controls.ListViewBase)target).ItemClick += this.OrdSortListView_ItemClick;
                break;
            case 13:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.OrdSortAscClicked;
                break;
            case 14:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.OrdSortDescClicked;
                break;
            case 15:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.OrdSortExitClicked;
                break;
            case 16:
                ((global::Windows.UI.Xaml.FrameworkElement)target).Loaded += this.CustInfoPopupLoaded;
                break;
            case 17:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustInfoExitClicked;
                break;
            }
            this._contentLoaded = true;
        }
    }
}
