#pragma warning disable 1591
// The part of Items that the XAML compiler generates, written by hand because that compiler
// does not run on this build machine. The page's Connect is in Items.Connect.xaml.cs.
namespace SalesOrders.Views
{
    partial class Items
    {
        private global::Windows.UI.Xaml.Controls.Primitives.Popup OrdRemarksPopup;
        private global::Windows.UI.Xaml.Controls.TextBox remarks;
        private global::Windows.UI.Xaml.Controls.TextBlock curdate;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup CategItemsPopup;
        private global::Windows.UI.Xaml.Controls.ListView CategItemsPopupListView;
        private global::Windows.UI.Xaml.Controls.ListView ItemsListView;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup ItemsSortPopup;
        private global::Windows.UI.Xaml.Controls.ListView ItemsSortListView;
        private global::Windows.UI.Xaml.Controls.Grid CategItemsPanel;
        private global::Windows.UI.Xaml.Controls.ListView CategItemsListView;
        private global::Windows.UI.Xaml.Controls.Border SplitterPanel;
        private global::Windows.UI.Xaml.Controls.Button ShowItemCategs;
        private global::Windows.UI.Xaml.Controls.TextBlock icount;
        private global::Windows.UI.Xaml.Controls.TextBlock iunitsA;
        private global::Windows.UI.Xaml.Controls.TextBlock iunitsB;
        private global::Windows.UI.Xaml.Controls.TextBlock itotalprice;
        private global::Windows.UI.Xaml.Controls.TextBlock ifinalprice;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Items.xaml"));
            OrdRemarksPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("OrdRemarksPopup");
            remarks = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("remarks");
            curdate = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("curdate");
            CategItemsPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("CategItemsPopup");
            CategItemsPopupListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("CategItemsPopupListView");
            ItemsListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("ItemsListView");
            ItemsSortPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("ItemsSortPopup");
            ItemsSortListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("ItemsSortListView");
            CategItemsPanel = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("CategItemsPanel");
            CategItemsListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("CategItemsListView");
            SplitterPanel = (global::Windows.UI.Xaml.Controls.Border)this.FindName("SplitterPanel");
            ShowItemCategs = (global::Windows.UI.Xaml.Controls.Button)this.FindName("ShowItemCategs");
            icount = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("icount");
            iunitsA = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("iunitsA");
            iunitsB = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("iunitsB");
            itotalprice = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("itotalprice");
            ifinalprice = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ifinalprice");
        }
    }
}
