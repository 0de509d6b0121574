/*
 * Each test builds one puzzle by hand under a view from Puzzle.View, fills the controller's lists
 * with parts, opens the view for one frame and then plays it through World.Click. The assertions
 * follow each controller's toEnable objects, which stay inactive until the shown state matches the
 * answer. Some tests also count a solved listener or check what GameController.BackToMainZoom
 * clears when the view is left unsolved.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MorePuzzleTests
{
    [Fact]
    public void ClockLinesDrawnBetweenDotsSolveAndResetWhenUnsolved()
    {
        GameObject view = Puzzle.View();
        ClockController clock = view.AddComponent<ClockController>();
        clock.selector = World.Make("Selector", null, false);
        foreach (string value in new[] { "1", "2", "3" })
        {
            ClockDot dot = Puzzle.Part<ClockDot>(view);
            dot.DotValue = value;
            clock.dots.Add(dot);
        }
        clock.lines.Add(new ClockController.Line { dotStart = "1", dotEnd = "2", highlight = World.Make("L12", null, false) });
        clock.lines.Add(new ClockController.Line { dotStart = "3", dotEnd = "2", highlight = World.Make("L23", null, false) });
        clock.toEnable.Add(Puzzle.Off());
        Puzzle.Open(view);
        GameController game = Object.FindObjectOfType<GameController>();

        // Clicking dot 1 and then dot 2 lights the 1 to 2 line, and a third click on dot 1 leaves
        // the selector showing.
        World.Click(clock.dots[0]);
        World.Click(clock.dots[1]);
        World.Click(clock.dots[0]);
        Assert.True(clock.lines[0].highlight.activeSelf && clock.selector.activeSelf);
        // Leaving unsolved clears the drawn line and the selector, and SetZoom reopens the same
        // view for a second attempt.
        game.BackToMainZoom();
        Assert.False(clock.lines[0].highlight.activeSelf || clock.selector.activeSelf);
        game.SetZoom(view);

        // Dots 3 and 1 share no line, so that pair lights nothing.
        World.Click(clock.dots[2]);
        World.Click(clock.dots[0]);
        Assert.False(clock.lines[0].highlight.activeSelf);
        // The pair 2 then 1 ends the second attempt with the puzzle solved.
        World.Click(clock.dots[1]);
        World.Click(clock.dots[0]);
        Assert.True(clock.toEnable[0].activeSelf);
    }

    [Fact]
    public void DrillDepthsCycleAndTheAnswerSolves()
    {
        GameObject view = Puzzle.View();
        List<DrillSlot> slots = new List<DrillSlot>();
        for (int i = 0; i < 2; i++)
        {
            slots.Add(Puzzle.Part<DrillSlot>(view));
            // Puzzle.Set writes each slot's field named drill by reflection, pointing it at a
            // fresh renderer object.
            Puzzle.Set(slots[i], "drill", Puzzle.Renderer(view).gameObject);
        }
        DrillController drill = World.Add<DrillController>("Drill", view.transform);
        drill.slots = slots;
        drill.answer = new List<int> { 0, 2 };
        drill.toEnable = new[] { Puzzle.Off() };
        int[] solved = Puzzle.Listen(drill, "OnPuzzleSolved");
        Puzzle.Open(view);

        for (int i = 0; i < 5; i++) World.Click(slots[0]);
        Assert.Equal(0, slots[0].state);
        World.Click(slots[1]);
        Assert.False(drill.toEnable[0].activeSelf);
        World.Click(slots[1]);
        Assert.True(drill.toEnable[0].activeSelf);
        Assert.Equal(1, solved[0]);
    }

    [Fact]
    public void FireplaceInkWellsAndFeathersReachTheTarget()
    {
        GameObject view = Puzzle.View();
        FirePlaceController fire = view.AddComponent<FirePlaceController>();
        for (int i = 0; i < 6; i++)
        {
            InkWell well = Puzzle.Part<InkWell>(view);
            well.mask = World.Add<BoxCollider2D>("mask", well.transform);
            well.Selector = World.Make("Selector", well.transform, false);
            well.feather = World.Add<Feather>("Feather", well.transform);
            well.feather.LeftPos = World.Make("Left", well.transform);
            well.feather.CenterPos = World.Make("Center", well.transform, false);
            well.feather.RightPos = World.Make("Right", well.transform, false);
            fire.inkWells.Add(well);
        }
        List<InkWell> wells = fire.inkWells.ToList();
        fire.toEnable.Add(Puzzle.Off());
        Puzzle.Open(view);

        // Two clicks move feather 0 from Left to Right, and feathers 1 and 3 get one click each.
        foreach (int i in new[] { 0, 0, 1, 3 }) World.Click(wells[i].feather);
        Assert.Equal(FeatherPos.Right, wells[0].CurrentPos);
        // Picking wells 0 and 2 does not solve. Well 3 then shows its selector, and pairing it
        // with well 5 solves.
        World.Click(wells[0]);
        World.Click(wells[2]);
        Assert.False(fire.toEnable[0].activeSelf);
        World.Click(wells[3]);
        Assert.True(wells[3].Selector.activeSelf);
        World.Click(wells[5]);
        Assert.True(fire.toEnable[0].activeSelf);
    }

    [Fact]
    public void BooksSwappedToEitherAnswerSwitchTheirObjects()
    {
        GameObject view = Puzzle.View();
        FoliantController books = view.AddComponent<FoliantController>();
        books.Selector = World.Make("Selector", null, false);
        books.combColor = Puzzle.Sprites(2).ToList();
        books.combLetter = Puzzle.Sprites(3).ToList();
        for (int i = 0; i < 4; i++)
        {
            books.foliants.Add(Puzzle.Part<Foliant>(view));
            books.letters.Add(Puzzle.Renderer(view).gameObject);
            books.colors.Add(Puzzle.Renderer(view).gameObject);
            books.transes.Add(World.Make("Place", view.transform).transform);
        }
        books.CorrectFoliants = books.foliants;
        books.toEnable1.Add(Puzzle.Off());
        books.toEnable2.Add(Puzzle.Off());
        Puzzle.Open(view);

        // The first answer takes the books in the order 1, 0, 2, 3, which is a swap of the first
        // two. The second answer is the starting order with the last two swapped. Together they
        // fill eight entries, four for each answer.
        int[] first = { 1, 0, 2, 3 }, second = { 0, 1, 3, 2 };
        foreach (int i in first.Concat(second))
        {
            books.letterAnswer.Add(books.foliants[i].GetLetter());
            books.colorAnswer.Add(books.foliants[i].GetColor());
        }
        // All four letter and colour pairs differ, so each answer matches only one arrangement of
        // the books.
        Assert.Equal(4, books.foliants.Select(f => (f.GetLetter(), f.GetColor())).Distinct().Count());
        World.Click(books.foliants[0]);
        World.Click(books.foliants[1]);
        // Only the first answer's object turns on, and the book now at index 0 stands at the first
        // place transform.
        Assert.True(books.toEnable1[0].activeSelf && !books.toEnable2[0].activeSelf);
        Assert.Equal(books.transes[0].position, books.foliants[0].GetPosition());
        // Swapping 1 and 0 back and then 3 and 2 gives the second answer, which turns toEnable2 on
        // and toEnable1 off again.
        World.Click(books.foliants[1]);
        World.Click(books.foliants[0]);
        World.Click(books.foliants[3]);
        World.Click(books.foliants[2]);
        Assert.True(books.toEnable2[0].activeSelf && !books.toEnable1[0].activeSelf);
    }

    [Fact]
    public void MagnetPairsMatchInColour()
    {
        GameObject view = Puzzle.View();
        MagnetPuzzleController magnets = view.AddComponent<MagnetPuzzleController>();
        magnets.selector = World.Make("Selector", null, false);
        // The ten slots get colours 0 to 4 and then 1, 3, 4, 2, 0.
        int[] colours = { 0, 1, 2, 3, 4, 1, 3, 4, 2, 0 };
        foreach (int c in colours)
        {
            MagnetSlot slot = Puzzle.Part<MagnetSlot>(view);
            slot.magnet = Puzzle.Renderer(view).gameObject;
            slot.currentColor = (MagnetSlot.MagnetColor)c;
            magnets.magnetSlots.Add(slot);
        }
        magnets.toEnable.Add(Puzzle.Off());
        Puzzle.Open(view);
        // Swapping slots 5 and 6 does not solve, so the two are swapped back. Swapping 8 and 9
        // then solves, and slot 8's magnet ends at its slot's position.
        World.Click(magnets.magnetSlots[5]);
        World.Click(magnets.magnetSlots[6]);
        Assert.False(magnets.toEnable[0].activeSelf);
        World.Click(magnets.magnetSlots[6]);
        World.Click(magnets.magnetSlots[5]);
        World.Click(magnets.magnetSlots[8]);
        World.Click(magnets.magnetSlots[9]);
        Assert.True(magnets.toEnable[0].activeSelf);
        Assert.Equal(magnets.magnetSlots[8].transform.position, magnets.magnetSlots[8].magnet.transform.position);
    }

    [Fact]
    public void MoonsSwapIntoTheAnswerOrder()
    {
        GameObject view = Puzzle.View();
        Sprite[] s = Puzzle.Sprites(3);
        MoonPuzzleController moons = view.AddComponent<MoonPuzzleController>();
        moons.selector = World.Make("Selector", null, false);
        // The slots start in reverse, s2, s1, s0, against the answer s0, s1, s2.
        foreach (Sprite sprite in new[] { s[2], s[1], s[0] })
        {
            MoonSlot slot = Puzzle.Part<MoonSlot>(view);
            slot.moon = Puzzle.Renderer(view, sprite).gameObject;
            moons.moonSlots.Add(slot);
        }
        moons.answer = s.ToList();
        moons.toEnable.Add(Puzzle.Off());
        int[] solved = Puzzle.Listen(moons, "OnPuzzleSolved");
        Puzzle.Open(view);
        // Swapping slots 0 and 1 gives s1, s2, s0, which is not the answer.
        World.Click(moons.moonSlots[0]);
        World.Click(moons.moonSlots[1]);
        Assert.False(moons.toEnable[0].activeSelf);
        // Swapping 0 and 2 gives s0, s2, s1, and then swapping 1 and 2 gives s0, s1, s2. That
        // matches the answer and fires the solved event once.
        foreach (int i in new[] { 0, 2, 1, 2 }) World.Click(moons.moonSlots[i]);
        Assert.True(moons.toEnable[0].activeSelf);
        Assert.Equal(1, solved[0]);
    }

    [Fact]
    public void PasswordShowsDigitsClearsAWrongCodeAndSolves()
    {
        GameObject view = Puzzle.View();
        Sprite[] digits = Puzzle.Sprites(3);
        List<PasswordButton> buttons = digits.Select(d =>
        {
            PasswordButton b = Puzzle.Part<PasswordButton>(view);
            b.digit = d;
            b.ButtonState = World.Make("Pressed", b.transform, false);
            return b;
        }).ToList();
        PasswordPuzzleController password = World.Add<PasswordPuzzleController>("Password", view.transform);
        password.buttons = buttons;
        password.display = true;
        password.slots = Enumerable.Range(0, 2).Select(i => Puzzle.Renderer(view)).ToList();
        // The three buttons carry digits 0 to 2, there are two display slots, and the code is
        // digit 2 followed by digit 0.
        password.answer = new List<Sprite> { digits[2], digits[0] };
        password.toEnable.Add(Puzzle.Off());
        Puzzle.Open(view);

        // A press shows the button's digit in the next empty slot and hides that button.
        World.Click(buttons[0]);
        Assert.Same(digits[0], password.slots[0].sprite);
        Assert.False(buttons[0].gameObject.activeSelf);
        // The second press fills both slots with a wrong code. That brings every button back with
        // its pressed state off and clears the display.
        World.Click(buttons[1]);
        Assert.True(buttons.All(b => b.gameObject.activeSelf && !b.ButtonState.activeSelf));
        Assert.Null(password.slots[0].sprite);
        World.Click(buttons[2]);
        World.Click(buttons[0]);
        Assert.True(password.toEnable[0].activeSelf);
    }
}
