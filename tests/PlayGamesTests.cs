/*
 * Google Play Games: sign-in and its saved answers, reports, and the achievement and leaderboard
 * screens.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using VeltaRo;
using Xunit;

/// <summary>
/// Tests the Play Games sign-in flow against the PlayGamesPlatform.Instance fake, whose scores,
/// steps and progress tables record what the game reports. The PLAY_GAMES_ACCOUNT environment
/// variable decides whether a sign-in attempt succeeds. PlayerPrefs keys YESGPGS and NOGPGS hold
/// the remembered outcome that Scenes.Start consults before signing in automatically.
/// </summary>
public class PlayGamesTests : GameTest
{
    [Fact]
    public void SignInSavesSuccessAndPostsTotals()
    {
        // The distance 12345.6f reaches the leaderboard as 12345, so the fraction is dropped
        // rather than rounded up.
        ES2.Save(12345.6f, "distance");
        ES2.Save(900, "income");
        ES2.Save(31, "passenger");
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player@example.com");
        int loggedIn = 0;
        GooglePlayGameServices.OnLoggedIn count = () => loggedIn++;
        GooglePlayGameServices.onLoggedIn += count;
        Scenes.Start();
        // Unsubscribe before asserting so the static event keeps no handler from this test.
        GooglePlayGameServices.onLoggedIn -= count;
        Assert.True(GooglePlayGameServices.LoggedIn);
        Assert.Equal(1, PlayerPrefs.GetInt("YESGPGS"));
        Assert.Equal(12345, PlayGamesPlatform.Instance.scores["YOUR_DISTANCE_LEADERBOARD_ID"]);
        Assert.Equal(900, PlayGamesPlatform.Instance.scores["YOUR_INCOME_LEADERBOARD_ID"]);
        Assert.Equal(31, PlayGamesPlatform.Instance.scores["YOUR_PASSENGER_LEADERBOARD_ID"]);
        // The handler runs exactly once, so a successful start raises onLoggedIn a single time.
        Assert.Equal(1, loggedIn);
        Assert.Contains("Email: player@example.com", Find<GooglePlayGameServices>().debugLabel.text);
    }

    [Fact]
    public void FailedSignInStopsAutomaticSignInUnlessItOnceSucceeded()
    {
        // With no account set, the first start fails and records NOGPGS.
        Scenes.Start();
        Assert.True(PlayerPrefs.HasKey("NOGPGS"));
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player@example.com");
        // NOGPGS now blocks the automatic attempt even though an account is available.
        Scenes.Start();
        Assert.False(GooglePlayGameServices.LoggedIn);
        // An explicit TrySignIn ignores NOGPGS and clears it on success.
        Run("GooglePlayGameServices.TrySignIn");
        Assert.True(GooglePlayGameServices.LoggedIn);
        Assert.False(PlayerPrefs.HasKey("NOGPGS"));
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
        // After one success, a failed attempt leaves the player signed out without setting NOGPGS
        // again.
        Run("GooglePlayGameServices.TrySignIn");
        Assert.False(GooglePlayGameServices.LoggedIn || PlayerPrefs.HasKey("NOGPGS"));
    }

    [Fact]
    public void ReportsAreKeptOnlyWhenSignedIn()
    {
        Scenes.Start();
        GooglePlayGameServices.IncrementAchievement("steps", 2);
        GooglePlayGameServices.UnlockAchievement("unlocked");
        GooglePlayGameServices.ReportScore("board", 50);
        // Reports made while signed out leave the fake's tables empty.
        Assert.Empty(PlayGamesPlatform.Instance.steps);
        Assert.Empty(PlayGamesPlatform.Instance.progress);
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player@example.com");
        Run("GooglePlayGameServices.TrySignIn");
        GooglePlayGameServices.IncrementAchievement("steps", 2);
        GooglePlayGameServices.UnlockAchievement("unlocked");
        GooglePlayGameServices.ReportScore("board", 50);
        Assert.Equal(2, PlayGamesPlatform.Instance.steps["steps"]);
        // Unlocking records full progress, 100.0, instead of a step count.
        Assert.Equal(100.0, PlayGamesPlatform.Instance.progress["unlocked"]);
        Assert.Equal(50, PlayGamesPlatform.Instance.scores["board"]);
    }

    [Fact]
    public void ScreensOpenAfterSigningIn()
    {
        Scenes.Start();
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player@example.com");
        // Opening the screen while signed out signs in first, because the account is available.
        Run("LobbyManager.ShowAchievement");
        Assert.True(GooglePlayGameServices.LoggedIn);
        Assert.Contains("Achievements:", output.ToString());
        Run("LobbyManager.ShowLeaderboard");
        // No distance is saved, so the distance board shows 0.
        Assert.Contains("Leaderboards: YOUR_DISTANCE_LEADERBOARD_ID 0", output.ToString());
    }
}
