// Stand-in for the Windows Phone runtime's controls and images: they hold what the app sets on
// them and draw nothing.
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Grid : FrameworkElement { }
    public class StackPanel : FrameworkElement { }
    public class ListBox : FrameworkElement { }
    public class TextBlock : FrameworkElement { public string Text { get; set; } }
    public class Image : FrameworkElement { public ImageSource Source { get; set; } }
    public class ContentControl : FrameworkElement { public object Content { get; set; } }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;
        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    // The items of one ListBox hold one selection: selecting one clears the others.
    public class ListBoxItem : ContentControl
    {
        bool selected;
        public bool IsSelected
        {
            get => selected;
            set
            {
                if (value && Parent != null)
                    foreach (var item in Parent.children.OfType<ListBoxItem>()) item.selected = false;
                selected = value;
            }
        }
    }
}

namespace System.Windows.Media
{
    public class ImageSource { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
    }
}
