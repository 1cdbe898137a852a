#pragma warning disable 1591
// The part of OrderItems that the XAML compiler generates, written by hand because that compiler
// does not run on this build machine. Its Connect is in OrderItems.Connect.xaml.cs.
namespace SalesOrders.Views
{
    partial class OrderItems : global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.TextBlock curdate;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup OrdRemarksPopup;
        private global::Windows.UI.Xaml.Controls.TextBox remarks;
        private global::Windows.UI.Xaml.Controls.Button AddItems;
        private global::Windows.UI.Xaml.Controls.Button Remarks;
        private global::Windows.UI.Xaml.Controls.Button Save;
        private global::Windows.UI.Xaml.Controls.TextBlock textBlock_CustName;
        private global::Windows.UI.Xaml.Controls.TextBlock textBlock_CustAdr;
        private global::Windows.UI.Xaml.Controls.TextBox textBox_crdt;
        private global::Windows.UI.Xaml.Controls.TextBox textBox_ekdt;
        private global::Windows.UI.Xaml.Controls.TextBox textBox_prs;
        private global::Windows.UI.Xaml.Controls.TextBox textBox_tpl;
        private global::Windows.UI.Xaml.Controls.ListView OrdItemsListView;
        private global::Windows.UI.Xaml.Controls.TextBlock oicount;
        private global::Windows.UI.Xaml.Controls.TextBlock oiunitsA;
        private global::Windows.UI.Xaml.Controls.TextBlock oiunitsB;
        private global::Windows.UI.Xaml.Controls.TextBlock oitotalprice;
        private global::Windows.UI.Xaml.Controls.TextBlock oifinalprice;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup OrdItemsSortPopup;
        private global::Windows.UI.Xaml.Controls.ListView OrdItemsSortListView;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup TropPlirPopup;
        private global::Windows.UI.Xaml.Controls.ListView TropPlirListView;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup ParastPopup;
        private global::Windows.UI.Xaml.Controls.ListView ParastListView;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/OrderItems.xaml"));
            curdate = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("curdate");
            OrdRemarksPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("OrdRemarksPopup");
            remarks = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("remarks");
            AddItems = (global::Windows.UI.Xaml.Controls.Button)this.FindName("AddItems");
            Remarks = (global::Windows.UI.Xaml.Controls.Button)this.FindName("Remarks");
            Save = (global::Windows.UI.Xaml.Controls.Button)this.FindName("Save");
            textBlock_CustName = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("textBlock_CustName");
            textBlock_CustAdr = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("textBlock_CustAdr");
            textBox_crdt = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("textBox_crdt");
            textBox_ekdt = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("textBox_ekdt");
            textBox_prs = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("textBox_prs");
            textBox_tpl = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("textBox_tpl");
            OrdItemsListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("OrdItemsListView");
            oicount = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("oicount");
            oiunitsA = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("oiunitsA");
            oiunitsB = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("oiunitsB");
            oitotalprice = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("oitotalprice");
            oifinalprice = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("oifinalprice");
            OrdItemsSortPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("OrdItemsSortPopup");
            OrdItemsSortListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("OrdItemsSortListView");
            TropPlirPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("TropPlirPopup");
            TropPlirListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("TropPlirListView");
            ParastPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("ParastPopup");
            ParastListView = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("ParastListView");
        }
    }
}
