// Stand-in for the XamlAnimatedGif library (animated GIFs in WPF images); not XamlAnimatedGif.
// The picture is shown still, without animation.
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    public static class AnimationBehavior
    {
        public static void SetSourceUri(Image image, Uri value)
        {
            image.Source = value == null ? null : new BitmapImage(value);
        }
    }
}
