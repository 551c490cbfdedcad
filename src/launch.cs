/*
 * Starts Partytrack tracking once, from Start, before this object's first frame.
 */
using UnityEngine;

public class launch : MonoBehaviour
{
    void Start()
    {
        Partytrack.start(0, "PARTYTRACK_APP_KEY");
    }

    void Update()
    {

    }
}
