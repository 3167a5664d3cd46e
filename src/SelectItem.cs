/*
 * Tracks the item chosen in the inventory and equips it. ChooseItem re-enables the previously
 * selected slot button, disables the new one and shows the item through InventoryDisplay. OnEquip
 * then, for an unlocked item, swaps the equipped entry for the current tab (body or legs), stores
 * its skin ID in Constants and refreshes the limb sprites.
 */
using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class SelectItem : MonoBehaviour
{
    public Button CurrentItemSelectedButton;
    public ItemClass CurrentItemClass;
    /// <summary>
    /// Index 0 holds the equipped body item and index 1 the equipped legs item.
    /// </summary>
    public ItemClass[] CurrentItemClassEquipped;
    public InventoryDisplay Display;
    public Button ActionButton;
    [HideInInspector]
    public Constants constants;
    [HideInInspector]
    public TabSwitcher tabSwitcher;
    public Image[] tab;

    void Awake()
    {
        // The equipped body item is shown first; Constants and TabSwitcher must be on this same
        // GameObject.
        Display.OnChange(CurrentItemClassEquipped[0]);
        constants = GetComponent<Constants>();
        tabSwitcher = GetComponent<TabSwitcher>();
    }

    public void ChooseItem(SlotData slotdata)
    {
        ItemClass thisclass = slotdata.itemClass;
        Button thisbutton = slotdata.self;
        // A disabled slot button marks the selected slot, so the chosen slot cannot be picked
        // again until another is chosen.
        CurrentItemSelectedButton.interactable = true;
        thisbutton.interactable = false;
        CurrentItemSelectedButton = thisbutton;

        CurrentItemClass = thisclass;
        Display.OnChange(thisclass);
    }

    public void OnEquip()
    {
        if (CurrentItemClass.locked == false)
        {
            // The tab is found by comparing TabSwitcher's highlighted tab image with this array;
            // any other tab equips nothing.
            if (tabSwitcher.Current == tab[0]) // Body
            {

                CurrentItemClass.action = ItemClass.actions.Equipped;
                // The old item returns to Equip before it is replaced, so one item per slot is
                // marked Equipped.
                CurrentItemClassEquipped[0].action = ItemClass.actions.Equip;
                CurrentItemClassEquipped[0] = CurrentItemClass;
                ActionButton.interactable = false;

                constants.CurrentBodyID = CurrentItemClassEquipped[0].BodyID;
                constants.Equip();
                
                // text bottom right
                ActionButton.GetComponentInChildren<TextMeshProUGUI>().text = "Equipped";
            }
            else if (tabSwitcher.Current == tab[1]) // Legs
            {

                CurrentItemClass.action = ItemClass.actions.Equipped;
                CurrentItemClassEquipped[1].action = ItemClass.actions.Equip;
                CurrentItemClassEquipped[1] = CurrentItemClass;
                ActionButton.interactable = false;

                constants.CurrentLegID = CurrentItemClassEquipped[1].BodyID;
                constants.Equip();

                // text bottom right
                ActionButton.GetComponentInChildren<TextMeshProUGUI>().text = "Equipped";
            }
        }
    }
}
