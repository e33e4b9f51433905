// Stand-in for iBoxDB.LocalServer.Replication: the packets a master database hands its recycler,
// and SlaveReplicate, which applies them to another database.
using System;
using iBoxDB.LocalServer;
using LiteDB;

namespace iBoxDB.LocalServer.Replication
{
    public interface IBoxRecycler : IDisposable
    {
        void OnReceived(Socket socket, BoxData outBox, bool normal);
    }

    public class Socket
    {
    }

    public class BoxData
    {
        private readonly byte[] data;

        public BoxData(byte[] data)
        {
            this.data = data;
        }

        public byte[] ToBytes()
        {
            return data;
        }

        public static void SlaveReplicate(IDatabase slave, BoxData[] data)
        {
            foreach (BoxData packet in data)
            {
                ((Database)slave).Replicate(BsonSerializer.Deserialize(packet.data)["changes"].AsArray);
            }
        }
    }
}
