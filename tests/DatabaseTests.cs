/*
 * Checks the song store behind DatabaseHelper and the replication path of the iBoxDB layer. Each
 * test runs inside a Game, which boots the host on a data folder of its own and deletes it on
 * dispose, so every test starts from the first-start catalogue. The first two tests compare the
 * stored rows with CanvasController.getListSong1, then update, unlock and delete through
 * DatabaseHelper, reading the store back each time. The third test builds a master database whose
 * recycler is a Storehouse, commits five changes and replays them into a second database.
 */
using System.Linq;
using AssemblyCSharp;
using iBoxDB.LocalServer;
using UnityEngine;
using Xunit;

public class DatabaseTests
{
    [Fact]
    public void TheCatalogueIsStoredInIdOrderAndUnlockedSongsAreSelected()
    {
        using (new Game())
        {
            // getListSong1 is the catalogue the first start stores, so the three comparisons show
            // that the rows come back in the same order with names, soundtrack urls and default
            // speeds intact.
            var expected = CanvasController.getListSong1();
            var songs = DatabaseHelper.getInstance().getAllSongs();
            Assert.Equal(expected.Select(s => s.songName), songs.Select(s => s.songName));
            Assert.Equal(expected.Select(s => s.getUrlSoundTrack()), songs.Select(s => s.getUrlSoundTrack()));
            Assert.Equal(expected.Select(s => s.getDefaultSpeed()), songs.Select(s => s.getDefaultSpeed()));
            var unlocked = DatabaseHelper.getInstance().getUnlockSongs();
            // The unlocked list must be exactly the unlocked subset in the same order, and at
            // least one song must start locked.
            Assert.Equal(songs.Where(s => s.isUnlock).Select(s => s.songId), unlocked.Select(s => s.songId));
            Assert.True(unlocked.Count < songs.Count);
            // No song has id 1000, so a missing key must give null rather than throw.
            Assert.Null(DatabaseHelper.getInstance().getSongAt(1000));
        }
    }

    [Fact]
    public void UpdatesUnlockingAllAndDeletingAllReachTheRowsAndTheObjects()
    {
        using (new Game())
        {
            DatabaseHelper db = DatabaseHelper.getInstance();
            SongInfo song = db.getSongAt(3);
            song.bestScore = 120;
            song.numberStarsReach = 2;
            db.updateSongInfo(song);
            // Song 3 is read back from the store, so this shows that the update was written and
            // not only set on the object.
            Assert.Equal(new[] { 120, 2 }, new[] { db.getSongAt(3).bestScore, db.getSongAt(3).numberStarsReach });

            var locked = db.getAllSongs().Where(s => !s.isUnlock).Take(3).ToList();
            db.unlockAllSongs(locked);
            Assert.All(locked, s => Assert.True(s.isUnlock));
            Assert.All(locked, s => Assert.True(db.getSongAt(s.songId).isUnlock));
            // Unlocking rewrites rows in place, so the count stays at the catalogue's 97.
            Assert.Equal(97, db.getAllSongs().Count);

            db.deleteAllSongData();
            Assert.Empty(db.getAllSongs());
        }
    }

    [Fact]
    public void TheStorehouseShipsEachCommitToAnotherDatabase()
    {
        using (new Game())
        {
            var store = new Storehouse();
            var master = new DB(7);
            master.SetBoxRecycler(store);
            master.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");
            AutoBox box = master.Open();
            foreach (SongInfo song in CanvasController.getListSong1().Take(3))
            {
                using (IBox cube = box.Cube())
                {
                    song.songId = cube.NewId();
                    cube["SongInfo"].Insert(song);
                    cube.Commit().Assert();
                }
            }
            SongInfo changed = box.SelectKey<SongInfo>("SongInfo", 2L);
            changed.bestScore = 77;
            box.Update("SongInfo", changed);
            box.Delete("SongInfo", 3L);
            box.GetDatabase().Dispose();

            var slave = new DB(8);
            slave.GetConfig().EnsureTable<SongInfo>("SongInfo", "songId");
            AutoBox copy = slave.Open();
            // Each non-empty commit hands the recycler one packet: three single-song inserts, then
            // the update and the delete, so five packets are expected to be shipped.
            Assert.Equal(5, store.ShipTo(copy.GetDatabase()));
            using (IBox cube = copy.Cube())
            {
                // NewId gave the three inserted songs ids 1, 2 and 3, and 3 was deleted, so only 1
                // and 2 remain, sorted by the order clause.
                Assert.Equal(new long[] { 1, 2 }, cube.Select<SongInfo>("from SongInfo order by songId asc").Select(s => s.songId));
            }
            Assert.Equal(77, copy.SelectKey<SongInfo>("SongInfo", 2L).bestScore);
            copy.GetDatabase().Dispose();

            // Once those five are removed, the test expects ShipTo to find nothing left to send.
            store.Remove(5);
            Assert.Equal(0, store.ShipTo(copy.GetDatabase()));
        }
    }
}
