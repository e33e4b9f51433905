/*
 * Holds game state in static fields and keeps player totals, flags and purchase counters in
 * PlayerPrefs. The static songInfo is the song being played: it is set before play and read by the
 * game-over screen. WHICH_STATE_MENU tracks which menu panel is showing. Totals are saved as
 * floats and cast back to long on read. setTotalScore and setTotalDiamonds add their argument to
 * the stored value rather than overwrite it, so a negative argument subtracts. User profile fields
 * sit under separate keys and are rebuilt into a UserInfo on request.
 */
using UnityEngine;
using AssemblyCSharp;
using Assets.PianoTiles.Scripts.Model;

public class GameStats : MonoBehaviour
{	
	/// <summary>
	/// Null until setCurrentPlayingSong runs; updateNumberStarReach skips the update when it is
	/// null, while setCurrentScore uses it directly.
	/// </summary>
	public static SongInfo songInfo;
		
	public static bool debug = false;

	public static string packageName = "piano.tiles.challenge";
	
	// store vertical scrollbar value of the last scene
	
	public static float verticalScrollbarValue = -1;
	
	private static int HOME_STATE = 1;

	private static int MUSIC_STATE = 2;

	private static int SETTING_STATE = 3;

	/// <summary>
	/// Holds one of the three state codes above and starts at home; the show methods set it and the
	/// is methods compare against it.
	/// </summary>
	public static int WHICH_STATE_MENU =  HOME_STATE;

	public static void showHome() {
		WHICH_STATE_MENU = HOME_STATE;
	}

	public static void showMusic() {
		WHICH_STATE_MENU = MUSIC_STATE;
	}

	public static void showSettings() {
		WHICH_STATE_MENU = SETTING_STATE;
	}

	public static bool isShowMusic() {
		return WHICH_STATE_MENU == MUSIC_STATE;
	}

	public static bool isShowHome() {
		return WHICH_STATE_MENU == HOME_STATE;
	}

	public static bool isShowSettings() {
		return WHICH_STATE_MENU == SETTING_STATE;
	}
	
	public static void setCurrentPlayingSong(SongInfo si) {
		songInfo = si;
	}
	
	public static void updateNumberStarReach(int starReach) {
		if (songInfo != null) {
			songInfo.temporaryNumberStarsReach = starReach;
		}
	}

	public static SongInfo getCurrentPlayingSong() {
		
		return songInfo;
	}	

	public static void setCurrentScore(int currentScore) {
		songInfo.setCurrentScore (currentScore);
	}
	
	public static void increaseBy6Diamonds () {
		setTotalDiamonds (6);
	}
	
	public static void increase600Points() {
		setTotalScore (600);
	}
	
	/// <summary>
	/// Adds to the stored count: with 15 stored, setTotalDiamonds(-2) saves 13 and
	/// setTotalDiamonds(1) saves 16.
	/// </summary>
	public static void setTotalDiamonds(long totalDiamonds)
	{
		long currentNumberDiamonds = getTotalDiamonds ();
		PlayerPrefs.SetFloat ("PREF_TOTAL_DIAMONDS", totalDiamonds + currentNumberDiamonds);
	}
	
	public static long getTotalDiamonds()
	{
		// A fresh install reads 15 diamonds, the default when the key has never been written.
		return (long)PlayerPrefs.GetFloat ("PREF_TOTAL_DIAMONDS",15);
	}	
	
	public static void setTotalScore(long score) {
		
		long oldScore = getTotalScore ();
		
		PlayerPrefs.SetFloat("PREF_TOTAL_SCORES", (score + oldScore));
	}
	
	public static long getTotalScore() {
		return (long)PlayerPrefs.GetFloat("PREF_TOTAL_SCORES", 0);
	}
	
	public static bool isFirstTimeInit()
	{
		// Reads 1 until toggleFirstTimeInit stores 0; resetFirstTimeInit writes 1 again.
		return PlayerPrefs.GetInt("PREF_FIRSTTIME_INITILIZE1", 1) == 1;
	}
	
	public static void toggleFirstTimeInit()
	{
		PlayerPrefs.SetInt("PREF_FIRSTTIME_INITILIZE1", 0);
	}
	
	public static void resetFirstTimeInit()
	{
		PlayerPrefs.SetInt("PREF_FIRSTTIME_INITILIZE1", 1);
	}
	
	public static int getCurrentVersionCode()
	{
		return PlayerPrefs.GetInt("PREF_CURRENT_VERSION", 0);
	}
	
	public static void setCurrentVersionCode(int currentVersion)
	{
		PlayerPrefs.SetInt("PREF_CURRENT_VERSION", currentVersion);
	}
	
	public static bool isSoundOn()
	{
		return PlayerPrefs.GetInt("PREF_SOUND_STATE", 1) == 1;
	}
	
	public static void toggleSound(bool val)
	{
		PlayerPrefs.SetInt("PREF_SOUND_STATE", val ? 1 : 0);
	}
	
	public static bool isRemoveAds()
	{
		return PlayerPrefs.GetInt("PREF_REMOVE_ADS", 0) == 1;
	}
	
	public static void RemoveAds()
	{
		PlayerPrefs.SetInt("PREF_REMOVE_ADS", 1);
	}
	
	public static void toggleUnLockAllSong()
	{
		PlayerPrefs.SetInt("PREF_UNLOCK_ALLSONG", 1);
	}
	
	public static bool isAllSongsUnlocked()
	{
		return PlayerPrefs.GetInt("PREF_UNLOCK_ALLSONG", 0) == 1;
	}
	
	public static int getPosBuyDiamonds()
	{
		return PlayerPrefs.GetInt("PREF_BUY_DIAMONDS", 1);
	}
	
	public static int getPosBuy1000Score() 
	{
		return PlayerPrefs.GetInt("PREF_BUY_1000SCORE", 1);
	}
	
	public static int getPosBuy2000Score()
	{
		return PlayerPrefs.GetInt("PREF_BUY_2000SCORE", 1);
	}
	
	/// <summary>
	/// The purchase counters read 1 when unset, and each increase stores the current value plus
	/// one, so the first increase saves 2.
	/// </summary>
	public static void increasePosBuyDiamonds()
	{
		int currentPosition = GameStats.getPosBuyDiamonds();
		PlayerPrefs.SetInt ("PREF_BUY_DIAMONDS", ++currentPosition);
	}
	
	public static void increasePosBuy1000Score()
	{
		int currentPosition = GameStats.getPosBuy1000Score();
		PlayerPrefs.SetInt ("PREF_BUY_1000SCORE", ++currentPosition);
	}
	
	public static void increasePosBuy2000Score()
	{
		int currentPosition = GameStats.getPosBuy2000Score();
		PlayerPrefs.SetInt ("PREF_BUY_2000SCORE", ++currentPosition);
	}

    public static void saveUser(UserInfo user)
    {
        PlayerPrefs.SetString("PREF_USER_ID", user.userId);
        PlayerPrefs.SetString("PREF_USER_NAME", user.username);
        PlayerPrefs.SetString("PREF_USER_PASSWORD", user.password);
        PlayerPrefs.SetInt("PREF_USER_LOSE", user.lose);
        PlayerPrefs.SetInt("PREF_USER_WIN", user.win);
        PlayerPrefs.SetString("PREF_USER_AVATAR_URL", user.avatarUrl);
    }

    public static UserInfo getUserInfo()
    {
        // A missing or empty id means no saved user, so null is returned before any other key is
        // read.
        string id = PlayerPrefs.GetString("PREF_USER_ID", null);
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        string name = PlayerPrefs.GetString("PREF_USER_NAME", null);
        string pass = PlayerPrefs.GetString("PREF_USER_PASSWORD", "123456");
        int lose = PlayerPrefs.GetInt("PREF_USER_LOSE", 0);
        int win = PlayerPrefs.GetInt("PREF_USER_WIN", 0);
        string avatarUrl = PlayerPrefs.GetString("PREF_USER_AVATAR_URL", null);

        UserInfo user = new UserInfo(id, name, pass, lose, win, avatarUrl);
        return user;
    }

    public static void updateUserName(string name)
    {
        PlayerPrefs.SetString("PREF_USER_NAME", name);
    }

    public static void updateAvatarUrl(string url)
    {
        PlayerPrefs.SetString("PREF_USER_AVATAR_URL", url);
    }

    public static void setLastestPlayingSongId(long id)
    {
        // The id is stored as a float and cast back to long by getLastestPlayingSongId.
        PlayerPrefs.SetFloat("PREF_LASTEST_SONG_ID", id);
    }

    public static long getLastestPlayingSongId()
    {
        return (long)PlayerPrefs.GetFloat("PREF_LASTEST_SONG_ID", 1); // get song 1 by default
    }
}
