// Stand-in for the Windows Phone runtime's frame, pages, navigation and application service,
// and for the finger that taps the screen. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;
        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) { this.frame = frame; }
        public bool Navigate(Uri source) => frame.Navigate(source);
    }

    public class NavigationEventArgs : EventArgs { }
    public class NavigationFailedEventArgs : EventArgs { }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }
        // Runs each time the frame shows the page: when it is opened and when the back key brings it back.
        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        // Opens "/Page.xaml" of the app's assembly as a new instance of the class its x:Class
        // names; a URI with no such view fails and the current page stays.
        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            var view = Xaml.Read(assembly, source.OriginalString.TrimStart('/'));
            if (view == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(view.Attribute(Xaml.X + "Class").Value, true));
            page.NavigationService = new NavigationService(this);
            if (Content is PhoneApplicationPage current) backStack.Push(current);
            Show(page);
            return true;
        }

        // The phone's back key: the page before comes back as it was left; false where there is none.
        internal bool GoBack()
        {
            if (backStack.Count == 0) return false;
            Show(backStack.Pop());
            return true;
        }

        void Show(PhoneApplicationPage page)
        {
            Content = page;
            var e = new NavigationEventArgs();
            Navigated?.Invoke(this, e);
            page.OnNavigatedTo(e);
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }
    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    // App.xaml creates it; the one created last is Current.
    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }
        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        // The phone's part: the app is started and closed.
        internal void Launch() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void Close() => Closing?.Invoke(this, new ClosingEventArgs());
    }
}

namespace Microsoft.Phone
{
    // The phone's part: a finger on the page, for the start and the tests.
    internal static class Finger
    {
        // Taps the button that shows this text; false where the page has none. An exception that
        // escapes the tap goes to Application.UnhandledException and on, unless a handler handles it.
        internal static bool Tap(FrameworkElement page, string text)
        {
            var button = page.Descendants().OfType<Button>().FirstOrDefault(b => Equals(b.Content, text));
            try { button?.OnClick(); }
            catch (Exception e) when (Application.Current.Handle(e)) { }
            return button != null;
        }

        // Picks the list item of this x:Name; false where the page has none.
        internal static bool Pick(FrameworkElement page, string name)
        {
            if (page.FindName(name) is not ListBoxItem item) return false;
            item.IsSelected = true;
            return true;
        }
    }
}
