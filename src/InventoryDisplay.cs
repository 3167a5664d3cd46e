/*
 * Fills the item detail panel when an item is chosen. An item whose ID is "empty" hides the panel;
 * otherwise its name, sprite, description and three stat lines are shown and the action button is
 * set by item state. Locked items get their unlock text, question marks for stats and a dimmed,
 * disabled button; unlocked items whose action is Equip get an enabled Equip button; any other
 * action is shown by its enum name on a dimmed, disabled button.
 */
using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class InventoryDisplay : MonoBehaviour
{
    public GameObject statsbg;
    /// <summary>
    /// Index 0 is the name, 1 the description, 2 defence, 3 attack and 4 speed, so at least five
    /// entries are needed.
    /// </summary>
    public TextMeshProUGUI[] statstuff;
    public Image sprite;
    public Button button;
    public Image buttonGraphic;
    public TextMeshProUGUI buttonText;
    public AudioSource Click;

    public void OnChange(ItemClass item)
    {
        // The click plays before the empty check, so it sounds for every call.
        Click.Play();
        if (item.ID == "empty")
        {
            statsbg.SetActive(false);
            return;
        }
        else
        {
            statsbg.SetActive(true);
            statstuff[0].text = item.Name;
            sprite.sprite = item.sprite;
            // Locked is checked before the action, so a locked item never shows an enabled Equip
            // button even if its action is Equip.
            if (item.locked)
            {
                buttonText.text = "Locked";
                // Alpha 130 of 255 dims the label of the unavailable button.
                buttonText.color = new Color32(255, 255, 255, 130);
                button.interactable = false;
                statstuff[1].text = item.UnlockDescription;

                statstuff[2].text = "Defence" + "\n" + "?";
                statstuff[3].text = "Attack" + "\n" + "?";
                statstuff[4].text = "Speed" + "\n" + "?";
            }
            else if (item.action == ItemClass.actions.Equip)
            {

                buttonText.text = "Equip";
                button.interactable = true;
                buttonText.color = new Color32(255, 255, 255, 255);

                statstuff[1].text = item.Description;

                statstuff[2].text = "Defence" + "\n" + "+" + item.Defence.ToString();
                statstuff[3].text = "Attack" + "\n" + "+" + item.Attack.ToString();
                statstuff[4].text = "Speed" + "\n" + "+" + item.Speed.ToString();
            }
            else
            {
                buttonText.text = item.action.ToString();
                button.interactable = false;
                buttonText.color = new Color32(255, 255, 255, 130);

                statstuff[1].text = item.Description;

                statstuff[2].text = "Defence" + "\n" + "+" + item.Defence.ToString();
                statstuff[3].text = "Attack" + "\n" + "+" + item.Attack.ToString();
                statstuff[4].text = "Speed" + "\n" + "+" + item.Speed.ToString();
            }
        }
    }
}
