/*
 * Handles a song row's buttons: starting its song normally or at custom speed, buying it if
 * locked, and playing a click sound. Both start paths flag the mode on the row's SongInfo, store
 * it in GameStats as the current song and clear the game-over flag. They then pass the row's
 * parent, index and song to the MenuWrapper above, which starts the play scene.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class ButtonController : MonoBehaviour
{
	public int index;
	public RectTransform parent;
	public SongInfo songInfo;

	public void startPlayingSong ()
	{
		songInfo.isPlayCustomSpeedMode = false;
		GameStats.setCurrentPlayingSong (songInfo);

		RectangleParent.isGameOver = false;

		startPlayScene ();
	}

	public void startPlayingAtCustomSpeed ()
	{
		songInfo.isPlayCustomSpeedMode = true;
		GameStats.setCurrentPlayingSong (songInfo);

		RectangleParent.isGameOver = false;

		startPlayScene ();
	}

	private void startPlayScene ()
	{
		MenuWrapper wrapper = GetComponentInParent<MenuWrapper> ();
		wrapper.itemClicked = new MenuWrapper.RowInfo (parent, index, songInfo);

		wrapper.startPlayScene (songInfo);
	}

	public void buy ()
	{
		long totalScore = GameStats.getTotalScore ();
		long totalDiamonds = GameStats.getTotalDiamonds ();

		if (!songInfo.isUnlock)
		{
			MenuController script = GetComponentInParent<MenuController> ();
			// The same scoreUnlock price is checked against score or diamonds by typeUnlock; a
			// 500-diamond song unlocks only with at least 500 diamonds, and any other typeUnlock
			// shows the dialog.
			if ((songInfo.typeUnlock == SongInfo.TYPE_SCORE && songInfo.scoreUnlock <= totalScore)
				|| (songInfo.typeUnlock == SongInfo.TYPE_DIAMOND && songInfo.scoreUnlock <= totalDiamonds))
			{
				replaceItemParent (songInfo, script);

				//hide diamonds icon
				if (songInfo.typeUnlock == SongInfo.TYPE_DIAMOND)
					GetComponentInParent<CanvasController> ().slideOutDiamond ();
				else
					GetComponentInParent<CanvasController> ().slideOutNotes ();
			}
			else
			{
				script.showDialog ();
			}
		}
	}

	private void replaceItemParent (SongInfo si, MenuController script)
	{
		// The unlock is saved through DatabaseHelper before MenuController.BuyItem gets the song
		// and row parent.
		si.isUnlock = true;
		DatabaseHelper.getInstance ().updateSongInfo (si);

		script.BuyItem (si, parent);
	}
	
	public void playNotesClick ()
	{
		SongController.getInstance ().playNoteSAccordingClick (GetComponentInParent<FMODUnity.StudioEventEmitter>());
	}
}
