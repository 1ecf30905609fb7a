// The phone's part: starts the app as a phone does and prints each page. Each line of standard
// input taps the button that shows that text, picks the list item of that x:Name, or, when it
// begins with "/", opens that page as a deep link would; "Back" presses the phone's back key.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CricketStatClash;
using Microsoft.Phone;
using Microsoft.Phone.Shell;

var app = new App();
var frame = app.RootFrame;
PhoneApplicationService.Current.Launch();
frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
Print();
try
{
    for (string line; (line = Console.ReadLine()) != null; Print())
    {
        var page = (FrameworkElement)frame.Content;
        var done = line.StartsWith("/") ? frame.Navigate(new Uri(line, UriKind.Relative))
            : line == "Back" ? frame.GoBack() : Finger.Tap(page, line) || Finger.Pick(page, line);
        if (!done) Console.WriteLine("Nothing here is named " + line);
    }
}
catch (Exception e)
{
    // Unhandled by the app: the phone ends it.
    Console.Error.WriteLine(e);
    return 1;
}
PhoneApplicationService.Current.Close();
return 0;

void Print()
{
    Console.WriteLine("== " + frame.Content.GetType().Name);
    foreach (var element in ((FrameworkElement)frame.Content).Descendants())
    {
        var shown = element switch
        {
            TextBlock text => text.Text ?? "",
            ListBoxItem item => (item.IsSelected ? "[x] " : "[ ] ") + item.Content,
            Image image => "image: " + (image.Source as BitmapImage)?.UriSource,
            Button button => "button: " + button.Content,
            _ => null
        };
        if (shown != null) Console.WriteLine(shown);
    }
}
