using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace SalesOrders.Views
{
    /// <summary>
    /// Shows an order row's Send button only while the order has no office number.
    /// </summary>
    public sealed class UnsentToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return string.IsNullOrEmpty(value as string) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Shows a line's 0 as an empty box, as the pages' handlers write it, and reads an empty box
    /// back as 0; text that is not a number yet leaves the value alone.
    /// </summary>
    public sealed class ZeroAsEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return (decimal)value == 0 ? string.Empty : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            string text = (string)value;
            decimal number;
            if (text == "")
            {
                return 0m;
            }
            return decimal.TryParse(text, out number) ? (object)number : DependencyProperty.UnsetValue;
        }
    }
}
