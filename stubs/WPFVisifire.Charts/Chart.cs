// Stand-in for the chart control of WPFVisifire.Charts, which is not served here. A Chart holds
// its series (and any other element, such as a caption); a DataSeries lists its data points, each
// as a colour swatch and "label: value", instead of drawing the chart.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;

namespace Visifire.Charts
{
    public class Chart : ItemsControl
    {
    }

    public class DataSeries : ItemsControl
    {
        /// <summary>The data point's property named for the label, the value and the swatch brush.</summary>
        public string LabelPath { get; set; }
        public string ValuePath { get; set; }
        public string ColorPath { get; set; }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StackPanel { Orientation = Orientation.Horizontal };
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return false;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var point = (StackPanel)element;
            point.Children.Clear();
            var swatch = new Rectangle { Width = 12, Height = 12, Margin = new Thickness(0, 0, 4, 0) };
            if (!string.IsNullOrEmpty(ColorPath))
            {
                swatch.SetBinding(Shape.FillProperty, new Binding(ColorPath) { Source = item });
            }
            var text = new TextBlock();
            var label = new MultiBinding { StringFormat = "{0}: {1}" };
            label.Bindings.Add(new Binding(LabelPath) { Source = item });
            label.Bindings.Add(new Binding(ValuePath) { Source = item });
            text.SetBinding(TextBlock.TextProperty, label);
            point.Children.Add(swatch);
            point.Children.Add(text);
        }
    }
}
