using System;
using System.Linq;
using UnityEngine;

// Colour masks: only the red one lies in the confirm button's circle.
var puzzle = Scenes.Puzzle(1, 10, -10);
puzzle.script.ConfirmResultl();
// Instantiate appends its clone to Engine.objects, so the newest object is taken as the spawned
// reward.
GameObject reward = Engine.objects.Last();
Console.WriteLine($"spawned {reward.name}; masks hidden: {puzzle.masks.All(m => !m.activeSelf)}; reload active: {puzzle.reload.activeSelf}; next page active: {puzzle.next.activeSelf}");

// The reward logs its clip length (2 s) and removes itself after it plus its delay (1 s).
Scenes.Run(2.9f);
Console.WriteLine($"{reward.name} still there at 2.9 s: {(bool)reward}");
Scenes.Run(0.2f);
Console.WriteLine($"{reward.name} gone at 3.1 s: {!reward}");

// Stage lights move to their fixed points between 2 s and 5 s.
var (manager, lights) = Scenes.Lights();
// The clock isn't reset after the puzzle, so these lights start near 3.1 s of scene time.
foreach (float seconds in new[] { 1f, 2.5f, 2.5f })
{
    Scenes.Run(seconds);
    Console.WriteLine("lights: " + string.Join(" ", lights.Select(l => l.transform.position)));
}
Console.WriteLine($"light manager gone: {!manager}");

// Stage-light handle: press, drag, release, move on.
Transform canvas = Scenes.Canvas();
Stagelight_Demo demo = Scenes.Handle(canvas);
Move(400, 300);
demo.startDragLight();
Move(460, 300);
Move(460, 360);
demo.stopDragLight();
// After release the handle and the light stay where the drag left them.
Move(520, 360);

void Move(float x, float y)
{
    Input.mousePosition = new Vector3(x, y, 0);
    Engine.Step(0.02f);
    Console.WriteLine($"mouse ({x}, {y}): handle {demo.transform.localPosition}, light {demo.light.transform.position}");
}

// A quad filled between four points, rebuilt every frame.
var (quad, points) = Scenes.Quad(canvas);
Engine.Step(0.02f);
Console.WriteLine($"quad in fillColor: {quad.mesh.vertices.All(v => v.color.Equals(quad.fillColor))}, triangles {string.Join(",", quad.mesh.indices)}");
// Six vertices, A, B, C then A, C, D: each triangle has its own three.
Console.WriteLine(string.Join(" ", quad.mesh.vertices.Select(v => v.position)));
points[1].localPosition = new Vector3(150, -80, 0);
Engine.Step(0.02f);
Console.WriteLine(string.Join(" ", quad.mesh.vertices.Select(v => v.position)));
