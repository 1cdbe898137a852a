#pragma warning disable 1591
// The part of MainPage that the XAML compiler generates, written by hand because that compiler
// does not run on this build machine.
namespace SalesOrders
{
    partial class MainPage : global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Media.TranslateTransform translate;
        private global::Windows.UI.Xaml.Controls.TextBlock curdate;
        private global::Windows.UI.Xaml.Controls.TextBox userid;
        private global::Windows.UI.Xaml.Controls.PasswordBox password;
        private global::Windows.UI.Xaml.Controls.ProgressRing pring;
        private global::Windows.UI.Xaml.Controls.TextBlock pringmsg;
        private global::Windows.UI.Xaml.Controls.Button Start;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///MainPage.xaml"));
            translate = (global::Windows.UI.Xaml.Media.TranslateTransform)this.FindName("translate");
            curdate = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("curdate");
            userid = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("userid");
            password = (global::Windows.UI.Xaml.Controls.PasswordBox)this.FindName("password");
            pring = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("pring");
            pringmsg = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("pringmsg");
            Start = (global::Windows.UI.Xaml.Controls.Button)this.FindName("Start");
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
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.Exit_Click;
                break;
            case 3:
                ((global::Windows.UI.Xaml.Controls.TextBox)target).TextChanged += this.userid_TextChanged;
                break;
            case 4:
                ((global::Windows.UI.Xaml.Controls.PasswordBox)target).PasswordChanged += this.password_PasswordChanged;
                break;
            case 5:
                ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target).Click += this.Start_Click;
                break;
            }
            this._contentLoaded = true;
        }
    }
}
