/*
 * Inventory slot that finds its own Button and shows its item's sprite, for SelectItem.ChooseItem
 * to use.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotData : MonoBehaviour
{

    public ItemClass itemClass;
    [HideInInspector]
    public Button self;
    public Image itemSprite;
    void Awake()
    {
        self = GetComponent<Button>();
        itemSprite.sprite = itemClass.sprite;
    }

}
