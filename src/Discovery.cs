using UnityEngine;
using UnityEngine.Networking;

public class Discovery : NetworkDiscovery
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public override void OnReceivedBroadcast(string fromAddress, string data)
    {
        // Keep the base call so NetworkDiscovery still handles the broadcast before logging.
        base.OnReceivedBroadcast(fromAddress,data);
        Debug.Log("收到");
    }
}
