using System;

namespace AssemblyCSharp
{
    /// <summary>
    /// One song of the catalogue as stored in the database: how it unlocks, its track, its best
    /// result and, once earned, its custom speed.
    /// </summary>
    [Serializable]
    public class SongInfo
    {
        public const int TYPE_SCORE = 1;
        public const int TYPE_DIAMOND = 2;

        public long songId;
        public string songName;
        public int typeUnlock;
        public int scoreUnlock;
        public int bestScore;
        public bool isUnlock;
        public int maxScore;
        public int numberStarsReach;
        public int temporaryNumberStarsReach;
        public float defaultSpeed;
        public float delayStart;
        public string urlSoundTrack;
        public string pathSoundTrack;
        public bool isNeedDownload;
        public float delayEmptyEndSong;
        public int currentScore;
        /// <summary>-1 until custom speed mode opens.</summary>
        public float speed = -1;
        public int scoreAtSpeed;
        public bool isPlayCustomSpeedMode;

        public SongInfo()
        {
        }

        public SongInfo(long songId, string songName, int typeUnlock, int scoreUnlock, int bestScore, bool isUnlock,
            int maxScore, int numberStarsReach, string description, float defaultSpeed, float delayStart,
            string urlSoundTrack, string pathSoundTrack, bool isNeedDownload, float delayEmptyEndSong)
        {
            this.songId = songId;
            this.songName = songName;
            this.typeUnlock = typeUnlock;
            this.scoreUnlock = scoreUnlock;
            this.bestScore = bestScore;
            this.isUnlock = isUnlock;
            this.maxScore = maxScore;
            this.numberStarsReach = numberStarsReach;
            this.defaultSpeed = defaultSpeed;
            this.delayStart = delayStart;
            this.urlSoundTrack = urlSoundTrack;
            this.pathSoundTrack = pathSoundTrack;
            this.isNeedDownload = isNeedDownload;
            this.delayEmptyEndSong = delayEmptyEndSong;
        }

        public int getCurrentScore()
        {
            return currentScore;
        }

        public void setCurrentScore(int score)
        {
            currentScore = score;
        }

        public float getDefaultSpeed()
        {
            return defaultSpeed;
        }

        public string getUrlSoundTrack()
        {
            return urlSoundTrack;
        }

        /// <summary>
        /// One star per third of maxScore, at most three.
        /// </summary>
        public int getNumberStarCollectedBaseCurrentScore(int score)
        {
            return Math.Min(3, score * 3 / maxScore);
        }

        /// <summary>
        /// Raises bestScore to currentScore; says whether it did.
        /// </summary>
        public bool resetBestScoreBaseCurrentScore()
        {
            if (currentScore <= bestScore)
            {
                return false;
            }
            bestScore = currentScore;
            return true;
        }

        public bool isHaveMoreStars()
        {
            return temporaryNumberStarsReach > numberStarsReach;
        }

        /// <summary>
        /// Keeps the higher star count. The first normal round with three stars or more opens
        /// custom speed mode at the second loop's speed, starting from maxScore.
        /// </summary>
        public void swapStars()
        {
            if (isHaveMoreStars())
            {
                numberStarsReach = temporaryNumberStarsReach;
            }
            if (!isPlayCustomSpeedMode && temporaryNumberStarsReach >= 3 && speed == -1)
            {
                speed = getDefaultSpeed() * 1.15f;
                scoreAtSpeed = maxScore;
            }
        }
    }
}
