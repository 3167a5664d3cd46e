/*
 * Shows chest messages in a dialog that types them out. ChestNotification stops any running
 * typing, stores the chest's name and message and starts the coroutine; ExitTextbox stops it,
 * clears the text, hides the dialog and lets the player walk again. Walking is switched off each
 * time typing starts.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class TextBox : MonoBehaviour
{
    public GameObject Parent;
    public TextMeshProUGUI Name;
    public TextMeshProUGUI TextField;
    public GameObject ContinueButton;

    private string TextBoxName;
    private string NotifyText;
    public PlayerInput input;
    public Controller player;

    public void ChestNotification(ChestContents c)
    {
        // Stopping first means a second chest restarts the dialog instead of running two typers at
        // once.
        StopAllCoroutines();
        TextBoxName = c.Name;
        NotifyText = c.OpenMessage;
        StartCoroutine(TypeSentence());
    }

    IEnumerator TypeSentence()
    {
        player.CanWalk = false;
        // Continue stays hidden until the last character unless the message is empty.
        ContinueButton.SetActive(NotifyText.Length == 0);
        Parent.SetActive(true);
        Name.text = TextBoxName;
        TextField.text = "";
        // Types one character per frame; Continue appears on the last one, or at once
        // for an empty message.
        foreach (char letter in NotifyText.ToCharArray())
        {
            TextField.text += letter;

            if (TextField.text.Length == NotifyText.Length)
            {
                ContinueButton.SetActive(true);
            }
            yield return null;
        }
    }

    public void ExitTextbox()
    {
        StopAllCoroutines();
        Name.text = "";
        TextField.text = "";
        TextBoxName = "";
        NotifyText = "";
        Parent.SetActive(false);

        // This is what gives back control after a chest message.
        player.CanWalk = true;
    }
}
