/*
 * Loads the current song's soundtrack into the attached AudioSource and wraps play, pause, stop,
 * speed and end-of-song checks around it. init must run first: it takes the clip from Resources
 * or, for downloaded songs, reads a local MPEG file in a coroutine, resets pitch, then primes
 * playback by playing muted for one second. isGoingEndSong is polled, and isDelayStop keeps it
 * from scheduling more than one stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class AudioClipController : MonoBehaviour {

	AudioSource audioSource;
	bool isDelayStop;
	SongInfo songInfo;
	float speed = 1f;

	// Use this for initialization
	public void init ()
	{
		audioSource = GetComponent<AudioSource>();
		songInfo = GameStats.getCurrentPlayingSong();

		if (!songInfo.isNeedDownload)
		{
			AudioClip clip = (AudioClip)Resources.Load(songInfo.pathSoundTrack);
			audioSource.clip = clip;
		}
		else
		{
			StartCoroutine (loadLocalFile(songInfo.pathSoundTrack));

		}

		resetToOrginalSpeed();

		loadAudioSong ();
	}

	IEnumerator loadLocalFile(string pathSoundTrack) {

		WWW www = new WWW("file://" + pathSoundTrack);
		
		//Wait until the AudioClip has loaded
		while (!www.isDone) {
			yield return null;
		}
		audioSource.clip = www.GetAudioClip(false,false,AudioType.MPEG);
	}

	public void play()
	{
		audioSource.PlayDelayed(0f);
		isDelayStop = false;
	}

	public void reset(float constSpeed)
	{
		// Speed compounds: two calls with 1.5 give pitch 2.25, not 1.5.
		speed = speed * constSpeed;
		isDelayStop = false;

		audioSource.pitch = speed;

		audioSource.Play();
	}

	public void resetToOrginalSpeed () {
		speed = 1f;
		isDelayStop = false;

		audioSource.pitch = speed;
	}

	public bool isDefaultSpeed () {
		return speed == 1f;
	}

	public bool isGoingEndSong()
	{

		// With a 120 s clip and a 4 s delayEmptyEndSong, this turns true from time 116 on.
		var isGoingEnd = audioSource.clip.length - audioSource.time < songInfo.delayEmptyEndSong;

		if (isGoingEnd && !isDelayStop) {
			isDelayStop = true;

			StartCoroutine (delayStop ());
		}
		return isGoingEnd || isEnd();
	}

	private IEnumerator delayStop () {
		// Stops halfway through the end window, e.g. 2 s after detection for a 4 s delay.
		yield return new WaitForSeconds (songInfo.delayEmptyEndSong / 2f);

		audioSource.Stop();
	}

	public bool isEnd()
	{
		// Stop rewinds to 0 while Pause keeps the position, so a paused song does not count as
		// ended.
		return !audioSource.isPlaying && audioSource.time == 0f;
	}

	public void stop()
	{
		audioSource.Stop ();
	}

	public void pause()
	{
		if (audioSource.isPlaying)
			audioSource.Pause ();
	}

	private void loadAudioSong()
	{
		mute ();
		audioSource.Play ();
		Invoke("stopLoadingAudio", 1f);
	}

	private void stopLoadingAudio () {
		audioSource.Pause ();
		unmute ();
		// Rewinds after the muted warm-up so real playback starts at the beginning.
		audioSource.time = 0;
	}

	public void mute()
	{
		audioSource.mute = true;
	}

	public void unmute()
	{
		audioSource.mute = false;
	}

	public void resume()
	{
		if (!audioSource.isPlaying && !RectangleParent.isGameOver)
			audioSource.Play ();
	}

	public void unloadSoundFile()
	{
		if (audioSource.clip != null) {
			audioSource.clip.UnloadAudioData();
			audioSource.clip = null;
		}
	}
}
