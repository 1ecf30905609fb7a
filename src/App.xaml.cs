/*
 * Sets up the phone application's root frame and debug settings, and holds Result, the one piece
 * of state the pages share: GamePage writes the game's outcome there, and MainPage and EndPage
 * show it when they are navigated to.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace CricketStatClash
{
    public partial class App : Application
    {
        /// <summary>
        /// Set once the frame is built, so a repeated InitializePhoneApplication call returns
        /// without making a second frame.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }
        /// <summary>
        /// Null until GamePage finishes a game; each finished game overwrites it.
        /// </summary>
        private string result;
        public string Result {
          get { return result; }
          set { result = value; }
        }

        public App()
        {
            // Subscribed before InitializeComponent so that failures while the XAML loads also
            // reach the handler.
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            InitializePhoneApplication();
            // Only under a debugger: show the frame-rate counter and keep the phone from locking
            // when idle.
            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }
        private void Application_Launching(object sender, LaunchingEventArgs e) {}
        private void Application_Activated(object sender, ActivatedEventArgs e) {}
        private void Application_Deactivated(object sender, DeactivatedEventArgs e) {}
        private void Application_Closing(object sender, ClosingEventArgs e) {}
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)  Debugger.Break(); 
        }
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached) Debugger.Break();
        }
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized) return;
            // The frame becomes RootVisual only once its first navigation completes; the handler
            // then removes itself, so it runs a single time.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame) RootVisual = RootFrame;
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
