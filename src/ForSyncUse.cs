using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Experimental.Rendering;

/// <summary>
/// ！！这个是不可用的 主要是供一些syncvar的赋值 ！！
/// </summary>
public class ForSyncUse : NetworkBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
