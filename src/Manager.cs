/*
 * Spawns and numbers players on the server. Each new connection immediately gets a player at a
 * random "BornPositions" spawn point, numbered with the first value at or above a running counter
 * that no existing "Player" holds. A disconnect destroys that connection's players and lowers the
 * counter. Stopping the client removes every "PlayerPanel" object, and stopping the server resets
 * numbering to zero.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Manager : NetworkManager
{
    private int playerCount;

    private NetworkConnection conn0;

   

    private Discovery discovery;

    void Start()
    {
        discovery = GetComponent<Discovery>();
          
         Debug.Log(this.name);

    }

    void Update()
    {
    }

    public override void OnServerConnect(NetworkConnection conn)
    {
        Debug.Log("OnPlayerConnected");
        conn0 = conn;
        
        // A player is spawned as soon as the connection arrives, always with controller id 0.
        OnServerAddPlayer(conn, 0);
    }

    public override void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
    {
        GameObject[] bornPositions = GameObject.FindGameObjectsWithTag("BornPositions");
        // A disconnect lowers playerCount, so skip the numbers that players still hold.
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        // For example, with the counter at 1 and players holding 0 and 1, this loop stops at 2.
        while (System.Array.Exists(players, p => p.GetComponent<Properties>().playerNum == playerCount))
            playerCount++;
        //选择随机的出生点
        GameObject go = Instantiate(playerPrefab, bornPositions[Random.Range(0, bornPositions.Length)].transform.position, Quaternion.identity);
        go.GetComponent<Properties>().NetworkplayerNum = playerCount++;//设置玩家号
        Debug.Log(playerControllerId);
        NetworkServer.AddPlayerForConnection(conn, go, playerControllerId);
    }

    public override void OnServerDisconnect(NetworkConnection conn)
    {
        NetworkServer.DestroyPlayersForConnection(conn);
        playerCount--;
    }

    public override void OnStopClient()
    {
        var panels = GameObject.FindGameObjectsWithTag("PlayerPanel");
       
        foreach (var panel in panels) {
            Destroy(panel);
        }
    }

    public override void OnStopServer()
    {
        // Numbering restarts from 0 the next time the server starts.
        playerCount = 0;
    }
}
