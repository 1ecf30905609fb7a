/*
 * Drives the app through the stub frame and finger the way the phone would. Launch builds App and
 * opens MainPage, but never raises the service's Launching event. Page and Text then read whatever
 * page the frame currently shows, so a test's assertions follow each navigation.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using CricketStatClash;
using Microsoft.Phone;
using Microsoft.Phone.Shell;
using Xunit;

// App and GamePage keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AppTests
{
    // Starts the app as the phone does: App, then its first page.
    internal static App Launch()
    {
        var app = new App();
        app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        return app;
    }

    internal static FrameworkElement Page(App app) => (FrameworkElement)app.RootFrame.Content;
    /// <summary>
    /// Throws NullReferenceException when the current page has no element of that name.
    /// </summary>
    internal static string Text(App app, string name) => ((TextBlock)Page(app).FindName(name)).Text;

    [Fact]
    public void LaunchShowsMainPageWithNoResultAndJoinsTheLifetimeHandlers()
    {
        var app = Launch();
        Assert.Same(app.RootFrame, app.RootVisual);
        Assert.IsType<MainPage>(app.RootFrame.Content);
        Assert.True(string.IsNullOrEmpty(Text(app, "ApplicationTitle")));
        foreach (var name in new[] { "Launching", "Closing" })
        {
            // Reads the event's private delegate field by its name, so the test checks which
            // handler App joined without raising the event.
            var handler = (Delegate)typeof(PhoneApplicationService).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PhoneApplicationService.Current);
            Assert.Same(app, handler.Target);
            Assert.Equal("Application_" + name, handler.Method.Name);
        }
    }

    [Fact]
    public void UriWithNoPageFailsAndTheCurrentPageStays()
    {
        var app = Launch();
        var page = Page(app);
        var failed = false;
        // Joined after Launch, so only this test's failed navigation can set it.
        app.RootFrame.NavigationFailed += (sender, e) => failed = true;
        Assert.False(app.RootFrame.Navigate(new Uri("/NoSuchPage.xaml", UriKind.Relative)));
        Assert.True(failed);
        Assert.Same(page, Page(app));
    }

    [Fact]
    public void ExceptionEscapingATapReachesUnhandledException()
    {
        var app = Launch();
        Exception seen = null;
        app.UnhandledException += (sender, e) => seen = e.ExceptionObject;
        // Every button gets a throwing handler, so "Start" throws whichever way the page wires it.
        foreach (var button in Page(app).Descendants().OfType<Button>())
            button.Click += (sender, e) => throw new InvalidOperationException("tap");
        // Tap's filter hands the exception to UnhandledException, which records it here, and Tap
        // rethrows it because no handler marked it handled.
        var thrown = Assert.Throws<InvalidOperationException>(() => Finger.Tap(Page(app), "Start"));
        Assert.Same(thrown, seen);
    }

    [Fact]
    public void StartButtonOpensTheGame()
    {
        var app = Launch();
        Assert.True(Finger.Tap(Page(app), "Start"));
        Assert.IsType<GamePage>(app.RootFrame.Content);
        Assert.True(string.IsNullOrEmpty(Text(app, "ApplicationTitle")));
    }

    [Fact]
    public void EndPageByItsUriShowsTheResultAndItsButtonOpensMainPage()
    {
        var app = Launch();
        app.Result = "Draw!";
        Assert.True(app.RootFrame.Navigate(new Uri("/EndPage.xaml", UriKind.Relative)));
        Assert.IsType<EndPage>(app.RootFrame.Content);
        Assert.Equal("Draw!", Text(app, "ApplicationTitle"));
        Assert.True(Finger.Tap(Page(app), "Menu"));
        Assert.IsType<MainPage>(app.RootFrame.Content);

        // A game ends meanwhile; the back key brings the end page back with its outcome.
        app.Result = "You won!";
        // GoBack shows the same EndPage instance again, and its title now reads the new Result, so
        // the page reads Result each time it is shown.
        Assert.True(app.RootFrame.GoBack());
        Assert.Equal("You won!", Text(app, "ApplicationTitle"));
    }
}
