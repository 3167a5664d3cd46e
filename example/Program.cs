// Does the host's part of Unity: builds the scene, reads one command a line from standard input,
// runs it through the stand-in's frames and prints what the screen would show after it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each non-blank input line gets exactly one printed answer: an error message, a note that the
    /// game quit, or the full description from Describe.
    /// </summary>
    public static void Main()
    {
        var scene = new Scene();
        // The first frame wakes and starts every component on an active object, so the opening
        // description shows the scene after Start rather than as the constructor left it;
        // components under the hidden inventory wait until it is shown.
        scene.Frames(1);
        Console.WriteLine(Describe(scene));
        string line;
        // Input stops at the end of the stream, or once any command has led a script to call
        // Application.Quit, which sets the flag checked here.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            // Words are split on single spaces with empty entries dropped, so runs of spaces do no
            // harm and a blank line is skipped without an answer.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // Stays null when the command ran, which tells the print below to describe the scene.
            string answer;
            try
            {
                // Number, Key and the link case throw FormatException for bad arguments, which the
                // handler turns into one message quoting the line; any other exception reports the
                // message of its innermost cause.
                answer = Run(scene, words);
            }
            catch (Exception e)
            {
                // Unity would log a script's exception and go on.
                answer = e is FormatException ? "'" + line + "': a number, key or URL is missing or out of range" : e.GetBaseException().Message;
            }
            // When the command ran and some script quit the game, that is reported instead of a
            // description.
            Console.WriteLine(answer ?? (Application.quit ? "the game quit" : Describe(scene)));
        }
    }

    /// <summary>Runs one command; returns null when done, else what went wrong.</summary>
    static string Run(Scene s, string[] w)
    {
        // w has at least one word, since Main skips empty lines; arguments follow in w[1] and
        // w[2].
        switch (w[0])
        {
            case "click":
                // Pixel coordinates have no range check; a click that hits nothing in the scene
                // still runs its frame.
                s.Click(Number(w, 1), Number(w, 2));
                return null;
            case "key":
                // The key is down during this single frame and released after it.
                s.Frames(1, Key(w));
                return null;
            case "hold":
                // The key comes first, then the frame count: 'hold UpArrow 30' runs 30 frames with
                // the arrow held and down only in the first; a count of 0 presses and releases
                // without running a frame.
                s.Frames(Number(w, 2, 0, 100000), Key(w));
                return null;
            case "wait":
                s.Frames(Number(w, 1, 0, 100000));
                return null;
            case "slot":
                // Index 0 to 5 with this scene; a slot under a hidden panel cannot be pressed, so
                // 'slot 2' is refused while Legs Items is inactive.
                var slot = s.Slots[Number(w, 1, 0, s.Slots.Length - 1)];
                return Press(s, slot.GetComponent<Button>(), () => s.SelectItem.ChooseItem(slot));
            case "equip":
                return Press(s, s.SelectItem.ActionButton, s.SelectItem.OnEquip);
            case "tab":
                int tab = Number(w, 1, 0, s.Tabs.Length - 1);
                // 0 is the body tab and 1 the legs tab; Scene.Tab uses the same index for the tab
                // image, the item panel and the detail panel.
                return Press(s, s.Tabs[tab], () => s.Tab(tab));
            case "body":
            case "legs":
                // Any integer is accepted as the step and passed on unchanged.
                int step = Number(w, 1);
                // ChangeStyle is not a Button, so Press only needs its object, the inventory, to
                // be shown; Constants.Equip then runs in the same frame, after the style change.
                return Press(s, s.ChangeStyle, () =>
                {
                    if (w[0] == "body")
                        s.ChangeStyle.IsBody(step);
                    else
                        s.ChangeStyle.IsLegs(step);
                    s.Constants.Equip();
                });
            case "quality":
                // Limited to the indexes of QualityNames, 0 to 2 here.
                int quality = Number(w, 1, 0, s.Settings.QualityNames.Length - 1);
                return Press(s, s.Settings.QualitySlider, () =>
                {
                    s.Settings.QualitySlider.value = quality;
                    s.Settings.QualityChange();
                });
            case "continue":
                // Continue sits under the text panel, so this press is refused whenever the text
                // box is hidden.
                return Press(s, s.TextBox.ContinueButton.GetComponent<Button>(), s.TextBox.ExitTextbox);
            case "link":
                // A missing URL gets the same FormatException message as a bad number.
                if (w.Length < 2)
                    throw new FormatException();
                // The URL is the second word as typed, so it cannot contain spaces.
                return Press(s, s.PlayerInput, () => s.PlayerInput.Browser(w[1]));
            case "exit":
                return Press(s, s.PlayerInput, s.PlayerInput.ExitGame);
            default:
                return "unknown command '" + w[0] + "'; README.md lists them";
        }
    }

    /// <summary>
    /// Both bounds are inclusive; a missing word, a non-integer or a value outside them throws
    /// FormatException, so 'wait 100001' and 'wait -1' both fail.
    /// </summary>
    static int Number(string[] w, int i, int min = int.MinValue, int max = int.MaxValue)
    {
        if (i < w.Length && int.TryParse(w[i], out int n) && n >= min && n <= max)
            return n;
        throw new FormatException();
    }

    /// <summary>
    /// Key names match regardless of case; IsDefined rejects a numeric word such as '9', which
    /// Enum.TryParse would otherwise accept as a value with no named key.
    /// </summary>
    static KeyCode Key(string[] w)
    {
        if (w.Length > 1 && Enum.TryParse(w[1], true, out KeyCode key) && Enum.IsDefined(key))
            return key;
        throw new FormatException();
    }

    /// <summary>
    /// Returns null on success, else a message naming the refused object.
    /// </summary>
    static string Press(Scene s, Behaviour button, Action onClick) =>
        s.Press(button, onClick) ? null : button.gameObject.name + " is not on screen or not interactable";

    static string Shown(GameObject obj) => obj.activeInHierarchy ? "shown" : "hidden";

    static string Sprites(Image[] images) => string.Join(", ", images.Select(i => i.sprite.name));

    /// <summary>
    /// Only reads state and runs no frame, so describing twice in a row gives the same text.
    /// </summary>
    static string Describe(Scene s)
    {
        var text = s.TextBox;
        var details = s.InventoryDisplay;
        // Each chest shows its image's sprite name next to the name, lock state and stack of the
        // item it holds.
        var chests = s.Chests.Select(c => $"{c.gameObject.name}: {c.sprite.sprite.name}, {c.Chest.Item.Name} locked {c.Chest.Item.locked}, stack {c.Chest.Item.stack}");
        // One line per part of the screen; the chosen slot is the index of the selected button
        // among Slots, or -1 when it matches none of them.
        return string.Join("\n", new[]
        {
            $"player {s.Player.transform.position} facing y {s.Player.transform.eulerAngles.y}, can walk {s.Player.CanWalk}, going to {s.Player.agent.destination}",
            $"camera {s.Camera.transform.position} angles {s.Camera.transform.eulerAngles}",
            string.Join("; ", chests),
            !text.Parent.activeInHierarchy ? "text box hidden" : $"text box {text.Name.text}: \"{text.TextField.text}\"{(text.ContinueButton.activeInHierarchy ? " [Continue]" : "")}",
            $"inventory {Shown(s.PlayerInput.inventory)}, pause screen {Shown(s.PlayerInput.PauseScreen)}, paused {s.PlayerInput.Paused}, time scale {Time.timeScale}",
            $"item details {Shown(details.statsbg)}: {string.Join(" | ", details.statstuff.Select(t => t.text?.Replace("\n", " ")))}; button \"{details.buttonText.text}\" " +
                $"alpha {details.buttonText.color.a}, interactable {details.button.interactable}; chosen slot {Array.FindIndex(s.Slots, i => i.GetComponent<Button>() == s.SelectItem.CurrentItemSelectedButton)}",
            $"wearing body {s.Constants.CurrentBodyID}, legs {s.Constants.CurrentLegID}; preview {Sprites(s.Constants.Limbs)}; player {Sprites(s.Constants.PlayerLimbs)}",
            $"tab {s.TabSwitcher.Current.gameObject.name}, panels {s.TabSwitcher.CurrentInv.name} and {s.TabSwitcher.CurrentItem.name}",
            $"quality {s.Settings.QualityName.text}: {s.Settings.QualityDescription.text}; level {QualitySettings.GetQualityLevel()}, " +
                $"post-processing {(s.Settings.PostProcessing.enabled ? "on" : "off")}, full screen {UnityEngine.Screen.fullScreen}",
            $"wheel angular velocity {s.Wheel.GetComponent<Rigidbody>().angularVelocity}, motion amount {s.Wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")):0.00}",
            "last URL opened: " + (Application.openedURL ?? "none"),
        });
    }
}
