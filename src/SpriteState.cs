/*
 * Asset pairing a chest's closed (Default) and opened (Active) sprites.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "spritestate", menuName = "Inventory/Sprite State")]
public class SpriteState : ScriptableObject
{
	public Sprite Default;
	public Sprite Active;
}
