/*
 * Asset holding one inventory item's ID, display text, sprite, durability and stack counts, skin
 * ID and stat modifiers, together with the action the menu offers and a locked flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Item", menuName = "Inventory/Item")]
public class ItemClass : ScriptableObject
{
	[Header("No spaces, lowercase only, may use undescores")]
	public string ID;

	[Header("May use spaces, may be the same as ID, player will see this in menu")]
	public string Name;

	[Header("Used to describe item, will show below the name")]
	[TextArea(3, 10)]
	public string Description;
	[TextArea(3, 10)]
	public string UnlockDescription;

	[Header("Used for inventory sorting")]
	public types type;

	[Header("Sprite used for in game menus")]
	public Sprite sprite;

	[Header("If Max = 0 durrability is not used")]
	public int durabilityMax;
	public int durability;

	[Header("How many of the item fits into the stack, may not be used with durability")]
	public int MaxStack;
	public int stack;

	/// <summary>
	/// SelectItem writes this into Constants as the body or leg skin ID when the item is equipped.
	/// </summary>
	[Header("Used for wearable skins")]
	public int BodyID;

	[Header("Modifier")]
	public int Defence;

	[Header("Modifier")]
	public int Attack;

	[Header("Modifier")]
	public int Speed;

	/// <summary>
	/// SelectItem.OnEquip swaps items between Equip and Equipped; InventoryDisplay enables the
	/// button only for Equip.
	/// </summary>
	public actions action;
	public enum types
	{
		body,
		legs,
		tool,
		consumable,
		trophy
	}
	public enum actions
	{
		Equip,
		Equipped,
		Use,
		none
	}
	/// <summary>
	/// Items start locked; OpenChest clears this when the chest holding the item is opened.
	/// </summary>
	public bool locked = true;
}
