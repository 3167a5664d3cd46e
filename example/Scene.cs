// The scene that Unity would load, wired as the inspector would, and the host's clicks, keys and
// button presses. The example and the tests both build it, each from an empty world.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Every scripted object is created here with its fields set and its children parented, in an order
/// where each field's target already exists; the public fields let Program and the tests drive and
/// read the same objects.
/// </summary>
public class Scene
{
    public readonly Controller Player;
    public readonly Camera Camera;
    // The shirt chest and the berry chest.
    public readonly OpenChest[] Chests;
    public readonly TextBox TextBox;
    public readonly PlayerInput PlayerInput;
    // Plain Shirt, Red Shirt, Plain Pants, Blue Pants, Berries, Empty.
    public readonly ItemClass[] Items;
    /// <summary>
    /// One per entry of Items, in the same order, so Slots[i].itemClass is Items[i].
    /// </summary>
    public readonly SlotData[] Slots;
    public readonly Constants Constants;
    public readonly ChangeStyle ChangeStyle;
    public readonly TabSwitcher TabSwitcher;
    public readonly SelectItem SelectItem;
    public readonly InventoryDisplay InventoryDisplay;
    /// <summary>
    /// Index 0 is the body side and 1 the legs side in Tabs, InvPanels and ItemPanels alike; Tab
    /// uses one index for all three.
    /// </summary>
    public readonly Image[] Tabs;
    public readonly GameObject[] InvPanels, ItemPanels;
    public readonly Settings Settings;
    public readonly ExampleWheelController Wheel;

    public Scene()
    {
        // Clears every object of an earlier scene and resets input, time scale, quality, full
        // screen and the Application flags; without it, Camera.main would still return the
        // previous scene's camera, since it picks the first active camera created.
        Engine.Reset();
        Player = Add<Controller>("Player");
        Player.agent = Player.gameObject.AddComponent<NavMeshAgent>();
        Player.CanWalk = true;

        Camera = Add<Camera>("Main Camera");
        Camera.transform.position = new Vector3(0, 2, -10);
        // With the player at the origin the offset to it is (0, -2, 10), giving a pitch of about
        // 11.31 degrees down and a yaw of 0, so the camera starts looking at the player.
        Camera.transform.LookAt(Player.transform);
        var follow = Camera.gameObject.AddComponent<CameraFollow>();
        follow.target = Player.transform;
        follow.offset = new Vector3(0, 2, -10);
        Player.cam = Camera;

        var ground = Add<BoxCollider>("Ground");
        // The box spans y from -1 to 0, so a click on the floor hits its top face at y = 0.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(100, 1, 100);

        PlayerInput = Add<PlayerInput>("Input");
        // Inventory and pause screen start hidden; the components added to the inventory below are
        // not woken, started or updated until it becomes active.
        PlayerInput.inventory = NewObject("Inventory", null, false);
        PlayerInput.PauseScreen = NewObject("Pause Screen", null, false);
        PlayerInput.InvKey = KeyCode.I;
        PlayerInput.PauseKey = KeyCode.Escape;
        PlayerInput.player = Player;

        TextBox = Add<TextBox>("Text Box");
        // The name, text and Continue button live under this inactive panel, so they stay hidden
        // until the panel is activated.
        TextBox.Parent = NewObject("Text Panel", TextBox.transform, false);
        TextBox.Name = Add<TextMeshProUGUI>("Text Name", TextBox.Parent.transform);
        TextBox.TextField = Add<TextMeshProUGUI>("Text", TextBox.Parent.transform);
        TextBox.ContinueButton = Add<Button>("Continue", TextBox.Parent.transform).gameObject;
        TextBox.input = PlayerInput;
        TextBox.player = Player;

        Items = new[]
        {
            Item("Plain Shirt", 0, ItemClass.actions.Equipped),
            Item("Red Shirt", 1, ItemClass.actions.Equip),
            Item("Plain Pants", 0, ItemClass.actions.Equipped),
            Item("Blue Pants", 1, ItemClass.actions.Equip),
            Item("Berries", 0, ItemClass.actions.Use),
            Item("Empty", 0, ItemClass.actions.none),
        };
        // Red Shirt and Berries start locked, and they are the two items placed in the chests;
        // Berries hold a stack of 7 out of a maximum of 10.
        Items[1].locked = Items[4].locked = true;
        Items[4].MaxStack = 10;
        Items[4].stack = 7;
        // The chests stand on either side of the player's start, at x = 4 and x = -4 and 3 ahead;
        // the last argument is the chest's size.
        Chests = new[] { Chest("Shirt Chest", 4, Items[1], 1), Chest("Berry Chest", -4, Items[4], 5) };

        var inventory = PlayerInput.inventory;
        Constants = inventory.AddComponent<Constants>();
        // Limb images are made in the order Body, Arm, Left Leg, Right Leg, which is also the
        // order of worn below.
        Constants.Limbs = Limbs("Preview", inventory.transform);
        Constants.PlayerLimbs = Limbs("Player", Player.transform);
        var shirts = inventory.AddComponent<UnlockableShirts>();
        shirts.id = new[] { "Plain Shirt", "Red Shirt" };
        shirts.Body = new[] { Art("plain shirt body"), Art("red shirt body") };
        shirts.Arm_ = new[] { Art("plain shirt arm"), Art("red shirt arm") };
        var pants = inventory.AddComponent<UnlockablePants>();
        pants.Name_ = new[] { "Plain Pants", "Blue Pants" };
        pants.LegL_ = new[] { Art("plain pants left leg"), Art("blue pants left leg") };
        pants.LegR_ = new[] { Art("plain pants right leg"), Art("blue pants right leg") };
        var worn = new[] { shirts.Body[0], shirts.Arm_[0], pants.LegL_[0], pants.LegR_[0] };
        // Both the preview and the player start in the plain shirt and plain pants, matching
        // CurrentItemClassEquipped.
        foreach (var limbs in new[] { Constants.Limbs, Constants.PlayerLimbs })
            for (int i = 0; i < 4; i++)
                limbs[i].sprite = worn[i];

        TabSwitcher = inventory.AddComponent<TabSwitcher>();
        Tabs = new[] { Add<Image>("Body Tab", inventory.transform), Add<Image>("Legs Tab", inventory.transform) };
        // Only the body panels start active, matching Tabs[0] as the current tab.
        InvPanels = new[] { NewObject("Body Items", inventory.transform, true), NewObject("Legs Items", inventory.transform, false) };
        ItemPanels = new[] { NewObject("Body Item", inventory.transform, true), NewObject("Legs Item", inventory.transform, false) };
        TabSwitcher.Current = Tabs[0];
        TabSwitcher.CurrentInv = InvPanels[0];
        TabSwitcher.CurrentItem = ItemPanels[0];
        TabSwitcher.Click = Add<AudioSource>("Tab Click", inventory.transform);

        InventoryDisplay = inventory.AddComponent<InventoryDisplay>();
        InventoryDisplay.statsbg = NewObject("Stats", inventory.transform, true);
        var stats = InventoryDisplay.statsbg.transform;
        // Five stat lines, Stat 0 to Stat 4.
        InventoryDisplay.statstuff = Enumerable.Range(0, 5).Select(i => Add<TextMeshProUGUI>("Stat " + i, stats)).ToArray();
        InventoryDisplay.sprite = Add<Image>("Item Sprite", stats);
        InventoryDisplay.button = Add<Button>("Action Button", stats);
        InventoryDisplay.buttonText = Add<TextMeshProUGUI>("Action Text", InventoryDisplay.button.transform);
        InventoryDisplay.Click = Add<AudioSource>("Item Click", inventory.transform);

        Slots = Items.Select((item, i) =>
        {
            // Slots 0 and 1 go under Body Items, 2 and 3 under Legs Items, and 4 and 5 straight
            // under the inventory; a slot under an inactive panel counts as off screen for Press.
            var slot = Add<SlotData>(item.Name + " Slot", i < 2 ? InvPanels[0].transform : i < 4 ? InvPanels[1].transform : inventory.transform);
            // Each slot gets its own Button, which Program finds with GetComponent when pressing
            // or describing slots.
            slot.gameObject.AddComponent<Button>();
            slot.itemClass = item;
            slot.itemSprite = Add<Image>(item.Name + " Slot Sprite", slot.transform);
            return slot;
        }).ToArray();

        SelectItem = inventory.AddComponent<SelectItem>();
        SelectItem.Display = InventoryDisplay;
        SelectItem.ActionButton = InventoryDisplay.button;
        SelectItem.tab = Tabs;
        SelectItem.CurrentItemClassEquipped = new[] { Items[0], Items[2] };
        SelectItem.CurrentItemClass = Items[0];
        // The plain shirt's slot starts selected and not interactable, so pressing slot 0 is
        // refused at the start.
        SelectItem.CurrentItemSelectedButton = Slots[0].GetComponent<Button>();
        SelectItem.CurrentItemSelectedButton.interactable = false;
        ChangeStyle = inventory.AddComponent<ChangeStyle>();
        ChangeStyle.constants = Constants;

        Settings = Add<Settings>("Settings");
        Settings.QualitySlider = Add<Slider>("Quality Slider", Settings.transform);
        Settings.QualityName = Add<TextMeshProUGUI>("Quality Name", Settings.transform);
        Settings.QualityDescription = Add<TextMeshProUGUI>("Quality Description", Settings.transform);
        // Names and descriptions are matched by index with quality levels 0 to 2; Program takes
        // the slider's range from QualityNames.
        Settings.QualityNames = new[] { "Low", "Medium", "High" };
        Settings.QualityDescriptions = new[] { "Fast", "Shadows", "Shadows and effects" };
        Settings.PostProcessing = Camera.gameObject.AddComponent<PostProcessingBehaviour>();

        Wheel = Add<ExampleWheelController>("Wheel");
        Wheel.gameObject.AddComponent<Rigidbody>();
        Wheel.acceleration = 60;
        Wheel.motionVectorRenderer = Wheel.gameObject.AddComponent<Renderer>();
    }

    /// <summary>
    /// The new object is active and sits under parent, or is a root object when parent is null.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() =>
        NewObject(name, parent, true).AddComponent<T>();

    static GameObject NewObject(string name, Transform parent, bool active)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent;
        // Objects start active, so only hiding needs a call; SetActive(true) would also wake the
        // components of every active object at once, before the constructor had set their fields.
        if (!active)
            obj.SetActive(false);
        return obj;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static Image[] Limbs(string owner, Transform parent) =>
        new[] { "Body", "Arm", "Left Leg", "Right Leg" }.Select(limb => Add<Image>(owner + " " + limb, parent)).ToArray();

    /// <summary>
    /// ID lowercases the name and turns spaces into underscores, so 'Red Shirt' becomes
    /// 'red_shirt'; BodyID 0 or 1 is the index of the item's art in the shirt or pants arrays, and
    /// the stats follow from it: BodyID 1 gives Defence 2, Attack 2 and Speed 1.
    /// </summary>
    static ItemClass Item(string name, int bodyId, ItemClass.actions action) => new ItemClass
    {
        name = name, ID = name.ToLower().Replace(' ', '_'), Name = name, BodyID = bodyId, action = action, locked = false,
        MaxStack = 1, Description = "A " + name.ToLower(), UnlockDescription = "Found in a chest", sprite = Art(name),
        Defence = bodyId + 1, Attack = 2 * bodyId, Speed = bodyId,
    };

    OpenChest Chest(string name, float x, ItemClass item, int size)
    {
        var chest = Add<OpenChest>(name);
        chest.transform.position = new Vector3(x, 0.5f, 3);
        // A unit box around the chest, so a click on it reaches the chest's OnMouseDown.
        chest.gameObject.AddComponent<BoxCollider>();
        chest.sprite = chest.gameObject.AddComponent<Image>();
        chest.textBox = TextBox;
        // The closed and open art for the chest image.
        var sprites = new SpriteState { Default = Art("chest closed"), Active = Art("chest open") };
        chest.Chest = new ChestContents { name = name, Item = item, size = size, spriteState = sprites };
        return chest;
    }

    /// <summary>Runs frames with a key held; it is down in the first.</summary>
    public void Frames(int count, KeyCode? held = null)
    {
        // Input.Press marks the key down only for the first frame, because each frame ends by
        // clearing the keys that are down; the key stays held until ReleaseAll, so no key is held
        // between commands, and a count of 0 runs nothing.
        if (held.HasValue)
            Input.Press(held.Value);
        for (int i = 0; i < count; i++)
            Engine.Frame();
        Input.ReleaseAll();
    }

    /// <summary>A left click at the pixel, y up from the bottom, for one frame.</summary>
    public void Click(float x, float y)
    {
        // The button counts as newly down in this frame only; the frame casts a ray from
        // Camera.main through the pixel, so (400, 300) on the 800 by 600 screen aims straight
        // along the camera's forward axis.
        Input.PressMouse(new Vector3(x, y, 0));
        Engine.Frame();
        Input.ReleaseAll();
    }

    /// <summary>What the tab buttons' OnClick calls.</summary>
    public void Tab(int index)
    {
        TabSwitcher.SetNewSelection(Tabs[index]);
        TabSwitcher.SetNewInv(InvPanels[index]);
        TabSwitcher.SetNewItem(ItemPanels[index]);
    }

    /// <summary>A UI button: onClick runs in the next frame when the button is on screen and interactable.</summary>
    public bool Press(Behaviour button, Action onClick)
    {
        // A behaviour that is not a Button only needs its object to be active in the hierarchy.
        if (!button.gameObject.activeInHierarchy || button is Button b && !b.interactable)
            return false;
        // onClick runs inside the frame after Start and before Update, where the event system
        // would call it.
        Engine.Frame(onClick);
        return true;
    }
}
