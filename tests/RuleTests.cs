/*
 * Checks song rules and helpers directly, without playing: star counts from a score, keeping the
 * best score and stars, opening custom speed, turning notes into chart text, the built-in charts,
 * the PlayerPrefs totals and profile, and the track controller's timing. FirstSnow takes the first
 * song of getListSong1, the same song the play tests start, and most tests call SongInfo methods
 * on it and compare its fields. Tests that need a scene or saved prefs open a Game in a using
 * block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using Assets.PianoTiles.Scripts.Model;
using UnityEngine;
using Xunit;

public class RuleTests
{
    private static SongInfo FirstSnow()
    {
        return CanvasController.getListSong1()[0];
    }

    [Fact]
    public void StarsComeOneAThirdOfMaxScoreUpToThree()
    {
        SongInfo song = FirstSnow();
        // One star takes 109 points: 108 gives none, 109 gives one, 327 gives three, and higher
        // scores stay at three, so 327 acts as the maximum.
        Assert.Equal(0, song.getNumberStarCollectedBaseCurrentScore(0));
        Assert.Equal(0, song.getNumberStarCollectedBaseCurrentScore(108));
        Assert.Equal(1, song.getNumberStarCollectedBaseCurrentScore(109));
        Assert.Equal(3, song.getNumberStarCollectedBaseCurrentScore(327));
        Assert.Equal(3, song.getNumberStarCollectedBaseCurrentScore(5000));
    }

    [Fact]
    public void BestScoreAndStarsAreKeptOnlyWhenHigher()
    {
        SongInfo song = FirstSnow();
        song.setCurrentScore(50);
        // The first score of 50 becomes the best and returns true; 40 is lower, so it returns
        // false and the best stays 50.
        Assert.True(song.resetBestScoreBaseCurrentScore());
        song.setCurrentScore(40);
        Assert.False(song.resetBestScoreBaseCurrentScore());
        Assert.Equal(50, song.bestScore);

        song.temporaryNumberStarsReach = 2;
        // After two stars are kept, one is not more, so the second swapStars leaves 2, and speed
        // stays -1 below three stars.
        Assert.True(song.isHaveMoreStars());
        song.swapStars();
        song.temporaryNumberStarsReach = 1;
        Assert.False(song.isHaveMoreStars());
        song.swapStars();
        Assert.Equal(2, song.numberStarsReach);
        Assert.Equal(-1, song.speed);
    }

    [Fact]
    public void CustomSpeedOpensOnceAfterANormalThreeStarRound()
    {
        SongInfo song = FirstSnow();
        song.isPlayCustomSpeedMode = true;
        song.temporaryNumberStarsReach = 3;
        // A three-star round in custom speed mode does not set a speed.
        song.swapStars();
        Assert.Equal(-1, song.speed);

        song.isPlayCustomSpeedMode = false;
        song.swapStars();
        // A normal three-star round sets speed to 8 × 1.15 = 9.2 and scoreAtSpeed to 327.
        Assert.Equal(8 * 1.15f, song.speed, 4);
        Assert.Equal(327, song.scoreAtSpeed);
        Assert.Equal(3, song.numberStarsReach);

        // With scoreAtSpeed zeroed, a later four-star swap leaves it at 0 while the kept stars
        // rise to 4, so the speed values are set only once.
        song.scoreAtSpeed = 0;
        song.temporaryNumberStarsReach = 4;
        song.swapStars();
        Assert.Equal(0, song.scoreAtSpeed);
        Assert.Equal(4, song.numberStarsReach);
    }

    [Fact]
    public void NotesBecomeChartTextWithChordsHeldNotesAndSixthRowBreaks()
    {
        // Each string is one step: a comma joins a chord as (d.a), a dash makes a held run d2~e2,
        // every note gets [L], and after six steps a semicolon starts a new group, mirrored by the
        // U line.
        var map = new Dictionary<int, string> { { 3, "D-1" }, { 15, "d" }, { 22, "a" }, { 39, "d2" }, { 41, "e2" } };
        string chart = new NoteInfos().parseToNormalFormat(map, new[] { "3", "15,22", "39-41", "3", "3", "3", "15" });
        Assert.Equal("{\"baseBpm\":116,\"musics\":[{\"id\":1,\"baseBeats\":0.20,\"scores\":["
            + "\"D-1[L],(d.a)[L],(d2~e2)[L],D-1[L],D-1[L],D-1[L];d[L]\",\"U,U,U,U,U,U;U\"]}]}", chart);
    }

    [Fact]
    public void TheBuiltInSongsPrintThreeCharts()
    {
        // parseJson prints through Player.output, so it is swapped for a StringWriter and restored
        // in finally even if parsing throws.
        var output = new StringWriter();
        Player.output = output;
        try
        {
            new NoteInfos().parseJson();
        }
        finally
        {
            Player.output = System.Console.Out;
        }
        // Only lines that start with left and the chart head are kept as charts.
        string[] charts = output.ToString().Split('\n').Where(l => l.StartsWith("left {\"baseBpm\":116")).ToArray();
        Assert.Equal(3, charts.Length);
        Assert.StartsWith("left {\"baseBpm\":116,\"musics\":[{\"id\":1,\"baseBeats\":0.20,\"scores\":[\"", charts[1]);
        // Splitting on "," gives two parts per chart, so each holds exactly two quoted score
        // strings.
        Assert.Equal(new[] { 2, 2, 2 }, charts.Select(c => c.Split("\",\"").Length));
        Assert.Contains("\"e1[L],e1[L],#f1[L],e1[L],b1[L],#C-1[L];(#G-1.#g1)[L],#c[L],", charts[2]);
        Assert.Contains("(#a.#f2.#a2)[L]", charts[0]);
    }

    [Fact]
    public void TotalsAndThePlayerProfileAreKeptInPlayerPrefs()
    {
        using (var game = new Game())
        {
            // A new Game starts with no saved user.
            Assert.Null(GameStats.getUserInfo());
            GameStats.saveUser(new UserInfo("u1", "Ann", "pw", 2, 5, "http://avatar/1"));
            GameStats.updateUserName("Anna");
            GameStats.updateAvatarUrl("http://avatar/2");
            GameStats.setTotalScore(250);
            GameStats.setTotalDiamonds(-5);

            // The values are read back after persistentDataPath points at the game's data folder;
            // diamonds read 10 after setTotalDiamonds(-5).
            Application.persistentDataPath = game.Data;
            UserInfo user = GameStats.getUserInfo();
            Assert.Equal(new object[] { "u1", "Anna", "pw", 2, 5, "http://avatar/2" },
                new object[] { user.userId, user.username, user.password, user.lose, user.win, user.avatarUrl });
            Assert.Equal(250, GameStats.getTotalScore());
            Assert.Equal(10, GameStats.getTotalDiamonds());
        }
    }

    [Fact]
    public void TheTrackPlaysWithTheFramesPausesAndEnds()
    {
        using (var game = new Game())
        {
            GameStats.setCurrentPlayingSong(CanvasController.getListSong1()[0]);
            AudioClipController audio = game.Find("Menu").GetComponent<AudioClipController>();
            AudioSource source = game.Find("Menu").GetComponent<AudioSource>();
            audio.init();
            // init mutes the source; after 1.1 s it is unmuted, not playing and at time 0.
            Assert.True(source.mute);
            game.Do("wait 1.1");
            Assert.False(source.isPlaying);
            Assert.False(source.mute);
            Assert.Equal(0, source.time);

            audio.play();
            game.Do("wait 10");
            audio.pause();
            game.Do("wait 5");
            // Time stops while paused: 10 s of play and 5 s of pause leave it at 10.
            Assert.Equal(10, source.time, 1);
            Assert.False(audio.isEnd());

            audio.resume();
            game.Do("wait 89");
            // After 99 s of play the end is not near, at 108 s isGoingEndSong is true, and at 110
            // s isEnd is true.
            Assert.False(audio.isGoingEndSong());
            game.Do("wait 9");
            Assert.True(audio.isGoingEndSong());
            game.Do("wait 2");
            Assert.True(audio.isEnd());
        }
    }
}
