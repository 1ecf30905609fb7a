/*
 * Plays a cricket stat-comparison card game against the phone, driven by the Next button. Odd
 * clicks draw two different player names from the list, show the user's card and its stats, and
 * hide the phone's card; even clicks reveal the phone's card and score one category. The 23rd
 * click compares the totals, stores the outcome in App.Result and navigates to MainPage. Turn
 * count, drawn names, stats and scores live in static fields that init resets, while the list of
 * names belongs to the page instance and shrinks as players are drawn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.IO;
using System.Globalization;

namespace CricketStatClash{
    public partial class GamePage : PhoneApplicationPage{
        /// <summary>
        /// Counts Next clicks; its parity decides whether a click draws new cards or reveals the
        /// phone's card.
        /// </summary>
        private static int TURN_PHONE = 0;   
	private static string CURRENT_PLAYER = "";
	private static string CURRENT_PLAYER_PHONE = "";
	private static double PLAYER_MATCHES = 0;
	private static double PLAYER_RUNS = 0;
	private static double PLAYER_AVERAGE = 0;
	private static double PLAYER_STRIKERATE = 0;
	private static double PLAYER_CATCHES = 0;
	private static double PLAYER_PHONE_MATCHES = 0;
	private static double PLAYER_PHONE_RUNS = 0;
        private static double PLAYER_PHONE_AVERAGE = 0;
        private static double PLAYER_PHONE_STRIKERATE = 0;
        private static double PLAYER_PHONE_CATCHES = 0;
	private static int PLAYER_SCORE = 0;
	private static int PLAYER_PHONE_SCORE = 0;
	/// <summary>
	/// Each name also names two resources: NAME.jpg for the picture and NAME.txt for the stats. The
	/// 22 entries are exactly enough for 11 draws of two, which is how many odd turns happen before
	/// the game ends.
	/// </summary>
	private string[] files = {"Andrew Strauss", "Chris Gayle", "Elton Chigumbura", "Graeme Smith", "Hamilton Masakadza", "Hashim Amla","Kevin O'brien", "Kevin Pietersen", "Mahela Jayawardene", "Martin Guptill", "Mike Hussey", "Ross Taylor", "Ryan ten Doeschate", "Shahid Afridi", "Shakib Al Hasan", "Shane Watson", "Shivnaraine Chanderpaul", "Tamim Iqbal", "Upul Tharanga", "Virender Sehwag",  "Younis Khan", "Yuvraj Singh"};
	
	
        public GamePage(){
            InitializeComponent();
	    init();
        }
	/// <summary>
	/// Clears the static state left by an earlier game, since static fields outlive the page
	/// instance.
	/// </summary>
	public void init(){
            TURN_PHONE = 0;
	    CURRENT_PLAYER="";
	    CURRENT_PLAYER_PHONE="";
            PLAYER_MATCHES=0;
	    PLAYER_RUNS=0;
	    PLAYER_AVERAGE=0;
	    PLAYER_STRIKERATE=0;
	    PLAYER_CATCHES=0;
	    PLAYER_PHONE_MATCHES=0;
	    PLAYER_PHONE_RUNS=0;
            PLAYER_PHONE_AVERAGE=0;
            PLAYER_PHONE_STRIKERATE=0;
            PLAYER_PHONE_CATCHES=0;
	    PLAYER_SCORE=0;
	    PLAYER_PHONE_SCORE=0;

        }
        private void next_turn(){
            try{
            Random rnd = new Random();
	    // Picks an index, shifts every later entry one slot left over it and trims the last slot,
	    // so the drawn name can't come up again; e.g. with 22 names and rand 5, entries 6 to 21
	    // move to 5 to 20 and the array shrinks to 21.
	    int rand = rnd.Next()%(files.Length);
	    int j;
	    CURRENT_PLAYER = files[rand];
	    
	   try{
	   for(j=rand;j<files.Length-1;j++){
	       files[j] = files[j+1];
	   }
	   }
	   catch(Exception e){}
	   try{
	       Array.Resize(ref files,files.Length-1);	       
	   }
	   catch(Exception e){}
	   
	   rnd = new Random();
	   // The phone's pick comes from the list that already lacks the user's name, so the two cards
	   // differ.
	   int rand1 = rnd.Next()%(files.Length);
	    
	   CURRENT_PLAYER_PHONE = files[rand1];
	    
	   try{
	       for(j=rand1;j<files.Length-1;j++){
	          files[j] = files[j+1];
	      }
          }
	   catch(Exception e){}
	   try{
               Array.Resize(ref files,files.Length-1);
           }
	   catch(Exception e){}
	   
	   
	    
	    

            }
	    catch(Exception e){
	     Console.WriteLine(e.StackTrace);
            }
        }
        private void Next_Click(object sender, RoutedEventArgs e) {
            TURN_PHONE++;
	    // Odd turns 1, 3, ..., 21 draw all 22 names and turn 22 reveals the last phone card, so
	    // the game ends on the 23rd click.
	    if(TURN_PHONE>22){
               App current = Application.Current as App;
	       if(PLAYER_SCORE > PLAYER_PHONE_SCORE)
		   current.Result="You won!";
	       else if(PLAYER_SCORE < PLAYER_PHONE_SCORE)
		   current.Result="You lost!";
	       else
		   current.Result="Draw!";
	       // MainPage reads Result when it is navigated to, so Result must be set before this
	       // navigation.
	       NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
	    
	    }
	    else if(TURN_PHONE%2==1){
	       next_turn();
               
               Player1.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(CURRENT_PLAYER + ".jpg", UriKind.Relative));
	    
	       Player2.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("unknown.png", UriKind.Relative));
               readstat(0);
	       
	
            }
            else{
               Player2.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(CURRENT_PLAYER_PHONE + ".jpg", UriKind.Relative));
               readstat(1);
            }
	}
	private void readstat(int player){
	  string PLAYER_NAME="";
	  if(player==0)
	     PLAYER_NAME  = CURRENT_PLAYER;
	  else
	     PLAYER_NAME = CURRENT_PLAYER_PHONE;
	  // Reads the player's stat resource into a fixed 64-slot buffer, so a file needs at least 25
	  // lines for lines[24] and at most 63, since the null that ends the loop also takes a slot.
	  StreamReader sr = new StreamReader(App.GetResourceStream(new Uri(PLAYER_NAME+".txt", UriKind.Relative)).Stream);
        
          string[] lines = new string[64];
          int i = 0;
          while ((lines[i] = sr.ReadLine()) != null){
		i++;
	  }
	if(player == 0){
	  PlayerName1.Text = PLAYER_NAME;
          PlayerName2.Text = "";
          // Stats sit at fixed lines: 0 matches, 6 runs, 10 average, 14 strike rate, 24 catches.
          // Each must parse as a double written with a decimal point, whatever the phone's culture.
          Matches1.Content = "Matches: " + lines[0];
	  PLAYER_MATCHES=Double.Parse(lines[0], CultureInfo.InvariantCulture);
	  Matches2.Content = "";
	  Runs1.Content = "Runs: " + lines[6];
	  PLAYER_RUNS=Double.Parse(lines[6], CultureInfo.InvariantCulture);
          Runs2.Content = "";
	  Average1.Content = "Average: " + lines[10];
	  PLAYER_AVERAGE=Double.Parse(lines[10], CultureInfo.InvariantCulture);
          Average2.Content = "";
	  StrikeRate1.Content = "StrikeRate: " + lines[14];
	  PLAYER_STRIKERATE=Double.Parse(lines[14], CultureInfo.InvariantCulture);
          StrikeRate2.Content = "";
	  Catches1.Content = "Catches: " + lines[24];
	  PLAYER_CATCHES=Double.Parse(lines[24], CultureInfo.InvariantCulture);
          Catches2.Content = "";
	  // Matches is preselected; whichever first-player item is selected when the next click
	  // arrives is the category that gets scored.
	  Matches1.IsSelected = true;
        }
        else{
          PlayerName2.Text = PLAYER_NAME;
	  Matches2.Content = "Matches: " + lines[0];
	  PLAYER_PHONE_MATCHES=Double.Parse(lines[0], CultureInfo.InvariantCulture);
	  // Only the selected category is compared: the selection is mirrored onto the phone's item,
	  // the higher value earns its side one point, and equal values give nobody a point. E.g. runs
	  // of 8000 against 7500 add one to PLAYER_SCORE.
	  if(Matches1.IsSelected){
	      Matches2.IsSelected = true;
	      if(PLAYER_MATCHES > PLAYER_PHONE_MATCHES)
	          PLAYER_SCORE++;
	      if(PLAYER_MATCHES < PLAYER_PHONE_MATCHES)
	          PLAYER_PHONE_SCORE++;
	  }
          Runs2.Content = "Runs: " + lines[6];
	  PLAYER_PHONE_RUNS=Double.Parse(lines[6], CultureInfo.InvariantCulture);
	  if(Runs1.IsSelected){
	      Runs2.IsSelected = true;
	      if(PLAYER_RUNS > PLAYER_PHONE_RUNS)
	          PLAYER_SCORE++;
	      if(PLAYER_RUNS < PLAYER_PHONE_RUNS)
	          PLAYER_PHONE_SCORE++;
	  }
          Average2.Content = "Average: " + lines[10];
	  PLAYER_PHONE_AVERAGE=Double.Parse(lines[10], CultureInfo.InvariantCulture);
	  if(Average1.IsSelected){
	      Average2.IsSelected = true;
	      if(PLAYER_AVERAGE > PLAYER_PHONE_AVERAGE)
	          PLAYER_SCORE++;
	      if(PLAYER_AVERAGE < PLAYER_PHONE_AVERAGE)
	          PLAYER_PHONE_SCORE++;
	  }
          StrikeRate2.Content = "StrikeRate: " + lines[14];
	  PLAYER_PHONE_STRIKERATE=Double.Parse(lines[14], CultureInfo.InvariantCulture);
	  if(StrikeRate1.IsSelected){
	      StrikeRate2.IsSelected = true;
	      if(PLAYER_STRIKERATE > PLAYER_PHONE_STRIKERATE)
	          PLAYER_SCORE++;
	      if(PLAYER_STRIKERATE < PLAYER_PHONE_STRIKERATE)
	          PLAYER_PHONE_SCORE++;
	  }
          Catches2.Content = "Catches: " + lines[24];
	  PLAYER_PHONE_CATCHES=Double.Parse(lines[24], CultureInfo.InvariantCulture);
	  if(Catches1.IsSelected){
	      Catches2.IsSelected = true;
	      if(PLAYER_CATCHES > PLAYER_PHONE_CATCHES)
	          PLAYER_SCORE++;
	      if(PLAYER_CATCHES < PLAYER_PHONE_CATCHES)
	          PLAYER_PHONE_SCORE++;
	  }
	  ApplicationTitle.Text = "                         You: "+PLAYER_SCORE+" Phone: "+PLAYER_PHONE_SCORE;
        }
        sr.Close();
	
        }
    }
}
