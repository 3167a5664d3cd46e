/*
 * Adds a signed step to the body or leg skin ID stored in the linked Constants.
 */
using UnityEngine;

public class ChangeStyle : MonoBehaviour
{
    public Constants constants;

    public void IsBody(int step)
    {
        constants.CurrentBodyID += step;
    }

    public void IsLegs(int step)
    {
        constants.CurrentLegID += step;
    }
}
