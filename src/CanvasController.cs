/*
 * Runs the song-selection screen. On Awake it first brings the local song database up to date:
 * getListSong1 seeds it on first launch and checkVersionAndUpdate adds song batches after an
 * upgrade. It then loads the song list that the Home, Music and Setting tabs switch between. The
 * songs field is shared state: showHome and reinitAllSong fill it from getAllSongs, showMusic from
 * getUnlockSongs, and whichever ran last decides what it holds. Store purchases arrive through
 * onPurchaseComplete, which maps each product id constant to a reward that updates GameStats and
 * the matching button or label. startPlayScene waits briefly, loads PlayScene asynchronously and
 * shows load progress in a circle and a percent label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Public fields are wired in the Unity Inspector. The three toggle Images each need an Animator
/// with "Pressed" and "Normal" triggers. The purchase buttons that call onPurchaseComplete must use
/// product ids equal to the constants below.
/// </summary>
public class CanvasController : MonoBehaviour {
	//play game
	public Text diamonds;
	/// <summary>
	/// Shows the score total; the two score rewards write it, again read back from GameStats rather
	/// than set to the bought amount.
	/// </summary>
	public Text score;
	/// <summary>
	/// Hidden in Start when GameStats already records ads as removed, and hidden at once by
	/// receiveIAPRemoveAds after a purchase.
	/// </summary>
	public Button removeAds;
	/// <summary>
	/// Same pattern as removeAds, keyed on the unlock-all flag; IAPUnlockAllSongs hides it right
	/// after that purchase.
	/// </summary>
	public Button btnUnlockAllSong;

	/// <summary>
	/// Receives the "SlideOut" trigger from slideOutNotes, as diamondsAnim does from
	/// slideOutDiamond; each Animator Controller must define that trigger.
	/// </summary>
	public Animator notesAnim;
	public Animator diamondsAnim;

	/// <summary>
	/// Loading overlay for startGameScene. It must have a child "Circle" with an Image and a
	/// descendant "Center/Progress" with a Text, both looked up by path each time the coroutine
	/// runs.
	/// </summary>
	public RectTransform progressBar;
	/// <summary>
	/// Shared list for the song views. Awake overwrites any value set in the Inspector. showHome
	/// and reinitAllSong replace it with getAllSongs and showMusic with getUnlockSongs; showSetting
	/// leaves it as it was.
	/// </summary>
	public List<SongInfo> songs;
	/// <summary>
	/// Only reinitAllSong asks it to refresh its cells after replacing songs; the tab methods swap
	/// the list without calling RefreshCells.
	/// </summary>
	public LoopScrollRect scrollRect;
	/// <summary>
	/// Visible on the Home and Music tabs, hidden on the Setting tab.
	/// </summary>
	public Scrollbar scrollbar;

	/// <summary>
	/// Activated by checkVersionAndUpdate after an upgrade from an older stored version code;
	/// nothing in this class hides it again.
	/// </summary>
	public GameObject dialogChangelog;
	public GameObject panelSetting;
	/// <summary>
	/// The three panels act as tabs: each show method activates one and deactivates the other two.
	/// Home also shows stickySong, which the other two tabs hide.
	/// </summary>
	public GameObject panelHome;
	public GameObject panelMusic;
	/// <summary>
	/// Besides being shown and hidden, its RectTransform edges are copied into panelHome's top
	/// offset by showHome and showMusic.
	/// </summary>
	public GameObject stickySong;

	/// <summary>
	/// Bottom-bar icons. The selected tab's icon gets the "Pressed" trigger and the other two get
	/// "Normal".
	/// </summary>
	public Image toggleHome;
	public Image toggleMusic;
	public Image toggleSetting;

	/// <summary>
	/// Cached in Awake after initData. initData uses its own local instance because this field is
	/// still unset when it runs.
	/// </summary>
	DatabaseHelper helper;

	/// <summary>
	/// Order matters here. initData runs the version upgrade and the first-launch seeding before
	/// songs is read, so rows inserted by either are already in the list the screen starts with.
	/// </summary>
	void Awake () {
		this.initData ();

		this.helper = DatabaseHelper.getInstance ();
		this.songs = this.helper.getAllSongs ();

		SongInfo curSongInfo = GameStats.getCurrentPlayingSong ();
		// With no current song stored, the first database row is taken. This indexing needs at
		// least one stored song; on an empty list it throws ArgumentOutOfRangeException.
		if (curSongInfo == null) {
			curSongInfo = this.songs [0];
		}
	}

	/// <summary>
	/// Reads both purchase flags once at start; a purchase button stays visible only while its
	/// purchase is not recorded. The home icon gets Pressed so the bottom bar starts on Home;
	/// showHome is not called, so the panels keep their scene state.
	/// </summary>
	void Start () {
		this.removeAds.gameObject.SetActive (!GameStats.isRemoveAds ());
		btnUnlockAllSong.gameObject.SetActive (!GameStats.isAllSongsUnlocked ());

		Animator toggleHomeAnimator = this.toggleHome.GetComponent<Animator> ();
		toggleHomeAnimator.SetTrigger ("Pressed");
	}

	/// <summary>
	/// Reloads the full list from the database and rebuilds the scroll view's cells, so lock
	/// changes made elsewhere appear without switching tabs. It loads getAllSongs even while the
	/// Music tab, which otherwise holds only unlocked songs, is open.
	/// </summary>
	public void reinitAllSong()
	{
		this.songs = this.helper.getAllSongs ();
		this.scrollRect.RefreshCells ();
	}

	/// <summary>
	/// Switches to the Home tab with the full song list, reloaded on every switch so that changes
	/// made while another tab was open are included.
	/// </summary>
	public void showHome()
	{
		//If already show Home panel => not to start animation
		if (this.panelHome.activeSelf) {
			return;
		}

		this.songs = this.helper.getAllSongs ();

		this.panelHome.SetActive (true);
		this.panelMusic.SetActive (false);
		this.panelSetting.SetActive (false);
		this.stickySong.SetActive (true);
		this.scrollbar.gameObject.SetActive (true);

		// Moves the home panel's top edge value (offsetMax.y) to the sticky song's bottom edge
		// value (offsetMin.y), so the list sits below that bar. showMusic writes the sticky song's
		// top value into the same place.
		RectTransform rect = this.panelHome.GetComponent<RectTransform> ();
		rect.offsetMax = new Vector2 (rect.offsetMax.x, stickySong.GetComponent<RectTransform> ().offsetMin.y);

		//Toggle icon in bottom
		Animator ahome = this.toggleHome.GetComponent<Animator> ();
		ahome.SetTrigger ("Pressed");

		Animator amusic = this.toggleMusic.GetComponent<Animator> ();
		amusic.SetTrigger ("Normal");

		Animator asetting = this.toggleSetting.GetComponent<Animator> ();
		asetting.SetTrigger ("Normal");

		// Records the selected tab in GameStats; showMusic and showSetting make the matching calls
		// for their tabs.
		GameStats.showHome ();
	}
	/// <summary>
	/// Switches to the Music tab, whose list is only the songs getUnlockSongs returns.
	/// </summary>
	public void showMusic()
	{
		//If already show Music panel => not to start animation
		if (this.panelMusic.activeSelf) {
			return;
		}

		this.songs = this.helper.getUnlockSongs ();

		Animator amusic = this.toggleMusic.GetComponent<Animator> ();
		amusic.SetTrigger ("Pressed");

		Animator ahome = this.toggleHome.GetComponent<Animator> ();
		ahome.SetTrigger ("Normal");

		Animator asetting = this.toggleSetting.GetComponent<Animator> ();
		asetting.SetTrigger ("Normal");

		//Neu k thi bi he thong - may cu k kip tu dong active & 
		//show stickysong thoi diem goi hamfunction nay
		this.panelHome.SetActive (true);
		RectTransform rect = this.panelHome.GetComponent<RectTransform> ();
		rect.offsetMax = new Vector2 (rect.offsetMax.x, stickySong.GetComponent<RectTransform> ().offsetMax.y);
		this.panelHome.SetActive (false);

		this.panelMusic.SetActive (true);
		this.panelSetting.SetActive (false);
		// The sticky song is hidden here, but the scrollbar stays on, as it does on Home.
		this.stickySong.SetActive (false);
		this.scrollbar.gameObject.SetActive (true);

		GameStats.showMusic ();
	}
	/// <summary>
	/// Switches to the Setting tab. Unlike the other two tabs, it leaves songs unchanged and hides
	/// the scrollbar as well as the sticky song.
	/// </summary>
	public void showSetting()
	{
		//If already show Setting panel => not to start animation
		if (this.panelSetting.activeSelf) {
			return;
		}

		Animator asetting = this.toggleSetting.GetComponent<Animator> ();
		asetting.SetTrigger ("Pressed");

		Animator ahome = this.toggleHome.GetComponent<Animator> ();
		ahome.SetTrigger ("Normal");

		Animator amusic = this.toggleMusic.GetComponent<Animator> ();
		amusic.SetTrigger ("Normal");

		this.panelHome.SetActive (false);
		this.panelMusic.SetActive (false);
		this.panelSetting.SetActive (true);
		this.stickySong.SetActive (false);
		this.scrollbar.gameObject.SetActive (false);

		GameStats.showSettings ();
	}

	/// <summary>
	/// Applies the unlock-all purchase to every stored song, whichever tab last loaded this.songs.
	/// The stored flag is then set and the purchase button is hidden.
	/// </summary>
	private void IAPUnlockAllSongs(){
		this.helper.unlockAllSongs (this.helper.getAllSongs ());

		// Updates the stored unlock-all flag. Start reads it to hide this button on later
		// launches, and checkVersionAndUpdate passes it to the paid songs of later batches. songs
		// is not reloaded, so the list on screen keeps its old lock states until a tab switch or
		// reinitAllSong.
		GameStats.toggleUnLockAllSong ();
		btnUnlockAllSong.gameObject.SetActive (false);

		Debug.Log ("CanvasController - unlock all songs");
	}

	/// <summary>
	/// Hides the button first, then records the purchase in GameStats, which Start reads on the
	/// next launch.
	/// </summary>
	private void receiveIAPRemoveAds(){
		this.removeAds.gameObject.SetActive (false);
		GameStats.RemoveAds ();
	}

	/// <summary>
	/// Passes 20 to GameStats.setTotalDiamonds, then displays the total GameStats reports, so the
	/// label shows the stored value and not just the amount bought.
	/// </summary>
	private void receive20Diamonds(){
		GameStats.setTotalDiamonds (20);
		this.diamonds.text = GameStats.getTotalDiamonds ().ToString ();
	}

	/// <summary>
	/// Works like receive20Diamonds but for score; receive2000Score differs only in the amount
	/// passed.
	/// </summary>
	private void receive1000Score(){
		GameStats.setTotalScore (1000);
		this.score.text = GameStats.getTotalScore ().ToString ();
	}

	private void receive2000Score(){
		GameStats.setTotalScore (2000);
		this.score.text = GameStats.getTotalScore ().ToString ();
	}

	/// <summary>
	/// Compared against product.definition.id in onPurchaseComplete. Each must equal the configured
	/// store product id exactly, including case, or the purchase completes with no reward.
	/// </summary>
	public const string PRODUCT_REMOVE_ADS = "remove_ads";
	public const string PRODUCT_UNLOCK_ALL_SONGS = "unlock_all_songs";
	public const string PRODUCT_20_DIAMONDS = "20_diamonds";
	public const string PRODUCT_1000_POINTS = "1000_points";
	public const string PRODUCT_2000_POINTS = "2000_points";

	/// <summary>
	/// Called by the purchase buttons when the store completes a purchase; gives that product's
	/// reward.
	/// </summary>
	public void onPurchaseComplete(Product product){
		// An id that matches no case falls through silently: nothing is granted and nothing is
		// logged.
		switch (product.definition.id) {
		case PRODUCT_REMOVE_ADS:
			receiveIAPRemoveAds ();
			break;
		case PRODUCT_UNLOCK_ALL_SONGS:
			IAPUnlockAllSongs ();
			break;
		case PRODUCT_20_DIAMONDS:
			receive20Diamonds ();
			break;
		case PRODUCT_1000_POINTS:
			receive1000Score ();
			break;
		case PRODUCT_2000_POINTS:
			receive2000Score ();
			break;
		}
	}

	public void slideOutNotes(){
		this.notesAnim.SetTrigger ("SlideOut");
	}

	public void slideOutDiamond(){
		this.diamondsAnim.SetTrigger ("SlideOut");
	}

	/// <summary>
	/// Starts the scene-load coroutine on this component, so it stops if this GameObject is
	/// deactivated or destroyed before loading finishes.
	/// </summary>
	public void startPlayScene()
	{
		StartCoroutine (this.startGameScene ());
	}

	IEnumerator startGameScene()
	{
		//Delay slide out animation
		yield return new WaitForSeconds(0.1f);
		// Loading starts only after the delay. LoadSceneAsync with no mode argument replaces the
		// current scene once it activates.
		AsyncOperation async = SceneManager.LoadSceneAsync ("PlayScene");
		if (!this.progressBar.gameObject.activeSelf) {
			this.progressBar.gameObject.SetActive (true);
		}
		// Both children are found by name path under progressBar. If either is renamed, Find
		// returns null and the GetComponent call throws, ending the coroutine before the loop.
		Image circle = this.progressBar.Find ("Circle").GetComponent<Image> ();
		Text text = this.progressBar.Find ("Center/Progress").GetComponent<Text> ();
		while (!async.isDone) 
		{
			// Unity reports progress from 0 to 0.9 while loading, so dividing by 0.9 stretches
			// that to a full circle. Progress 0.45 gives fillAmount 0.5 and the label "50%";
			// progress 0.9 gives 1 and "100%".
			circle.fillAmount = async.progress/0.9f;
			Debug.Log (async.progress);
			// The cast truncates, so fillAmount 0.996 shows "99%" rather than rounding up.
			text.text = (int)(circle.fillAmount *100) + "%";
			yield return null;
		}
		// Writes the label once more after the loop from the last fillAmount; it does not read
		// async.progress again.
		text.text = (int)(circle.fillAmount *100) + "%";
	}

	//========================================================================
	//Private function
	//========================================================================
	private void initData()
	{
		DatabaseHelper helper = DatabaseHelper.getInstance ();
		this.checkVersionAndUpdate ();

		if (GameStats.isFirstTimeInit ()) {
			// The built-in list is inserted, then read back so songs holds stored rows. The
			// first-time flag is set only after the insert, so an exception from insertListSongs
			// leaves the flag unset.
			this.songs = CanvasController.getListSong1();
			helper.insertListSongs(this.songs);
			this.songs = helper.getAllSongs ();
			GameStats.toggleFirstTimeInit ();
		}
	}
	/// <summary>
	/// For players whose stored version code is older than the installed one, adds songs and shows
	/// the changelog. It then stores the installed code, so this runs once per upgrade.
	/// </summary>
	private void checkVersionAndUpdate()
	{
		// On platforms where isMobilePlatform is false, such as desktop builds, nothing here runs:
		// no batches, no changelog and no stored code.
		if (Application.isMobilePlatform) {
			int currentVersionCode = AndroidUtils.GetVersionCode();
			int lastVersionCode = GameStats.getCurrentVersionCode();
			// Strict comparison: an installed code equal to or lower than the stored one leaves
			// everything alone.
			if (lastVersionCode < currentVersionCode) {
				// Each branch runs when the stored code is at or below the last code it names, so a
				// player who jumps over several releases gets every batch of songs added since, in
				// release order, and the changelog.
				if (lastVersionCode != 0) {
					// Stored codes 1 and 2 show the changelog here. Because every later branch
					// also matches them, they receive all the song batches as well.
					if (lastVersionCode <= 2) {
						//Enable changelog
						dialogChangelog.SetActive (true);
					} 
					if (lastVersionCode <= 6) {
						dialogChangelog.SetActive (true);
					} 
					if (lastVersionCode <= 8) {
						// Eight songs. This batch and the ones for 14 and 28 use fixed literals,
						// unlike the batches from 30 on, which read the unlock-all flag. The local
						// list shadows the songs field, so this.songs is not touched here.
						List<SongInfo> songs = new List<SongInfo> ();

						songs.Add (
							new SongInfo (
								1,
								"Morning In Paris",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								280,
								0,
								string.Empty,
								11,
								0.2f,
								"https://media.example/154_MorningInParis.mp3",
								string.Empty,
								true,
								5f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Be Happy",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								480,
								0,
								string.Empty,
								11,
								0.9f,
								"https://media.example/28_BeHappyMood.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Despacito Remix",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								470,
								0,
								string.Empty,
								11,
								0.1f,
								"https://media.example/Despacito_Remix.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Shape Of You",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								500,
								0,
								string.Empty,
								9.2f,
								0.1f,
								"https://media.example/Shape%20of%20You_Violin.mp3", 
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"A Thousand Year",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								false,
								530,
								0,
								string.Empty,
								8.2f,
								0.1f,
								"https://media.example/AThousandYear.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Despacito (Moon Lute)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								false,
								390,
								0,
								string.Empty,
								12,
								0.1f,
								"https://media.example/Despacito_MoonLute.mp3",
								string.Empty,
								true,
								4f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Despacito (Saxophone)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								false,
								318,
								0,
								string.Empty,
								10,
								0.2f,
								"https://media.example/Despacito_Saxophone.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"We Don't Talk Anymore",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								false,
								500,
								0,
								string.Empty,
								9,
								0.3f,
								"https://media.example/WeDontTalkAnymore_Violin.mp3",
								string.Empty,
								true,
								4f
							)
						);

						// Each batch is inserted in its own call, in release order, before the
						// next branch builds its list.
						DatabaseHelper helper = DatabaseHelper.getInstance ();
						helper.insertListSongs (songs);

						dialogChangelog.SetActive (true);
					} 
					if (lastVersionCode <= 14) {
						// Three songs, all passing false where the batches from 30 on pass
						// GameStats.isAllSongsUnlocked(), so an earlier unlock-all purchase has no
						// effect on them.
						List<SongInfo> songs = new List<SongInfo> ();

						songs.Add (
							new SongInfo (
								1,
								"Christmas Uplift",
								SongInfo.TYPE_SCORE,
								4000,
								0
								, false,
								480,
								0,
								string.Empty,
								11,
								1.1f,
								"https://media.example/93_ChristmasUplift.mp3",
								string.Empty,
								true,
								6f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"New Year Mood",
								SongInfo.TYPE_SCORE,
								4000,
								0,
								false,
								450,
								0,
								string.Empty,
								9.6f,
								1f,
								"https://media.example/82_NewYearMood.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Happy Whistle",
								SongInfo.TYPE_SCORE,
								6000,
								0,
								false,
								490,
								0,
								string.Empty,
								11,
								1.2f,
								"https://media.example/102_HappyWhistle.mp3",
								string.Empty,
								true,
								2.8f
							)
						);

						DatabaseHelper helper = DatabaseHelper.getInstance ();
						helper.insertListSongs (songs);

						dialogChangelog.SetActive (true);
					} 
					if (lastVersionCode <= 16) {
						dialogChangelog.SetActive (true);
					} 
					if (lastVersionCode <= 22) {
						dialogChangelog.SetActive (true);
					} 
					if (lastVersionCode <= 24) {
						dialogChangelog.SetActive (true);
					}
					if (lastVersionCode <= 28) {
						// Four songs. Old Love and Numb pass 0 and true here, but 4000 or 5000 and
						// false in getListSong1, so an upgrading player and a fresh install store
						// different arguments for them.
						List<SongInfo> songs = new List<SongInfo> ();

						songs.Add (
							new SongInfo (
								1,
								"Old Love",
								SongInfo.TYPE_SCORE,
								0,
								0
								, true,
								520,
								0,
								string.Empty,
								7.2f,
								0.1f,
								"https://media.example/OldLove.mp3",
								string.Empty,
								true,
								4f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Numb",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								520,
								0,
								string.Empty,
								8f,
								0.6f,
								"https://media.example/Numb.mp3",
								string.Empty,
								true,
								7f
							)
						);

						songs.Add (
							new SongInfo (
								1,
								"Despacito (Violin)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								false,
								860,
								0,
								string.Empty,
								11,
								0.8f,
								"https://media.example/Despacito%20(Violin%20Cover).mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Despacito (Guitar)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								false,
								520,
								0,
								string.Empty,
								10,
								0.8f,
								"https://media.example/Despacito%20(Guitar%20Cover).mp3",
								string.Empty,
								true,
								2f
							)
						);

						DatabaseHelper helper = DatabaseHelper.getInstance ();
						helper.insertListSongs (songs);

						dialogChangelog.SetActive (true);
					}
					if (lastVersionCode <= 30) {
						// Ten songs. From this batch on, paid entries take the unlock-all flag,
						// read once before the list is built. A player who bought unlock-all
						// before upgrading gets true in that position, as the free entries do.
						List<SongInfo> songs = new List<SongInfo> ();

						bool isAllSongsUnlocked = GameStats.isAllSongsUnlocked ();

						songs.Add (
							new SongInfo (
								1,
								"Chopin Spring Waltz",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								310,
								0,
								string.Empty,11,
								0.1f,
								"https://media.example/springwaltz_chopin.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Havana",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								540,
								0,
								string.Empty,
								9,
								0.5f,
								"https://media.example/Havana_Piano.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Remember To Forget Me",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								470,
								0,
								string.Empty,7.5f,
								0,
								"https://media.example/remember%20to%20forget%20me.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"The Blue Danube",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								305,
								0,
								string.Empty, 11,
								1,
								"https://media.example/BlueDanube.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Closer",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								310,
								0,
								string.Empty,
								8.5f,0.7f,
								"https://media.example/closer_piano.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Closer (Violin)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								530,
								0,
								string.Empty,
								9,0.2f,
								"https://media.example/closer_violin.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Por Una Cabeza (Moon Lute)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								450,
								0,
								string.Empty,
								9,
								0.6f,
								"https://media.example/por_una_cabeza_moonlute.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Por Una Cabeza (Violin)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								510,
								0,
								string.Empty,
								9.5f,0.1f,
								"https://media.example/por_una_cabeza_violin.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Sha la la",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								350,
								0,
								string.Empty,10,
								0.6f,
								"https://media.example/shalala_fullhouse_storage.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Song From Secret Garden",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								455,
								0,
								string.Empty,
								8,
								0.1f,
								"https://media.example/song_from_secret_garden.mp3",
								string.Empty,
								true,
								2f
							)
						);

						DatabaseHelper helper = DatabaseHelper.getInstance ();
						helper.insertListSongs (songs);

						dialogChangelog.SetActive (true);
					}
					if (lastVersionCode <= 32) {
						// Six songs built the same way; only Funny Story passes a literal true
						// instead of the flag.
						List<SongInfo> songs = new List<SongInfo> ();

						bool isAllSongsUnlocked = GameStats.isAllSongsUnlocked ();

						songs.Add (
							new SongInfo (
								1,
								"Funny Story",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								490,
								0,
								string.Empty,
								11,
								1f,
								"https://media.example/funny_story1.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Way To Be Wicked",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								760,
								0,
								string.Empty,
								10,
								1f,
								"https://media.example/way_to_be_wicked_resize.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Happy Care Free Piano",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								330,
								0,
								string.Empty,
								7.5f,
								0.1f,
								"https://media.example/happy_care_free.mp3",
								string.Empty,
								true,
								10f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Kidspolka Music Abc",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								395,
								0,
								string.Empty,
								10,
								1f,
								"https://media.example/kidspolka_musicabc_resize.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Lemon Tree ",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								630,
								0,
								string.Empty,
								8,
								1.2f,
								"https://media.example/lemontree_sax.mp3",
								string.Empty,
								true,
								4f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Don't Let Me Down (Piano & Cello)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								400,
								0,
								string.Empty,
								8,
								0.8f,
								"https://media.example/dont_let_me_down_piano_cello.mp3",
								string.Empty,
								true,
								2f
							)
						);

						DatabaseHelper helper = DatabaseHelper.getInstance ();
						helper.insertListSongs (songs);

						dialogChangelog.SetActive (true);
					}
					if (lastVersionCode <= 34) {
						List<SongInfo> songs = new List<SongInfo> ();

						bool isAllSongsUnlocked = GameStats.isAllSongsUnlocked ();

						// Childhood Dreams passes a literal true next to 5000 rather than the
						// flag, matching its entry in getListSong1.
						songs.Add (
							new SongInfo (
								1,
								"Childhood Dreams",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								true,
								440,
								0,
								string.Empty,
								10,
								1.2f,
								"https://media.example/ChildhoodDreams.mp3",
								string.Empty,
								true,
								3.5f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Classical Piano",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								350,
								0,
								string.Empty,
								9,
								1f,
								"https://media.example/ChildishStoryWithGuitar.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Childish Story",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								280,
								0,
								string.Empty,
								10,
								0f,
								"https://media.example/ClassicalPiano.mp3",
								string.Empty,
								true,
								3f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Touching And Intimate",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								390,
								0,
								string.Empty,
								9,
								1.1f,
								"https://media.example/TouchingAndIntimate.mp3",
								string.Empty,
								true,
								4f
							)
						);

						DatabaseHelper helper = DatabaseHelper.getInstance ();
						helper.insertListSongs (songs);

						dialogChangelog.SetActive (true);
					}
					if (lastVersionCode <= 36) {
						// Five songs; All Falls Down (Accoustic) passes 0 and true, and the other
						// four follow the flag.
						List<SongInfo> songs = new List<SongInfo> ();

						bool isAllSongsUnlocked = GameStats.isAllSongsUnlocked ();

						songs.Add (
							new SongInfo (
								1,
								"All Falls Down (Accoustic)",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								570,
								0,
								string.Empty,
								7.5f,
								1.6f,
								"https://media.example/all_falls_down_accoustic.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Rockabye",
								SongInfo.TYPE_SCORE,
								4000,
								0,
								isAllSongsUnlocked,
								530,
								0,
								string.Empty,
								8f,
								0.2f,
								"https://media.example/rockabye.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Ignite",
								SongInfo.TYPE_SCORE,
								4000,
								0,
								isAllSongsUnlocked,
								200,
								0,
								string.Empty,
								7.5f,
								1.5f,
								"https://media.example/ignite.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Dark Side",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								460,
								0,
								string.Empty,
								8f,
								1.2f,
								"https://media.example/darkside.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"All Falls Down (Edm)",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								560,
								0,
								string.Empty,
								9,
								0.1f,
								"https://media.example/all_falls_down_edm.mp3",
								string.Empty,
								true,
								2f
							)
						);

						DatabaseHelper helper = DatabaseHelper.getInstance ();
						helper.insertListSongs (songs);

						dialogChangelog.SetActive (true);
					}
					if (lastVersionCode <= 42) {
						// Eight songs whose URLs sit under an asset_bundle path. The Fat Rat Unity
						// and Windows pass true; the other six follow the flag.
						List<SongInfo> songs = new List<SongInfo> ();

						bool isAllSongsUnlocked = GameStats.isAllSongsUnlocked ();

						songs.Add (
							new SongInfo (
								1,
								"The Fat Rat Unity",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								460,
								0,
								string.Empty,
								11,
								0.1f,
								"https://media.example/asset_bundle/piano.tiles.challenge.mp3/thefatrat_unity.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Windows",
								SongInfo.TYPE_SCORE,
								0,
								0,
								true,
								930,
								0,
								string.Empty,
								11,
								0f,
								"https://media.example/asset_bundle/piano.tiles.challenge.mp3/Windows.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Wind Fall",
								SongInfo.TYPE_SCORE,
								4000,
								0,
								isAllSongsUnlocked,
								380,
								0,
								string.Empty,
								11,
								0.1f,
								"https://media.example/asset_bundle/piano.tiles.challenge.mp3/Windfall.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Electro House",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								670,
								0,
								string.Empty,
								10,
								0.1f,
								"https://media.example/asset_bundle/piano.tiles.challenge.mp3/electro_house_2012.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Hope",
								SongInfo.TYPE_SCORE,
								4000,
								0,
								isAllSongsUnlocked,
								350,
								0,
								string.Empty,
								9,
								0.1f,
								"https://media.example/asset_bundle/piano.tiles.challenge.mp3/hope.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Solstice",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								420,
								0,
								string.Empty,
								9.5f,
								0.1f,
								"https://media.example/asset_bundle/piano.tiles.challenge.mp3/solstice.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Summer Time",
								SongInfo.TYPE_SCORE,
								5000,
								0,
								isAllSongsUnlocked,
								1000,
								0,
								string.Empty,
								10,
								0.1f,
								"https://media.example/asset_bundle/piano.tiles.challenge.mp3/summer_time.mp3",
								string.Empty,
								true,
								2f
							)
						);
						songs.Add (
							new SongInfo (
								1,
								"Tyvedans",
								SongInfo.TYPE_SCORE,
								4000,
								0,
								isAllSongsUnlocked,
								460,
								0,
								string.Empty,
								10,
								0.1f,
								"https://media.example/asset_bundle/piano.tiles.challenge.mp3/Tyvedans.mp3",
								string.Empty,
								true,
								2f
							)
						);

						DatabaseHelper helper = DatabaseHelper.getInstance ();
						helper.insertListSongs (songs);

						dialogChangelog.SetActive (true);
					}
				}
				// Written after all matching batches, and also when the stored code is 0. If an
				// insert throws, this line is not reached and the same batches run again on the
				// next launch.
				GameStats.setCurrentVersionCode (currentVersionCode);
			}
		}
	}

	/// <summary>
	/// Builds the full built-in catalog that initData inserts on first launch. Free entries pass
	/// true in the sixth position and locked entries false. The diamond section mixes
	/// SongInfo.TYPE_DIAMOND entries with TYPE_SCORE ones, all passing false. Many titles also
	/// appear in the batches of checkVersionAndUpdate, mostly with the same arguments. That method
	/// skips its batches when the stored code is 0, so such an install gets them only from this
	/// list.
	/// </summary>
	static public List<SongInfo> getListSong1()
	{
		SongData songData = new SongData ();

		// Entries are added, and later passed to insertListSongs, in this order. First Snow, added
		// first, is the only entry with an empty URL. It gives the project path
		// "AudioClips/Firstsnow" in the next position and passes false in the slot where every
		// other entry passes true.
		List<SongInfo> listSong = new List<SongInfo>();

		//Free songs
		listSong.Add (
			new SongInfo (
				1,
				"First Snow",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				327,
				0,
				string.Empty,
				8,
				0.5f,
				string.Empty,
				"AudioClips/Firstsnow",
				false,
				2.5f
			)
		);
		// Uses the same URL and numbers as Despacito Remix in the version-8 batch, under a
		// different title.
		listSong.Add (
			new SongInfo (
				1,
				"Despacito",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				470,
				0,
				string.Empty,
				11,
				0.1f,
				"https://media.example/Despacito_Remix.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Whistle",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				300,
				0,
				string.Empty,
				11,
				0f,
				"https://media.example/whistle.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"The Autumn",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				426,
				0,
				string.Empty,
				10.5f,
				0f,
				"https://media.example/the_autumn.mp3",
				string.Empty,
				true,
				4f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Nang Am Xa Dan",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				313,
				0,
				string.Empty,
				9,
				0.4f,
				"https://media.example/nang_am_xa_dan.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Jingle Bell",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				379,
				0,
				string.Empty,
				10,
				1.1f,
				"https://media.example/jingle_bell.mp3",
				string.Empty,
				true,
				5f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"We Wish You A Merry Christmas",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				249,
				0,
				string.Empty,
				10.5f,
				0.6f,
				"https://media.example/we_wish_you_merry_christmas.mp3",
				string.Empty,
				true,
				5f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Mr Bean",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				350,
				0,
				string.Empty,
				12,
				0.7f,
				"https://media.example/mr_brean.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Clear Day",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				285,
				0,
				string.Empty,
				10,
				0.4f,
				"https://media.example/clear_day.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Christmas Now",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				235,
				0,
				string.Empty,
				8,
				0.9f,
				"https://media.example/christmas_now.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Happy Piano",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				190,
				0,
				string.Empty,
				11,
				0.1f,
				"https://media.example/100_HappyPianoSolo.mp3",
				string.Empty,
				true,
				5f
			)
		);
		// Also inserted, with identical arguments, by the version-30 batch, where it is one of the
		// free entries.
		listSong.Add (
			new SongInfo (
				1,
				"Chopin Spring Waltz",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				310,
				0,
				string.Empty,
				11,
				0.1f,
				"https://media.example/springwaltz_chopin.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"All Falls Down (Accoustic)",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				570,
				0,
				string.Empty,
				7.5f,
				1.6f,
				"https://media.example/all_falls_down_accoustic.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Morning In Paris",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				280,
				0,
				string.Empty,
				11,
				0.2f,
				"https://media.example/154_MorningInParis.mp3",
				string.Empty,
				true,
				5f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Be Happy",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				480,
				0,
				string.Empty,
				11,
				0.9f,
				"https://media.example/28_BeHappyMood.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Despacito (Flute)",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				590,
				0,
				string.Empty,
				11,
				0.2f,
				"https://media.example/despacito.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Shape Of You",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				500,
				0,
				string.Empty,
				9.2f,
				0.1f,
				"https://media.example/Shape%20of%20You_Violin.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Havana",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				540,
				0,
				string.Empty,
				9,
				0.5f,
				"https://media.example/Havana_Piano.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Funny Story",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				490,
				0,
				string.Empty,
				11,
				1f,
				"https://media.example/funny_story1.mp3",
				string.Empty,
				true,
				3f
			)
		);
		// The one free-section entry with 5000 in the fourth position; it still passes true, as it
		// does in the version-34 batch.
		listSong.Add (
			new SongInfo (
				1,
				"Childhood Dreams",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				true,
				440,
				0,
				string.Empty,
				10,
				1.2f,
				"https://media.example/ChildhoodDreams.mp3",
				string.Empty,
				true,
				3.5f
			)
		);
		// This entry and Windows use the asset_bundle URL path also used by the version-42 batch,
		// with the same arguments.
		listSong.Add (
			new SongInfo (
				1,
				"The Fat Rat Unity",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				460,
				0,
				string.Empty,
				11,
				0.1f,
				"https://media.example/asset_bundle/piano.tiles.challenge.mp3/thefatrat_unity.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Windows",
				SongInfo.TYPE_SCORE,
				0,
				0,
				true,
				930,
				0,
				string.Empty,
				11,
				0f,
				"https://media.example/asset_bundle/piano.tiles.challenge.mp3/Windows.mp3",
				string.Empty,
				true,
				2f
			)
		);

		//Locked songs
		listSong.Add (
			new SongInfo (
				1,
				"Classical Piano",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				350,
				0,
				string.Empty,
				9,
				1f,
				"https://media.example/ChildishStoryWithGuitar.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Childish Story",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				280,
				0,
				string.Empty,
				10,
				0f,
				"https://media.example/ClassicalPiano.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Touching And Intimate",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				390,
				0,
				string.Empty,
				9,
				1.1f,
				"https://media.example/TouchingAndIntimate.mp3",
				string.Empty,
				true,
				4f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Happy Care Free Piano",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				330,
				0,
				string.Empty,
				7.5f,
				0.1f,
				"https://media.example/happy_care_free.mp3",
				string.Empty,
				true,
				10f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Kidspolka Music Abc",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				395,
				0,
				string.Empty,
				10,
				1f,
				"https://media.example/kidspolka_musicabc_resize.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Lemon Tree ",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				630,
				0,
				string.Empty,
				8,
				1.2f,
				"https://media.example/lemontree_sax.mp3",
				string.Empty,
				true,
				4f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Don't Let Me Down (Piano & Cello)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				400,
				0,
				string.Empty,
				8,
				0.8f,
				"https://media.example/dont_let_me_down_piano_cello.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Way To Be Wicked",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				760,
				0,
				string.Empty,
				10,
				1f,
				"https://media.example/way_to_be_wicked_resize.mp3",
				string.Empty,
				true,
				2f
			)
		);
		// Wind Fall, Hope and Tyvedans pass 4000 where most locked entries pass 5000; the
		// version-42 batch uses the same amounts.
		listSong.Add (
			new SongInfo (
				1,
				"Wind Fall",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				380,
				0,
				string.Empty,
				11,
				0.1f,
				"https://media.example/asset_bundle/piano.tiles.challenge.mp3/Windfall.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Electro House",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				670,
				0,
				string.Empty,
				10,
				0.1f,
				"https://media.example/asset_bundle/piano.tiles.challenge.mp3/electro_house_2012.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Hope",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				350,
				0,
				string.Empty,
				9,
				0.1f,
				"https://media.example/asset_bundle/piano.tiles.challenge.mp3/hope.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Solstice",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				420,
				0,
				string.Empty,
				9.5f,
				0.1f,
				"https://media.example/asset_bundle/piano.tiles.challenge.mp3/solstice.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Summer Time",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				1000,
				0,
				string.Empty,
				10,
				0.1f,
				"https://media.example/asset_bundle/piano.tiles.challenge.mp3/summer_time.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Tyvedans",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				460,
				0,
				string.Empty,
				10,
				0.1f,
				"https://media.example/asset_bundle/piano.tiles.challenge.mp3/Tyvedans.mp3",
				string.Empty,
				true,
				2f
			)
		);
		// Locked here with 5000 and false, while the version-28 batch inserts Numb with 0 and
		// true.
		listSong.Add (
			new SongInfo (
				1,
				"Numb",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				520,
				0,
				string.Empty,
				8,
				0.6f,
				"https://media.example/Numb.mp3",
				string.Empty,
				true,
				7f
			)
		);
		// Happy Whistle is the only entry in this method with 6000, the same amount the version-14
		// batch gives it.
		listSong.Add (
			new SongInfo (
				1,
				"Happy Whistle",
				SongInfo.TYPE_SCORE,
				6000,
				0,
				false,
				490,
				0,
				string.Empty,
				11,
				1.2f,
				"https://media.example/102_HappyWhistle.mp3",
				string.Empty,
				true,
				2.8f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Feel Good Day",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				390,
				0,
				string.Empty,
				11.5f,
				0.7f,
				"https://media.example/feel_good_days.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Christmas Uplift",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				480,
				0,
				string.Empty,
				11,
				1.1f,
				"https://media.example/93_ChristmasUplift.mp3",
				string.Empty,
				true,
				6f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"New Year Mood",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				450,
				0,
				string.Empty,
				9.6f,
				1f,
				"https://media.example/82_NewYearMood.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"A Thousand Year",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				530,
				0,
				string.Empty,
				8.2f,
				0.1f,
				"https://media.example/AThousandYear.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Despacito (Moon Lute)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				390,
				0,
				string.Empty,
				12,
				0.1f,
				"https://media.example/Despacito_MoonLute.mp3",
				string.Empty,
				true,
				4f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Despacito (Saxophone)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				318,
				0,
				string.Empty,
				10,
				0.2f,
				"https://media.example/Despacito_Saxophone.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Despacito (Violin)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				860,
				0,
				string.Empty,
				11,
				0.8f,
				"https://media.example/Despacito%20(Violin%20Cover).mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Despacito (Guitar)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				520,
				0,
				string.Empty,
				10,
				0.8f,
				"https://media.example/Despacito%20(Guitar%20Cover).mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"We Don't Talk Anymore",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				500,
				0,
				string.Empty,
				9,
				0.3f,
				"https://media.example/WeDontTalkAnymore_Violin.mp3",
				string.Empty,
				true,
				4f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Attention",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				140,
				0,
				string.Empty,
				10,
				0f,
				"https://media.example/attention.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Life Begin",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				310,
				0,
				string.Empty,
				9,
				0.6f,
				"https://media.example/60_LifeBegin.mp3",
				string.Empty,
				true,
				3f
			)
		);
		// Old Love passes 4000 and false here, while the version-28 batch passes 0 and true for
		// it.
		listSong.Add (
			new SongInfo (
				1,
				"Old Love",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				520,
				0,
				string.Empty,
				7.2f,
				0.1f,
				"https://media.example/OldLove.mp3",
				string.Empty,
				true,
				4f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Spring Sonata",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				310,
				0,
				string.Empty,
				8,
				0.5f,
				"https://media.example/47_SpringSonata2.mp3",
				string.Empty,
				true,
				5f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Rush Columnals",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				240,
				0,
				string.Empty,
				10,
				0.1f,
				"https://media.example/83_Rush_Columnals.mp3",
				string.Empty,
				true,
				5f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Whistle",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				300,
				0,
				string.Empty,
				11,
				0f,
				"https://media.example/whistle.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Soledad",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				300,
				0,
				string.Empty,
				9,
				0f,
				"https://media.example/soledad.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Someone is leaving",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				1000,
				0,
				string.Empty,
				9,
				0.4f,
				"https://media.example/someone_is_leaving.mp3",
				string.Empty,
				true,
				5f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"The Blue Danube",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				305,
				0,
				string.Empty,
				11,
				1f,
				"https://media.example/BlueDanube.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Closer",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				310,
				0,
				string.Empty,
				8.5f,
				0.7f,
				"https://media.example/closer_piano.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Closer (Violin)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				530,
				0,
				string.Empty,
				9,
				0.2f,
				"https://media.example/closer_violin.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Remember To Forget Me",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				470,
				0,
				string.Empty,
				7.5f,
				0f,
				"https://media.example/remember%20to%20forget%20me.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Por Una Cabeza (Moon Lute)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				450,
				0,
				string.Empty,
				9,
				0.6f,
				"https://media.example/por_una_cabeza_moonlute.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Por Una Cabeza (Violin)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				510,
				0,
				string.Empty,
				9.5f,
				0.1f,
				"https://media.example/por_una_cabeza_violin.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Sha la la",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				350,
				0,
				string.Empty,
				10,
				0.6f,
				"https://media.example/shalala_fullhouse_storage.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Song From Secret Garden",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				455,
				0,
				string.Empty,
				8,
				0.1f,
				"https://media.example/song_from_secret_garden.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Love",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				515,
				0,
				string.Empty,
				11,
				0.8f,
				"https://media.example/70_Love.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Happy Fun",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				340,
				0,
				string.Empty,
				12,
				0.7f,
				"https://media.example/8_Happy_Fun.mp3",
				string.Empty,
				true,
				4f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Fly With Me",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				450,
				0,
				string.Empty,
				11,
				0.7f,
				"https://media.example/25_flywithme.mp3",
				string.Empty,
				true,
				6f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Inspiring Piano",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				370,
				0,
				string.Empty,
				9,
				0.5f,
				"https://media.example/79_InspiringPianoAndStrings.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"The Positive",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				375,
				0,
				string.Empty,
				9,
				0.4f,
				"https://media.example/the_positive.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Little Idea",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				340,
				0,
				string.Empty,
				9,
				0.2f,
				"https://media.example/little_idea.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"The Joy",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				265,
				0,
				string.Empty,
				9,
				0.4f,
				"https://media.example/the_joy.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Buddy",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				368,
				0,
				string.Empty,
				9,
				0f,
				"https://media.example/buddy.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Love Story",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				403,
				0,
				string.Empty,
				7.5f,
				0.4f,
				"https://media.example/love_story.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Fur Elise",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				290,
				0,
				string.Empty,
				10,
				0.4f,
				"https://media.example/fur_elise.mp3",
				string.Empty,
				true,
				9f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Silent Wind",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				281,
				0,
				string.Empty,
				8,
				0.4f,
				"https://media.example/silent_wind.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Happy Everyday",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				279,
				0,
				string.Empty,
				9.5f,
				0.4f,
				"https://media.example/happy_everyday.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Winter Holiday",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				290,
				0,
				string.Empty,
				9,
				0.4f,
				"https://media.example/winter_holiday.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"A New Beginning",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				265,
				0,
				string.Empty,
				9,
				0.4f,
				"https://media.example/a_new_beginning.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Flying To Sydney",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				350,
				0,
				string.Empty,
				10,
				0.5f,
				"https://media.example/52_Flyingtosydney2.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Strawberry Cupcakes",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				340,
				0,
				string.Empty,
				11,
				0.5f,
				"https://media.example/61_StrawberryCupcakes.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Classic Guitar",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				410,
				0,
				string.Empty,
				10.5f,
				0.6f,
				"https://media.example/78_ClassicGuitar.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Hopeful Piano",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				480,
				0,
				string.Empty,
				8,
				0.7f,
				"https://media.example/72_HopefulPiano.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Memory Lane",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				540,
				0,
				string.Empty,
				10,
				0.6f,
				"https://media.example/80_MemoryLane.mp3",
				string.Empty,
				true,
				3f
			)
		);

		//Diamond songs
		listSong.Add (
			new SongInfo (
				1,
				"Love Myself",
				SongInfo.TYPE_DIAMOND,
				10,
				0,
				false,
				420,
				0,
				string.Empty,
				10,
				0.9f,
				"https://media.example/51_Lovemyself2.mp3",
				string.Empty,
				true,
				3f
			)
		);
		// Summit, like the other TYPE_DIAMOND entries in this method, passes 10 where locked
		// TYPE_SCORE entries pass 4000 to 6000.
		listSong.Add (
			new SongInfo (
				1,
				"Summit",
				SongInfo.TYPE_DIAMOND,
				10,
				0,
				false,
				400,
				0,
				string.Empty,
				8.5f,
				0.5f,
				"https://media.example/summit.mp3",
				string.Empty,
				true,
				2f
			)
		);
		// A TYPE_SCORE entry inside the diamond section; the section comment does not limit which
		// type an entry uses.
		listSong.Add (
			new SongInfo (
				1,
				"Time To Grow",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				350,
				0,
				string.Empty,
				7.5f,
				0.5f,
				"https://media.example/time_to_grow.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"In Love",
				SongInfo.TYPE_DIAMOND,
				10,
				0,
				false,
				300,
				0,
				string.Empty,
				8,
				0f,
				"https://media.example/in_love.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"The Christmas",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				274,
				0,
				string.Empty,
				9,
				0.4f,
				"https://media.example/the_christmas.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Funny Winter Holiday",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				420,
				0,
				string.Empty,
				8.5f,
				0.5f,
				"https://media.example/funny_winter_holiday.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"River Flows In You",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				300,
				0,
				string.Empty,
				9.6f,
				0.2f,
				"https://media.example/river_flow_in_you.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Kiss The Rain",
				SongInfo.TYPE_DIAMOND,
				10,
				0,
				false,
				299,
				0,
				string.Empty,
				7,
				0.4f,
				"https://media.example/kiss_the_rain.mp3",
				string.Empty,
				true,
				3f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Gentle Love",
				SongInfo.TYPE_DIAMOND,
				10,
				0,
				false,
				340,
				0,
				string.Empty,
				9,
				0f,
				"https://media.example/gentle_love.mp3",
				string.Empty,
				true,
				9f
			)
		);
		// Rockabye through All Falls Down (Edm) match the version-36 batch, except that the batch
		// passes the unlock-all flag where these pass false.
		listSong.Add (
			new SongInfo (
				1,
				"Rockabye",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				530,
				0,
				string.Empty,
				8,
				0.2f,
				"https://media.example/rockabye.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Ignite",
				SongInfo.TYPE_SCORE,
				4000,
				0,
				false,
				200,
				0,
				string.Empty,
				7.5f,
				1.5f,
				"https://media.example/ignite.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Dark Side",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				460,
				0,
				string.Empty,
				8,
				1.2f,
				"https://media.example/darkside.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"All Falls Down (Edm)",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				560,
				0,
				string.Empty,
				9,
				0.1f,
				"https://media.example/all_falls_down_edm.mp3",
				string.Empty,
				true,
				2f
			)
		);
		listSong.Add (
			new SongInfo (
				1,
				"Aspiring Piano",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				504,
				0,
				string.Empty,
				9,
				0.4f,
				"https://media.example/aspiring_piano.mp3",
				string.Empty,
				true,
				3f
			)
		);
		// Spectre, the last entry, is in none of the version batches, so only the first-launch
		// seed inserts it.
		listSong.Add (
			new SongInfo (
				1,
				"Spectre",
				SongInfo.TYPE_SCORE,
				5000,
				0,
				false,
				370,
				0,
				string.Empty,
				11,
				0f,
				"https://media.example/spectre.mp3",
				string.Empty,
				true,
				3f
			)
		);

		// Returns a new list on each call. initData inserts it and then reloads from the database
		// rather than keeping these objects.
		return listSong;
	}
}
