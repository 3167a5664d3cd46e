/*
 * Asset describing one chest: whether it is opened, whether it holds gold or an item, how many,
 * its sprites and the message shown on opening.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Chest", menuName = "Inventory/Chest")]

public class ChestContents : ScriptableObject
{

	[Header("Has the chest been opened")]
	public bool Opened = false;

	[Header("If its gold or an item")]
	public bool IsGold = false;

	public ItemClass Item;

	[Header("Sprite State used")]
	public SpriteState spriteState;
	public Sprite SetSprite;

	[Header("Amount to be given")]
	public int size;

	[Header("What is to be diplayed when you open the message")]
	[TextArea(3, 10)]
	public string OpenMessage = "You just found [size] [item]";

	public string Name = "Chest";
}
