// Stand-in for Xamarin.Forms.PancakeView: a content view with a border and rounded corners; the
// renderer that would draw them is not part of it.
using System;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public Border Border { get; set; }
        public CornerRadius CornerRadius { get; set; }
    }

    public class Border
    {
        public Color Color { get; set; }
        public int Thickness { get; set; }
    }

    public class BorderMarkup : IMarkupExtension<Border>
    {
        public Color Color { get; set; }
        public int Thickness { get; set; }

        public Border ProvideValue(IServiceProvider serviceProvider)
        {
            return new Border { Color = Color, Thickness = Thickness };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
