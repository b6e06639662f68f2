/*
 * Only on the server, spawns a random power-up prefab at one of several fixed heights while fewer
 * than signCountMax objects tagged CollectableItems exist. A countdown in time, reduced by frame
 * time, gates each attempt and is re-rolled between the two gap fields whether or not a sign
 * spawned.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RandomSign : NetworkBehaviour
{
    private Vector3 randomPosition = Vector3.zero;
    private float time;
    public int signCountMax;
    private int area;

    public GameObject[] powerSign;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!isServer)
            return;
        // time starts at 0, so the first attempt comes on the second server frame, once it has
        // gone negative.
        if (time < 0)
        {
            if (GameObject.FindGameObjectsWithTag("CollectableItems").Length < signCountMax)
            {
                // The float Range excludes 4, so area is 0 to 3 and case 4 is never reached.
                area = (int)Random.Range(0.0f, 4.0f);
                switch (area)
                {
                    case 0:
                        randomPosition.y = 29;
                        // The int Range excludes its upper bound, so x here is -16 to -1.
                        randomPosition.x = Random.Range(-16, 0);
                        break;
                    case 1:
                        randomPosition.y = 9;
                        randomPosition.x = Random.Range(-5, 6);
                        break;
                    case 2:
                        randomPosition.y = 32;
                        randomPosition.x = Random.Range(12, 17);
                        break;
                    case 3:
                    case 4:
                        randomPosition.y = 32;
                        randomPosition.x = Random.Range(12, 17);
                        break;
                }
                // Both axes are scaled by 1.26, so x -16 and y 29 become -20.16 and 36.54; z stays
                // 0.
                randomPosition.x *= 1.26f;
                randomPosition.y *= 1.26f;
                NetworkServer.Spawn(Instantiate(powerSign[Random.Range(0, powerSign.Length)], randomPosition, Quaternion.identity));
            }
            time = Random.Range(randomSignGenerationGapMin, randomSignGenerationGapMax);
        }
        else
            time -= Time.deltaTime;
    }

    /// <summary>
    /// Seconds between spawn attempts; the float Range can return either bound.
    /// </summary>
    public float randomSignGenerationGapMin = 4;

    public float randomSignGenerationGapMax = 9;
}
