// Part of the stand-in for the Unity engine: its networking in host mode, where the server's objects
// are the local client's and nothing crosses a network.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute
    {
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer { get { return NetworkServer.active; } }
        protected uint syncVarDirtyBits { get; private set; }

        /// <summary>
        /// Sets the dirty bit even when the value is unchanged in this stub, unlike Unity, which
        /// marks it dirty only on a change.
        /// </summary>
        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
        {
            fieldValue = value;
            SetDirtyBit(dirtyBit);
        }

        public void SetDirtyBit(uint dirtyBit)
        {
            syncVarDirtyBits |= dirtyBit;
        }

        public virtual void OnStartClient()
        {
        }
    }

    public class NetworkConnection
    {
        internal readonly List<GameObject> players = new List<GameObject>();
    }

    public static class NetworkServer
    {
        public static bool active;

        // Host mode: the local client starts the object at once.
        public static void Spawn(GameObject obj)
        {
            foreach (var behaviour in obj.GetComponentsInChildren<NetworkBehaviour>())
                behaviour.OnStartClient();
        }

        public static void Destroy(GameObject obj)
        {
            Object.Destroy(obj);
        }

        public static void AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
        {
            conn.players.Add(player);
            Spawn(player);
        }

        public static void DestroyPlayersForConnection(NetworkConnection conn)
        {
            foreach (var player in conn.players)
                Destroy(player);
            conn.players.Clear();
        }
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;

        public virtual void OnServerConnect(NetworkConnection conn)
        {
        }

        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
        }

        /// <summary>
        /// An empty body in this stub, unlike Unity, whose base method destroys the connection's
        /// players.
        /// </summary>
        public virtual void OnServerDisconnect(NetworkConnection conn)
        {
        }

        public virtual void OnStopClient()
        {
        }

        public virtual void OnStopServer()
        {
        }
    }

    public class NetworkDiscovery : MonoBehaviour
    {
        public virtual void OnReceivedBroadcast(string fromAddress, string data)
        {
        }
    }
}
