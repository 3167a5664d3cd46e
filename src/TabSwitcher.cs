/*
 * Keeps one highlighted tab image, one visible inventory panel and one visible item object, each
 * switched by showing the new one and hiding or dimming the old one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabSwitcher : MonoBehaviour
{
    /// <summary>
    /// Current, CurrentInv and CurrentItem must be set in the inspector, since each switch changes
    /// the old one.
    /// </summary>
    public Image Current;

    public GameObject CurrentInv;
    public GameObject CurrentItem;

    public Color32 Selected = new Color32(200, 200, 200, 90);
    public Color32 Deselected = new Color32(5, 5, 5, 50);

    public AudioSource Click;

    public void SetNewSelection(Image ni)
    {
        Click.Play();
        // Choosing the current tab again only plays the click and leaves the colours unchanged.
        if (ni != Current)
        {
            ni.color = Selected;
            Current.color = Deselected;
            Current = ni;
        }
    }

    public void SetNewInv(GameObject ni)
    {
        if (ni != CurrentInv)
        {
            ni.SetActive(true);
            CurrentInv.SetActive(false);
            CurrentInv = ni;
        }
    }
    public void SetNewItem(GameObject ns)
    {
        if (ns != CurrentItem)
        {
            ns.SetActive(true);
            CurrentItem.SetActive(false);
            CurrentItem = ns;
        }
    }
}
