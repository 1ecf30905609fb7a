using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;


namespace CricketStatClash{
    public partial class MainPage : PhoneApplicationPage{
        public MainPage(){
            InitializeComponent();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e){
            base.OnNavigatedTo(e);
	    App current = Application.Current as App;
	    // Shows the last game's outcome, also when the back key brings this page back. On first
	    // launch Result is still null.
	    ApplicationTitle.Text = current.Result;
        }
        private void Button_Click(object sender, RoutedEventArgs e){
            NavigationService.Navigate(new Uri("/GamePage.xaml", UriKind.Relative));
	}
        
    }
}
