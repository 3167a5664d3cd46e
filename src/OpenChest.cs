/*
 * Drives one chest in the scene from its ChestContents asset. At start it fills the message
 * placeholders and shows the closed or opened sprite; on click it opens an unopened chest while
 * the game is not paused, unlocks the item, adds to its stack unless the chest holds gold, and
 * hands the chest to TextBox to show the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenChest : MonoBehaviour
{
    public ChestContents Chest;
    public Image sprite;
    public TextBox textBox;

    void Start()
    {
        // This overwrites the asset's own message, and it uses the item asset's object name, not
        // its Name field.
        Chest.OpenMessage = Chest.OpenMessage.Replace("[item]", Chest.Item.name).Replace("[size]", Chest.size.ToString());
        if (Chest.Opened == false)
        {
            Chest.SetSprite = Chest.spriteState.Default;
        }
        else
        {
            Chest.SetSprite = Chest.spriteState.Active;
        }
        sprite.sprite = Chest.SetSprite;
    }

    public void OnMouseDown()
    {
        // Walking is stopped on every click, before the opened and paused checks.
        textBox.player.CanWalk = false;
        if (Chest.Opened == false && !textBox.input.Paused)
        {
            Chest.Opened = true;
            Chest.SetSprite = Chest.spriteState.Active;
            sprite.sprite = Chest.SetSprite;

            Chest.Item.locked = false;

            if (Chest.IsGold == false)
            {
                // The stack is capped at MaxStack: with MaxStack 10 and stack 7, size 5 gives 10
                // and size 2 gives 9.
                if (Chest.Item.MaxStack <= Chest.size + Chest.Item.stack)
                    Chest.Item.stack = Chest.Item.MaxStack;
                else if (Chest.Item.MaxStack > Chest.size + Chest.Item.stack)
                    Chest.Item.stack += Chest.size;
                else
                    Debug.Log("No Size?");
            }

            textBox.ChestNotification(Chest);
        }
    }
}
