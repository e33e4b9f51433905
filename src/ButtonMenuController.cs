/*
 * Main menu button handlers: loading the battle or profile scene asynchronously, opening the
 * rating page for the game's package, playing a click sound and toggling sound. The sound icon
 * follows GameStats' stored setting, read on Start and flipped on each toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class ButtonMenuController : MonoBehaviour
{
	public RawImage toggleSound;
	public Texture soundOnTexture, soundOffTexture;

	void Start ()
	{
		showSoundState(GameStats.isSoundOn());
	}

	private void showSoundState (bool val)
	{
		toggleSound.texture = val ? soundOnTexture : soundOffTexture;
	}

	public void showBattleScene () {
		SceneManager.LoadSceneAsync ("BattleScene");
	}

	public void rateUs ()
	{
		AndroidUtils.rate (GameStats.packageName);
	}

	public void toggleSoundBtn ()
	{
		bool isSoundOn = !GameStats.isSoundOn ();
		GameStats.toggleSound (isSoundOn);

		showSoundState (isSoundOn);
	}

	public void playNotesClick ()
	{
		SongController.getInstance ().playNoteSAccordingClick (GetComponent<FMODUnity.StudioEventEmitter>());
	}

	public void updateProfile () {
		SceneManager.LoadSceneAsync ("ProfileScene");
	}
}
