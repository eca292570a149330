// The host's part on the stand-in engine: the prefabs, scenes and clip events Unity's editor would hold, and the player's moves.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the game's prefabs and scenes on the engine, then drives them from standard input. Setup
/// makes its templates while no scene is being built, so they stay out of Engine.live: updates and
/// searches skip them, scene changes never remove them, and Instantiate copies them. The three
/// scene builders are registered in build-index order: splash 0, start menu 1, level 2. Main loads
/// scene 0 and prints every live object after each command that advances the engine.
/// </summary>
public static class Game
{
    public static GameObject explosion, bullet, cannon, trophy, graveStone, fox, pirate;

    public static void Setup()
    {
        explosion = new GameObject("Explosion");
        bullet = Box("Bullet", 0, 0, 0.2f, 0.2f);
        bullet.AddComponent<projectile>();
        cannon = Defender("Cannon", 100);
        var gun = new GameObject("Gun");
        gun.transform.position = new Vector3(0.5f, 0, 0);
        gun.transform.parent = cannon.transform;
        shooters shooter = cannon.AddComponent<shooters>();
        Set(shooter, "bullet", bullet);
        Set(shooter, "gun", gun);
        // While IsAttacking is true, the cannon calls fire on the first frame and then once a
        // second.
        cannon.GetComponent<Animator>().AddEvent("IsAttacking", "fire", null, 1);
        trophy = Defender("Trophy", 50);
        // A null state plays only while no bool is true, so an idle trophy sends AddDollar(25)
        // every 3 s.
        trophy.GetComponent<Animator>().AddEvent(null, "AddDollar", 25, 3);
        graveStone = Defender("GraveStone", 50);
        graveStone.AddComponent<GraveStone>();
        fox = Attacker<Fox>("Fox");
        pirate = Attacker<pirate>("Pirate");
        Engine.scenes.Add(() => new GameObject("Splash").AddComponent<sceneloader>());
        Engine.scenes.Add(() => new GameObject("Start Menu").AddComponent<sceneloader>());
        Engine.scenes.Add(Level);
    }

    static void Level()
    {
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("Level").AddComponent<sceneloader>();
        new GameObject("Dollars").AddComponent<Text>().gameObject.AddComponent<Dollardisplay>();
        new GameObject("Lives").AddComponent<Text>().gameObject.AddComponent<LivesDisplay>();
        // Boxes are centred on their position. The lose zone spans x -0.5 to 0.5 across every
        // lane, and the grid spans x 0.5 to 9.5 and y 0.5 to 3.5.
        Box("Lose", 0, 2, 1, 10).AddComponent<Lose>();
        Box("Grid", 5, 2, 9, 3).AddComponent<DefenderSpawn>();
        GameObject[] defenders = { cannon, trophy, graveStone };
        for (int i = 0; i < 3; i++)
        {
            // Buttons sit at (1, 0), (2, 0) and (3, 0), so a click at screen (200, 0) lands on the
            // Trophy button.
            GameObject button = Box(defenders[i].name + " button", i + 1, 0, 1, 1);
            button.AddComponent<SpriteRenderer>();
            Set(button.AddComponent<DefenderButton>(), "defenderprefab", defenders[i].GetComponent<Defender>());
        }
        for (int lane = 1; lane <= 3; lane++)
        {
            var spawner = new GameObject("Spwaner");
            spawner.transform.position = new Vector3(10, lane, 0);
            Set(spawner.AddComponent<Spwaner>(), "pirate", new[] { fox.GetComponent<Attacker>(), pirate.GetComponent<Attacker>() });
        }
    }

    static GameObject Box(string name, float x, float y, float width, float height)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<Collider2D>().size = new Vector2(width, height);
        return box;
    }

    static GameObject Unit(string name)
    {
        GameObject unit = Box(name, 0, 0, 1, 1);
        unit.AddComponent<Animator>();
        Set(unit.AddComponent<health>(), "particleVfx", explosion);
        return unit;
    }

    static GameObject Defender(string name, int cost)
    {
        GameObject defender = Unit(name);
        Set(defender.AddComponent<Defender>(), "dollarcost", cost);
        return defender;
    }

    static GameObject Attacker<T>(string name) where T : Component, new()
    {
        GameObject attacker = Unit(name);
        attacker.AddComponent<Attacker>();
        attacker.AddComponent<T>();
        Animator animator = attacker.GetComponent<Animator>();
        // Attackers get SetMovementSpeed(1) while no bool is true. While IsAttacking is true they
        // get SetMovementSpeed(0) and StrikeCurrentTarget(10), each once a second.
        animator.AddEvent(null, "SetMovementSpeed", 1f, 1);
        animator.AddEvent("IsAttacking", "SetMovementSpeed", 0f, 1);
        animator.AddEvent("IsAttacking", "StrikeCurrentTarget", 10, 1);
        return attacker;
    }

    static void Set(object script, string field, object value)
    {
        // The name must be a non-public instance field found on the script's type; otherwise
        // GetField gives null and SetValue throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    public static void Main()
    {
        Setup();
        // LoadScene only records the request. Run(0) runs no frame, but its end-of-frame step
        // builds scene 0 and calls Start.
        SceneManager.LoadScene(0);
        Engine.Run(0);
        Print();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] move = line.Split(' ');
            if (move[0] == "click") { Engine.Click(new Vector3(float.Parse(move[1]), float.Parse(move[2]), 0)); }
            else if (move[0] == "wait") { Engine.Run(float.Parse(move[1])); }
            else if (move[0] == "button")
            {
                // The word after button names a method, such as LoadNextScene, that is sent to the
                // scene loader's object. Run(0) then applies any requested scene.
                Object.FindObjectOfType<sceneloader>().gameObject.SendMessage(move[1]);
                Engine.Run(0);
            }
            else { continue; }
            Print();
        }
        if (Engine.quit) { Console.WriteLine("quit"); }
    }

    static void Print()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex} at {Engine.time:0.00} s");
        foreach (Transform part in Object.FindObjectsOfType<Transform>())
        {
            string line = "  " + part.gameObject.name + " " + (Vector2)part.position;
            if (part.GetComponent<Text>() is Text text) { line += " text " + text.text; }
            if (part.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) { line += " colour " + sprite.color; }
            if (part.GetComponent<Animator>() is Animator animator)
            {
                // Lists the true bools, then each trigger once, since triggers pile up in the
                // order they were set.
                line += " " + string.Join(" ", animator.bools.Where(b => b.Value).Select(b => b.Key).Concat(animator.triggers.Distinct()));
            }
            Console.WriteLine(line.TrimEnd());
        }
    }
}
