// Stand-in for the Windows Phone runtime's System.Windows: the application, its elements and the
// events the app handles. Nothing is drawn; elements keep their children so pages can be read.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Resources;

namespace System.Windows
{
    public class Application
    {
        public Application() { Current = this; }
        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public UIElement RootVisual { get; set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // resourceLocator: "/Assembly;component/Name.xaml", a view built into that assembly.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Xaml.Build(component, Xaml.Read(Assembly.Load(parts[0]), parts[1]));
        }

        // A content file beside the app, or null where there is none.
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var path = Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString);
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path)) : null;
        }

        // The phone's part: an exception escaped the app's code; true when a handler handled it.
        internal bool Handle(Exception e)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(e, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs { }

    public class UIElement { }

    public class FrameworkElement : UIElement
    {
        internal readonly List<FrameworkElement> children = new List<FrameworkElement>();
        public string Name { get; set; }
        public FrameworkElement Parent { get; private set; }
        public object FindName(string name) => Descendants().FirstOrDefault(e => e.Name == name);

        internal void Add(FrameworkElement child) { child.Parent = this; children.Add(child); }
        // Every element below this one, in the view's order.
        internal IEnumerable<FrameworkElement> Descendants() => children.SelectMany(c => c.Descendants().Prepend(c));
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }
    public class Settings { public bool EnableFrameRateCounter { get; set; } }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream) { Stream = stream; }
        public Stream Stream { get; }
    }
}
