/*
 * Drives the menu scene through the host's command interface and checks what it shows, prints and
 * stores. Each test builds a Game on a data folder of its own; game.Do sends commands such as
 * "call <path> <Component.method> [argument]" and "wait <seconds>", and game.Start boots again on
 * the same folder, which is how the tests check what survives a restart. A new player starts with
 * 97 songs, 15 diamonds and 0 points, and the expected numbers below are counted from those. Lines
 * the game prints, for sound, ads, store, scenes and urls, are searched through game.Printed.
 */
using System;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
    private const string Canvas = "Menu/Canvas";
    private const string Content = "Menu/Canvas/Content/";

    [Fact]
    public void FirstStartFillsTheCatalogueAndAListThatASecondStartKeeps()
    {
        using (var game = new Game())
        {
            // On a first start, Row0 shows the first catalogue song, unlocked, numbered from 1,
            // with the plain play button and no custom-speed button.
            Assert.Equal("First Snow", game.Text(Game.Home + "Row0/ItemListPrefab/TitlePanel/TitleText"));
            Assert.Equal("1", game.Text(Game.Home + "Row0/ItemListPrefab/Number"));
            Assert.True(game.Shown(Game.Home + "Row0/ItemListPrefab/ButtonWrapper/PlayButton"));
            Assert.False(game.Shown(Game.Home + "Row0/ItemListPrefab/ButtonWrapper/PlayButtonCustomSpeed"));
            // These are the starting balances of a new player, which the later tests count from.
            Assert.Equal("0", game.Text(Content + "Header/Points"));
            Assert.Equal("15", game.Text(Content + "Header/Diamonds"));

            // RefillCells 82 puts index 82 in Row0, which is the 83rd song; it is still locked, so
            // the locked prefab is shown instead of the playable one.
            game.Do("call " + Content + "Home LoopScrollRect.RefillCells 82");
            Assert.False(game.Shown(Game.Home + "Row0/ItemListPrefab"));
            Assert.Equal("Love Myself", game.Text(Game.Home + "Row0/ItemLockedListPrefab/Title"));
            Assert.Equal("10", game.Text(Game.Home + "Row0/ItemLockedListPrefab/Price"));
            // Row0 is priced in diamonds while Row2 carries the point icon, and the unlock test
            // relies on that difference.
            Assert.Equal("icon_diamond", game.Find(Game.Home + "Row0/ItemLockedListPrefab/PriceIcon").GetComponent<UnityEngine.UI.RawImage>().texture.name);
            Assert.Equal("icon_point", game.Find(Game.Home + "Row2/ItemLockedListPrefab/PriceIcon").GetComponent<UnityEngine.UI.RawImage>().texture.name);
            // With index 90 in Row0, Row6 holds index 96, the last of the 97 songs, so Row7 has
            // nothing to show in either prefab.
            game.Do("call " + Content + "Home LoopScrollRect.RefillCells 90");
            Assert.Equal("Spectre", game.Text(Game.Home + "Row6/ItemLockedListPrefab/Title"));
            Assert.False(game.Shown(Game.Home + "Row7/ItemListPrefab"));
            Assert.False(game.Shown(Game.Home + "Row7/ItemLockedListPrefab"));

            // Booting again on the same data folder must not store the catalogue a second time, so
            // there are still 97 rows with ids 1 to 97.
            game.Start();
            Assert.Equal(97, DatabaseHelper.getInstance().getAllSongs().Count);
            Assert.Equal(Enumerable.Range(1, 97).Select(i => (long)i), DatabaseHelper.getInstance().getAllSongs().Select(s => s.songId));
        }
    }

    [Fact]
    public void AnUpgradeAddsTheSongsOfEveryReleaseSinceTheStoredOneAndShowsTheChangelog()
    {
        using (var game = new Game(30))
        {
            Assert.False(game.Shown(Canvas + "/ChangelogDialog"));
            // Starting again with the version code already stored shows no changelog.
            game.Start(30);
            Assert.False(game.Shown(Canvas + "/ChangelogDialog"));
            // Moving from version code 30 to 43 adds the songs of the releases in between, 33 more
            // starting at index 97, for a total of 130, and shows the changelog once; the next
            // start at 43 neither shows it nor adds songs.
            game.Start(43);
            Assert.True(game.Shown(Canvas + "/ChangelogDialog"));
            var songs = DatabaseHelper.getInstance().getAllSongs();
            Assert.Equal(130, songs.Count);
            Assert.Equal("Chopin Spring Waltz", songs[97].songName);
            Assert.Equal("Tyvedans", songs.Last().songName);
            game.Start(43);
            Assert.False(game.Shown(Canvas + "/ChangelogDialog"));
            Assert.Equal(130, DatabaseHelper.getInstance().getAllSongs().Count);
        }
    }

    [Fact]
    public void TabsShowAllSongsUnlockedSongsOrTheSettings()
    {
        using (var game = new Game())
        {
            // The Music tab lists only unlocked songs, so every entry of CanvasController.songs is
            // unlocked and no locked prefab appears.
            game.Do("call " + Canvas + " CanvasController.showMusic", "wait 0.1");
            Assert.True(game.Shown(Content + "Music"));
            Assert.False(game.Shown(Content + "Home"));
            Assert.False(game.Shown(Content + "StickySong"));
            Assert.Equal("Pressed", game.Trigger(Content + "Tabs/Music"));
            Assert.All(game.Find(Canvas).GetComponent<CanvasController>().songs, s => Assert.True(s.isUnlock));
            // RefillCells 20 puts index 20 of the unlocked list in Row0, so Row1 shows index 21.
            game.Do("call " + Content + "Music LoopScrollRect.RefillCells 20");
            Assert.Equal("Windows", game.Text(Content + "Music/Rows/Row1/ItemListPrefab/TitlePanel/TitleText"));
            Assert.False(game.Shown(Content + "Music/Rows/Row2/ItemLockedListPrefab"));

            game.Do("call " + Canvas + " CanvasController.showSetting");
            Assert.True(game.Shown(Content + "Settings"));
            Assert.False(game.Shown(Content + "Music"));
            Assert.False(game.Shown(Content + "Scrollbar"));

            // Going back Home restores the sticky song and scrollbar that Settings hid, and
            // CanvasController.songs holds the full list of 97 again.
            game.Do("call " + Canvas + " CanvasController.showHome");
            Assert.True(game.Shown(Content + "Home"));
            Assert.True(game.Shown(Content + "StickySong"));
            Assert.True(game.Shown(Content + "Scrollbar"));
            Assert.Equal(-350, ((RectTransform)game.Find(Content + "Home").transform).offsetMax.y);
            Assert.Equal(97, game.Find(Canvas).GetComponent<CanvasController>().songs.Count);
        }
    }

    [Fact]
    public void ALockedSongUnlocksWithEnoughDiamondsOrOpensTheDialog()
    {
        using (var game = new Game())
        {
            // Row0 is Love Myself at 10 diamonds; with 15 diamonds it unlocks at once, turns into
            // the playable prefab while keeping number 83, and the diamond counter slides out.
            game.Do("call " + Content + "Home LoopScrollRect.RefillCells 82");
            game.Do("call " + Game.Home + "Row0/ItemLockedListPrefab/BuyButton ButtonController.buy");
            Assert.True(game.Shown(Game.Home + "Row0/ItemListPrefab/ButtonWrapper/PlayButton"));
            Assert.Equal("Love Myself", game.Text(Game.Home + "Row0/ItemListPrefab/TitlePanel/TitleText"));
            Assert.Equal("83", game.Text(Game.Home + "Row0/ItemListPrefab/Number"));
            Assert.Equal("SlideOut", game.Trigger(Content + "Header/Diamonds"));

            // Row2 is priced in points and the player has 0, so the buy opens the unlock dialog
            // and the row stays locked.
            game.Do("call " + Game.Home + "Row2/ItemLockedListPrefab/BuyButton ButtonController.buy");
            Assert.True(game.Shown(Canvas + "/UnlockDialog"));
            Assert.Equal("SlideIn", game.Trigger(Canvas + "/UnlockDialog/Panel"));
            Assert.True(game.Shown(Game.Home + "Row2/ItemLockedListPrefab"));

            // After a restart, the unlock of Row0 is still there and Row2 is still locked.
            game.Start();
            game.Do("call " + Content + "Home LoopScrollRect.RefillCells 82");
            Assert.True(game.Shown(Game.Home + "Row0/ItemListPrefab"));
            Assert.True(game.Shown(Game.Home + "Row2/ItemLockedListPrefab"));
        }
    }

    [Fact]
    public void PurchasesAreUnpaidHereAndGiveTheirRewardsOncePaid()
    {
        using (var game = new Game())
        {
            string settings = Content + "Settings/";
            game.Do("call " + Canvas + " CanvasController.showSetting");
            // With the store unpaid, each purchase logs that it was not paid and grants nothing:
            // the RemoveAds button stays and the balances stay at 15 and 0.
            foreach (string button in new[] { "RemoveAds", "UnlockAllSongs", "Diamonds20", "Points1000", "Points2000" })
            {
                game.Do("call " + settings + button + " IAPButton.PurchaseProduct");
            }
            Assert.Contains("store: remove_ads not paid", game.Printed);
            Assert.True(game.Shown(settings + "RemoveAds"));
            Assert.Equal("15", game.Text(Content + "Header/Diamonds"));
            Assert.Equal("0", game.Text(Content + "Header/Points"));

            // SetPaid is reset in finally, so a failing purchase cannot leave a paying store
            // behind for later tests, which run one at a time.
            StandInStore.SetPaid(true);
            try
            {
                game.Do("call " + Canvas + " CanvasController.showMusic", "call " + Canvas + " CanvasController.showSetting");
                foreach (string button in new[] { "RemoveAds", "UnlockAllSongs", "Diamonds20", "Points1000", "Points2000" })
                {
                    game.Do("call " + settings + button + " IAPButton.PurchaseProduct");
                }
            }
            finally
            {
                StandInStore.SetPaid(false);
            }
            // Paid purchases hide the one-off buttons and add up: 15 + 20 = 35 diamonds and 1000 +
            // 2000 = 3000 points, and every song is unlocked.
            Assert.False(game.Shown(settings + "RemoveAds"));
            Assert.False(game.Shown(settings + "UnlockAllSongs"));
            Assert.True(GameStats.isRemoveAds());
            Assert.Equal("35", game.Text(Content + "Header/Diamonds"));
            Assert.Equal("3000", game.Text(Content + "Header/Points"));
            Assert.DoesNotContain(DatabaseHelper.getInstance().getAllSongs(), s => !s.isUnlock);
        }
    }

    [Fact]
    public void RewardedVideosGiveDiamondsOrPointsAndTheErrorDialogWhenNoneLoads()
    {
        using (var game = new Game())
        {
            // A rewarded video that loads adds 6 diamonds (15 to 21) and leaves the video dialog
            // hidden; the later point video adds 600 points from 0.
            game.Do("call Menu MenuWrapper.requestDiamondByViewingVideoAds", "wait 1.1");
            Assert.Contains("ads: rewarded video shown", game.Printed);
            Assert.Equal("21", game.Text(Content + "Header/Diamonds"));
            Assert.False(game.Shown(Canvas + "/VideoAdsDialog"));
            game.Do("wait 0.1", "call Menu MenuWrapper.requestPointByViewingVideoAds", "wait 1.1");
            Assert.Equal("600", game.Text(Content + "Header/Points"));
        }
        // ADS_NO_FILL is set before the second game boots, and Game.Dispose clears it again; with
        // no fill, the loading circle is still up at 4.9 s and has been replaced by the error
        // content by 5.1 s.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "google");
        using (var game = new Game())
        {
            game.Do("call Menu MenuWrapper.requestDiamondByViewingVideoAds", "wait 4.9");
            Assert.True(game.Shown(Canvas + "/VideoAdsDialog/CircleErrorLoading"));
            Assert.False(game.Shown(Canvas + "/VideoAdsDialog/ErrorContent"));
            game.Do("wait 0.2");
            Assert.True(game.Shown(Canvas + "/VideoAdsDialog/ErrorContent"));
            Assert.False(game.Shown(Canvas + "/VideoAdsDialog/CircleErrorLoading"));
            game.Do("call Menu MenuWrapper.hideLoadingAndDialogErrorContent");
            Assert.False(game.Shown(Canvas + "/VideoAdsDialog/ErrorContent"));
            // Closing the error grants nothing, so the diamonds stay at 15.
            Assert.Equal("15", game.Text(Content + "Header/Diamonds"));
        }
    }

    [Fact]
    public void TheSoundToggleIsSavedAndNoteClicksPlayTheTuneOnlyWithSound()
    {
        using (var game = new Game())
        {
            // Two note clicks are sent; the second one plays notes[1], whose event is logged under
            // the note's name without its file extension.
            game.Do("call " + Canvas + " ButtonMenuController.playNotesClick", "call " + Canvas + " ButtonMenuController.playNotesClick");
            string[] notes = SongController.getInstance().notes;
            Assert.Contains("sound: event:/Sound/MainNotes/" + notes[1].Split('.')[0], game.Printed);

            game.Do("call " + Canvas + " CanvasController.showSetting", "call " + Canvas + " ButtonMenuController.toggleSoundBtn");
            Assert.Equal("sound_off", game.Find(Content + "Settings/Sound").GetComponent<UnityEngine.UI.RawImage>().texture.name);
            // Only output printed after the toggle is searched, so the sounds played before it do
            // not count.
            int printed = game.Printed.Length;
            game.Do("call " + Canvas + " ButtonMenuController.playNotesClick");
            Assert.DoesNotContain("sound:", game.Printed.Substring(printed));

            // The toggle is saved, so after a restart sound is still off and the settings icon
            // still shows sound_off.
            game.Start();
            Assert.False(GameStats.isSoundOn());
            game.Do("call " + Canvas + " CanvasController.showSetting");
            Assert.Equal("sound_off", game.Find(Content + "Settings/Sound").GetComponent<UnityEngine.UI.RawImage>().texture.name);
        }
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        using (var game = new Game())
        {
            game.Do("call " + Canvas + " CanvasController.showSetting", "call " + Canvas + " ButtonMenuController.rateUs");
            Assert.Contains("open url: market://details?id=piano.tiles.challenge", game.Printed);
        }
    }

    [Fact]
    public void SceneSwitchesLeaveTheMenuAndThePlaySceneLoadShowsItsProgress()
    {
        // Each handler runs in a fresh game, because a scene switch removes the Menu object within
        // a second of the call.
        foreach (string handler in new[] { "ButtonMenuController.showBattleScene", "ButtonMenuController.updateProfile", "ViewModel.buttonClickStart" })
        {
            using (var game = new Game())
            {
                game.Do("call " + Canvas + " " + handler, "wait 1");
                Assert.Null(game.Find("Menu"));
            }
        }
        using (var game = new Game())
        {
            // At 0.15 s into loading, the bar is part-filled and its label is the fill truncated
            // to a whole percent; for example, 0.476 gives "47%".
            game.Do("call " + Canvas + " CanvasController.startPlayScene", "wait 0.15");
            Assert.True(game.Shown(Canvas + "/ProgressBar"));
            float fill = game.Find(Canvas + "/ProgressBar/Circle").GetComponent<UnityEngine.UI.Image>().fillAmount;
            Assert.InRange(fill, 0.1f, 0.9f);
            Assert.Equal((int)(fill * 100) + "%", game.Text(Canvas + "/ProgressBar/Center/Progress"));
            game.Do("wait 1");
            Assert.Null(game.Find("Menu"));
            Assert.Contains("scene: PlayScene", game.Printed);
        }
    }

    [Fact]
    public void TheBackKeyQuitsTheScreenIsCappedAndTheMenuLogsItsScreen()
    {
        using (var game = new Game())
        {
            // The screen is 720 wide by 1280 high, and the menu logs its screen name to analytics
            // on start.
            Assert.Equal(1280, Screen.height);
            Assert.Equal(720, Screen.width);
            Assert.Contains("analytics: screen MenuScene -- Magic Tiles", game.Printed);
            // The back key is expected to make Execute return false and to log that the
            // application quits.
            Assert.False(Host.Execute("back"));
            Assert.Contains("application: quit", game.Printed);
        }
    }

    [Fact]
    public void DialogsSlideInAndOutAndTheErrorMessageIsSetAndHidden()
    {
        using (var game = new Game())
        {
            game.Do("call " + Game.Home + "Row0 MenuController.showDialog");
            Assert.Equal("SlideIn", game.Trigger(Canvas + "/UnlockDialog/Panel"));
            // HideDialog starts the SlideOut animation but leaves the dialog active at 0.15 s; by
            // 0.25 s it is hidden.
            game.Do("call " + Canvas + "/UnlockDialog DialogController.HideDialog", "wait 0.15");
            Assert.Equal("SlideOut", game.Trigger(Canvas + "/UnlockDialog/Panel"));
            Assert.True(game.Shown(Canvas + "/UnlockDialog"));
            game.Do("wait 0.1");
            Assert.False(game.Shown(Canvas + "/UnlockDialog"));

            GameObject error = game.Find(Canvas + "/VideoAdsDialog/ErrorContent");
            // setMsgError writes the text into the Message child, and hideDialog deactivates the
            // error object even after it was shown by hand.
            error.GetComponent<DialogErrorController>().setMsgError("No video");
            Assert.Equal("No video", game.Text(Canvas + "/VideoAdsDialog/ErrorContent/Message"));
            error.SetActive(true);
            error.GetComponent<DialogErrorController>().hideDialog();
            Assert.False(error.activeSelf);
        }
    }

    [Fact]
    public void HeaderCountersShowTotalsLoseTwoDiamondsOnSlideOutAndAddWins()
    {
        using (var game = new Game())
        {
            // slideOutDiamonds takes two diamonds (15 to 13), win 5 then adds five (13 to 18), and
            // that total survives a restart.
            game.Do("call " + Content + "Header HeaderController.slideOutDiamonds");
            Assert.Equal("13", game.Text(Content + "Header/Diamonds"));
            Assert.Equal("SlideOut", game.Trigger(Content + "Header/Diamonds"));
            game.Do("call " + Content + "Header HeaderController.win 5", "call " + Content + "Header HeaderController.slideOutPoint");
            Assert.Equal("18", game.Text(Content + "Header/Diamonds"));
            Assert.Equal("SlideOut", game.Trigger(Content + "Header/Points"));
            game.Start();
            Assert.Equal("18", game.Text(Content + "Header/Diamonds"));
        }
    }
}
