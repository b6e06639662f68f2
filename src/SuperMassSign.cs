/*
 * Server-side mass power-up that is removed once below y 0. Touching a Player under the
 * superMassCountMax limit raises superMassCount by one, sets isChanged, calls the collect audio
 * RPC and destroys the sign.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SuperMassSign : NetworkBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!isServer)
            return;
        if (transform.position.y < 0)
        {
            Destroy(gameObject);
            NetworkServer.Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D hit)
    {
        if (!isServer)
            return;
        // The tag test runs first, so other objects never reach the GetComponent calls.
        if (hit.gameObject.tag == "Player" && hit.gameObject.GetComponent<Properties>().superMassCount < hit.gameObject.GetComponent<SuperPower>().superMassCountMax)
        {
            hit.gameObject.GetComponent<Properties>().NetworksuperMassCount = hit.gameObject.GetComponent<Properties>().superMassCount + 1;
            hit.gameObject.GetComponent<Properties>().NetworkisChanged = true;
            hit.gameObject.GetComponent<SuperPower>().CallRpcPlayCollectingAudio();

            Destroy(gameObject);
            NetworkServer.Destroy(gameObject);
        }
    }
}
