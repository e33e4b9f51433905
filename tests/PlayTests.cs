/*
 * Exercises the play flow end to end: opening a song from the home list, downloading a track,
 * tapping tiles, earning stars and crowns, the game-over screen with its ads and stored results,
 * replay and return home, custom speed, the start button and a missed tile. Each test opens a Game
 * in a using block and drives it with Do commands such as call, press and wait. It checks scene
 * objects by path, their text and animator triggers, and lines collected in Printed. The helpers
 * start a round, let Autoplay hit tiles for a number of seconds and end the round with a tap
 * beside the next tile.
 */
using System;
using System.IO;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Scene path of the game-over screen, a clone under the play view; tests append child names to
    /// it to reach its labels.
    /// </summary>
    private const string GameOver = "Menu/PlayView(Clone)/GameOver(Clone)";

    /// <summary>A tap on the empty cell beside the next tile, once that tile is on the screen.</summary>
    private static void TapBesideNextTile(Game game)
    {
        // Frames are stepped one at a time until the next tile has come down to y 3 or below, so
        // the tap is made against a tile already on the board.
        while (game.NextTile().transform.position.y > 3)
        {
            Player.Frame();
        }
        Bounds b = game.NextTile().GetComponent<SpriteRenderer>().bounds;
        // Taps one tile width to the side of the tile's centre, toward the middle: for a tile
        // centred at x 1.5 and 1 wide the tap lands at x 0.5, and for one at x -1.5 it lands at
        // -0.5.
        game.TapWorld(b.center.x > 0 ? b.center.x - b.size.x : b.center.x + b.size.x, b.center.y);
    }

    /// <summary>Plays a round in the open play view for a while, ends it with a wrong tap and waits for the game-over screen.</summary>
    private static int PlayRound(Game game, float seconds)
    {
        // The start tap must come first, or Autoplay would have no running round; the tap count it
        // returns is what callers compare with the score labels.
        game.TapStart();
        int taps = game.Autoplay(seconds);
        TapBesideNextTile(game);
        // The one-second wait lets the game-over screen appear before callers read its labels.
        game.Do("wait 1");
        return taps;
    }

    /// <summary>
    /// Index 0 is the first song on the home list, First Snow in these tests.
    /// </summary>
    private static int PlayRoundOfFirstSong(Game game, float seconds)
    {
        game.PlaySong(0);
        return PlayRound(game, seconds);
    }

    [Fact]
    public void ABundledSongLoadsWithTheCircleAndAttachesThePlayView()
    {
        using (var game = new Game())
        {
            // After 0.1 s the circle loader shows the song name; by 0.6 s progress reads 100%, and
            // by 1.1 s the loader and home content are gone and the play view is attached.
            game.Do("call " + Game.Home + "Row0/ItemListPrefab/ButtonWrapper/PlayButton ButtonController.startPlayingSong", "wait 0.1");
            Assert.True(game.Shown("Menu/Canvas/CircleLoading"));
            Assert.Equal("First Snow", game.Text("Menu/Canvas/Loading/SongName"));
            game.Do("wait 0.5");
            Assert.Equal("100%", game.Text("Menu/Canvas/CircleLoading/Center/Progress"));
            game.Do("wait 0.5");
            Assert.False(game.Shown("Menu/Canvas/CircleLoading"));
            Assert.False(game.Shown("Menu/Canvas/Content"));
            Assert.True(game.Shown(Game.Play + "StartButton"));
            Assert.Equal("First Snow", game.Text(Game.Play + "Footer/Title"));
            Assert.Equal("Firstsnow", game.Find("Menu").GetComponent<AudioSource>().clip.name);
            Assert.Equal("background3", game.Find("Menu/PlayView(Clone)/Background").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Contains("analytics: screen PlayScene -- Magic Tiles", game.Printed);
        }
    }

    [Fact]
    public void ADownloadedTrackIsSavedAndStoredAndAMissingOneOffersRetry()
    {
        using (var game = new Game())
        {
            // Row 1 fetches its track, so the loader shows Downloading... with the circle only
            // partly filled after 0.05 s.
            game.Do("call " + Game.Home + "Row1/ItemListPrefab/ButtonWrapper/PlayButton ButtonController.startPlayingSong", "wait 0.05");
            Assert.Equal("Downloading...", game.Text("Menu/Canvas/CircleLoading/Center/Text"));
            Assert.InRange(game.Find("Menu/Canvas/CircleLoading/Circle").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.01f, 0.99f);
            game.Do("wait 1.2");
            // The saved file must be 2.mp3 in the data folder, equal byte for byte to the test
            // media file, and the database entry at index 2 must point at it.
            string saved = Path.Combine(game.Data, "2.mp3");
            Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "media", "Despacito_Remix.mp3")), File.ReadAllBytes(saved));
            Assert.Equal(saved, DatabaseHelper.getInstance().getSongAt(2).pathSoundTrack);
            Assert.True(game.Shown(Game.Play + "StartButton"));
            // A clip length of 114 to 116 seconds checks that the audio source holds the
            // downloaded track.
            Assert.InRange(game.Find("Menu").GetComponent<AudioSource>().clip.length, 114, 116);
        }
        using (var game = new Game())
        {
            // Row 2 has no track to fetch, so the retry button shows; restartDownloading hides it
            // until the next failure 0.1 s later, and stopDownloading closes the loader without
            // attaching a play view.
            game.Do("call " + Game.Home + "Row2/ItemListPrefab/ButtonWrapper/PlayButton ButtonController.startPlayingSong", "wait 0.1");
            Assert.True(game.Shown("Menu/Canvas/CircleLoading/Button"));
            game.Do("call Menu MenuWrapper.restartDownloading");
            Assert.False(game.Shown("Menu/Canvas/CircleLoading/Button"));
            game.Do("wait 0.1");
            Assert.True(game.Shown("Menu/Canvas/CircleLoading/Button"));
            game.Do("call Menu MenuWrapper.stopDownloading");
            Assert.False(game.Shown("Menu/Canvas/CircleLoading"));
            Assert.Null(game.Find("Menu/PlayView(Clone)"));
        }
    }

    [Fact]
    public void TapsScoreAndEarnStarsUntilAWrongTapOrAMissedTileEndsTheRound()
    {
        using (var game = new Game())
        {
            game.PlaySong(0);
            game.TapStart();
            Assert.True(RectangleParent.isGameStart);
            Rectangle first = game.NextTile();
            // One frame of autoplay hits the first tile, which scores 1.
            game.Autoplay(0.05f);
            Assert.True(first.isHit);
            Assert.Equal("1", game.Text(Game.Play + "Score"));
            // At least 109 taps in 40 s reaches the one-star mark that RuleTests sets for this
            // song, so Star2 has been pressed by then.
            Assert.True(game.Autoplay(40) >= 109);
            Assert.Contains("sound: event:/Sound/MainNotes/PassPageOne", game.Printed);
            Assert.Equal("Pressed", game.Trigger(Game.Play + "StarsHighScore/Star2"));
            TapBesideNextTile(game);
            // The wrong tap sets the game-over flag at once, while the screen itself is checked
            // 0.9 s later.
            Assert.True(RectangleParent.isGameOver);
            game.Do("wait 0.9");
            Assert.True(game.Shown(GameOver));
        }
        using (var game = new Game())
        {
            game.PlaySong(0);
            game.TapStart();
            // With no taps for 3 s a tile goes past the bottom, so the round ends with a score of
            // 0.
            game.Do("wait 3");
            Assert.Contains("sound: event:/Sound/MainNotes/gameover", game.Printed);
            Assert.True(RectangleParent.isGameOver);
            Assert.Equal("0", game.Text(GameOver + "/Score"));
        }
    }

    [Fact]
    public void SurvivingTheSongLoopsFasterWithThreeStarsThenCrownsUpToThree()
    {
        using (var game = new Game())
        {
            game.PlaySong(0);
            game.TapStart();
            // 112 s of autoplay plays the song through once; the pitch then reads 1.15 and three
            // stars are shown.
            game.Autoplay(112);
            Assert.False(RectangleParent.isGameOver);
            Assert.Equal(1.15f, game.Find("Menu").GetComponent<AudioSource>().pitch, 3);
            Assert.Equal("Pressed", game.Trigger(Game.Play + "StarsHighScore/Star3"));
            game.Autoplay(98);
            Assert.False(RectangleParent.isGameOver);
            // A second pass of 98 s brings the count to 4 and presses Crown2, with pitch 1.15 ×
            // 1.15, about 1.3225.
            Assert.Equal(4, GameStats.getCurrentPlayingSong().temporaryNumberStarsReach);
            Assert.Equal("Pressed", game.Trigger(Game.Play + "CrownsHighScore/Crown2"));
            Assert.Equal(1.15f * 1.15f, game.Find("Menu").GetComponent<AudioSource>().pitch, 3);
            game.Autoplay(300);
            Assert.False(RectangleParent.isGameOver);
            // 300 more seconds bring the count to 6, which reads as three stars plus three crowns.
            Assert.Equal(6, GameStats.getCurrentPlayingSong().temporaryNumberStarsReach);
        }
    }

    [Fact]
    public void GameOverSavesTheBestAndStarsAddsTotalsAndADiamondAndShowsAnAd()
    {
        using (var game = new Game())
        {
            int taps = PlayRoundOfFirstSong(game, 112);
            Assert.Equal("First Snow", game.Text(GameOver + "/Title"));
            Assert.Equal(taps.ToString(), game.Text(GameOver + "/Score"));
            // Best Score shows 0, the value before this round, while NewBest marks the new one.
            Assert.Equal("Best Score: 0", game.Text(GameOver + "/BestScore"));
            Assert.Equal(taps.ToString(), game.Text(GameOver + "/Points"));
            // The diamonds label reads 16 after this three-star round and 15 after the one-second
            // round below.
            Assert.Equal("16", game.Text(GameOver + "/Diamonds"));
            Assert.True(game.Shown(GameOver + "/NewBest"));
            Assert.Contains("ads: interstitial shown", game.Printed);
            Assert.Contains("analytics: screen GameOverScene -- Magic Tiles", game.Printed);
            game.Do("wait 1");
            Assert.Equal("Pressed", game.Trigger(GameOver + "/Stars/Star3"));
            SongInfo stored = DatabaseHelper.getInstance().getSongAt(1);
            Assert.Equal(taps, stored.bestScore);
            Assert.Equal(3, stored.numberStarsReach);
            // A normal three-star round stores speed 8 × 1.15 = 9.2 and scoreAtSpeed 327, which
            // opens custom speed for this song.
            Assert.Equal(8 * 1.15f, stored.speed, 3);
            Assert.Equal(327, stored.scoreAtSpeed);
        }
        // Set before the Game is built; with it the plain interstitial line is absent and the
        // audience network line appears.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "google");
        using (var game = new Game())
        {
            PlayRoundOfFirstSong(game, 1);
            Assert.DoesNotContain("ads: interstitial shown", game.Printed);
            Assert.Contains("ads: audience network interstitial shown", game.Printed);
            Assert.Equal("15", game.Text(GameOver + "/Diamonds"));
            game.Do("call " + GameOver + " GameOverController.reload");
            // Printed keeps growing across rounds, so only text after this length is searched,
            // proving the replayed round showed the fallback ad again.
            int before = game.Printed.Length;
            PlayRound(game, 1);
            Assert.Contains("ads: audience network interstitial shown", game.Printed.Substring(before));
        }
    }

    [Fact]
    public void ReplayStartsTheSongAgainAndHomeRedrawsThePlayedRow()
    {
        using (var game = new Game())
        {
            int firstTaps = PlayRoundOfFirstSong(game, 1.5f);
            // share logs an Android share sheet with the store link; reload then clears the
            // game-over screen, resets the flag and score to 0, and logs PlayScene again.
            game.Do("call " + GameOver + " GameOverController.share");
            int before = game.Printed.Length;
            game.Do("call " + GameOver + " GameOverController.reload");
            Assert.Contains("analytics: screen PlayScene -- Magic Tiles", game.Printed.Substring(before));
            Assert.Contains("android: share sheet \"Share Via\" android.intent.action.SEND text/plain subject=\"\" text=\"https://play.google.com/store/apps/details?id=piano.tiles.challenge\"", game.Printed);
            Assert.Null(game.Find(GameOver));
            Assert.False(RectangleParent.isGameOver);
            Assert.True(game.Shown(Game.Play + "StartButton"));
            Assert.Equal("0", game.Text(Game.Play + "Score"));

            int taps = PlayRound(game, 3);
            game.Do("call " + GameOver + " GameOverController.backToHome");
            Assert.Null(game.Find("Menu/PlayView(Clone)"));
            Assert.True(game.Shown("Menu/Canvas/Content"));
            // Home row 0 shows the better of the two rounds and the header shows their sum: rounds
            // of 5 and 9 taps give 9 and 14.
            Assert.Equal(Math.Max(firstTaps, taps).ToString(), game.Text(Game.Home + "Row0/ItemListPrefab/Score"));
            Assert.Equal((firstTaps + taps).ToString(), game.Text("Menu/Canvas/Content/Header/Points"));
            Assert.Equal("Pressed", game.Trigger("Menu/Canvas/Content/Tabs/Home"));
        }
    }

    [Fact]
    public void AThreeStarRoundOpensCustomSpeedWhichStartsAtItsSpeedAndScore()
    {
        using (var game = new Game())
        {
            PlayRoundOfFirstSong(game, 112);
            game.Do("call " + GameOver + " GameOverController.backToHome");
            Assert.True(game.Shown(Game.Home + "Row0/ItemListPrefab/ButtonWrapper/PlayButtonCustomSpeed"));
            // After a three-star round row 0 offers the custom speed button and a highlighted
            // third star.
            Assert.Equal("star_highlight", game.Find(Game.Home + "Row0/ItemListPrefab/Stars/Star3").GetComponent<UnityEngine.UI.RawImage>().texture.name);

            // Starting from PlayButtonCustomSpeed through startPlayingAtCustomSpeed opens the
            // round at the stored score 327, with the endless text shown.
            game.PlaySong(0, "startPlayingAtCustomSpeed", "PlayButtonCustomSpeed");
            Assert.Equal("327", game.Text(Game.Play + "Score"));
            Assert.True(game.Shown(Game.Play + "EndlessText"));
            game.TapStart();
            float y = game.NextTile().transform.position.y;
            game.Do("wait 1");
            // In one second the next tile falls 8 × 1.15 = 9.2 units, to two decimals, matching
            // the stored speed.
            Assert.Equal(8 * 1.15f, y - game.NextTile().transform.position.y, 2);
        }
    }

    [Fact]
    public void PressingTheStartButtonStartsTheRoundAndHidesItAfterHalfASecond()
    {
        using (var game = new Game())
        {
            game.PlaySong(0);
            // Pressing starts the round at once, slides the footer out and triggers Pressed; the
            // button stays shown at 0.45 s and is hidden by 0.55 s.
            game.Do("press " + Game.Play + "StartButton");
            Assert.True(RectangleParent.isGameStart);
            Assert.Equal("SlideOut", game.Trigger(Game.Play + "Footer"));
            Assert.Equal("Pressed", game.Trigger(Game.Play + "StartButton"));
            game.Do("wait 0.45");
            Assert.True(game.Shown(Game.Play + "StartButton"));
            game.Do("wait 0.1");
            Assert.False(game.Shown(Game.Play + "StartButton"));
        }
    }

    [Fact]
    public void AnUnhitTileEnteringTheTriggerStopsTheRound()
    {
        using (var game = new Game())
        {
            game.PlaySong(0);
            game.TapStart();
            // Moving the unhit tile to y -10 lets one frame fire its trigger, which stops the
            // round and logs the trigger line checked below.
            game.NextTile().transform.position = new Vector3(0, -10, 0);
            Player.Frame();
            Assert.False(RectangleParent.isGameStart);
            Assert.Contains("on trigger enter 2d 11 False", game.Printed);
        }
    }
}
