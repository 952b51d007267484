/*
 * Each test checks one rule or failure branch that the jobs rely on. Most do this by playing
 * commands after Game.Launch. A few set singleton fields directly or call the ad service from
 * outside the game's buttons.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void MissedDropsGoBack()
    {
        Game.Launch();
        Game.Play("click Play; click DragDropLevels/ABC; wait 5.5");
        string home = Game.At("Reals/1");
        // A drop on the wrong shadow sends the picture back to where it started and leaves it
        // draggable.
        Game.Play("drag Reals/1 Shadows/2");
        Assert.Equal(home, Game.At("Reals/1"));
        Assert.True(Game.Get<Collider2D>("Reals/1").enabled);

        // In a draw round, a wrong target puts the point back on its source. The line shrinks to
        // zero length, no glow shows, and the point can still be dragged.
        Game.Play("click Back; click Play; click DrawLineWorld; click DrawLineLevels/ABC; drag Source1/Point1 Target2");
        Assert.Equal(Game.At("Source1"), Game.At("Source1/Point1"));
        var line = Game.Get<LineRenderer>("Source1/Line");
        Assert.Equal(Game.At(line.GetPosition(0)), Game.At(line.GetPosition(1)));
        Assert.False(Game.Shown("Source1/Glow"));
        Assert.True(Game.Get<Collider2D>("Source1/Point1").enabled);
    }

    [Fact]
    public void HoldShorterThanThreeSecondsOpensNothing()
    {
        Game.Launch();
        Game.Play("hold Settings 2.9");
        Assert.Equal("Home HUD", Game.Open);
    }

    [Fact]
    public void HintFollowsTheWorldAndStaysHiddenOnceEveryPairIsDone()
    {
        Game.Launch();
        Game.Play("click Play; click DragDropLevels/NUMBER; wait 5.5");
        Game.DragRound();
        // With every drag pair matched, Help has nothing to point at and shows no hand.
        Game.Play("click Help");
        Assert.False(Game.Shown("Hand"));

        // In the draw round the hint is a line that starts at Source1 and has a length.
        Game.Play("wait 7; click Help; wait 2");
        var line = Game.Get<LineRenderer>("DrawLine/Hand");
        Assert.Equal(Game.At("Source1"), Game.At(line.GetPosition(0)));
        Assert.NotEqual(Game.At(line.GetPosition(0)), Game.At(line.GetPosition(1)));
        Game.DrawRound();
        Game.Play("click Help");
        Assert.False(Game.Shown("Hand"));
    }

    [Fact]
    public void MoreGamesAreFetchedOncePerDayAndCachedAndHiddenWhenUnreachable()
    {
        using (var server = new MoreGamesServer())
        {
            Game.Launch();
            Assert.Contains("gameapi.php", server.Log);
            int logged = server.Log.Length;
            // Keeping the prefs keeps today's KidsDate, so the second launch skips the fetch and
            // builds the two games from the cache.
            Game.Launch(fresh: false);
            Assert.DoesNotContain("gameapi.php", server.Log.Substring(logged));
            Assert.Equal(2, Game.Find("MoreGames/Content").transform.childCount);
        }
        // Day % 28 + 1 always lies in 1 to 28 and never equals today's day (28 gives 1, 31 gives
        // 4), so the launch must fetch. The server is stopped, so the fetch fails.
        Game.Launch(() => PlayerPrefs.SetInt("KidsDate", DateTime.Today.Day % 28 + 1), fresh: false);
        Environment.SetEnvironmentVariable("http_proxy", null);
        Assert.False(Game.Shown("MoreGames"));
    }

    [Fact]
    public void AdClosedOutsideBackOrNextLeavesTheScreen()
    {
        Game.Launch();
        Game.Play("click Play; click DragDropLevels/ABC");
        // An ad closed while a round runs must not change the screen or clear the round.
        VT_GoogleAds.Instance.ShowInterstitial();
        Assert.Equal("Game HUD", Game.Open);
        Assert.True(Game.Shown("Reals/1"));
    }

    [Fact]
    public void BarFillsAQuarterFromTheSecondRoundAndClearsAtZero()
    {
        Game.Launch();
        GameManagerScript gm = GameManagerScript.GM;
        float[] fills = { 0, 0.25f, 0.5f, 0.75f, 1 };
        for (int round = 1; round <= 5; round++)
        {
            // Setting LevelCounter to n redraws the bar at (n - 1) / 4 and fills n hearts.
            gm.LevelCounter++;
            Assert.Equal(fills[round - 1], gm.pb_filler.fillAmount, 3);
            Assert.Equal(round, gm.pb_points.Count(p => p.sprite.name == "HeartFull"));
        }
        gm.LevelCounter = 0;
        Assert.Equal(0, gm.pb_filler.fillAmount);
        Assert.All(gm.pb_points, p => Assert.Equal("HeartEmpty", p.sprite.name));
    }

    [Fact]
    public void CornerMoverTurnsBackWhenItReturns()
    {
        Game.Launch();
        Transform cloud = Game.Find("Cloud").transform;
        // After 3.5 seconds the cloud is half-turned about y (|y| = 1). After 3 more seconds it is
        // back unturned (|w| = 1).
        Game.Play("wait 3.5");
        Assert.Equal(1, Math.Abs(cloud.rotation.y), 3);
        Game.Play("wait 3");
        Assert.Equal(1, Math.Abs(cloud.rotation.w), 3);
    }
}
