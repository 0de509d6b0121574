/*
 * Puzzle controllers are tested on separate views. Puzzle.View makes a view, Puzzle.Part adds
 * parts to it, Puzzle.Off makes an inactive target object, and Puzzle.Open brings the view up
 * before any clicks. Each test then clicks parts and reads which target is active. SmallMechanisms
 * reuses objects a, b and c across several components, so each check depends on the active states
 * the previous one left behind.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MechanismTests
{
    [Fact]
    public void PipesNeedEveryManometerWetAndNoExit()
    {
        GameObject view = Puzzle.View();
        Valve[] v = Enumerable.Range(0, 5).Select(i => Puzzle.Part<Valve>(view)).ToArray();
        // Water runs from start through toGauge to gauge, the only manometer, and from start
        // through toExit to exit, the only exit pipe.
        Valve start = v[0], toGauge = v[1], toExit = v[2], gauge = v[3], exit = v[4];
        start.Water = true;
        start.connectedValves = new List<Valve> { toGauge, toExit };
        toGauge.connectedValves.Add(gauge);
        toExit.connectedValves.Add(exit);
        // toGauge starts blocking water and toExit starts passing it; each click flips a valve.
        toGauge.state = World.Make("Closed", null, false);
        toExit.state = World.Make("Open");
        gauge.open = exit.open = gauge.manometer = true;
        gauge.state = World.Make("Dry");
        PipesController pipes = view.AddComponent<PipesController>();
        pipes.start = start;
        pipes.valves = new List<Valve> { toGauge, toExit };
        pipes.manometers = new List<Valve> { gauge };
        pipes.exitPipes = new List<Valve> { exit };
        pipes.toEnableCorrect.Add(Puzzle.Off());
        pipes.toEnableIncorrect.Add(Puzzle.Off());
        Puzzle.Open(view);

        // At first the gauge is dry, so the incorrect target shows.
        Assert.True(pipes.toEnableIncorrect[0].activeSelf && gauge.state.activeSelf);
        // Opening toGauge wets gauge and, through toExit, exit too; the dry marker hides, but a
        // wet exit keeps the puzzle unsolved.
        World.Click(toGauge);
        Assert.True(gauge.Water && exit.Water && !gauge.state.activeSelf);
        Assert.False(pipes.toEnableCorrect[0].activeSelf);
        // Closing toExit dries exit while the gauge stays wet, which solves the puzzle.
        World.Click(toExit);
        Assert.True(pipes.toEnableCorrect[0].activeSelf);
        Assert.False(exit.Water);
    }

    [Fact]
    public void RotatingRingsSolveAndResetWhenUnsolved()
    {
        GameObject view = Puzzle.View();
        Sprite[] s = Puzzle.Sprites(3);
        RotateLockSlot ring = Puzzle.Part<RotateLockSlot>(view, s[0]);
        ring.gameObject.AddComponent<BoxCollider2D>();
        // The ring's own renderer is circle[0] and the only entry in numbers, so a reset touches
        // only it.
        ring.circle = new List<SpriteRenderer> { ring.GetComponent<SpriteRenderer>(), Puzzle.Renderer(view, s[1]), Puzzle.Renderer(view, s[2]) };
        RotateLockController rotate = view.AddComponent<RotateLockController>();
        rotate.slots.Add(ring);
        rotate.answer.Add(s[2]);
        rotate.numbers = new List<SpriteRenderer> { ring.circle[0] };
        rotate.startStates = new List<Sprite> { s[0] };
        rotate.toEnable.Add(Puzzle.Off());
        Puzzle.Open(view);
        GameController game = Object.FindObjectOfType<GameController>();

        // A click shifts each sprite one place back: [s0, s1, s2] becomes [s1, s2, s0], leaving s1
        // where answer wants s2.
        World.Click(ring);
        Assert.Equal(new[] { s[1], s[2], s[0] }, ring.circle.Select(r => r.sprite));
        Assert.False(rotate.toEnable[0].activeSelf);
        // Leaving unsolved resets circle[0] to s0 while the others keep s2 and s0; the next click
        // brings s2 in, solving the puzzle, and a solved ring keeps s2 after leaving.
        game.BackToMainZoom();
        Assert.Same(s[0], ring.GetSprite());
        game.SetZoom(view);
        World.Click(ring);
        Assert.True(rotate.toEnable[0].activeSelf);
        game.BackToMainZoom();
        Assert.Same(s[2], ring.GetSprite());
    }

    [Fact]
    public void WiresJoinRedAcrossTheTopAndBlueAcrossTheBottom()
    {
        GameObject view = Puzzle.View();
        WiresController wires = view.AddComponent<WiresController>();
        Sprite[] s = Puzzle.Sprites(3);
        wires.white = new[] { s[0] };
        wires.red = new[] { s[1] };
        wires.blue = new[] { s[2] };
        wires.toEnable = new[] { Puzzle.Off() };
        // Six rows of seven wires: rows 0 and 5 run left to right, the rest are empty, and map is
        // read as [row, column].
        wires.wireList = Enumerable.Range(0, 6).Select(i => new WiresController.WireList
        {
            Row = Enumerable.Range(0, 7).Select(j =>
            {
                Wire wire = Puzzle.Part<Wire>(view);
                wire.left = wire.right = i == 0 || i == 5;
                return wire;
            }).ToArray()
        }).ToArray();
        // The vertical piece at row 5, column 3 breaks the bottom row.
        Wire turned = wires.wireList[5].Row[3];
        turned.left = turned.right = false;
        turned.up = turned.bot = true;
        Puzzle.Open(view);

        // The top row ends red; the bottom row, cut at column 3, ends white, so the grid is
        // unsolved.
        Assert.Equal(WireColor.Red, wires.map[0, 6].wireColor);
        Assert.Same(s[1], wires.map[0, 6].spriteRenderer.sprite);
        Assert.Equal(WireColor.White, wires.map[5, 6].wireColor);
        Assert.False(wires.toEnable[0].activeSelf);
        // One click turns the piece to z 270, making it horizontal; the bottom row then reaches
        // blue, an empty cell such as [3, 3] stays white, and the grid is solved.
        World.Click(turned);
        Assert.Equal(270, turned.transform.eulerAngles.z);
        Assert.Same(s[2], wires.map[5, 6].spriteRenderer.sprite);
        Assert.Same(s[0], wires.map[3, 3].spriteRenderer.sprite);
        Assert.True(wires.toEnable[0].activeSelf);
    }

    [Fact]
    public void SmallMechanisms()
    {
        World.Level();
        GameObject a = World.Make("A"), b = World.Make("B", null, false), c = World.Make("C");

        PentagramController pentagram = World.Add<PentagramController>();
        InventoryItem candle = InventoryTests.Item("candle");
        pentagram.disableColliders.Add(candle);
        pentagram.toEnable.Add(Puzzle.Off());
        // Checked first with the candle inactive; showing it and reporting the change solves the
        // pentagram and turns the candle's collider off.
        pentagram.CheckResult();
        Assert.False(pentagram.toEnable[0].activeSelf);
        InventoryTests.Show(candle);
        pentagram.OnItemStateChanged();
        Assert.True(pentagram.toEnable[0].activeSelf && !candle.GetComponent<BoxCollider2D>().enabled);

        BustController bust = World.Add<BustController>();
        // Solved only once b is active too, since a already is.
        bust.states = new List<GameObject> { a, b };
        bust.toEnable.Add(Puzzle.Off());
        bust.CheckResult();
        Assert.False(bust.toEnable[0].activeSelf);
        b.SetActive(true);
        bust.CheckResult();
        Assert.True(bust.toEnable[0].activeSelf);

        CheckLastElement last = World.Add<CheckLastElement>();
        last.collectibles = new List<GameObject> { a, b };
        // Listen counts "OnLast" into a one-element array; it fires only when both a and b are
        // inactive.
        int[] onLast = Puzzle.Listen(last, "OnLast");
        a.SetActive(false);
        last.CheckLast();
        Assert.Equal(0, onLast[0]);
        b.SetActive(false);
        last.CheckLast();
        Assert.Equal(1, onLast[0]);

        EnablerDisabler switcher = World.Add<EnablerDisabler>();
        // At this point a is inactive and c active, so the switch flips both.
        switcher.toEnable.Add(a);
        switcher.toDisable.Add(c);
        switcher.EnableDisable();
        Assert.True(a.activeSelf && !c.activeSelf);

        StateChanger changer = World.Add<StateChanger>();
        for (int i = 0; i < 3; i++)
            changer.states.Add(new StateChanger.RelatedObjects { state = World.Make("State" + i, null, i == 1), related = new[] { World.Make("Related" + i, null, i == 1) } });
        int[] changed = Puzzle.Listen(changer, "OnStateChanged");
        changer.Init();
        Assert.Same(changer.states[1].state, changer.currentState);
        World.Click(changer);
        World.Click(changer);
        Assert.Same(changer.states[0].state, changer.currentState);
        Assert.True(changer.states[0].related[0].activeSelf && !changer.states[2].related[0].activeSelf);
        Assert.Equal(2, changed[0]);

        TribuneRotator tribune = World.Add<TribuneRotator>();
        tribune.relatedObj = c;
        World.Click(tribune);
        // One click sets z to 315, and relatedObj turns with it.
        Assert.Equal(315, tribune.transform.eulerAngles.z);
        Assert.Equal(315, c.transform.eulerAngles.z);

        VisibleInMain visible = World.Add<VisibleInMain>("Visible", null, false);
        // b is inactive after CheckLastElement, so it is this activation that shows it.
        visible.visibleObject = b;
        visible.gameObject.SetActive(true);
        Assert.True(b.activeSelf);
    }
}
