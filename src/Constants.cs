/*
 * Holds the selected body and leg skin IDs and copies the matching sprites from the shirt and
 * pants lists onto two sets of limb images, one for the menu and one for the player.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class Constants : MonoBehaviour
{
    public int CurrentBodyID;
    public int CurrentLegID;

    [HideInInspector]
    public UnlockablePants up;
    [HideInInspector]
    public UnlockableShirts us;

    public Image[] Limbs;
    public Image[] PlayerLimbs;

    /// <summary>
    /// Both skin lists must be components on this same GameObject.
    /// </summary>
    void Awake()
    {
        up = GetComponent<UnlockablePants>();
        us = GetComponent<UnlockableShirts>();
    }

    public void Equip()
    {
        // First throws if no entry has the ID, so each ID must be between 0 and the list count
        // minus one, and the lists are only filled in the Start of UnlockableShirts and
        // UnlockablePants. Limb index 0 is body, 1 arm, 2 left leg and 3 right leg, so both image
        // arrays need at least four entries.
        Limbs[0].sprite = us._AddBody.Where(l => l.id == this.CurrentBodyID).First().Body;
        Limbs[1].sprite = us._AddBody.Where(l => l.id == this.CurrentBodyID).First().Arm;

        Limbs[2].sprite = up._AddLegs.Where(l => l.id == this.CurrentLegID).First().LegL;
        Limbs[3].sprite = up._AddLegs.Where(l => l.id == this.CurrentLegID).First().LegR;

        PlayerLimbs[0].sprite = us._AddBody.Where(l => l.id == this.CurrentBodyID).First().Body;
        PlayerLimbs[1].sprite = us._AddBody.Where(l => l.id == this.CurrentBodyID).First().Arm;

        PlayerLimbs[2].sprite = up._AddLegs.Where(l => l.id == this.CurrentLegID).First().LegL;
        PlayerLimbs[3].sprite = up._AddLegs.Where(l => l.id == this.CurrentLegID).First().LegR;
    }
}
