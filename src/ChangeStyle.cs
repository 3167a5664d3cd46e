using UnityEngine;

public class ChangeStyle : MonoBehaviour
{
    public Constants constants;

    /// <summary>
    /// Shifts the ID by the given step; the result is not range-checked before Equip reads it.
    /// </summary>
    public void IsBody(int multiplier)
    {
        constants.CurrentBodyID += multiplier;
    }

    public void IsLegs(int multiplier)
    {
        constants.CurrentLegID += multiplier;
    }
}
