/*
 * Builds the small scenes that the example and the tests drive. Every object is made through the
 * stub GameObject constructor, which adds it to Engine.objects, so it takes part in each
 * Engine.Step. Private serialized fields are filled by reflection, the way Unity's serializer
 * would fill them. Run advances time only in whole 0.02 s steps. Each builder returns the objects
 * a caller asserts on, and the tests reset the engine before each scene so that scenes do not mix.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Unity's part: the scene as the editor lays it out, serialized fields set as its serializer does.
public static class Scenes
{
    // At (x, y) in its parent.
    static GameObject Make(string name, Transform parent, float x, float y, params Type[] types)
    {
        var go = new GameObject(name, types);
        // A null parent leaves the object at the scene root, where its localPosition is also its
        // world position.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Looks up only non-public instance fields of the runtime type, so a public or misspelt name
    /// makes GetField return null and SetValue throw NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static void Run(float seconds)
    {
        // Rounds to the nearest whole number of steps: 2.9 s gives 145 steps and 0.2 s gives 10,
        // while anything under 0.01 s gives none.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            Engine.Step(0.02f);
        }
    }

    // The masks at these x: the script at the origin reaches them within 3 + 0.5.
    public static (Object01_Script script, GameObject[] masks, GameObject reload, GameObject next) Puzzle(float rX, float gX, float bX)
    {
        var script = Make("Object01", null, 0, 0, typeof(Object01_Script)).GetComponent<Object01_Script>();
        GameObject[] masks = { Make("rMask", null, rX, 0, typeof(CircleCollider2D)), Make("gMask", null, gX, 0, typeof(CircleCollider2D)), Make("bMask", null, bX, 0, typeof(CircleCollider2D)) };
        // Each mask's tag is set to its own name, rMask, gMask or bMask.
        masks.ToList().ForEach(m => m.tag = m.name);
        // The gold reward plays for 2 s and waits a further 1 s; the other two rewards last 1 s
        // each.
        Set(script, "goldAnim", Prefab("gold", 2, 1));
        Set(script, "axeAnim", Prefab("axe", 1, 1));
        Set(script, "fishAnim", Prefab("fish", 1, 1));
        // The script gets a new list that holds the same three mask objects.
        Set(script, "deleteObject", masks.ToList());
        var reload = Make("reload", null, 0, -4);
        // Reload starts hidden and next page visible, so a test can see whether confirming swaps
        // them.
        reload.SetActive(false);
        var next = Make("nextPage", null, 3, -4);
        Set(script, "reloadButton", reload);
        Set(script, "nextPageButton", next);
        return (script, masks, reload, next);
    }

    // An asset, not in the scene, until it is instantiated.
    static GameObject Prefab(string name, float clipLength, float delay)
    {
        var prefab = Make(name, null, 0, 0, typeof(Animator), typeof(DeleteAnimation));
        prefab.GetComponent<Animator>().clipLength = clipLength;
        prefab.GetComponent<DeleteAnimation>().delay = delay;
        // Taking the prefab out of Engine.objects keeps it out of the player loop. Instantiate
        // copies its components, so a clone still carries the clip length and delay.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    public static (GameObject manager, GameObject[] lights) Lights()
    {
        var manager = Make("GameLightManager", null, 0, 0, typeof(GameLightManager));
        GameObject[] lights = { Make("light01", null, 0, 4), Make("light02", null, -4, -2), Make("light03", null, 4, -2) };
        for (int i = 0; i < 3; i++)
        {
            // Fills the private fields light01, light02 and light03 from i + 1.
            Set(manager.GetComponent<GameLightManager>(), "light0" + (i + 1), lights[i]);
        }
        return (manager, lights);
    }

    // The main camera at z = -10 (800 x 600 pixels, 60 to a unit) and an overlay canvas.
    public static Transform Canvas()
    {
        var camera = Make("Main Camera", null, 0, 0, typeof(Camera));
        // The tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);
        // The Canvas keeps its default renderMode, ScreenSpaceOverlay, and no worldCamera, so its
        // units are screen pixels. At (400, 300) it sits at the centre of the camera's 800 by 600
        // pixels.
        return Make("Canvas", null, 400, 300, typeof(RectTransform), typeof(Canvas)).transform;
    }

    public static Stagelight_Demo Handle(Transform canvas)
    {
        var demo = Make("Handle", canvas, 0, 0, typeof(RectTransform), typeof(Stagelight_Demo)).GetComponent<Stagelight_Demo>();
        // The light is a root object at world (0, 2) in camera units, not in canvas pixels.
        demo.light = Make("Stagelight", null, 0, 2);
        return demo;
    }

    public static (CircleConnector quad, Transform[] points) Quad(Transform canvas)
    {
        var quad = Make("Quad", canvas, 0, 0, typeof(RectTransform), typeof(CanvasRenderer), typeof(CircleConnector)).GetComponent<CircleConnector>();
        // The points are children of the canvas, so their localPositions share the quad's frame.
        Transform[] points = { Make("A", canvas, -100, -50).transform, Make("B", canvas, 100, -50).transform, Make("C", canvas, 100, 50).transform, Make("D", canvas, -100, 50).transform };
        quad.pointA = points[0];
        quad.pointB = points[1];
        quad.pointC = points[2];
        quad.pointD = points[3];
        return (quad, points);
    }
}
