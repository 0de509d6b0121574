/*
 * Tests the lock-style puzzles. Their wheels or slots step through sprite lists on each click, and
 * a controller compares the shown sprites with its answer, enabling toEnable and firing
 * OnPuzzleSolved when they match. The Lock helper builds a three-state LockPuzzleController used
 * by two tests. The reset checks either leave through GameController.BackToMainZoom or call Reset
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LockPuzzleTests
{
    [Fact]
    public void BalconyWheelsSolveAndReturnToTheMainView()
    {
        GameObject view = Puzzle.View();
        BalconyLock balcony = view.AddComponent<BalconyLock>();
        Sprite[] symbols = Puzzle.Sprites(7);
        balcony.lockCode = Enumerable.Range(0, 4).Select(i => Puzzle.Part<Code>(view)).ToArray();
        foreach (Code code in balcony.lockCode)
        {
            code.master = balcony;
            code.combinations = symbols;
        }
        balcony.answer = new[] { symbols[1], symbols[0], symbols[0], symbols[6] };
        GameObject door = Puzzle.Off();
        balcony.toEnable = new[] { door };
        Puzzle.Open(view);
        GameController game = Object.FindObjectOfType<GameController>();

        // With seven symbols, eight clicks on wheel 0 wrap once and land on symbols[1], since 8
        // mod 7 = 1. The wheels therefore start at symbols[0], and wheels 1 and 2 already match.
        for (int i = 0; i < 8; i++) World.Click(balcony.lockCode[0]);
        Assert.Same(symbols[1], balcony.lockCode[0].GetComponent<SpriteRenderer>().sprite);
        // Five clicks bring wheel 3 to symbols[5]. The sixth reaches symbols[6] and solves, which
        // also returns the game to the main view.
        for (int i = 0; i < 5; i++) World.Click(balcony.lockCode[3]);
        Assert.False(door.activeSelf);
        World.Click(balcony.lockCode[3]);
        Assert.True(door.activeSelf);
        Assert.True(game.mainZoom.activeSelf && !view.activeSelf);
    }

    /// <summary>
    /// Keeps the first three sprites as states, and starts every slot showing states[0] with a
    /// matching start state.
    /// </summary>
    static LockPuzzleController Lock(GameObject view, Sprite[] states, int slots)
    {
        LockPuzzleController lockPuzzle = view.AddComponent<LockPuzzleController>();
        lockPuzzle.states = states.Take(3).ToList();
        for (int i = 0; i < slots; i++)
        {
            lockPuzzle.slots.Add(Puzzle.Part<LockPuzzleSlot>(view, states[0]));
            lockPuzzle.startStates.Add(states[0]);
        }
        return lockPuzzle;
    }

    [Fact]
    public void LockSlotsCycleSolveAndResetWhenLeftUnsolved()
    {
        GameObject view = Puzzle.View();
        Sprite[] s = Puzzle.Sprites(3);
        LockPuzzleController lockPuzzle = Lock(view, s, 2);
        lockPuzzle.answer = new List<Sprite> { s[2], s[1] };
        lockPuzzle.reset = true;
        lockPuzzle.toEnable.Add(Puzzle.Off());
        int[] clicks = Puzzle.Listen(lockPuzzle, "SlotClicked"), solved = Puzzle.Listen(lockPuzzle, "OnPuzzleSolved");
        Puzzle.Open(view);
        GameController game = Object.FindObjectOfType<GameController>();

        // Slot 1 moves to s[1], but leaving unsolved puts it back to s[0] because reset is set.
        World.Click(lockPuzzle.slots[1]);
        game.BackToMainZoom();
        Assert.Same(s[0], lockPuzzle.slots[1].GetSprite());
        game.SetZoom(view);

        // Five clicks take slot 0 through 1, 2, 0, 1, 2 to s[2], and one click gives slot 1 s[1].
        // With the earlier click that makes seven SlotClicked calls and one solve. Leaving after
        // the solve keeps s[2].
        foreach (int i in new[] { 0, 0, 0, 0, 0, 1 }) World.Click(lockPuzzle.slots[i]);
        Assert.Equal(7, clicks[0]);
        Assert.Equal(1, solved[0]);
        Assert.True(lockPuzzle.toEnable[0].activeSelf);
        game.BackToMainZoom();
        Assert.Same(s[2], lockPuzzle.slots[0].GetSprite());
    }

    [Fact]
    public void LetterLocksCycleTheirOwnSetsAndTwoLocksMatchAnswerPositions()
    {
        GameObject view = Puzzle.View();
        Sprite[] s = Puzzle.Sprites(6);
        LockWithLetterController letters = view.AddComponent<LockWithLetterController>();
        letters.statesLetter2 = s.Skip(3).ToList();
        letters.slotsLetter2.Add(Puzzle.Part<LockPuzzleSlot>(view, s[3]));
        letters.startStatesLetter2.Add(s[3]);
        letters.answerLetter2.Add(s[5]);
        letters.reset = true;
        int[] solved = Puzzle.Listen(letters, "OnPuzzleSolved");
        Puzzle.Open(view);
        // The second letter set cycles only through s[3] to s[5]. Reset returns the slot to its
        // start of s[3], and two clicks then reach the answer s[5].
        World.Click(letters.slotsLetter2[0]);
        letters.Reset();
        Assert.Same(s[3], letters.slotsLetter2[0].GetSprite());
        World.Click(letters.slotsLetter2[0]);
        World.Click(letters.slotsLetter2[0]);
        Assert.Equal(1, solved[0]);

        GameObject twin = Puzzle.View();
        // The first lock cycles s0 to s2 and the second s3 to s5. One click per slot shows s1, s1
        // and s4, s4, so Check fails. One more click on each lock's slot 1 gives s1, s2 and s4,
        // s5, and Check solves.
        LockPuzzleController first = Lock(twin, s, 2), second = Lock(twin, s.Skip(3).ToArray(), 2);
        first.answer = new List<Sprite> { s[1], s[2] };
        second.answer = new List<Sprite> { s[4], s[5] };
        CheckTwoPuzzle check = twin.AddComponent<CheckTwoPuzzle>();
        check.first = first;
        check.second = second;
        check.toEnable = new[] { Puzzle.Off() };
        Puzzle.Open(twin);
        foreach (LockPuzzleSlot slot in new[] { first.slots[0], first.slots[1], second.slots[0], second.slots[1] }) World.Click(slot);
        check.Check();
        Assert.False(check.toEnable[0].activeSelf);
        World.Click(first.slots[1]);
        World.Click(second.slots[1]);
        check.Check();
        Assert.True(check.toEnable[0].activeSelf);
    }

    [Fact]
    public void LockerDigitsStepWithTheirRelatedOneAndReset()
    {
        GameObject view = Puzzle.View();
        Sprite[] digits = Puzzle.Sprites(9);
        LockerController locker = view.AddComponent<LockerController>();
        locker.states = digits.ToList();
        locker.slots = new List<LockerSlot> { Puzzle.Part<LockerSlot>(view, digits[0]), Puzzle.Part<LockerSlot>(view, digits[8]) };
        foreach (LockerSlot slot in locker.slots) slot.spriteRenderer = slot.GetComponent<SpriteRenderer>();
        locker.slots[0].relatedRenderer = locker.slots[1].spriteRenderer;
        locker.slots[0].step = 2;
        locker.answer = new List<Sprite> { digits[2], digits[4] };
        locker.toEnable.Add(Puzzle.Off());
        Puzzle.Open(view);

        // Each click on slot 0 moves slot 1 by its step of 2: digits[8] wraps to digits[1] of
        // nine, and the next click gives digits[3]. One click on slot 1 itself then brings it to
        // digits[4], which matches the answer next to slot 0's digits[2].
        World.Click(locker.slots[0]);
        Assert.Same(digits[1], locker.slots[1].spriteRenderer.sprite);
        World.Click(locker.slots[0]);
        Assert.False(locker.toEnable[0].activeSelf);
        World.Click(locker.slots[1]);
        Assert.Same(digits[4], locker.slots[1].spriteRenderer.sprite);
        Assert.True(locker.toEnable[0].activeSelf);
        // Reset shows digits[0] on slot 1, not the digits[8] it started with.
        locker.Reset();
        Assert.Same(digits[0], locker.slots[1].spriteRenderer.sprite);
    }

    [Fact]
    public void HiddenZonesInOrderAndAWrongClickRestarts()
    {
        GameObject view = Puzzle.View();
        LockerPuzzleController hidden = view.AddComponent<LockerPuzzleController>();
        for (int i = 0; i < 3; i++)
        {
            hidden.Zones.Add(Puzzle.Part<HiddenZone>(view));
            hidden.activatedZones.Add(World.Make("Marker" + i));
        }
        // The answer is the zone order 1, 0, 2.
        hidden.answer = new List<HiddenZone> { hidden.Zones[1], hidden.Zones[0], hidden.Zones[2] };
        hidden.disableState = true;
        hidden.toEnable.Add(Puzzle.Off());
        Puzzle.Open(view);

        // A correct first click leaves marker 0 off. The wrong second click on zone 2 turns marker
        // 0 on without solving.
        World.Click(hidden.Zones[1]);
        Assert.False(hidden.activatedZones[0].activeSelf);
        World.Click(hidden.Zones[2]);
        Assert.True(hidden.activatedZones[0].activeSelf);
        Assert.False(hidden.toEnable[0].activeSelf);
        // The full order then solves, and with disableState set every marker ends inactive.
        foreach (int i in new[] { 1, 0, 2 }) World.Click(hidden.Zones[i]);
        Assert.True(hidden.toEnable[0].activeSelf);
        Assert.True(hidden.activatedZones.All(m => !m.activeSelf));
    }
}
