using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// One player's state, kept in step by the server on every client; each client gives the player a
/// panel of its own.
/// </summary>
public class Properties : NetworkBehaviour
{
    public GameObject playerPanel;

    // The dirty bits follow this order: playerNum is 1, isChanged is 256.
    [SyncVar] public int playerNum, superSpeedCount, superMassCount, superJumpCount, deathCount;
    [SyncVar] public bool isSuperSpeed, isSuperMass, isSuperJump, isChanged;

    // The setters that the networking weaver would write for the SyncVars that are set.
    public int NetworkplayerNum
    {
        get { return playerNum; }
        set { SetSyncVar(value, ref playerNum, 1u); }
    }

    public int NetworksuperMassCount
    {
        get { return superMassCount; }
        set { SetSyncVar(value, ref superMassCount, 4u); }
    }

    public int NetworksuperJumpCount
    {
        get { return superJumpCount; }
        set { SetSyncVar(value, ref superJumpCount, 8u); }
    }

    public bool NetworkisChanged
    {
        get { return isChanged; }
        set { SetSyncVar(value, ref isChanged, 256u); }
    }

    public override void OnStartClient()
    {
        Instantiate(playerPanel, Vector3.zero, Quaternion.identity).GetComponent<PropertiesUpdate>().player = gameObject;
    }

    public void ServerTellClientChanged()
    {
        // Sends the cleared isChanged to the clients.
        if (isServer)
            SetDirtyBit(256u);
    }
}
