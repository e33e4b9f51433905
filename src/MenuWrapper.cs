/*
 * Unity component that drives the song menu: rewarded video ads, starting a song, and swapping
 * between the menu and a play scene. Ad callbacks set isVideoAdsLoaded, and a polling coroutine
 * reads it; isDiamondRequested then decides what the reward pays. startPlayScene either downloads
 * the soundtrack or starts at once, and both paths end in attachPrefabGameScene. detach undoes
 * that and refreshes the clicked row. Start must run first, because it resolves the progress
 * texts, the retry button and the ads helper that the other methods use.
 */
using System;
using System.IO;
using AssemblyCSharp;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MenuWrapper : MonoBehaviour
{

    public RectTransform circleLoading;
    public GameObject menuContent;
    public GameObject playScenePrefab;
    public RectTransform loading;
    public RowInfo itemClicked;

    private GameObject instantiatedPlayScene;
    public Image toggleHome;
    public Image toggleMusic;
    public Image toggleSetting;

    public Text textNotes;
    public Text textDiamonds;

    public Text songText;

    public Texture starHighLight;
    public Texture starNormal;
    public Texture crownNormal;
    public Texture crownHighlight;

    /// <summary>
    /// Looked up under circleLoading in Start; they stay null until Start has run.
    /// </summary>
    Text percentText;
    Text status;
    RectTransform button;
    AudioClipController mAudioScript;
    /// <summary>
    /// Pending showButtons timer, kept so a resumed download can cancel it.
    /// </summary>
    private Coroutine savedCoroutine;
    /// <summary>
    /// Download progress seen on the previous frame. It starts at -1, which real progress (0 to 1)
    /// never equals, so the first frame never counts as a stall.
    /// </summary>
    private float savedProgress = -1;
    private AdsHelper mAdshelper;
    /// <summary>
    /// Set by the loaded callback and cleared on close; showCircleErrorIfCannotShowAds polls it.
    /// </summary>
    private bool isVideoAdsLoaded = false;
    public GameObject dialogLoadingVideoAds;
    public Image CircleProgress;
    public GameObject circleErrorLoading;

    public GameObject dialogErrorContent;
    /// <summary>
    /// Chooses between the diamond reward and the notes reward in onVideoAdRewarded.
    /// </summary>
    private bool isDiamondRequested = false;

    // Use this for initialization
    void Start()
    {
        percentText = circleLoading.Find("Center/Progress").GetComponent<Text>();
        status = circleLoading.Find("Center/Text").GetComponent<Text>();
        button = circleLoading.Find("Button").GetComponent<RectTransform>();
        mAudioScript = GetComponent<AudioClipController>();
        mAdshelper = new AdsHelper(this.gameObject);
        // Registers the loaded, closed and rewarded callbacks that keep isVideoAdsLoaded and the
        // counters current.
        mAdshelper.setupRewardVideoAds(onVideoAdsLoaded, onVideoAdsClosed, onVideoAdRewarded);
    }

    private void onVideoAdsLoaded(object sender, EventArgs args)
    {
        isVideoAdsLoaded = true;
    }

    private void onVideoAdsClosed(object sender, EventArgs args)
    {
        // Once a video has closed it cannot be shown again, so a new one is requested at once for
        // the next request.
        isVideoAdsLoaded = false;
        // Start load new video
        mAdshelper.requestRewardVideo();
    }

    private void onVideoAdRewarded(object sender, Reward args)
    {
        // The reward paid depends on which request method ran last; the counter text is refreshed
        // from GameStats.
        if (isDiamondRequested)
        {
            GameStats.increaseBy6Diamonds();
            textDiamonds.text = GameStats.getTotalDiamonds().ToString();
        }
        else
        {
            // reward by notes
            GameStats.increase600Points();
            textNotes.text = GameStats.getTotalScore().ToString();
        }
    }


    public void requestDiamondByViewingVideoAds()
    {
        handleVideoAds();
        // Setting the flag after StartCoroutine is still in time: the coroutine's first yield
        // waits one second before it can show an ad, so no reward can arrive before the flag is
        // set.
        isDiamondRequested = true;
    }

    public void requestPointByViewingVideoAds()
    {
        handleVideoAds();
        isDiamondRequested = false;
    }

    public void handleVideoAds()
    {
        StartCoroutine(showCircleErrorIfCannotShowAds());
    }

    public void hideLoadingAndDialogErrorContent()
    {
        circleErrorLoading.SetActive(false);
        dialogErrorContent.SetActive(false);
    }

    /// <summary>
    /// Checks once per second, up to five times, whether a video has loaded. If one loads after 2.3
    /// s, it is shown at the third check (3 s) and the loading dialog closes. After five misses the
    /// error content appears inside the still-open dialog, and a fresh video is requested.
    /// </summary>
    private System.Collections.IEnumerator showCircleErrorIfCannotShowAds()
    {
        dialogLoadingVideoAds.SetActive(true);
        circleErrorLoading.SetActive(true);
        bool isSuccess = false;
        var time = 0;
        while (time < 5)
        {
            yield return new WaitForSeconds(1f);
            if (isVideoAdsLoaded)
            {
                showVideoAds();
                isSuccess = true;
                break;
            }
            time += 1;
        }

        circleErrorLoading.SetActive(false);
        if (!isSuccess)
        {
            dialogErrorContent.SetActive(true);
            mAdshelper.requestRewardVideo();
        }
        else
        {
            dialogLoadingVideoAds.SetActive(false);
        }
    }

    public bool isRewardVideoLoaded()
    {
        return mAdshelper.isRewardVideoLoaded();
    }

    private void showVideoAds()
    {
        mAdshelper.showVideoAds();
    }

    public void startPlayScene(SongInfo si)
    {
        // Hides the retry button left over from an earlier failed attempt.
        button.gameObject.SetActive(false);

        // && binds tighter than ||, so a download starts only for songs that need one and either
        // have no saved path or whose saved file is missing. Every other song starts at once.
        if (si.isNeedDownload && string.IsNullOrEmpty(si.pathSoundTrack) || (si.isNeedDownload && !new FileInfo(si.pathSoundTrack).Exists))
        {
            StartCoroutine(downloadFile(si));
        }
        else
        {
            StartCoroutine(startGameScene());
        }

        // Records which song is playing; restartDownloading later asks GameStats for the current
        // song.
        GameStats.setLastestPlayingSongId(si.songId);
        songText.text = si.songName;
        // Disable all button 
        Animator animatorHome = toggleHome.GetComponent<Animator>();
        animatorHome.SetTrigger("Normal");
        Animator animatorMusic = toggleMusic.GetComponent<Animator>();
        animatorMusic.SetTrigger("Normal");
        Animator animatorSetting = toggleSetting.GetComponent<Animator>();
        animatorSetting.SetTrigger("Normal");

        GoogleAnalyticsHelper analyticsHelper = GetComponent<GoogleAnalyticsHelper>();
        analyticsHelper.logScreen("PlayScene");

        // The loading overlay stays visible until attachPrefabGameScene hides it.
        loading.gameObject.SetActive(true);
    }


    /// <summary>
    /// Streams the soundtrack and updates the percent display each frame. If progress is equal on
    /// two frames in a row, a 10-second timer starts once to show the retry button. Any change in
    /// progress cancels the timer and hides the button, so the button appears only after 10 s of
    /// continuous stall.
    /// </summary>
    private System.Collections.IEnumerator downloadFile(SongInfo si)
    {
        WWW www = new WWW(si.getUrlSoundTrack());
        showCircleProgress();
        while (!www.isDone)
        {
            showPercentDownloading(www.progress);

            if (savedProgress == www.progress)
            {
                // Error downloading show errors and let users decide what they want to do
                if (savedCoroutine == null)
                {
                    savedCoroutine = StartCoroutine(showButtons());
                }
            }
            else
            {
                // Waiting for connection
                if (savedCoroutine != null)
                {
                    StopCoroutine(savedCoroutine);
                    savedCoroutine = null;
                    button.gameObject.SetActive(false);
                }
            }

            savedProgress = www.progress;
            yield return null;
        }

        // A null or empty error counts as success; anything else shows the retry button.
        if (www.error == null || String.IsNullOrEmpty(www.error))
        {
            // Need to save low mp3 or high mp3 to locate file in storage
            string savePath = Application.persistentDataPath + "/" + si.songId + ".mp3";
            File.WriteAllBytes(savePath, www.bytes);
            si.pathSoundTrack = savePath;
            // Storing the path in the database lets a later startPlayScene find the file and skip
            // the download.
            DatabaseHelper.getInstance().updateSongInfo(si);

            mAudioScript.init();
            // The one-second wait runs after audio init and before the scene is attached.
            yield return new WaitForSeconds(1);
            hideCircleProgress();
            attachPrefabGameScene();
            savedCoroutine = null;
            Debug.Log("MenuWrapper " + savePath);
            button.gameObject.SetActive(false);
        }
        else
        {
            button.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// percent is a 0 to 1 fraction; for example 0.456 shows "46%" and fills the circle to 0.456.
    /// </summary>
    private void showPercentDownloading(float percent)
    {
        int realPercent = Mathf.RoundToInt(percent * 100);
        percentText.text = realPercent + "%";
        CircleProgress.fillAmount = percent;
    }

    private void showCircleProgress()
    {
        // The text is reset only when the circle was hidden, so repeated calls during one download
        // do not wipe the shown progress.
        if (!circleLoading.gameObject.activeSelf)
        {
            circleLoading.gameObject.SetActive(true);
            status.text = "Downloading...";
            percentText.text = "0%";
        }
    }

    private void hideCircleProgress()
    {
        if (circleLoading.gameObject.activeSelf)
        {
            circleLoading.gameObject.SetActive(false);
            button.gameObject.SetActive(false);
            CircleProgress.fillAmount = 0;
        }
    }

    public void stopDownloading()
    {
        // StopAllCoroutines stops every coroutine on this component, including the ad polling, not
        // only the download.
        StopAllCoroutines();
        circleLoading.gameObject.SetActive(false);
        button.gameObject.SetActive(false);
    }

    public void restartDownloading()
    {
        // Clears any running download or timer before starting again with the song GameStats
        // reports as current.
        StopAllCoroutines();
        button.gameObject.SetActive(false);
        SongInfo currentPlayingSong = GameStats.getCurrentPlayingSong();
        startPlayScene(currentPlayingSong);
    }


    private System.Collections.IEnumerator showButtons()
    {
        yield return new WaitForSeconds(10f);
        button.gameObject.SetActive(true);
    }


    /// <summary>
    /// Shows progress for an already available soundtrack: a random value below 80%, then 100%
    /// after 0.5 s, and the scene after a further 0.5 s.
    /// </summary>
    private System.Collections.IEnumerator startGameScene()
    {
        showCircleProgress();
        showPercentDownloading(Random.Range(0, 0.8f));
        mAudioScript.init();
        yield return new WaitForSeconds(0.5f);
        showPercentDownloading(1f);
        yield return new WaitForSeconds(0.5f);
        hideCircleProgress();
        attachPrefabGameScene();
    }

    private void attachPrefabGameScene()
    {
        // Creates at most one play scene, parented to this object. It resets the clicked row's
        // play buttons and hides the menu.
        if (instantiatedPlayScene == null)
        {
            instantiatedPlayScene = (GameObject)Instantiate(playScenePrefab, transform.position, transform.rotation);
            instantiatedPlayScene.transform.SetParent(transform);
            if (itemClicked != null)
            {
                resetButton(itemClicked.itemLayout);
            }
            menuContent.SetActive(false);
        }
        // The loading overlay is hidden even when a play scene already exists.
        loading.gameObject.SetActive(false);
    }


    /// <summary>
    /// Does nothing unless a play scene exists. Otherwise it destroys the scene, unloads the sound
    /// and shows the menu again. It then resets all three tab animators and presses the tab
    /// GameStats reports, checking home, then music, then settings.
    /// </summary>
    public void detach()
    {
        if (instantiatedPlayScene != null)
        {
            DestroyObject(instantiatedPlayScene);
            instantiatedPlayScene = null;
            mAudioScript.unloadSoundFile();
            menuContent.SetActive(true);

            Animator animatorHome = toggleHome.GetComponent<Animator>();
            animatorHome.SetTrigger("Normal");
            Animator animatorMusic = toggleMusic.GetComponent<Animator>();
            animatorMusic.SetTrigger("Normal");
            Animator animatorSetting = toggleSetting.GetComponent<Animator>();
            animatorSetting.SetTrigger("Normal");

            if (GameStats.isShowHome())
            {
                animatorHome.SetTrigger("Pressed");
            }
            else if (GameStats.isShowMusic())
            {
                animatorMusic.SetTrigger("Pressed");
            }
            else
            {
                animatorSetting.SetTrigger("Pressed");
            }


            GoogleAnalyticsHelper analyticsHelper = GetComponent<GoogleAnalyticsHelper>();
            analyticsHelper.logScreen("MenuScene");


            // Counters are refreshed because a game may have changed the score and diamonds.
            textNotes.text = GameStats.getTotalScore().ToString();
            textDiamonds.text = GameStats.getTotalDiamonds().ToString();
            // The clicked row is rebuilt from a fresh database read so it shows the new best score
            // and stars. Without a clicked row, the whole song list is rebuilt.
            if (itemClicked != null)
            {
                var song = DatabaseHelper.getInstance().getSongAt(itemClicked.song.songId);
                instantiateNormalItem(itemClicked.index, song, itemClicked.itemLayout);
            }
            else
            {
                // Back from custom songs perspective
                CanvasController songListController = GetComponentInChildren<CanvasController>();
                songListController.reinitAllSong();
            }
        }
    }

    private void resetButton(RectTransform rect)
    {
        Button playButton = rect.Find("ItemListPrefab/ButtonWrapper/PlayButton").GetComponent<Button>();
        Button customSpeed = rect.Find("ItemListPrefab/ButtonWrapper/PlayButtonCustomSpeed").GetComponent<Button>();

        // Rebind returns both button animators to their default state, clearing the pressed look.
        playButton.GetComponent<Animator>().Rebind();
        customSpeed.GetComponent<Animator>().Rebind();
    }

    public void instantiateNormalItem(int index, SongInfo info, RectTransform rect)
    {
        // Hides the locked variant of the row and shows the playable one; the following lookups
        // are relative to the playable one.
        RectTransform lockedRect = (RectTransform)rect.Find("ItemLockedListPrefab");
        lockedRect.gameObject.SetActive(false);
        rect = (RectTransform)rect.Find("ItemListPrefab");
        rect.transform.gameObject.SetActive(true);
        Text txtTitle = rect.Find("TitlePanel/TitleText").GetComponent<Text>();
        Text txtScore = rect.Find("Score").GetComponent<Text>();
        Text txtNumber = rect.Find("Number").GetComponent<Text>();
        Button playButton = rect.Find("ButtonWrapper/PlayButton").GetComponent<Button>();
        Button customSpeedButton = rect.Find("ButtonWrapper/PlayButtonCustomSpeed").GetComponent<Button>();
        RectTransform starRect = (RectTransform)rect.Find("Stars");
        // Assumes the Stars object holds at least three RawImage children.
        RawImage[] listRawImage = starRect.GetComponentsInChildren<RawImage>();
        int starNumber = info.numberStarsReach;
        // Values 0 to 3 highlight that many stars. Values of 4 or more switch to crowns, with
        // value minus 3 highlighted: for example 5 gives two highlighted crowns and one normal
        // crown.
        if (starNumber < 4)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i < starNumber)
                {
                    listRawImage[i].texture = starHighLight;
                }
                else
                {
                    listRawImage[i].texture = starNormal;
                }
            }
        }
        else
        {
            int crownNumber = starNumber - 3;
            for (int i = 0; i < 3; i++)
            {
                if (i < crownNumber)
                {
                    listRawImage[i].texture = crownHighlight;
                }
                else
                {
                    listRawImage[i].texture = crownNormal;
                }
            }
        }
        txtTitle.text = info.songName;
        txtScore.text = info.bestScore.ToString();
        ButtonController myBtn = playButton.GetComponent<ButtonController>();
        myBtn.index = index;
        myBtn.songInfo = info;
        // A speed of -1 means the song has no custom speed, so the custom-speed button is hidden.
        // Otherwise it gets the same index and song as the play button.
        if (Math.Abs(info.speed - -1f) < Mathf.Epsilon)
        {
            customSpeedButton.transform.gameObject.SetActive(false);
        }
        else
        {
            customSpeedButton.transform.gameObject.SetActive(true);
            customSpeedButton.GetComponent<ButtonController>().index = index;
            customSpeedButton.GetComponent<ButtonController>().songInfo = info;
        }

        // Rows are shown 1-based; index 0 displays "1".
        txtNumber.text = (index + 1).ToString();
    }

    /// <summary>
    /// Links a list row's layout to its index and song. itemClicked uses it to reset and rebuild
    /// that row around a play session.
    /// </summary>
    public class RowInfo
    {
        public RectTransform itemLayout;
        public int index;
        public SongInfo song;

        public RowInfo(RectTransform rect, int index, SongInfo song)
        {
            itemLayout = rect;
            this.index = index;
            this.song = song;
        }
    }
}
