using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace CricketStatClash{
    public partial class EndPage : PhoneApplicationPage{
        public EndPage(){
            InitializeComponent();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e){
            base.OnNavigatedTo(e);
            App current = Application.Current as App;
            // Shows the outcome GamePage stored on App, also when the back key brings this page back.
            // This is null if no game has finished.
            ApplicationTitle.Text = current.Result;
        }
        private void EndButton_Click(object sender, RoutedEventArgs e){
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
	}    
    }
}
