// The example host: builds the two scenes, starts the game and plays five seconds.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // Scene 0 holds only the menu object; StartGame on that menu is what brings up the room,
        // as the menu test checks.
        Load(0);
        UnityEngine.Object.FindObjectOfType<goToLink>().StartGame();
        // 250 frames at the fixed 0.02 s step give the five seconds of play.
        Enumerable.Range(0, 250).ToList().ForEach(frame => Engine.Frame());
        var hud = UnityEngine.Object.FindObjectOfType<displayText>();
        Console.WriteLine(hud.timeDisplay.text + "\n" + hud.triesDisplay.text);
    }

    public static void Load(int scene)
    {
        // Rebuilt on every call: index 0 makes the single menu object, index 1 runs Room, and
        // LoadScene first removes every existing object.
        SceneManager.scenes = new Action[] { () => new GameObject("Menu").AddComponent<goToLink>(), Room };
        SceneManager.LoadScene(scene);
    }

    static void Room()
    {
        var key = new GameObject("Key");
        key.tag = "Key";
        key.AddComponent<Rigidbody>();
        key.AddComponent<Collider>();
        key.AddComponent<Renderer>();
        key.AddComponent<keyGenerator>().keyParts = Enumerable.Range(0, 5).Select(i => new GameObject("Part" + i).AddComponent<Renderer>().gameObject).ToArray();
        // Clearing the list also removes the key and its five parts, so no frame starts or updates
        // them and tag searches miss them; spitter.key keeps the template reachable.
        Engine.objects.Clear(); // templates stay out of the scene

        var preview = Place("Preview", -3, 2, 5).AddComponent<keyPreview>();
        (preview.holder, preview.mats) = (preview.transform, new[] { new Material() });
        var spitter = Place("Spitter", 5, 3, 5).AddComponent<keySpitter>();
        (spitter.key, spitter.num, spitter.preview) = (key, 5, preview);

        var theLock = Place("Lock", 0, 2, 5).AddComponent<lockScript>();
        // As a trigger, this collider makes Physics.Step send OnTriggerEnter to lockScript when
        // another collider first overlaps it.
        theLock.gameObject.AddComponent<Collider>().isTrigger = true;
        theLock.gameObject.AddComponent<AudioSource>();
        theLock.arch = Place("Arch", 0, 2.8f, 5).transform;
        theLock.door = Place("Door", 0, 1.5f, 6).transform;
        theLock.doorsound = theLock.door.gameObject.AddComponent<AudioSource>();
        // A 40 × 1 × 40 box centred at y -0.5 puts the floor's top at y 0, which blocks falling
        // bodies that have a collider and catches downward rays.
        Place("Floor", 0, -0.5f, 0).AddComponent<Collider>().size = new Vector3(40, 1, 40);

        var eye = Place("Camera", 0, 1.5f, -5);
        // Camera.main finds the camera by this tag.
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        eye.AddComponent<pickUp>().follow = Place("Hold", 0, 1.5f, -3).transform;
        var body = Place("Body", 3, 1, -3);
        body.AddComponent<Rigidbody>();
        body.AddComponent<followFace>().follow = eye.transform;
        var agent = Place("Agent", -3, 0, -3);
        agent.AddComponent<NavMeshAgent>();
        agent.AddComponent<MoveTo>();

        // Both texts sit on the one object, so only these fields tell them apart; GetComponent
        // would return the first.
        var hud = new GameObject("HUD").AddComponent<displayText>();
        (hud.timeDisplay, hud.triesDisplay) = (hud.gameObject.AddComponent<TMP_Text>(), hud.gameObject.AddComponent<TMP_Text>());
    }

    static GameObject Place(string name, float x, float y, float z)
    {
        var placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y, z);
        return placed;
    }
}
