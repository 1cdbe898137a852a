// The part of App that the XAML compiler generates, written by hand because that compiler does
// not run on this build machine.
using System;
using Windows.UI.Xaml;

namespace SalesOrders
{
    partial class App
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("ms-appx:///App.xaml"));
        }

        static void Main(string[] args)
        {
            Application.Start(p => new App());
        }
    }
}
