using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

// The engine's part: the scene, a hosted match, the network and physics events, and the frames.
var scene = new HostScene();
NetworkServer.active = true;
// This frame runs Start on the components then in the scene, which leaves out the inactive
// prefabs; objects added later start in a later frame.
Engine.Frame(0.1f);
var first = new NetworkConnection();
scene.manager.OnServerConnect(first);
scene.manager.OnServerConnect(new NetworkConnection());
scene.manager.GetComponent<Discovery>().OnReceivedBroadcast("localhost", "match");
// Each frame passes one second of game time, and the loop runs until the tagged collectables
// number signCountMax.
while (Tagged("CollectableItems").Length < scene.randomSign.signCountMax)
    Engine.Frame(1f);

var players = Tagged("Player");
foreach (var sign in Tagged("CollectableItems"))
{
    Console.WriteLine($"{sign.name} at {sign.transform.position}");
    sign.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = players[0] });
}
Engine.Frame(1f);

foreach (var player in players)
    Console.WriteLine($"player {player.GetComponent<Properties>().playerNum} at {player.transform.position}, collecting sound played: {player.GetComponent<AudioSource>().isPlaying}");
foreach (var panel in Tagged("PlayerPanel"))
    Console.WriteLine($"panel of player {panel.GetComponent<PropertiesUpdate>().player.GetComponent<Properties>().playerNum}: "
        + string.Join(" ", panel.GetComponentsInChildren<Text>().Select(t => t.text)) + " | "
        + string.Join(" ", panel.GetComponentsInChildren<Image>().Select(i => i.color == Color.blue ? "blue" : "white")));

// Only the first connection is dropped, so the final count shows what OnStopClient and
// OnStopServer leave of the second.
scene.manager.OnServerDisconnect(first);
scene.manager.OnStopClient();
// Cleared before OnStopServer, so isServer reads false from then on.
NetworkServer.active = false;
scene.manager.OnStopServer();
Console.WriteLine($"left: {Tagged("Player").Length} players, {Tagged("PlayerPanel").Length} panels");

static GameObject[] Tagged(string tag)
{
    return GameObject.FindGameObjectsWithTag(tag);
}

// The scene and the prefabs, as the scene file lays them out.
public class HostScene
{
    public Manager manager;
    public RandomSign randomSign;
    public GameObject jumpSign = Prefab("SuperJumpSign", "CollectableItems");
    public GameObject massSign = Prefab("SuperMassSign", "CollectableItems");

    public HostScene()
    {
        var panel = Prefab("PlayerPanel", "PlayerPanel");
        for (int i = 0; i < 5; i++)
            panel.AddComponent<Text>().text = "0";
        for (int i = 0; i < 3; i++)
            panel.AddComponent<Image>();
        panel.AddComponent<PropertiesUpdate>();
        var player = Prefab("Player", "Player");
        player.AddComponent<Properties>().playerPanel = panel;
        player.AddComponent<SuperPower>();
        player.AddComponent<AudioSource>();
        jumpSign.AddComponent<SuperJumpSign>();
        massSign.AddComponent<SuperMassSign>();

        new GameObject("BornPosition1", "BornPositions").transform.position = new Vector3(-12, 4, 0);
        new GameObject("BornPosition2", "BornPositions").transform.position = new Vector3(12, 4, 0);
        var network = new GameObject("NetworkManager");
        manager = network.AddComponent<Manager>();
        manager.playerPrefab = player;
        network.AddComponent<Discovery>();
        randomSign = new GameObject("RandomSign").AddComponent<RandomSign>();
        randomSign.signCountMax = 2;
        randomSign.powerSign = new[] { jumpSign, massSign };
    }

    static GameObject Prefab(string name, string tag)
    {
        var prefab = new GameObject(name, tag);
        prefab.SetActive(false);
        return prefab;
    }
}
