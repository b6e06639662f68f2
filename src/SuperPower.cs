using UnityEngine;
using UnityEngine.Networking;

public class SuperPower : NetworkBehaviour
{
    public int superJumpCountMax = 3;

    public int superMassCountMax = 3;

    [ClientRpc]
    public void RpcPlayCollectingAudio()
    {
        GetComponent<AudioSource>().Play();
    }

    // The server's call of the Rpc, as the networking weaver would write it; in host mode the local
    // client runs it at once.
    public void CallRpcPlayCollectingAudio()
    {
        RpcPlayCollectingAudio();
    }
}
