// The stand-in engine's frame loop and the host's controls; not part of Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Steps the world in fixed 0.02 s frames, Math.Round(seconds / 0.02) of them. Each frame runs
/// Update on each live script, then due coroutines, clip events, trigger entries for newly
/// overlapping boxes and due destroys, and ends with a pending scene switch and Start calls.
/// </summary>
public static class Engine
{
    public static readonly List<Action> scenes = new();
    public static bool quit;
    public static double time;
    internal const double slack = 1e-4;
    internal static int sceneIndex = -1;
    internal static int? nextScene;
    internal static bool building;
    internal static readonly List<GameObject> live = new();
    internal static readonly List<MonoBehaviour> fresh = new();
    static readonly List<(MonoBehaviour owner, IEnumerator body, double wake)> routines = new();
    internal static readonly List<(GameObject, double)> destroys = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Run(float seconds)
    {
        EndFrame();
        for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
        {
            time += Time.deltaTime;
            Array.ForEach(Object.FindObjectsOfType<MonoBehaviour>(), script => Send(script, "Update", null));
            foreach (var routine in routines.Where(routine => time >= routine.wake - slack).ToArray())
            {
                routines.Remove(routine);
                if (routine.owner) { Resume(routine.owner, routine.body); }
            }
            Array.ForEach(Object.FindObjectsOfType<Animator>(), animator => animator.Play());
            Collider2D[] boxes = Object.FindObjectsOfType<Collider2D>();
            var now = boxes.SelectMany((a, i) => boxes.Skip(i + 1).Where(b => a.Reaches(b.transform.position, b.size)).Select(b => (a, b))).ToHashSet();
            foreach ((Collider2D a, Collider2D b) in now.Except(touching))
            {
                // Any two overlapping boxes trigger here, whereas Unity needs a trigger collider
                // and a Rigidbody2D in the pair.
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            touching = now;
            foreach ((GameObject gameObject, double due) in destroys.Where(destroy => time >= destroy.Item2 - slack).ToArray())
            {
                destroys.Remove((gameObject, due));
                Kill(gameObject.transform.Tree.Select(part => part.gameObject).ToArray());
            }
            EndFrame();
        }
    }

    public static void Click(Vector3 screen)
    {
        Input.mousePosition = screen;
        Camera camera = Camera.main;
        if (!camera) { return; }
        Vector3 world = camera.ScreenToWorldPoint(screen);
        foreach (Collider2D box in Object.FindObjectsOfType<Collider2D>())
        {
            if (box.Reaches(world, default)) { box.gameObject.SendMessage("OnMouseDown"); }
        }
    }

    static void EndFrame()
    {
        if (nextScene is int index)
        {
            nextScene = null;
            Kill(live.ToArray());
            sceneIndex = index;
            building = true;
            Guard(scenes[index]);
            building = false;
        }
        for (int i = 0; i < fresh.Count; i++)
        {
            if (fresh[i]) { Send(fresh[i], "Start", null); }
        }
        fresh.Clear();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator body)
    {
        if (Guard(body.MoveNext)) { routines.Add((owner, body, time + (body.Current is WaitForSeconds wait ? wait.seconds : 0))); }
    }

    static void Kill(GameObject[] gone)
    {
        foreach (GameObject gameObject in gone)
        {
            gameObject.dead = true;
            live.Remove(gameObject);
        }
    }

    internal static void Send(Component component, string method, object arg)
    {
        MethodInfo found = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (found != null) { Guard(() => found.Invoke(component, found.GetParameters().Length == 0 ? null : new[] { arg })); }
    }

    static bool Guard(Func<bool> step)
    {
        try { return step(); }
        catch (Exception error) { Debug.Log(error.InnerException ?? error); return false; }
    }

    static void Guard(Action step) => Guard(() => { step(); return true; });
}
