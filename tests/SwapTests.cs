/*
 * Checks the swap-puzzle controllers by building each one on a bare view, opening it and sending
 * clicks through World.Click. The Swap helper gives every controller the same wiring: an inactive
 * selector, an answer list, one object in toEnable and one slot per layout sprite. The first test
 * runs all seven controller types through the same click script. The second test covers the
 * variants with special behaviour: table plates, brick slots and the music box, which has two slot
 * groups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SwapTests
{
    /// <summary>
    /// Adds T to the view and fills in its fields. The toEnable object must start inactive, because
    /// the tests read its activeSelf to see whether the puzzle solved. Each layout sprite becomes
    /// one slot, in order, whose swapObject is a renderer showing that sprite. An empty answer
    /// array leaves the answer list empty.
    /// </summary>
    static T Swap<T>(GameObject view, Sprite[] layout, params Sprite[] answer) where T : SwapPuzzleController
    {
        T controller = view.AddComponent<T>();
        controller.selector = World.Make("Selector", null, false);
        controller.answer = answer.ToList();
        controller.toEnable.Add(Puzzle.Off());
        foreach (Sprite sprite in layout)
        {
            SwapPuzzleSlot slot = Puzzle.Part<SwapPuzzleSlot>(view);
            slot.swapObject = Puzzle.Renderer(view, sprite).gameObject;
            controller.slots.Add(slot);
        }
        return controller;
    }

    [Fact]
    public void EachSwapControllerSolvesBySwapsAndDeselectsOnTheSameSlot()
    {
        // The layout starts as s1, s0, s2, so swapping slots 0 and 1 sorts it into the answer s0,
        // s1, s2.
        Sprite[] s = Puzzle.Sprites(3), layout = { s[1], s[0], s[2] };
        System.Func<GameObject, SwapPuzzleController>[] makers = {
            v => Swap<BoxSwapController>(v, layout, s), v => Swap<BrickSwapController>(v, layout, s),
            v => Swap<EmblemController>(v, layout, s), v => Swap<LockController>(v, layout, s),
            v => Swap<PyramidController>(v, layout, s), v => Swap<TablePuzzleController>(v, layout, s),
            v => Swap<WiresPuzzleController>(v, layout, s) };
        foreach (SwapPuzzleController c in makers.Select(make => make(Puzzle.View())))
        {
            int[] solved = Puzzle.Listen(c, "OnPuzzleSolved");
            Puzzle.Open(c.gameObject);
            // Clicking the same slot twice shows the selector and then hides it again, and no swap
            // happens.
            World.Click(c.slots[0]);
            Assert.True(c.selector.activeSelf);
            World.Click(c.slots[0]);
            Assert.False(c.selector.activeSelf);
            // Swapping slots 0 and 2 gives s2, s0, s1, which is still wrong. The swapped object
            // must also move onto slot 0's position.
            World.Click(c.slots[0]);
            World.Click(c.slots[2]);
            Assert.False(c.toEnable[0].activeSelf);
            Assert.Equal(c.slots[0].transform.position, c.slots[0].swapObject.transform.position);
            // This swaps back to s1, s0, s2, and then slots 1 and 0 produce the answer. That
            // should enable toEnable and raise OnPuzzleSolved exactly once.
            World.Click(c.slots[2]);
            World.Click(c.slots[0]);
            World.Click(c.slots[1]);
            World.Click(c.slots[0]);
            Assert.True(c.toEnable[0].activeSelf);
            Assert.Equal(1, solved[0]);
        }
    }

    [Fact]
    public void PlatesSwapRotationsBricksStayAndMusicBoxSwapsWithinAGroup()
    {
        Sprite[] s = Puzzle.Sprites(4);
        GameObject view = Puzzle.View();
        TablePuzzleController table = Swap<TablePuzzleController>(view, new[] { s[1], s[0] }, s[0], s[1]);
        // Swaps both slots for TablePlateSlot parts, keeping the original swap objects, and turns
        // them to 0 and 90 degrees about z.
        for (int i = 0; i < 2; i++)
        {
            TablePlateSlot plate = Puzzle.Part<TablePlateSlot>(view);
            plate.swapObject = table.slots[i].swapObject;
            plate.swapObject.transform.eulerAngles = new Vector3(0, 0, 90 * i);
            table.slots[i] = plate;
        }
        Puzzle.Open(view);
        // Moves slot 1's object off its slot, so the assert below can show that the plate swap
        // does not reposition it.
        table.slots[1].swapObject.transform.position = new Vector3(7, 7, 0);
        World.Click(table.slots[0]);
        World.Click(table.slots[1]);
        // After the swap, slot 1's object still reads 90 degrees and slot 0's reads 0. The layout
        // s1, s0 has become the answer s0, s1, so the puzzle counts as solved.
        Assert.Equal(90, table.slots[1].swapObject.transform.eulerAngles.z);
        Assert.Equal(0, table.slots[0].swapObject.transform.eulerAngles.z);
        Assert.Equal(new Vector3(7, 7, 0), table.slots[1].swapObject.transform.position);
        Assert.True(table.toEnable[0].activeSelf);

        view = Puzzle.View();
        BrickSwapSlot brick = Puzzle.Part<BrickSwapSlot>(view);
        brick.swapObject = Puzzle.Renderer(view).gameObject;
        Vector3 where = brick.swapObject.transform.position;
        Puzzle.Open(view);
        // A brick slot's object keeps the position it had before the view opened.
        Assert.Equal(where, brick.swapObject.transform.position);

        view = Puzzle.View();
        MusicBoxSwapController box = Swap<MusicBoxSwapController>(view, new[] { s[1], s[0] }, s[0], s[1]);
        // This controller only builds the second slot group, s3 then s2. Its component is then
        // destroyed, and its slots stay on the view as the music box's slots2.
        SwapPuzzleController other = Swap<SwapPuzzleController>(view, new[] { s[3], s[2] });
        box.slots2 = other.slots;
        Object.Destroy(other);
        box.answer2 = new List<Sprite> { s[2], s[3] };
        Puzzle.Open(view);
        // A click in group one followed by a click in group two swaps nothing: slot 0 still shows
        // s1.
        World.Click(box.slots[0]);
        World.Click(box.slots2[0]);
        Assert.Same(s[1], box.slots[0].GetSprite());
        World.Click(box.slots[0]);
        World.Click(box.slots[1]);
        // Solving group one on its own is not enough. toEnable turns on only after group two also
        // matches answer2.
        Assert.False(box.toEnable[0].activeSelf);
        World.Click(box.slots2[0]);
        World.Click(box.slots2[1]);
        Assert.True(box.toEnable[0].activeSelf);
    }
}
