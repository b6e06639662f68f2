using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

// One class, so that no two tests share the stand-in's scene at once.
public class GameTests
{
    readonly HostScene scene;

    public GameTests()
    {
        Engine.ClearScene();
        NetworkServer.active = true;
        scene = new HostScene();
    }

    static GameObject[] Tagged(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag);
    }

    [Fact]
    public void ManagerNumbersPlayersAtSpawnPointsAndRemovesThem()
    {
        var first = new NetworkConnection();
        scene.manager.OnServerConnect(first);
        scene.manager.OnServerConnect(new NetworkConnection());
        var players = Tagged("Player");
        Assert.Equal(new[] { 0, 1 }, players.Select(p => p.GetComponent<Properties>().playerNum));
        var spawns = Tagged("BornPositions").Select(b => b.transform.position).ToArray();
        Assert.All(players, p => Assert.Contains(p.transform.position, spawns));
        Assert.Equal(players, Tagged("PlayerPanel").Select(p => p.GetComponent<PropertiesUpdate>().player));

        scene.manager.OnServerDisconnect(first);
        Assert.Equal(new[] { players[1] }, Tagged("Player"));
        scene.manager.OnServerConnect(new NetworkConnection());
        // The first player left and a third joined, so the numbers read 1 and 2, and number 0 is
        // not given again while earlier players remain.
        Assert.Equal(new[] { 1, 2 }, Tagged("Player").Select(p => p.GetComponent<Properties>().playerNum));
        scene.manager.OnStopClient();
        Assert.Empty(Tagged("PlayerPanel"));
        scene.manager.OnStopServer();
        scene.manager.OnServerConnect(new NetworkConnection());
        // After OnStopServer the next player is numbered 0 again; it is the third tagged Player
        // because the two earlier players are still in the scene.
        Assert.Equal(0, Tagged("Player")[2].GetComponent<Properties>().playerNum);
    }

    [Fact]
    public void DiscoveryLogsABroadcast()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        scene.manager.GetComponent<Discovery>().OnReceivedBroadcast("localhost", "match");
        Assert.Contains("收到", log.ToString());
    }

    [Fact]
    public void RandomSignSpawnsOnTheServerAtItsPlacesUpToItsMaximum()
    {
        // Places lie on a 1.26 grid: x from -16 to -1 at y 29, from -5 to 5 at y 9 and from 12 to
        // 16 at y 32, 32 places in all.
        Vector3 Place(int x, int y) => new Vector3(x * 1.26f, y * 1.26f, 0);
        var places = Enumerable.Range(-16, 16).Select(x => Place(x, 29))
            .Concat(Enumerable.Range(-5, 11).Select(x => Place(x, 9)))
            .Concat(Enumerable.Range(12, 5).Select(x => Place(x, 32))).ToArray();
        // At frames 19, 39 and so on up to 199, there must be exactly signCountMax collectables,
        // and all of them are then destroyed.
        for (int frame = 0; frame < 200; frame++)
        {
            Engine.Frame(10f);
            Assert.All(Tagged("CollectableItems"), s => Assert.Contains(s.transform.position, places));
            if (frame % 20 == 19)
            {
                Assert.Equal(scene.randomSign.signCountMax, Tagged("CollectableItems").Length);
                Array.ForEach(Tagged("CollectableItems"), GameObject.Destroy);
            }
        }

        // Frame 199 left the scene empty, so the 20 frames with the server off must spawn nothing.
        NetworkServer.active = false;
        for (int frame = 0; frame < 20; frame++)
            Engine.Frame(10f);
        Assert.Empty(Tagged("CollectableItems"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PickupGivesAChargeBelowTheMaximumOnly(bool jump)
    {
        scene.manager.OnServerConnect(new NetworkConnection());
        var player = Tagged("Player")[0];
        var properties = player.GetComponent<Properties>();
        player.GetComponent<SuperPower>().superJumpCountMax = player.GetComponent<SuperPower>().superMassCountMax = 1;
        void Touch(GameObject by)
        {
            GameObject.Instantiate(jump ? scene.jumpSign : scene.massSign, new Vector3(0, 5, 0), Quaternion.identity)
                .SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = by });
        }

        // A sign touched by a spawn point, not a player, gives no charge and plays no sound.
        Touch(Tagged("BornPositions")[0]);
        Assert.False(properties.isChanged || player.GetComponent<AudioSource>().isPlaying);
        Touch(player);
        Assert.Equal(jump ? (1, 0) : (0, 1), (properties.superJumpCount, properties.superMassCount));
        Assert.True(properties.isChanged && player.GetComponent<AudioSource>().isPlaying);
        Assert.Single(Tagged("CollectableItems"));
        // Both maxima are 1, so the charge stays at 1 and the sign stays, leaving two
        // collectables.
        Touch(player);
        Assert.Equal(1, properties.superJumpCount + properties.superMassCount);
        Assert.Equal(2, Tagged("CollectableItems").Length);

        // One frame after the sign is put at y -1, one sign fewer remains.
        Tagged("CollectableItems")[0].transform.position = new Vector3(0, -1, 0);
        Engine.Frame(0.1f);
        Assert.Single(Tagged("CollectableItems"));
    }

    [Fact]
    public void PanelRedrawsAfterAChangeOnly()
    {
        scene.manager.OnServerConnect(new NetworkConnection());
        var properties = Tagged("Player")[0].GetComponent<Properties>();
        var panel = Tagged("PlayerPanel")[0];
        properties.superSpeedCount = 1;
        properties.superMassCount = 2;
        properties.superJumpCount = 3;
        properties.deathCount = 7;
        properties.isSuperMass = true;
        // Plain field writes leave isChanged false, so the frame keeps every Text at its initial
        // "0".
        Engine.Frame(0.1f);
        Assert.All(panel.GetComponentsInChildren<Text>(), t => Assert.Equal("0", t.text));

        properties.NetworkisChanged = true;
        Engine.Frame(0.1f);
        // The counts set above and deaths 7 give 1, 2, 3, 0 and 07, and only the second Image,
        // where isSuperMass is set, turns blue.
        Assert.Equal(new[] { "1", "2", "3", "0", "07" }, panel.GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal(new[] { Color.white, Color.blue, Color.white }, panel.GetComponentsInChildren<Image>().Select(i => i.color));
        Assert.False(properties.isChanged);
    }
}
