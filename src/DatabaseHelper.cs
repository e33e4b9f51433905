/*
 * Stores and reads SongInfo records in a local iBoxDB database under the app's persistent data
 * folder. getInstance hands out one shared helper, and its constructor sets that root folder.
 * Every method then builds its own DB with address 1, installs a Storehouse recycler, declares the
 * SongInfo table keyed on songId, opens it, does its work and disposes the database before
 * returning. No connection is kept between calls, so each call sees whatever earlier calls
 * committed. Ids are drawn by NewId in insertListSongs, and the other methods find rows by that
 * songId.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using iBoxDB.LocalServer;
using UnityEngine;

public class DatabaseHelper
{
    /// <summary>
    /// Created on the first getInstance call and returned by every later call.
    /// </summary>
    private static DatabaseHelper instance;

    private string DATABASE_PATH1;
    private string DATABASE_PATH2;

    private string DATABASE_PATH;

    public DatabaseHelper()
    {
        // Sets the folder that the DB instances created below keep their files in; getInstance
        // calls this constructor only when no instance exists yet.
        DB.Root(Application.persistentDataPath);
    }

    public static DatabaseHelper getInstance()
    {
        if (instance == null)
        {
            instance = new DatabaseHelper();
        }

        return instance;
    }

    /// <summary>
    /// Inserts each song in its own Cube transaction, so a failure partway leaves the earlier songs
    /// stored; an empty list opens and closes the database without writing anything.
    /// </summary>
    public void insertListSongs(List<SongInfo> info)
    {
        DB db = new DB(1);
        db.SetBoxRecycler(new Storehouse());
        // EnsureTable declares the SongInfo table with songId as its key and must run before Open,
        // which is why each method repeats this setup.
        db.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");

        AutoBox box = db.Open();
        foreach (SongInfo songInfo in info)
        {
            using (IBox box1 = box.Cube())
            {
                long id = box1.NewId();
                // The new key is written back into the caller's object, so after the call the list
                // passed in holds the stored ids.
                songInfo.songId = id;

                box1["SongInfo"].Insert(songInfo);

                // Assert throws when the commit did not succeed, which ends the loop before the
                // remaining songs are inserted.
                box1.Commit().Assert();
            }
        }
        box.GetDatabase().Dispose();
    }

    /// <summary>
    /// Returns every stored song in ascending songId order as a new list; an empty table gives an
    /// empty list.
    /// </summary>
    public List<SongInfo> getAllSongs()
    {
        DB db = new DB(1);
		db.SetBoxRecycler(new Storehouse());
        db.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");

        List<SongInfo> result = new List<SongInfo>();

        AutoBox box = db.Open();
        using (IBox box1 = box.Cube())
        {
			foreach (SongInfo so in box1.Select<SongInfo>("from SongInfo order by songId asc", true))
			{
				result.Add(so);	                
			}
        }
        box.GetDatabase().Dispose();

        return result;
    }

    public List<SongInfo> getUnlockSongs()
    {
        DB db = new DB(1);
		db.SetBoxRecycler(new Storehouse());
        db.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");

        List<SongInfo> result = new List<SongInfo>();

        AutoBox box = db.Open();
        using (IBox box1 = box.Cube())
        {
			// The ? is bound to true, so only songs whose isUnlock is true come back, in ascending
			// songId order.
			foreach (SongInfo so in box1.Select<SongInfo>("from SongInfo where isUnlock=? order by songId asc", true))
			{
				result.Add(so);	                
			}
        }
        box.GetDatabase().Dispose();

        return result;
    }

    /// <summary>
    /// Marks each given song unlocked both in its stored row and in the caller's object, so the
    /// in-memory list matches the database without reloading it.
    /// </summary>
    public void unlockAllSongs(List<SongInfo> songs)
    {
        DB db = new DB(1);
		db.SetBoxRecycler(new Storehouse());
        db.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");

        AutoBox box = db.Open();
        foreach (SongInfo info in songs)
        {
            SongInfo obj = box.SelectKey<SongInfo>("SongInfo", info.songId);

            obj.isUnlock = true;
            info.isUnlock = true;
            box.Update("SongInfo", obj);
        }
        box.GetDatabase().Dispose();
    }

    public SongInfo getSongAt(long songId)
    {
        DB db = new DB(1);
		db.SetBoxRecycler(new Storehouse());
        db.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");

        SongInfo info = null;

        AutoBox box = db.Open();
        using (IBox box1 = box.Cube())
        {
			// songId is the table key, so at most one row matches; info stays null when no song
			// has that id.
			foreach (SongInfo so in box1.Select<SongInfo>("from SongInfo where songId=? order by songId asc", songId))
			{
				info = so;	                
			}
        }
        box.GetDatabase().Dispose();

        return info;
    }

    /// <summary>
    /// Called from GameOverController when the best score or star count improved, to persist the
    /// song's progress fields under its songId.
    /// </summary>
    public void updateSongInfo(SongInfo info)
    {
        DB db = new DB(1);
		db.SetBoxRecycler(new Storehouse());
        db.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");

        AutoBox box = db.Open();

        SongInfo updateValue = box.SelectKey<SongInfo>("SongInfo", info.songId);
        updateValue.typeUnlock = info.typeUnlock;
        updateValue.isUnlock = info.isUnlock;
        updateValue.bestScore = info.bestScore;
        updateValue.currentScore = info.currentScore;
        updateValue.speed = info.speed;
        updateValue.scoreAtSpeed = info.scoreAtSpeed;
        updateValue.numberStarsReach = info.numberStarsReach;
        updateValue.pathSoundTrack = info.pathSoundTrack;

        box.Update("SongInfo", info);

        box.GetDatabase().Dispose();
    }

    /// <summary>
    /// Persists a changed star count for the row whose key is info.songId.
    /// </summary>
    public void updateNumberStars(SongInfo info)
    {
        DB db = new DB(1);
		db.SetBoxRecycler(new Storehouse());
        db.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");

        AutoBox box = db.Open();

        SongInfo updateValue = box.SelectKey<SongInfo>("SongInfo", info.songId);
        updateValue.numberStarsReach = info.numberStarsReach;

        box.Update("SongInfo", info);

        box.GetDatabase().Dispose();
    }

    /// <summary>
    /// Walks the whole table in songId order and removes each row by key, leaving the SongInfo
    /// table empty.
    /// </summary>
    public void deleteAllSongData()
    {
        DB db = new DB(1);
		db.SetBoxRecycler(new Storehouse());
        db.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");

        AutoBox box = db.Open();
        // Deletes every stored row, whatever id NewId gave it.
        using (IBox box1 = box.Cube())
        {
            foreach (SongInfo so in box1.Select<SongInfo>("from SongInfo order by songId asc"))
            {
                box.Delete("SongInfo", so.songId);
            }
        }
        box.GetDatabase().Dispose();
    }
}
