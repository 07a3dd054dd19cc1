/*
 * Checks the puzzle confirm, the reward's self-removal, the stage lights, the dragged handle and
 * the quad mesh against the scenes from Scenes. The constructor clears the shared static engine,
 * so each test starts with an empty scene at time 0. Time moves only through Engine.Step or
 * Scenes.Run, so every timed assertion depends on how many 0.02 s steps have run so far.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One scene at a time: the tests of this class don't run in parallel.
public class SceneTests
{
    public SceneTests()
    {
        // xUnit makes a new instance for each test, so this reset runs before every one of them.
        Engine.Reset();
    }

    [Fact]
    public void ConfirmWithOnlyRedInRangeSpawnsGold()
    {
        var puzzle = Scenes.Puzzle(1, 10, -10);
        puzzle.script.ConfirmResultl();
        Assert.Contains(Engine.objects, o => o.name == "gold(Clone)");
        Assert.All(puzzle.masks, m => Assert.False(m.activeSelf));
        Assert.True(puzzle.reload.activeSelf);
        Assert.False(puzzle.next.activeSelf);
    }

    [Theory]
    [InlineData(1, 2, 10)]
    [InlineData(10, 10, -10)]
    public void ConfirmWithAMixOrNoneChangesNothing(float rX, float gX, float bX)
    {
        var puzzle = Scenes.Puzzle(rX, gX, bX);
        int count = Engine.objects.Count;
        puzzle.script.ConfirmResultl();
        // An unchanged object count means that no reward was instantiated.
        Assert.Equal(count, Engine.objects.Count);
        Assert.All(puzzle.masks, m => Assert.True(m.activeSelf));
        Assert.False(puzzle.reload.activeSelf);
        Assert.True(puzzle.next.activeSelf);
    }

    [Fact]
    public void SpawnedAnimationRemovesItselfAfterClipLengthAndDelay()
    {
        Scenes.Puzzle(1, 10, -10).script.ConfirmResultl();
        GameObject reward = Engine.objects.Last();
        // 145 steps bring time to about 2.9 s, just under the gold prefab's 2 s clip plus 1 s
        // delay; 10 more steps carry it past 3 s.
        Scenes.Run(2.9f);
        Assert.True(reward);
        Scenes.Run(0.2f);
        Assert.False(reward);
    }

    [Fact]
    public void LightsMoveToTheirPointsBetweenTwoAndFiveSeconds()
    {
        var (manager, lights) = Scenes.Lights();
        string RunFor(float seconds)
        {
            Scenes.Run(seconds);
            return string.Join(" ", lights.Select(l => l.transform.position));
        }
        // After 95 steps, at about 1.9 s, the lights are still at the places Scenes.Lights gave
        // them.
        Assert.Equal("(0.00, 4.00, 0.00) (-4.00, -2.00, 0.00) (4.00, -2.00, 0.00)", RunFor(1.9f));
        // Halfway from the start points at 3.5 s.
        Assert.Equal("(0.00, 1.25, 0.00) (-2.65, -0.63, 0.00) (2.65, -0.63, 0.00)", RunFor(1.6f));
        Assert.Equal("(0.00, -1.50, 0.00) (-1.30, 0.75, 0.00) (1.30, 0.75, 0.00)", RunFor(1.6f));
        // By about 5.1 s the manager object has been destroyed.
        Assert.False(manager);
    }

    [Fact]
    public void DraggedHandleFollowsTheMouseAndMovesTheLightTheOtherWay()
    {
        Stagelight_Demo demo = Scenes.Handle(Scenes.Canvas());
        string MoveTo(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Engine.Step(0.02f);
            return $"{demo.transform.localPosition} {demo.light.transform.position}";
        }
        MoveTo(400, 300);
        demo.startDragLight();
        // 60 pixels are one world unit for the camera of size 5 on 600 pixels.
        Assert.Equal("(60.00, 60.00, 0.00) (-3.65, -1.65, 0.00)", MoveTo(460, 360));
        demo.stopDragLight();
        // Once dragging has stopped, moving the mouse further leaves both the handle and the light
        // where they were.
        Assert.Equal("(60.00, 60.00, 0.00) (-3.65, -1.65, 0.00)", MoveTo(520, 360));
    }

    [Fact]
    public void QuadIsTwoTrianglesBetweenTheFourPoints()
    {
        var (quad, points) = Scenes.Quad(Scenes.Canvas());
        Engine.Step(0.02f);
        // Six indices in order, so each of the two triangles has its own three vertices.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, quad.mesh.indices);
        // The triangles are A, B, C and then A, C, D, each corner at its point's canvas-local
        // position.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }.Select(i => points[i].localPosition.ToString()), quad.mesh.vertices.Select(v => v.position.ToString()));
        Assert.All(quad.mesh.vertices, v => Assert.Equal(quad.fillColor, v.color));
        quad.pointD = null;
        Engine.Step(0.02f);
        // After the next step, with one point missing, the mesh is expected to be rebuilt with no
        // vertices at all.
        Assert.Empty(quad.mesh.vertices);
    }
}
