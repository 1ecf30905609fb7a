using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CricketStatClash;
using Microsoft.Phone;
using Xunit;
using static AppTests;

public class GameTests
{
    static readonly string[] Stats = { "Matches", "Runs", "Average", "StrikeRate", "Catches" };

    // The five figures of a player's shipped file, in the order of Stats.
    static string[] Figures(string name)
    {
        var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, name + ".txt"));
        return new[] { lines[0], lines[6], lines[10], lines[14], lines[24] };
    }

    static ListBoxItem Item(App app, string name) => (ListBoxItem)Page(app).FindName(name);
    static string[] Shown(App app, string side) => Stats.Select(s => (string)Item(app, s + side).Content).ToArray();
    static string[] Labelled(string[] figures) => Stats.Select((s, i) => s + ": " + figures[i]).ToArray();
    static string Picture(App app, string player) => ((BitmapImage)((Image)Page(app).FindName(player)).Source).UriSource.OriginalString;
    static string Title(App app) => Text(app, "ApplicationTitle").Trim();

    static App StartGame()
    {
        var app = Launch();
        Finger.Tap(Page(app), "Start");
        return app;
    }

    // The odd tap: shows the user's dealt card from its files with Matches picked, and hides the phone's.
    static string Deal(App app)
    {
        Assert.True(Finger.Tap(Page(app), "Next"));
        var name = Text(app, "PlayerName1");
        Assert.Equal(name + ".jpg", Picture(app, "Player1"));
        Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, name + ".jpg")));
        Assert.Equal(Labelled(Figures(name)), Shown(app, "1"));
        Assert.True(Item(app, "Matches1").IsSelected);
        Assert.Equal("unknown.png", Picture(app, "Player2"));
        Assert.Equal("", Text(app, "PlayerName2"));
        Assert.All(Shown(app, "2"), Assert.Empty);
        return name;
    }

    // Picks the stat and taps Next: the phone's card shows with the same stat marked. Returns whom
    // the files say the stat scores for: 1 the user, -1 the phone, 0 neither.
    static int Reveal(App app, string you, string stat)
    {
        Assert.True(Finger.Pick(Page(app), stat + "1"));
        Assert.True(Finger.Tap(Page(app), "Next"));
        var phone = Text(app, "PlayerName2");
        Assert.Equal(phone + ".jpg", Picture(app, "Player2"));
        Assert.Equal(Labelled(Figures(phone)), Shown(app, "2"));
        Assert.Equal(Stats.Select(s => s == stat), Stats.Select(s => Item(app, s + "2").IsSelected));
        var i = Array.IndexOf(Stats, stat);
        return Math.Sign(double.Parse(Figures(you)[i], CultureInfo.InvariantCulture).CompareTo(double.Parse(Figures(phone)[i], CultureInfo.InvariantCulture)));
    }

    static string Score(int you, int phone) => "You: " + you + " Phone: " + phone;

    [Fact]
    public void NextDealsAndShowsOnlyYourCard() => Deal(StartGame());

    [Fact]
    public void NextAgainRevealsThePhonesCardAndTheHigherFigureScores()
    {
        var app = StartGame();
        var won = Reveal(app, Deal(app), "Runs");
        Assert.Equal(Score(won > 0 ? 1 : 0, won < 0 ? 1 : 0), Title(app));
    }

    // The files' figures use a decimal point, also on a phone whose regional settings use a comma.
    [Fact]
    public void FiguresReadTheSameWhereTheDecimalSeparatorIsAComma()
    {
        var culture = CultureInfo.CurrentCulture;
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = " ";
        CultureInfo.CurrentCulture = comma;
        try { NextAgainRevealsThePhonesCardAndTheHigherFigureScores(); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void EqualFiguresScoreForNeither()
    {
        var app = StartGame();
        typeof(GamePage).GetField("files", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Page(app), new[] { "Chris Gayle", "Chris Gayle" });
        Assert.Equal(0, Reveal(app, Deal(app), "Catches"));
        Assert.Equal(Score(0, 0), Title(app));
    }

    [Fact]
    public void ElevenRoundsDealEachPlayerOnceThenMainPageShowsTheResult()
    {
        var app = StartGame();
        int you = 0, phone = 0;
        var dealt = new List<string>();
        for (var round = 0; round < 11; round++)
        {
            var name = Deal(app);
            // Each round picks another stat than the last: the last must not stay picked and score.
            var won = Reveal(app, name, Stats[(round + 1) % Stats.Length]);
            you += won > 0 ? 1 : 0;
            phone += won < 0 ? 1 : 0;
            Assert.Equal(Score(you, phone), Title(app));
            dealt.AddRange(new[] { name, Text(app, "PlayerName2") });
        }
        Assert.True(Finger.Tap(Page(app), "Next"));
        var names = Directory.GetFiles(AppContext.BaseDirectory, "*.txt").Select(Path.GetFileNameWithoutExtension);
        Assert.Equal(names.OrderBy(n => n), dealt.OrderBy(n => n));
        var result = you > phone ? "You won!" : you < phone ? "You lost!" : "Draw!";
        Assert.Equal(result, app.Result);
        Assert.IsType<MainPage>(app.RootFrame.Content);
        Assert.Equal(result, Text(app, "ApplicationTitle"));

        // The back key brings back the ended game, then the first MainPage: it shows the result too.
        Assert.True(app.RootFrame.GoBack() && app.RootFrame.GoBack());
        Assert.IsType<MainPage>(app.RootFrame.Content);
        Assert.Equal(result, Text(app, "ApplicationTitle"));

        // Starting again gives a fresh game: its first round scores from zero.
        Finger.Tap(Page(app), "Start");
        var first = Reveal(app, Deal(app), "Average");
        Assert.Equal(Score(first > 0 ? 1 : 0, first < 0 ? 1 : 0), Title(app));
    }
}
