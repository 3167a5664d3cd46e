/*
 * Drives a scripted game scene through frames, clicks, key presses and button presses, then checks
 * the visible results. It covers player walking and turning, the camera, chests and their text
 * box, inventory and pause menus, item details, equipping, tabs, quality settings, the wheel and
 * the link and exit actions. Each test builds its own scene through Start or Inventory, so no
 * state carries over between tests. Values are read from component fields after each step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Pixels that hit the ground 3 units either side of the player, and the chests, from the start.
    const float Left = 247, Right = 553, Ground = 300, ShirtChest = 559, StackChest = 241, Chest = 343;

    /// <summary>
    /// Runs one frame so the scene's startup has happened before a test acts. Tests that must
    /// change a value before that first frame use new Scene directly.
    /// </summary>
    static Scene Start()
    {
        var scene = new Scene();
        scene.Frames(1);
        return scene;
    }

    static Scene Inventory()
    {
        var scene = Start();
        scene.Frames(1, KeyCode.I);
        return scene;
    }

    /// <summary>
    /// Compares worn limbs by sprite name, so the same check fits both the preview limbs and the
    /// player's limbs.
    /// </summary>
    static string[] Sprites(Image[] limbs) => Array.ConvertAll(limbs, l => l.sprite.name);

    static string[] Stats(InventoryDisplay display) => Array.ConvertAll(display.statstuff, t => t.text);

    [Fact]
    public void GroundClickTurnsThePlayerAndWalksThere()
    {
        var s = Start();
        s.Click(Left, Ground);
        // A ground click turns the player before any frame runs. A point on the left gives a yaw
        // of 180 and a point on the right gives 0.
        Assert.Equal(180, s.Player.transform.eulerAngles.y);
        s.Click(Right, Ground);
        Assert.Equal(0, s.Player.transform.eulerAngles.y);
        s.Frames(120);
        Assert.Equal(3, s.Player.transform.position.x, 1);

        // When walking is blocked, a click far to the left neither turns the player nor moves the
        // agent's destination off x = 3.
        s.Player.CanWalk = false;
        s.Click(0, Ground);
        Assert.Equal(0, s.Player.transform.eulerAngles.y);
        Assert.Equal(3, s.Player.agent.destination.x, 1);
    }

    [Fact]
    public void CameraEasesAfterThePlayerAndFacesIt()
    {
        var s = Start();
        s.Click(Right, Ground);
        s.Frames(10);
        var camera = s.Camera.transform;
        // After 10 frames the camera is still partway between its start and the player, and turned
        // slightly (0.1 to 10 degrees) toward it.
        Assert.InRange(camera.position.x, 0.1, s.Player.transform.position.x - 0.1);
        Assert.InRange(camera.eulerAngles.y, 0.1, 10);
        s.Frames(120);
        Assert.Equal(s.Player.transform.position.x, camera.position.x, 2);
        // Height and depth stay fixed at 2 and -10 while only x follows the player.
        Assert.Equal((2, -10), (camera.position.y, camera.position.z));
    }

    [Fact]
    public void ClickedChestOpensUnlocksAndStacksItsItem()
    {
        var s = Start();
        Assert.Equal("You just found 1 Red Shirt", s.Chests[0].Chest.OpenMessage);
        Assert.Equal("chest closed", s.Chests[1].sprite.sprite.name);
        // The berries start locked. Opening this chest unlocks them and raises the stack from 2 to
        // 7, and the player is held still while the message shows.
        s.Items[4].stack = 2;
        s.Click(StackChest, Chest);
        Assert.Equal("chest open", s.Chests[1].sprite.sprite.name);
        Assert.False(s.Items[4].locked);
        Assert.Equal(7, s.Items[4].stack);
        Assert.False(s.Player.CanWalk);
    }

    [Fact]
    public void ChestRules()
    {
        var s = Start();
        s.Click(ShirtChest, Chest);
        s.TextBox.ExitTextbox();
        // A second click on a chest that is already open adds nothing and opens no text box, yet
        // walking stays blocked.
        s.Click(ShirtChest, Chest);
        Assert.Equal(1, s.Items[1].stack);
        Assert.False(s.Player.CanWalk);
        Assert.False(s.TextBox.Parent.activeInHierarchy);

        s.Click(StackChest, Chest);
        Assert.Equal(10, s.Items[4].stack);

        s = Start();
        // A gold chest still unlocks its item, but on a fresh scene its stack ends at 7 rather
        // than the 10 a normal chest gives.
        s.Chests[1].Chest.IsGold = true;
        s.Click(StackChest, Chest);
        Assert.False(s.Items[4].locked);
        Assert.Equal(7, s.Items[4].stack);

        s = Start();
        // While the game is paused, chest clicks are ignored: the shirt stays locked and the chest
        // stays closed.
        s.Frames(1, KeyCode.Escape);
        s.Click(ShirtChest, Chest);
        Assert.True(s.Items[1].locked);
        Assert.Equal("chest closed", s.Chests[0].sprite.sprite.name);

        s = new Scene();
        // Opened is set before the first frame, so the closed-or-open sprite is chosen from that
        // flag at startup.
        s.Chests[0].Chest.Opened = true;
        s.Frames(1);
        Assert.Equal("chest open", s.Chests[0].sprite.sprite.name);
    }

    [Fact]
    public void TextBoxTypesTheMessageUntilContinue()
    {
        var s = Start();
        var text = s.TextBox;
        var message = s.Chests[0].Chest.OpenMessage;
        s.Click(ShirtChest, Chest);
        Assert.Equal("Chest", text.Name.text);
        // The message appears one character per frame. For the 26-character message, one character
        // shows on the click, 24 more frames give 25, and the last frame completes it.
        Assert.Equal("Y", text.TextField.text);
        s.Frames(message.Length - 2);
        Assert.Equal(message.Length - 1, text.TextField.text.Length);
        // Continue stays hidden until the whole message is shown.
        Assert.False(text.ContinueButton.activeInHierarchy);
        s.Frames(1);
        Assert.Equal(message, text.TextField.text);

        // Continue clears the text, hides the box and lets the player walk again.
        Assert.True(s.Press(text.ContinueButton.GetComponent<Button>(), text.ExitTextbox));
        Assert.False(text.Parent.activeInHierarchy);
        Assert.Equal("", text.TextField.text);
        Assert.True(s.Player.CanWalk);

        s.Chests[1].Chest.OpenMessage = "";
        // With an empty message, the text is complete at once, so Continue shows without waiting.
        s.Click(StackChest, Chest);
        Assert.True(text.ContinueButton.activeInHierarchy);
    }

    [Fact]
    public void InventoryAndPauseKeysPauseAndExcludeEachOther()
    {
        var s = Inventory();
        var input = s.PlayerInput;
        (bool, bool, bool, float, bool) State() =>
            (input.inventory.activeInHierarchy, input.PauseScreen.activeInHierarchy, input.Paused, Time.timeScale, s.Player.CanWalk);
        // The tuple holds: inventory shown, pause screen shown, Paused flag, time scale, and
        // whether the player can walk.
        Assert.Equal((true, false, true, 0, false), State());
        s.Click(Left, Ground);
        // Ground clicks are ignored while the inventory is open, so the destination stays at 0.
        Assert.Equal(0, s.Player.agent.destination.x);
        s.Frames(1, KeyCode.Escape);
        Assert.Equal((true, false, true, 0, false), State());
        s.Frames(1, KeyCode.I);
        Assert.Equal((false, false, false, 1, true), State());
        s.Frames(1, KeyCode.Escape);
        Assert.Equal((false, true, true, 0, false), State());
        s.Frames(1, KeyCode.I);
        Assert.Equal((false, true, true, 0, false), State());
        s.Frames(1, KeyCode.Escape);
        Assert.Equal((false, false, false, 1, true), State());
    }

    [Fact]
    public void ItemDetailsShowEachKindOfItem()
    {
        var s = Inventory();
        var display = s.InventoryDisplay;
        Assert.True(display.Click.isPlaying);
        Assert.Equal(new[] { "Plain Shirt", "A plain shirt", "Defence\n+1", "Attack\n+0", "Speed\n+0" }, Stats(display));
        // Items that cannot be acted on show button text at alpha 130 with the button disabled.
        // The currently worn Plain Shirt is one of these.
        Assert.Equal(("Equipped", 130, false), (display.buttonText.text, display.buttonText.color.a, display.button.interactable));

        // Items[5] hides the stats background, and choosing a stat item shows it again.
        display.OnChange(s.Items[5]);
        Assert.False(display.statsbg.activeInHierarchy);
        display.OnChange(s.Items[3]);
        Assert.True(display.statsbg.activeInHierarchy);
        Assert.Equal(new[] { "Blue Pants", "A blue pants", "Defence\n+2", "Attack\n+2", "Speed\n+1" }, Stats(display));
        Assert.Equal(("Equip", 255, true), (display.buttonText.text, display.buttonText.color.a, display.button.interactable));
        Assert.Same(s.Items[3].sprite, display.sprite.sprite);
        s.Items[4].locked = false;
        display.OnChange(s.Items[4]);
        // Berries get a Use label, but the button stays disabled.
        Assert.Equal(("A berries", "Use", false), (display.statstuff[1].text, display.buttonText.text, display.button.interactable));

        display.OnChange(s.Items[1]);
        // A locked item hides its stats behind question marks and shows a Locked button.
        Assert.Equal(new[] { "Red Shirt", "Found in a chest", "Defence\n?", "Attack\n?", "Speed\n?" }, Stats(display));
        Assert.Equal(("Locked", 130, false), (display.buttonText.text, display.buttonText.color.a, display.button.interactable));
    }

    [Fact]
    public void ChoosingASlotHoldsItsButtonAndShowsItsItem()
    {
        var s = Inventory();
        var button = s.Slots[1].GetComponent<Button>();
        Assert.True(s.Press(button, () => s.SelectItem.ChooseItem(s.Slots[1])));
        // The chosen slot's button is disabled so it reads as held. Choosing another slot enables
        // it again.
        Assert.True(s.Slots[0].GetComponent<Button>().interactable);
        Assert.False(button.interactable);
        Assert.Equal("Red Shirt", s.InventoryDisplay.statstuff[0].text);
        Assert.Same(s.Items[1].sprite, s.Slots[1].itemSprite.sprite);
        s.SelectItem.ChooseItem(s.Slots[4]);
        Assert.True(button.interactable);
    }

    [Fact]
    public void EquipWearsTheItemOnTheTabInUse()
    {
        var s = Inventory();
        s.SelectItem.ChooseItem(s.Slots[1]);
        // Equipping a locked item changes nothing: it keeps the Equip action and the body ID stays
        // 0.
        s.SelectItem.OnEquip();
        Assert.Equal((ItemClass.actions.Equip, 0), (s.Items[1].action, s.Constants.CurrentBodyID));

        s.Items[1].locked = false;
        s.SelectItem.ChooseItem(s.Slots[1]);
        Assert.True(s.Press(s.SelectItem.ActionButton, s.SelectItem.OnEquip));
        // Equipping swaps the actions, so the new item becomes Equipped and the old one returns to
        // Equip. The matching ID becomes the item's index on that tab.
        Assert.Equal((ItemClass.actions.Equipped, ItemClass.actions.Equip), (s.Items[1].action, s.Items[0].action));
        Assert.Equal(1, s.Constants.CurrentBodyID);
        Assert.False(s.SelectItem.ActionButton.interactable);
        Assert.Equal("Equipped", s.InventoryDisplay.buttonText.text);
        var worn = new[] { "red shirt body", "red shirt arm", "plain pants left leg", "plain pants right leg" };
        // The preview limbs and the player's limbs both change together.
        Assert.Equal(worn, Sprites(s.Constants.Limbs));
        Assert.Equal(worn, Sprites(s.Constants.PlayerLimbs));

        // Tab 1 holds the legs, so the same swap happens there with Items[2] and Items[3] and
        // CurrentLegID.
        s.Tab(1);
        s.SelectItem.ChooseItem(s.Slots[3]);
        s.SelectItem.OnEquip();
        Assert.Equal((ItemClass.actions.Equipped, ItemClass.actions.Equip), (s.Items[3].action, s.Items[2].action));
        Assert.Equal(1, s.Constants.CurrentLegID);
        Assert.False(s.SelectItem.ActionButton.interactable);
        Assert.Equal("Equipped", s.InventoryDisplay.buttonText.text);
        Assert.Equal("blue pants right leg", s.Constants.PlayerLimbs[3].sprite.name);
    }

    [Fact]
    public void NewTabRecoloursAndSwitchesPanelsAndTheSameTabChangesNothing()
    {
        var s = Inventory();
        var tabs = s.TabSwitcher;
        // The second pass presses the tab that is already selected and expects the same colours
        // and panels.
        for (int i = 0; i < 2; i++)
        {
            s.Tab(1);
            Assert.Equal((tabs.Selected, tabs.Deselected), (s.Tabs[1].color, s.Tabs[0].color));
            Assert.True(s.InvPanels[1].activeInHierarchy && s.ItemPanels[1].activeInHierarchy);
            Assert.False(s.InvPanels[0].activeInHierarchy || s.ItemPanels[0].activeInHierarchy);
        }
        Assert.True(tabs.Click.isPlaying);
    }

    [Fact]
    public void StyleArrowsStepTheIdsAndTheSprites()
    {
        var s = Inventory();
        s.Press(s.ChangeStyle, () =>
        {
            // One step on each arrow moves both IDs to 1, and Equip then applies the sprites.
            s.ChangeStyle.IsBody(1);
            s.ChangeStyle.IsLegs(1);
            s.Constants.Equip();
        });
        var worn = new[] { "red shirt body", "red shirt arm", "blue pants left leg", "blue pants right leg" };
        Assert.Equal(worn, Sprites(s.Constants.Limbs));
        Assert.Equal(worn, Sprites(s.Constants.PlayerLimbs));
    }

    [Fact]
    public void QualitySliderSetsNameLevelAndPostProcessing()
    {
        var s = Start();
        Assert.False(UnityEngine.Screen.fullScreen);
        var settings = s.Settings;
        // The order 0, 2, 1 shows post-processing turning off again on the way down from High to
        // Medium, while the quality level stays 1.
        foreach (var (value, name, level, post) in new[] { (0, "Low", 0, false), (2, "High", 1, true), (1, "Medium", 1, false) })
        {
            settings.QualitySlider.value = value;
            settings.QualityChange();
            Assert.Equal((name, settings.QualityDescriptions[value]), (settings.QualityName.text, settings.QualityDescription.text));
            Assert.Equal((level, post), (QualitySettings.GetQualityLevel(), settings.PostProcessing.enabled));
        }
    }

    [Fact]
    public void ArrowKeysSpinTheWheelAndTheMotionAmountIsCapped()
    {
        var s = Start();
        var material = s.Wheel.motionVectorRenderer.material;
        int motion = Shader.PropertyToID("_MotionAmount");
        s.Frames(10, KeyCode.UpArrow);
        // Holding Up for 10 frames gives 0.1. Thirty more frames stop at the 0.25 limit, and 50
        // frames of Down leave -0.1.
        Assert.Equal(0.1, material.GetFloat(motion), 3);
        s.Frames(30, KeyCode.UpArrow);
        Assert.Equal(0.25, material.GetFloat(motion), 3);
        s.Frames(50, KeyCode.DownArrow);
        Assert.Equal(-0.1, material.GetFloat(motion), 3);
    }

    [Fact]
    public void LinkOpensTheUrlAndExitQuits()
    {
        var s = Start();
        s.Press(s.PlayerInput, () => s.PlayerInput.Browser("https://example.org"));
        // The link and exit calls are checked through the URL and quit flag that Application
        // records.
        Assert.Equal("https://example.org", Application.openedURL);
        s.Press(s.PlayerInput, s.PlayerInput.ExitGame);
        Assert.True(Application.quit);
    }
}
