/*
 * Fills the game-over screen for the song held in GameStats, then saves the results and plays the
 * reward animation. Start reads the score, subtracts scoreAtSpeed in custom-speed mode, and adds
 * the result to the running total. It saves the song if its best score or stars improved, grants a
 * diamond for a full rating, and clears the temporary star count. animateStars then reveals stars
 * or crowns one every 0.25 seconds with a matching sound. The other public methods handle the
 * share, replay, home and note buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using AssemblyCSharp;

public class GameOverController : MonoBehaviour
{	
	public Text songTitle;
	
	public Text currentScoreText;
	
	public Text bestScore;
	
	public Text diamondStats;
	
	public Text scoreStats;
	
	public GameObject stars;
	
	public GameObject crowns;
	
	public GameObject newBestIcon;

    FMODUnity.StudioEventEmitter studioEvent;

    void Start()
    {
        studioEvent = GetComponent<FMODUnity.StudioEventEmitter>();
        SongInfo songInfo = GameStats.getCurrentPlayingSong();
		songTitle.text = songInfo.songName;		
		currentScoreText.text = songInfo.getCurrentScore().ToString();
		bestScore.text = "Best Score: " + songInfo.bestScore.ToString();
		
		// In custom-speed mode scoreAtSpeed is removed first, so a score of 150 with scoreAtSpeed
		// 100 counts as 50.
		int currentScore = songInfo.getCurrentScore();
        if(songInfo.isPlayCustomSpeedMode)
        {
            currentScore-=songInfo.scoreAtSpeed;
        }
		// The new-best badge needs a score above the stored best and above 20, so a 15 beating a
		// best of 10 shows no badge.
		if (currentScore > songInfo.bestScore && currentScore > 20) {
			newBestIcon.SetActive (true);
		}
			
		// setTotalScore adds to the stored total rather than replacing it.
		GameStats.setTotalScore (currentScore);
		
		// update best score + number stars
		if (songInfo.resetBestScoreBaseCurrentScore () || songInfo.isHaveMoreStars ()) {
			songInfo.swapStars ();
			DatabaseHelper.getInstance ().updateSongInfo (songInfo);
		}
		
		// Read before updateNumberStarReach(0) below clears it, so the diamond check and the
		// animation use this run's count.
		int numberStarsReach = songInfo.temporaryNumberStarsReach;
		
		// The top rating is 3 stars in normal mode and 6 in custom-speed mode; reaching it adds
		// one diamond to the stored total.
		if ((numberStarsReach == 3 && !songInfo.isPlayCustomSpeedMode) || (numberStarsReach == 6 &&
		songInfo.isPlayCustomSpeedMode)) {
			GameStats.setTotalDiamonds (1);
		}
	
		GameStats.updateNumberStarReach (0);
		
		// Read after the additions above, so the shown totals include this run.
		scoreStats.text = GameStats.getTotalScore ().ToString ();
		diamondStats.text = GameStats.getTotalDiamonds ().ToString ();

		StartCoroutine (animateStars (numberStarsReach, songInfo.isPlayCustomSpeedMode));
		
		GoogleAnalyticsHelper analyticsHelper = GetComponentInParent <GoogleAnalyticsHelper> ();
		analyticsHelper.logScreen ("GameOverScene");
    }
	
	public void share() {
		// Shares a store link built from GameStats.packageName, with an empty message text.
		AndroidUtils.share(string.Empty, "https://play.google.com/store/apps/details?id=" + GameStats.packageName);
	}
	
	/// <summary>
	/// In normal mode 0 to 3 lights that many stars; otherwise crowns are used, and numberStars - 4
	/// is the last crown index lit, so 4 lights one crown, 6 lights three, and 3 or less in custom
	/// mode lights none.
	/// </summary>
	IEnumerator animateStars(int numberStars, bool isPlayCustomMode)
	{
		// A sound plays only when something will light: any star in normal mode, or more than 3 in
		// custom mode.
		if ((numberStars > 0 && !isPlayCustomMode) || (numberStars > 3 && isPlayCustomMode)) {
			playOneshotSound(numberStars);
		}
		
		if (numberStars < 4 && !isPlayCustomMode) {
			stars.SetActive (true);
			crowns.SetActive (false);
			Animator[] animator = stars.GetComponentsInChildren<Animator>();
			// The stars object needs at least numberStars child Animators, or the index goes out
			// of range.
			for (int i = 0; i < numberStars; i++) {
				yield return new WaitForSeconds(0.25f); // 0.25 sec delay
				Animator anim = animator[i];
				anim.SetTrigger ("Pressed");
			}
		} else {
			stars.SetActive (false);
			crowns.SetActive(true);
			Animator[] animator = crowns.GetComponentsInChildren<Animator>();
			int lastCrownIndex = numberStars - 4; 
			// All three crown steps are waited through, so the timing is the same whatever the
			// count.
			for (int i = 0; i < 3; i++) {
				yield return new WaitForSeconds(0.25f); // 0.25 sec delay
			
				Animator anim = animator[i];
				
				
				if (i <= lastCrownIndex) {
					
					anim.SetTrigger ("CrownPressed");
				}
			}			
		}
	}

    /// <summary>
    /// Picks by numberStars % 3: a remainder of 1 gives one crown, 2 gives two and 0 gives three,
    /// so 4, 5 and 6 reuse the sounds of 1, 2 and 3.
    /// </summary>
    private void playOneshotSound(int numberStars)
    {
        string event1 = "event:/Sound/MainNotes/OneCrown";
        string event2 = "event:/Sound/MainNotes/TwoCrown";
        string event3 = "event:/Sound/MainNotes/ThreeCrown";
        string soundEvent;
        if (numberStars % 3 == 1)
        {
            soundEvent = event1;
        }
        else if (numberStars % 3 == 2)
        {
            soundEvent = event2;
        }
        else
        {
            soundEvent = event3;
        }
        studioEvent.playOneShot(soundEvent);
    }
	
	/// <summary>
	/// Asks the TestScript on this object or a parent to reload the play scene, then logs the play
	/// screen.
	/// </summary>
	public void reload() {
		TestScript testScript = GetComponentInParent <TestScript>();
		testScript.reloadPlayScene ();
		
		GoogleAnalyticsHelper analyticsHelper = GetComponentInParent <GoogleAnalyticsHelper> ();
		analyticsHelper.logScreen ("PlayScene");
	}
	
	public void backToHome() {
		MenuWrapper currentSiblingMenuWrapper = GetComponentInParent <MenuWrapper> ();
		currentSiblingMenuWrapper.detach ();	
	}

    public void playNotesClick()
    {
        SongController.getInstance().playNoteSAccordingClick(GetComponent<FMODUnity.StudioEventEmitter>());

    }
}
