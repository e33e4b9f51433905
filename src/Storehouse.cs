/*
 * Acts as iBoxDB's box recycler by queuing each received change set as bytes in memory. ShipTo
 * copies the queue under a lock, replays a non-empty copy on each given database, and returns how
 * many entries it shipped. Remove then drops that many entries from the front, so entries added in
 * the meantime stay queued. Dispose does nothing.
 */
using iBoxDB.LocalServer;
using iBoxDB.LocalServer.Replication;
using System.Collections.Generic;
public class Storehouse : IBoxRecycler
{
	List<byte[]> memoryStore = new List<byte[]>();

	public void OnReceived(Socket socket, BoxData outBox, bool normal)
	{
		lock (memoryStore)
		{
			memoryStore.Add(outBox.ToBytes());
		}
	}

	public int ShipTo(params IDatabase[] slaves)
	{
		byte[][] buf = null;
		lock (memoryStore)
		{
			// Copying under the lock lets the replay run without holding it while OnReceived keeps
			// appending.
			buf = memoryStore.ToArray();
		}
		List<BoxData> box = new List<BoxData>();
		foreach (var b in buf)
		{
			box.Add(new BoxData(b));
		}
		if (box.Count > 0)
		{
			foreach (var slave in slaves)
			{
				BoxData.SlaveReplicate(slave, box.ToArray());
			}
		}
		return box.Count;
	}

	/// <summary>
	/// count is meant to be the value ShipTo returned; RemoveRange throws if it exceeds the queue
	/// length.
	/// </summary>
	public void Remove(int count)
	{
		lock (memoryStore)
		{
			memoryStore.RemoveRange(0, count);
		}
	}



    public void Dispose()
    {
        
    }
}
