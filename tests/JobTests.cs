/*
 * Each test launches the game through Game.Launch, which wipes PlayerPrefs unless told not to. It
 * then drives the game with the player's text commands through Game.Play and checks the scene by
 * path, by sprite name or by position. Waits in the commands advance the game's own clock, so
 * timings such as the 5.5 seconds before a round can be played are game seconds. The tests share
 * Game's static state and the one PlayerPrefs file, so the assembly runs them one at a time. A few
 * tests reach straight into scene singletons such as GameManagerScript.GM or the ad service.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Bson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job the game offers, played as a player would.</summary>
public class JobTests
{
    [Fact]
    public void StartShowsHomeWithMusicStickersSoundSettingAndAds()
    {
        // These prefs act as an earlier play. Stickers_2 is the third sticker, so only
        // Album/Sticker3 should be white. ONOFFSOUND 0 must bring the volume to 0 even though
        // Launch sets it to 1 first, which proves the start reads the pref.
        Game.Launch(() => { PlayerPrefs.SetInt("Stickers_2", 1); PlayerPrefs.SetFloat("ONOFFSOUND", 0); });
        Assert.Equal("Home HUD", Game.Open);
        Assert.True(Game.Get<AudioSource>("BgMusic").isPlaying);
        Assert.Equal(new[] { false, false, true, false, false, false },
            Enumerable.Range(1, 6).Select(i => Game.Get<Image>("Album/Sticker" + i).color.Equals(Color.white)));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("SoundOff", Game.Get<Image>("Settings/Sound").sprite.name);
        Assert.Contains("ad: initialised", Game.Printed);
    }

    [Fact]
    public void ButtonsMoveBetweenScreens()
    {
        Game.Launch();
        Game.Play("click Play");
        Assert.Equal("Levels HUD", Game.Open);
        // Escape acts as the back button on the level list.
        Game.Play("key Escape");
        Assert.Equal("Home HUD", Game.Open);
        // The settings open only after a 3-second hold; RuleTests checks that 2.9 seconds opens
        // nothing.
        Game.Play("hold Settings 3");
        Assert.Equal("Settings HUD", Game.Open);
        Game.Play("click Settings/Home; click Album");
        // The album opens over Home, so both panels are active, and Open lists them in their order
        // under the canvas.
        Assert.Equal("Home Album HUD", Game.Open);
        Game.Play("click Close");
        Assert.Equal("Home HUD", Game.Open);
    }

    [Fact]
    public void LevelButtonStartsARoundWithThatFoldersPicturesAndSounds()
    {
        Game.Launch();
        Game.Play("click Play; click DrawLineWorld");
        // Choosing the draw-line world hides the drag-drop level list, so its levels can't be
        // clicked.
        Assert.False(Game.Shown("DragDropLevels"));
        Game.Play("click DrawLineLevels/NUMBER");
        Assert.Equal("Game HUD", Game.Open);
        Assert.False(Game.Shown("DragNDrop"));
        // Three distinct pictures come from the four in the NUMBER folder. Each target shows its
        // source's picture, and the source's clip is named after that picture.
        string[] sources = Enumerable.Range(1, 3).Select(i => Game.SpriteOf("Source" + i)).ToArray();
        Assert.Subset(new[] { "1", "2", "3", "4" }.ToHashSet(), sources.ToHashSet());
        Assert.Equal(3, sources.Distinct().Count());
        for (int i = 1; i <= 3; i++)
        {
            Assert.Equal(sources[i - 1], Game.SpriteOf("Target" + i));
            Assert.Equal(sources[i - 1], Game.Get<AudioSource>("Source" + i).clip.name);
        }
    }

    [Fact]
    public void DragRoundPlacesPicturesThenTheTrainLeavesAndTheDrawRoundFollows()
    {
        Game.Launch();
        // Dragging after only 1 second does nothing, because the train has not arrived yet and the
        // pictures aren't placed yet.
        Game.Play("click Play; click DragDropWorld; click DragDropLevels/ABC; wait 1; drag Reals/1 Shadows/1");
        Assert.NotEqual(Game.At("Shadows/1"), Game.At("Reals/1"));
        // After 5.5 seconds in all, the train stands at x = 0 and drops are taken.
        Game.Play("wait 4.5");
        Assert.Equal(0, Game.Find("Train").transform.position.x, 3);
        Assert.Contains("sound smallWin", Game.Play("drag Reals/1 Shadows/1"));
        Assert.Equal(Game.At("Shadows/1"), Game.At("Reals/1"));
        Assert.True(Game.Get<ParticleSystem>("FixPS").isPlaying);
        Assert.Contains("sound levelComplete", Game.Play("drag Reals/2 Shadows/2; drag Reals/3 Shadows/3"));
        // Three seconds after the last pair, the train has gone left past x = -3 and the first
        // heart is full. After 3.5 more seconds, the draw round has replaced the drag round.
        Game.Play("wait 3");
        Assert.True(Game.Find("Train").transform.position.x < -3);
        Assert.Equal("HeartFull", Game.Get<Image>("Point1").sprite.name);
        Game.Play("wait 3.5");
        Assert.True(Game.Shown("DrawLine/Source1"));
        Assert.False(Game.Shown("DragNDrop"));
    }

    [Fact]
    public void DrawRoundJoinsTwinsThenTheDragRoundFollows()
    {
        Game.Launch();
        Game.Play("click Play; click DrawLineWorld; click DrawLineLevels/FOOD; drag Source1/Point1 Target1");
        // The line's end snaps to Target1. The point is then found under Target1 with its collider
        // off, so it can't be dragged again.
        Assert.Equal(Game.At("Target1"), Game.At(Game.Get<LineRenderer>("Source1/Line").GetPosition(1)));
        Assert.False(Game.Get<Collider2D>("Target1/Point1").enabled);
        Assert.Contains("sound levelComplete", Game.Play("drag Source2/Point2 Target2; drag Source3/Point3 Target3"));
        // Four seconds after a draw round, the next drag round is already shown.
        Game.Play("wait 4");
        Assert.Equal("HeartFull", Game.Get<Image>("Point1").sprite.name);
        Assert.True(Game.Shown("DragNDrop/Shadows/1"));
    }

    [Fact]
    public void FiveRoundsOpenTheRewardWhoseGiftUnlocksAStickerAndNextReplays()
    {
        Game.Launch();
        // The drag-drop list is the one shown after Play, so ANIMAL needs no world click.
        Game.Play("click Play; click DragDropLevels/ANIMAL; wait 5.5");
        // Odd rounds are drag rounds and even rounds are draw rounds. A drag round needs 7 seconds
        // and a draw round 9 seconds before the next round can be played.
        for (int round = 1; round <= 4; round++)
        {
            if (round % 2 == 1) Game.DragRound(); else Game.DrawRound();
            Game.Play(round % 2 == 1 ? "wait 7" : "wait 9");
            Assert.Equal("HeartFull", Game.Get<Image>("Point" + round).sprite.name);
        }
        // After four rounds the bar shows (4 - 1) / 4 = 0.75, matching the steps that RuleTests
        // sets directly.
        Assert.Equal(0.75f, Game.Get<Image>("Filler").fillAmount, 3);
        Game.DragRound();
        Game.Play("wait 3.5");
        // The fifth round opens the reward after 3.5 seconds and clears the bar to 0 instead of
        // showing it full.
        Assert.Equal("Game Reward HUD", Game.Open);
        Assert.False(Game.Shown("DragNDrop"));
        Assert.Equal(0, Game.Get<Image>("Filler").fillAmount);
        Assert.Contains("sound giftWin", Game.Play("click Gift; wait 3"));
        // On a fresh install the gift must set exactly one of Stickers_0 to Stickers_5. Index i
        // shows as Album/Sticker(i + 1) and on the reward card.
        int won = Enumerable.Range(0, 6).Single(i => PlayerPrefs.GetInt("Stickers_" + i) == 1);
        Assert.Equal(Color.white, Game.Get<Image>("Album/Sticker" + (won + 1)).color);
        Assert.Equal("Sticker" + (won + 1), Game.Get<Image>("Reward/Sticker").sprite.name);
        // Next shows an interstitial and starts a new round from the same ANIMAL folder.
        Assert.Contains("ad: interstitial shown", Game.Play("click Next"));
        Assert.Equal("Game HUD", Game.Open);
        Assert.Subset(new[] { "Cat", "Dog", "Duck", "Lion" }.ToHashSet(), Enumerable.Range(1, 3).Select(i => Game.SpriteOf("Reals/" + i)).ToHashSet());
    }

    [Fact]
    public void BackShowsAnAdThenClearsTheRoundAndGoesHome()
    {
        Game.Launch();
        Game.Play("click Play; click DragDropLevels/ABC; wait 5.5");
        Game.DragRound();
        // This reaches a draw round with one pair joined, so Back has a used sprite and a full
        // heart to clear.
        Game.Play("wait 7; drag Source1/Point1 Target1");
        string printed = Game.Play("click Back");
        Assert.Contains("ad: interstitial shown", printed);
        // The ad leaves the loading message set while the game returns home.
        Assert.Equal("Loading..", Game.Get<Text>("Message").text);
        Assert.Equal("Home HUD", Game.Open);
        Assert.False(Game.Shown("DrawLine"));
        Assert.Empty(GameDrawScript.current.usedSprites);
        Assert.Equal("HeartEmpty", GameManagerScript.GM.pb_points[0].sprite.name);
    }

    [Fact]
    public void HelpSendsTheHandFromTheFirstUnmatchedPictureAndAnyTapHidesIt()
    {
        Game.Launch();
        Game.Play("click Play; click DragDropLevels/ABC; wait 5.5");
        // The hint hand shows on its own when a round starts, and a tap anywhere, even on a
        // shadow, hides it.
        Assert.True(Game.Shown("Hand"));
        Game.Play("click Shadows/3");
        Assert.False(Game.Shown("Hand"));
        Game.Play("drag Reals/1 Shadows/1; click Help; wait 2");
        // With pair 1 matched, Help picks Reals/2, the first unmatched picture, and the hand
        // carries a clone of it. After 2 seconds the hand is more than 0.5 units from both that
        // picture and its shadow.
        Assert.Equal(Game.SpriteOf("Reals/2"), Game.SpriteOf("Hand/Copy/2(Clone)"));
        Vector3 hand = Game.Find("Hand").transform.position, from = Game.Find("Reals/2").transform.position;
        Assert.True(Vector3.Distance(hand, from) > 0.5f && Vector3.Distance(hand, Game.Find("Shadows/2").transform.position) > 0.5f);
        Game.Play("click Help; click Shadows/3");
        Assert.False(Game.Shown("Hand"));
    }

    [Fact]
    public void SoundButtonTogglesAllSoundAndKeepsTheChoice()
    {
        Game.Launch();
        Game.Play("hold Settings 3");
        // Turning the sound off plays no click sound; turning it back on plays "sound button".
        Assert.DoesNotContain("sound", Game.Play("click Sound"));
        // The default of 1 makes sure the 0 was written by the click and is not just a missing
        // key.
        Assert.Equal(0, PlayerPrefs.GetFloat("ONOFFSOUND", 1));
        Assert.Equal("SoundOff", Game.Get<Image>("Sound").sprite.name);
        Assert.Contains("sound button", Game.Play("click Sound"));
        Assert.Equal(1, PlayerPrefs.GetFloat("ONOFFSOUND"));
        Assert.Equal("SoundOn", Game.Get<Image>("Sound").sprite.name);
    }

    [Fact]
    public void LevelListScrollsByStepsAndDisablesTheButtonAtEachEnd()
    {
        Game.Launch();
        Game.Play("click Play");
        Assert.False(Game.Get<Button>("Left").interactable);
        Game.Play("click Right; click Right");
        // Two steps from 0 reach 0.8, so a step is 0.4. The third step would give 1.2, which the
        // scrollbar clamps to 1, and that end disables Right.
        Assert.Equal(0.8f, Game.Get<Scrollbar>("Scrollbar").value, 3);
        Assert.True(Game.Get<Button>("Left").interactable && Game.Get<Button>("Right").interactable);
        Game.Play("click Right");
        Assert.False(Game.Get<Button>("Right").interactable);
        // Three steps left go 1, 0.6, 0.2, then -0.2, which is clamped to 0.
        Game.Play("click Left; click Left; click Left");
        Assert.Equal(0, Game.Get<Scrollbar>("Scrollbar").value);
        Assert.False(Game.Get<Button>("Left").interactable);
        Assert.True(Game.Get<Button>("Right").interactable);
    }

    [Fact]
    public void MoreGamesListsTheOtherGamesFromTheServer()
    {
        // The game fetches the list during launch only. After Dispose, http_proxy points at a
        // closed port, so it is cleared to keep later requests off it.
        using (new MoreGamesServer()) Game.Launch();
        Environment.SetEnvironmentVariable("http_proxy", null);
        Assert.Equal(new[] { "Counting Train", "Colour Puzzle" }, Game.Find("MoreGames/Content").transform.Cast<Transform>().Select(t => t.name));
        // The picture is named after the file in its download address, as the WWW stub names
        // textures by URL path.
        Assert.Equal("two", Game.Get<Image>("Colour Puzzle").sprite.name);
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.example.colours", Game.Play("click Colour Puzzle"));
        // KidsDate holds today's day of the month, marking today's fetch as done.
        Assert.Equal(DateTime.Today.Day, PlayerPrefs.GetInt("KidsDate"));
        // The fetched list is cached as JSON in prefs, holding items numbered 0 and 1.
        Assert.Equal(new[] { 0, 1 }, Prefs.LoadJson<StaticDetails[]>("MoreGameListStatic").Select(d => d.No));
    }

    [Fact]
    public void RateOpensTheStoreAndQuitQuits()
    {
        Game.Launch();
        Game.Play("hold Settings 3");
        Assert.Contains("url https://play.google.com/store/apps/details?id=", Game.Play("click Rate"));
        Assert.Contains("quit", Game.Play("click Quit"));
    }

    [Fact]
    public void AdsScreenButtonsReachTheAdService()
    {
        // The ad demo scene replaces the game; each button's call shows up as an "ad: ..." line.
        Game.Launch(scene: AdsDemoScene.Build());
        string printed = Game.Play("click RequestBanner; click HideBanner; click RequestInterstitial; click ShowInterstitial; "
            + "click RequestNative; click HideNative; click RequestRewarded; click ShowRewarded");
        foreach (string line in new[] { "banner loaded", "banner hidden", "interstitial shown", "native loaded", "native destroyed", "rewarded video shown" })
            Assert.Contains("ad: " + line, printed);
    }

    [Fact]
    public void NotchedScreenMovesTheTopBarOnlyAtItsSize()
    {
        try
        {
            // At 1125 × 2436 the top bar moves down by 132. The finally restores 1080 × 1920 so a
            // failed assert can't change the screen for later tests.
            Screen.SetResolution(1125, 2436, true);
            Game.Launch();
            Assert.Equal(-132, Game.Get<RectTransform>("TopBar").anchoredPosition.y);
        }
        finally
        {
            Screen.SetResolution(1080, 1920, true);
        }
        Game.Launch();
        Assert.Equal(0, Game.Get<RectTransform>("TopBar").anchoredPosition.y);
    }

    [Fact]
    public void DelayedCallsRunOnceTheDelayHasPassed()
    {
        Game.Launch(scene: new GameObject("Empty"));
        int calls = 0;
        Dispatcher.InvokeExtended(() => calls++, 1f);
        new GameObject("Mono").AddComponent<VTMono>().InvokeExtended(() => calls += 10, 0.5f);
        // After 0.4 seconds neither delay has passed. At 0.6 seconds the 0.5-second call adds 10,
        // and at 1.1 seconds the 1-second call adds 1, giving 11.
        Player.Wait(0.4f);
        Assert.Equal(0, calls);
        Player.Wait(0.2f);
        Assert.Equal(10, calls);
        Player.Wait(0.5f);
        Assert.Equal(11, calls);
    }

    [Fact]
    public void TransformHelpers()
    {
        Game.Launch(scene: new GameObject("Root"));
        Transform root = Game.Find("Root").transform;
        new GameObject("A").transform.SetParent(root);
        new GameObject("B").transform.SetParent(root);
        Assert.Equal(new[] { "A", "B" }, root.GetallChilds().Select(t => t.name));
        root.localPosition = new Vector3(1, 2);
        root.localScale = new Vector3(2, 2, 2);
        root.rotation = Quaternion.AngleAxis(90, Vector3.up);
        root.ResetPosition();
        root.ResetScale();
        root.ResetRotation();
        Assert.Equal(Vector3.zero, root.localPosition);
        Assert.Equal(Vector3.one, root.localScale);
        Assert.Equal(1, root.rotation.w);
        // Children are destroyed only when the game clock moves on, so both are still there
        // straight after the call.
        root.ClearallChilds();
        Assert.Equal(2, root.childCount);
        Player.Wait(0.1f);
        Assert.Equal(0, root.childCount);
        // isBetween accepts its bounds in either order, with the lower bound inside the range and
        // the upper outside. So 5 lies in [5, 10) but 10 does not, and 4 lies in [4, 5) but 3 does
        // not.
        Assert.True(5.isBetween(10, 5) && !10.isBetween(10, 5) && 4.isBetween(4, 5) && !3.isBetween(4, 5));
    }

    [Fact]
    public void BsonObjectIdKeepsTwelveBytesOnly()
    {
        Assert.Equal(12, new BsonObjectId(new byte[12]).Value.Length);
        Assert.Throws<ArgumentNullException>(() => new BsonObjectId(null));
        // Assert.Throws needs the exact type, so other lengths must throw a plain Exception, not a
        // subclass.
        Assert.Throws<Exception>(() => new BsonObjectId(new byte[11]));
        Assert.Throws<Exception>(() => new BsonObjectId(new byte[13]));
    }
}
