/*
 * Declares UserInfo, a serializable record of a player's id, name, password, loss and win counts
 * and avatar URL; its only constructor takes all six values in field order.
 */
using System;

namespace Assets.PianoTiles.Scripts.Model
{
    /// <summary>
    /// The signed-in player, as GameStats keeps it in PlayerPrefs.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public string userId;
        public string username;
        public string password;
        public int lose;
        public int win;
        public string avatarUrl;

        public UserInfo(string userId, string username, string password, int lose, int win, string avatarUrl)
        {
            this.userId = userId;
            this.username = username;
            this.password = password;
            this.lose = lose;
            this.win = win;
            this.avatarUrl = avatarUrl;
        }
    }
}
