/*
 * Camera zoom navigation, HUD layout, inventory and interactive zones are tested in a level built
 * by World.Level. ZoomZone clicks swap the active view and move the camera, and BackToMainZoom
 * steps back one view at a time, resetting RotateLockController numbers. UIController layout is
 * checked at a wide aspect and at the default one. InventoryTests supplies the Item and Show
 * helpers that other classes reuse. The inventory and zone tests select items by clicking slots,
 * then click a target and check which objects toggle and which slots empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ZoomAndHudTests
{
    /// <summary>
    /// The zone is parented under the view it sits in, and the click target opens zoom with the
    /// given camera size and position.
    /// </summary>
    static ZoomZone Zone(Transform parent, GameObject view, float size, Vector2 pos)
    {
        ZoomZone zone = World.Add<ZoomZone>("Zone", parent);
        zone.zoom = view;
        zone.CameraSize = size;
        zone.CameraPos = pos;
        return zone;
    }

    [Fact]
    public void ZonesOpenViewsAndBackRestoresCameraAndResetsPuzzles()
    {
        // World.Level starts with mainZoom active.
        GameController game = World.Level();
        Assert.True(game.mainZoom.activeSelf);
        GameObject viewA = World.Make("ViewA", null, false);
        GameObject viewB = World.Make("ViewB", null, false);
        ZoomZone toA = Zone(game.mainZoom.transform, viewA, 3, new Vector2(1, 2));
        ZoomZone toB = Zone(viewA.transform, viewB, 0, Vector2.zero);
        RotateLockController puzzle = viewB.AddComponent<RotateLockController>();
        Sprite start = new Sprite(), moved = new Sprite();
        puzzle.numbers = new List<SpriteRenderer> { World.Add<SpriteRenderer>("Number", viewB.transform) };
        puzzle.startStates = new List<Sprite> { start };
        Engine.Frame();

        // Clicking toA hides mainZoom, shows viewA and moves the camera to CameraPos with z at -1,
        // here (1, 2, -1).
        World.Click(toA);
        Assert.True(viewA.activeSelf && !game.mainZoom.activeSelf);
        Assert.Equal(3, Camera.main.orthographicSize);
        Assert.Equal(new Vector3(1, 2, -1), Camera.main.transform.position);
        Assert.True(game.controllerUI.backButton.gameObject.activeSelf);
        Engine.Frame();
        World.Click(toB);
        Assert.True(viewB.activeSelf && !viewA.activeSelf);
        // toB has CameraSize 0, and the size stays at the 3 set by toA.
        Assert.Equal(3, Camera.main.orthographicSize);
        puzzle.numbers[0].sprite = moved;

        // Back goes up one level, from viewB to viewA rather than to mainZoom, and puts each
        // RotateLockController number back to its startStates sprite; the back button stays
        // because mainZoom is not yet shown.
        game.BackToMainZoom();
        Assert.True(viewA.activeSelf && !viewB.activeSelf);
        Assert.Same(start, puzzle.numbers[0].sprite);
        Assert.True(game.controllerUI.backButton.gameObject.activeSelf);
        // The second back reaches mainZoom: size 5, position (0, 0, -1), compared by adding (0, 0,
        // 1), and the back button hides.
        game.BackToMainZoom();
        Assert.True(game.mainZoom.activeSelf);
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.Equal(Vector3.zero, Camera.main.transform.position + new Vector3(0, 0, 1));
        Assert.False(game.controllerUI.backButton.gameObject.activeSelf);
    }

    [Fact]
    public void WideScreensMoveTheSidesAndTheLabelNamesTheLevel()
    {
        World.Reset();
        // With aspect 2, backButton and moreGamesButton move to x 91 and rightSide and tutorial to
        // -91, widePanel shows, and the label follows the scene's build index, 3.
        SceneManager.LoadScene(3);
        Camera.main.aspect = 2f;
        UIController ui = Object.FindObjectOfType<UIController>();
        Engine.Frame();
        Assert.Equal(91, ui.backButton.transform.position.x);
        Assert.Equal(91, ui.moreGamesButton.transform.position.x);
        Assert.Equal(-91, ui.rightSide.position.x);
        Assert.Equal(-91, ui.tutorial.position.x);
        Assert.True(ui.widePanel.gameObject.activeSelf);
        Assert.Equal("Level 3", ui.level.text);

        // Reset and reload at the default aspect: rightSide stays at 0 and widePanel stays off,
        // while levelNumber set before the first frame changes the label to 7.
        World.Reset();
        SceneManager.LoadScene(3);
        ui = Object.FindObjectOfType<UIController>();
        ui.levelNumber = 7;
        Engine.Frame();
        Assert.Equal(0, ui.rightSide.position.x);
        Assert.False(ui.widePanel.gameObject.activeSelf);
        Assert.Equal("Level 7", ui.level.text);
    }
}

public class InventoryTests
{
    /// <summary>
    /// The item starts inactive, under holder when one is given, with a child "mask" collider and
    /// an icon sprite named after it; Show then activates it and returns it for chaining.
    /// </summary>
    public static InventoryItem Item(string icon, GameObject holder = null)
    {
        GameObject go = World.Make(icon, holder == null ? null : holder.transform, false);
        InventoryItem item = go.AddComponent<InventoryItem>();
        item.mask = World.Add<BoxCollider2D>("mask", go.transform);
        item.InventoryIcon = new Sprite { name = icon };
        return item;
    }

    public static InventoryItem Show(InventoryItem item)
    {
        item.gameObject.SetActive(true);
        return item;
    }

    static InventorySlot Slot(GameController game, int i)
    {
        return game.inventoryController.Slots[i];
    }

    [Fact]
    public void ItemsFillFreeSlotsAndSwitchTheirObjects()
    {
        GameController game = World.Level();
        InventoryItem key = Item("key");
        GameObject shown = World.Make("Shown", null, false), hidden = World.Make("Hidden");
        key.toEnable = new[] { shown };
        key.toDisable = new[] { hidden };
        int collected = 0;
        key.OnItemCollected.method.AddListener(() => collected++);
        // key goes to slot 0 and rope to slot 1; collecting hides the item, enables toEnable,
        // disables toDisable and raises OnItemCollected once.
        World.Click(Show(key));
        World.Click(Show(Item("rope")));

        Assert.Same(key.InventoryIcon, Slot(game, 0).Icon.sprite);
        Assert.True(Slot(game, 0).Icon.gameObject.activeSelf && Slot(game, 1).Icon.gameObject.activeSelf);
        Assert.False(key.gameObject.activeSelf);
        Assert.True(shown.activeSelf && !hidden.activeSelf);
        Assert.Equal(1, collected);
        // Showing the collected key again leaves its mask off.
        Assert.False(Show(key).mask.gameObject.activeSelf);
    }

    [Fact]
    public void ANeededItemIsUsedUpAndCollectiblesStack()
    {
        GameController game = World.Level();
        InventoryItem key = Show(Item("key"));
        InventoryItem box = Item("box");
        // With nothing selected, the click on box leaves it in place.
        box.requiredItem = key;
        World.Click(Show(box));
        Assert.True(box.gameObject.activeSelf);
        World.Click(key);
        // Selecting key in slot 0 and clicking box uses the key up: box takes slot 0 and slot 1 is
        // free.
        Slot(game, 0).OnSlotClicked();
        World.Click(box);
        Assert.Same(box.InventoryIcon, Slot(game, 0).LinkedObjectSprite);
        Assert.True(Slot(game, 1).IsEmpty());

        InventoryItem coin1 = Item("coin"), coin2 = Item("coin");
        // The coins share one icon and fullCount 2, so both stack in slot 1 as "1/2" then "2/2"
        // and slot 2 stays empty.
        coin2.InventoryIcon = coin1.InventoryIcon;
        coin1.collectible = coin2.collectible = true;
        coin1.fullCount = coin2.fullCount = 2;
        World.Click(Show(coin1));
        Assert.Equal("1/2", Slot(game, 1).text.text);
        World.Click(Show(coin2));
        Assert.Equal("2/2", Slot(game, 1).text.text);
        Assert.True(Slot(game, 2).IsEmpty());

        // Three more items overflow the remaining slots, which is logged rather than thrown.
        World.Click(Show(Item("a")));
        World.Click(Show(Item("b")));
        World.Click(Show(Item("c")));
        Assert.Contains("Error: Not enough free slots to collect item!", Engine.Log);
    }

    [Fact]
    public void SelectingDeselectingAndCombining()
    {
        GameController game = World.Level();
        InventoryItem hook = Show(Item("hook")), rope = Show(Item("rope")), stone = Show(Item("stone"));
        InventoryItem hookRope = Item("hookrope");
        int made = 0;
        hookRope.OnItemCollected.method.AddListener(() => made++);
        ItemCombination combination = World.Add<ItemCombination>();
        // The combination lists the two inputs, then hookRope, the item that appears in slot 0
        // once they are combined.
        combination.combination = new List<InventoryItem> { hook, rope, hookRope };
        game.combinations = new List<ItemCombination> { combination };
        World.Click(hook);
        World.Click(rope);
        World.Click(stone);

        // Clicking the selected slot again clears the selection and its selector.
        Slot(game, 0).OnSlotClicked();
        Assert.Same(hook, game.selectedItem);
        Assert.Same(hook.InventoryIcon, game.selectedItemIcon);
        Assert.True(Slot(game, 0).Selector.gameObject.activeSelf);
        Slot(game, 0).OnSlotClicked();
        Assert.Null(game.selectedItem);
        Assert.False(Slot(game, 0).Selector.gameObject.activeSelf);

        // Clicking another slot moves the selection: slot 0's selector goes off and stone is
        // selected.
        Slot(game, 0).OnSlotClicked();
        Slot(game, 2).OnSlotClicked();
        Assert.Same(stone, game.selectedItem);
        Assert.False(Slot(game, 0).Selector.gameObject.activeSelf);

        // With rope selected from slot 1, clicking hook in slot 0 combines them: hookRope lands in
        // slot 0, slot 1 empties, the selection clears and hookRope's event fires once.
        Slot(game, 1).OnSlotClicked();
        Slot(game, 0).OnSlotClicked();
        Assert.Same(hookRope.InventoryIcon, Slot(game, 0).LinkedObjectSprite);
        Assert.True(Slot(game, 1).IsEmpty());
        Assert.Null(game.selectedItem);
        Assert.Equal(1, made);
    }
}

public class InteractiveZoneTests
{
    /// <summary>
    /// Built inactive with a child "mask" collider, the required item and the objects to enable,
    /// then activated.
    /// </summary>
    static InteractiveZone Zone(InventoryItem required, params GameObject[] toEnable)
    {
        GameObject go = World.Make("Zone", null, false);
        InteractiveZone zone = go.AddComponent<InteractiveZone>();
        zone.mask = World.Add<BoxCollider2D>("mask", go.transform);
        zone.requiredItem = required;
        zone.toEnable = toEnable;
        go.SetActive(true);
        return zone;
    }

    [Fact]
    public void AZoneNeedsItsItemAndUsesItUp()
    {
        GameController game = World.Level();
        InventoryItem key = InventoryTests.Show(InventoryTests.Item("key"));
        InventoryItem wrong = InventoryTests.Show(InventoryTests.Item("wrong"));
        GameObject door = World.Make("Door", null, false);
        InteractiveZone zone = Zone(key, door);
        Engine.Frame();
        // key lands in slot 0 and wrong in slot 1.
        World.Click(key);
        World.Click(wrong);

        // Neither an empty selection nor the wrong item opens the door.
        World.Click(zone);
        game.inventoryController.Slots[1].OnSlotClicked();
        World.Click(zone);
        Assert.False(door.activeSelf);

        game.inventoryController.Slots[0].OnSlotClicked();
        // A disabled zone ignores the click even with key selected.
        zone.enabled = false;
        World.Click(zone);
        Assert.False(door.activeSelf);
        zone.enabled = true;
        World.Click(zone);
        Assert.True(door.activeSelf);
        Assert.True(game.inventoryController.Slots[0].IsEmpty());
        // A zone with a mask stays active after use; the maskless zone below hides instead.
        Assert.True(zone.gameObject.activeSelf);
    }

    [Fact]
    public void AMasklessZoneHidesAndAPartCollectibleIsRefused()
    {
        GameController game = World.Level();
        InventoryItem coin = InventoryTests.Item("coin");
        coin.collectible = true;
        coin.fullCount = 2;
        // coin is only 1 of 2 and stays in slot 0.
        World.Click(InventoryTests.Show(coin));
        GameObject lamp = World.Make("Lamp", null, false);
        GameObject go = World.Make("Zone", null, false);
        go.AddComponent<BoxCollider2D>();
        InteractiveZone zone = go.AddComponent<InteractiveZone>();
        zone.toEnable = new[] { lamp };
        go.SetActive(true);
        Engine.Frame();

        // The click with the partial coin selected is refused; a second click on slot 0 deselects
        // it, and the empty-handed click then turns the lamp on and hides the zone object, which
        // has no mask.
        game.inventoryController.Slots[0].OnSlotClicked();
        World.Click(zone);
        Assert.False(lamp.activeSelf);
        game.inventoryController.Slots[0].OnSlotClicked();
        World.Click(zone);
        Assert.True(lamp.activeSelf);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void MultipleStateClickEnablesTheMatchOrHandsTheClickOn()
    {
        GameController game = World.Level();
        InventoryItem red = InventoryTests.Show(InventoryTests.Item("red")), blue = InventoryTests.Show(InventoryTests.Item("blue")), green = InventoryTests.Show(InventoryTests.Item("green"));
        // red, blue and green fill slots 0, 1 and 2.
        World.Click(red);
        World.Click(blue);
        World.Click(green);
        GameObject redState = World.Make("Red", null, false), blueState = World.Make("Blue", null, false);
        GameObject go = World.Make("Socket", null, false);
        go.AddComponent<BoxCollider2D>();
        MultipleStateClick socket = go.AddComponent<MultipleStateClick>();
        socket.requiredItems = new List<InventoryItem> { red, blue };
        socket.enableObjects = new List<GameObject> { redState, blueState };
        int clicks = 0;
        socket.OnClick.method.AddListener(() => clicks++);
        go.SetActive(true);
        Engine.Frame();

        // Neither an empty selection nor green, which is not in requiredItems, raises OnClick.
        World.Click(socket);
        game.inventoryController.Slots[2].OnSlotClicked();
        World.Click(socket);
        Assert.Equal(0, clicks);
        game.inventoryController.Slots[1].OnSlotClicked();
        World.Click(socket);
        // blue is requiredItems[1], so enableObjects[1], blueState, turns on and redState stays
        // off; blue is used up.
        Assert.True(blueState.activeSelf && !redState.activeSelf);
        Assert.True(game.inventoryController.Slots[1].IsEmpty());
        Assert.Equal(1, clicks);

        GameObject opened = World.Make("Opened", null, false);
        InteractiveZone zone = World.Add<InteractiveZone>("Zone", null, false);
        zone.gameObject.AddComponent<BoxCollider2D>();
        zone.toEnable = new[] { opened };
        zone.mask = World.Add<BoxCollider2D>("mask");
        zone.gameObject.SetActive(true);
        // With enableObjects cleared and handler set, the click with red selected is handed to the
        // zone on handler, which opens and uses red up.
        socket.enableObjects.Clear();
        socket.handler = zone.gameObject;
        Engine.Frame();
        game.inventoryController.Slots[0].OnSlotClicked();
        World.Click(socket);
        Assert.True(opened.activeSelf);
        Assert.True(game.inventoryController.Slots[0].IsEmpty());
    }

    [Fact]
    public void ZoomHandlerStepsAndTheLastBoltBecomesAZone()
    {
        World.Level();
        ZoomHandler handler = World.Add<ZoomHandler>();
        handler.itemList = new List<GameObject> { World.Make("item1", null, false), World.Make("item2") };
        handler.maskList = new List<GameObject> { World.Make("mask1", null, false), World.Make("mask2") };
        // Starting from item1 off and item2 on, one call swaps both pairs: item1 and mask1 on,
        // item2 and mask2 off.
        handler.InteractiveZoneClicked(null);
        Assert.True(handler.itemList[0].activeSelf && !handler.itemList[1].activeSelf);
        Assert.True(handler.maskList[0].activeSelf && !handler.maskList[1].activeSelf);

        BoltController bolts = World.Add<BoltController>();
        bolts.bolts = new List<GameObject>();
        // Each bolt has a collider, an InventoryItem and a disabled InteractiveZone.
        for (int i = 0; i < 4; i++)
        {
            GameObject bolt = World.Make("Bolt" + i, null, false);
            bolt.AddComponent<BoxCollider2D>();
            bolt.AddComponent<InventoryItem>();
            bolt.AddComponent<InteractiveZone>().enabled = false;
            bolt.SetActive(true);
            bolts.bolts.Add(bolt);
        }
        bolts.bolts[0].SetActive(false);
        bolts.bolts[1].SetActive(false);
        // With bolts 0 and 1 hidden and bolt 2 still shown, the last bolt stays an item.
        bolts.CheckLastBolt();
        Assert.False(bolts.bolts[3].GetComponent<InteractiveZone>().enabled);
        bolts.bolts[2].SetActive(false);
        // Once bolts 0 to 2 are hidden, bolts[3] gets its zone enabled and loses its
        // InventoryItem.
        bolts.CheckLastBolt();
        Assert.True(bolts.bolts[3].GetComponent<InteractiveZone>().enabled);
        Assert.Null(bolts.bolts[3].GetComponent<InventoryItem>());
    }
}
