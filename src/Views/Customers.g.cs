#pragma warning disable 1591
// The part of Customers that the XAML compiler generates, written by hand because that compiler
// does not run on this build machine.
namespace SalesOrders.Views
{
    partial class Customers : global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Media.TranslateTransform translate;
        private global::Windows.UI.Xaml.Controls.TextBlock curdate;
        private global::Windows.UI.Xaml.Controls.Button Synchronize;
        private global::Windows.UI.Xaml.Controls.Button CustCats;
        private global::Windows.UI.Xaml.Controls.Button CustDrom;
        private global::Windows.UI.Xaml.Controls.Button CustList;
        private global::Windows.UI.Xaml.Controls.Button OrdList;
        private global::Windows.UI.Xaml.Controls.TextBlock textBlock_Search;
        private global::Windows.UI.Xaml.Controls.SearchBox CustSearch;
        private global::Windows.UI.Xaml.Controls.TextBlock textBlock_Afm;
        private global::Windows.UI.Xaml.Controls.ProgressRing pring;
        private global::Windows.UI.Xaml.Controls.TextBlock pringmsg;
        private global::Windows.UI.Xaml.Controls.ListView CusListView;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup CustCatsPopup;
        private global::Windows.UI.Xaml.Controls.ListView CusCtgListView;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup CustDromPopup;
        private global::Windows.UI.Xaml.Controls.ListView CusDroListView;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Customers.xaml"));
            translate = (global::Windows.UI.Xaml.Media.TranslateTransform)this.FindName("translate");
            curdate = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("curdate");
            Synchronize = (global::Windows.UI.Xaml.Controls.Button)this.FindName("Synchronize");
            CustCats = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CustCats");
            CustDrom = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CustDrom");
            CustList = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CustList");
            OrdList = (global::Windows.UI.Xaml.Controls.Button)this.FindName("OrdList");
            textBlock_Search = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("textBlock_Search");
            CustSearch = (global::Windows.UI.Xaml.Controls.SearchBox)this.FindName("CustSearch");
            textBlock_Afm = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("textBlock_Afm");
            pring = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("pring");
            pringmsg = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("pringmsg");
            CusListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("CusListView");
            CustCatsPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("CustCatsPopup");
            CusCtgListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("CusCtgListView");
            CustDromPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("CustDromPopup");
            CusDroListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("CusDroListView");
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
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.Synchronize_Click;
                break;
            case 4:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustCats_Click;
                break;
            case 5:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustDrom_Click;
                break;
            case 6:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustList_Click;
                break;
            case 7:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.OrdList_Click;
                break;
            case 8:
                ((global::Windows.UI.Xaml.Controls.SearchBox)target).QueryChanged += this.CusSearchBox_QueryChanged;
                break;
            case 9:
                ((global::Windows.UI.Xaml.Controls.ListViewBase)target).ItemClick += this.CusListView_ItemClick;
                ((global::Windows.UI.Xaml.Controls.Primitives.Selector)target).SelectionChanged += this.CusListView_SelectionChanged;
                break;
            case 10:
                ((global::Windows.UI.Xaml.FrameworkElement)target).Loaded += this.OnCustCatsPopupLoaded;
                break;
            case 11:
                ((global::Windows.UI.Xaml.Controls.SearchBox)target).QueryChanged += this.CcuSearchBox_QueryChanged;
                break;
            case 12:
                ((global::Windows.UI.Xaml.Controls.ListViewBase)target).ItemClick += this.CusCtgListView_ItemClick;
                break;
            case 13:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustCatsAllClicked;
                break;
            case 14:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustCatsExitClicked;
                break;
            case 15:
                ((global::Windows.UI.Xaml.FrameworkElement)target).Loaded += this.OnCustDromPopupLoaded;
                break;
            case 16:
                ((global::Windows.UI.Xaml.Controls.SearchBox)target).QueryChanged += this.DroSearchBox_QueryChanged;
                break;
            case 17:
                ((global::Windows.UI.Xaml.Controls.ListViewBase)target).ItemClick += this.CusDroListView_ItemClick;
                break;
            case 18:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustDromAllClicked;
                break;
            case 19:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.CustDromExitClicked;
                break;
            }
            this._contentLoaded = true;
        }
    }
}
