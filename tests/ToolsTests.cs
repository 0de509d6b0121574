/*
 * Checks two editor-side tools. LevelParser.ParseLevel, run twice on a hand-built level hierarchy,
 * must reach the same end state as one run. HandyTools.CopyTransform copies transforms from one
 * array to another by index.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void ParseLevelFollowsItsImportRules()
    {
        World.Reset();
        LevelParser parser = World.Add<LevelParser>("Level5", null, false);
        Transform root = parser.transform;
        // Children named Zoom_ are the zoom views that mask names point at, and Main_start is the
        // main view. Only main and desk start with a ZoomHandler.
        Transform main = World.Make("Main_start", root).transform, desk = World.Make("Zoom_Desk", root).transform, door = World.Make("Zoom_Door", root).transform;
        ZoomHandler handler = main.gameObject.AddComponent<ZoomHandler>();
        desk.gameObject.AddComponent<ZoomHandler>();
        // Masks and items hang under both main and desk, so the asserts can show which parent's
        // children end up in the handler lists.
        GameObject deskMask = World.Make("Mask_Desk", main), doorMask = World.Make("mask_door", main), background = World.Make("Background", main, false);
        GameObject item = World.Make("item1", main), startItem = World.Make("item_start", desk, false), drawerMask = World.Make("mask_drawer", desk);
        foreach (GameObject mask in new[] { deskMask, doorMask, drawerMask }) mask.AddComponent<SpriteRenderer>();
        deskMask.AddComponent<InteractiveZone>();
        deskMask.AddComponent<ZoomZone>().CameraSize = 4;

        parser.ParseLevel();
        // The second parse must not add a second ZoomZone or change the links. Assert.Single below
        // checks this.
        parser.ParseLevel();

        Assert.NotNull(main.GetComponent<ZoomHandler>());
        Assert.Null(desk.GetComponent<ZoomHandler>());
        // Only main's masks are listed, matched by name whatever the case of the prefix, and only
        // main's item1 counts as an item.
        Assert.Equal(new[] { deskMask, doorMask }, handler.maskList);
        Assert.Equal(new[] { item }, handler.itemList);
        Assert.Null(deskMask.GetComponent<InteractiveZone>());
        foreach (GameObject mask in new[] { deskMask, doorMask, drawerMask })
            Assert.True(mask.GetComponent<SpriteRenderer>() == null && mask.GetComponent<BoxCollider2D>() != null);
        Assert.True(main.gameObject.activeSelf && background.activeSelf && startItem.activeSelf && deskMask.activeSelf);
        Assert.False(item.activeSelf || desk.gameObject.activeSelf || drawerMask.activeSelf);
        Assert.Single(deskMask.GetComponents<ZoomZone>());
        // The lower-case mask_door also links to Zoom_Door, even though Zoom_Door has no
        // ZoomHandler. The existing CameraSize of 4 is kept.
        Assert.Same(desk.gameObject, deskMask.GetComponent<ZoomZone>().zoom);
        Assert.Equal(4, deskMask.GetComponent<ZoomZone>().CameraSize);
        Assert.Same(door.gameObject, doorMask.GetComponent<ZoomZone>().zoom);
    }

    [Fact]
    public void CopyTransformCopiesPositionsAndScalesByIndex()
    {
        World.Reset();
        HandyTools tools = World.Add<HandyTools>();
        tools.From = new[] { World.Make("A").transform, World.Make("B").transform };
        tools.To = new[] { World.Make("C").transform, World.Make("D").transform, World.Make("E").transform };
        tools.From[0].position = new Vector3(1, 2, 3);
        tools.From[1].position = new Vector3(4, 5, 6);
        tools.From[1].localScale = new Vector3(2, 2, 1);
        // Copying runs over indices 0 and 1 of From. The third To entry has no source, so it stays
        // at the origin where Make created it.
        tools.CopyTransform();
        Assert.Equal(new Vector3(1, 2, 3), tools.To[0].position);
        Assert.Equal(new Vector3(4, 5, 6), tools.To[1].position);
        Assert.Equal(new Vector3(2, 2, 1), tools.To[1].localScale);
        Assert.Equal(Vector3.zero, tools.To[2].position);
    }
}
