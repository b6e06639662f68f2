/*
 * Mirrors a player's Properties onto child UI elements. Start caches five Text and three Image
 * children plus the player's Properties. Update rewrites the counts and tints three power icons
 * only on frames where isChanged is set, then clears that flag and calls ServerTellClientChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertiesUpdate : MonoBehaviour
{
    public GameObject player;

    UnityEngine.UI.Text[] text;
    UnityEngine.UI.Image[] image;

    Properties properties;
    
    // Start is called before the first frame update
    void Start()
    {
        // Indexes follow GetComponentsInChildren order, which includes this object and walks the
        // hierarchy depth first; fewer than five Text or three Image components throws
        // IndexOutOfRangeException.
        text = new UnityEngine.UI.Text[5];
        text[0] = GetComponentsInChildren<UnityEngine.UI.Text>()[0];
        text[1] = GetComponentsInChildren<UnityEngine.UI.Text>()[1];
        text[2] = GetComponentsInChildren<UnityEngine.UI.Text>()[2];
        text[3] = GetComponentsInChildren<UnityEngine.UI.Text>()[3];
        text[4] = GetComponentsInChildren<UnityEngine.UI.Text>()[4];

        image = new UnityEngine.UI.Image[3];
        image[0] = GetComponentsInChildren<UnityEngine.UI.Image>()[0];
        image[1] = GetComponentsInChildren<UnityEngine.UI.Image>()[1];
        image[2] = GetComponentsInChildren<UnityEngine.UI.Image>()[2];

        properties = player.GetComponent<Properties>();
        Debug.Log(this.name + "hasdasdajsdfhsakjfhsdfh");
    }

    // Update is called once per frame
    void Update()
    {
        if (properties.isChanged == true)
        {
            // D1 prints at least one digit and D2 pads to two, so a death count of 7 shows as 07.
            text[0].text = properties.superSpeedCount.ToString("D1");
            text[1].text = properties.superMassCount.ToString("D1");
            text[2].text = properties.superJumpCount.ToString("D1");
            text[4].text = properties.deathCount.ToString("D2");
            // Images 0, 1 and 2 track speed, mass and jump; blue marks the power as active, white
            // as inactive.
            if (properties.isSuperSpeed == true)
            {
                image[0].color = Color.blue;
            }
            else
            {
                image[0].color = Color.white;
            }

            if (properties.isSuperMass == true)
            {
                image[1].color = Color.blue;
            }
            else
            {
                image[1].color = Color.white;
            }

            if (properties.isSuperJump == true)
            {
                image[2].color = Color.blue;
            }
            else
            {
                image[2].color = Color.white;
            }
            // The sign scripts set this flag back to true when they raise a count, which triggers
            // the next refresh.
            properties.NetworkisChanged = false;
            properties.ServerTellClientChanged();
        }
    }
}
