/*
 * Button subclass with a bindable Image property of type ImageSource, null by default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LMTxxx_WaveformUIP.Control
{
    public class ImageButton  : Button
    {
        public static readonly DependencyProperty ImageProperty;

        static ImageButton()
        {

            ImageProperty = DependencyProperty.Register(
                "Image",
                typeof(ImageSource),
                typeof(ImageButton),
                new PropertyMetadata(null));
            // Makes WPF look up a default style keyed by ImageButton, not Button's, so the
            // template can show Image.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton),
                                                     new FrameworkPropertyMetadata(typeof(ImageButton)));
        }

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
