// The host's part, what Unity itself does: it starts the first scene and drives the frames (Start once, then Update,
// FixedUpdate and OnGUI, through SendMessage), moves the cars by their inputs and fires the triggers physics would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// At full gas a car moves carSpeed units a second; a trigger fires once the car's position is
    /// nearer than triggerRadius to it.
    /// </summary>
    const float carSpeed = 10, triggerRadius = 4;
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();
    /// <summary>
    /// Car-body and trigger pairs that have already fired; the set is never cleared, so each pair
    /// fires OnTriggerEnter once per program run.
    /// </summary>
    static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    /// <summary>
    /// Runs before Host is first used, so the scene list and the scene builder are in place before
    /// Start loads scene 0.
    /// </summary>
    static Host()
    {
        SceneManager.scenesInBuild = Scenes.buildList;
        SceneManager.sceneLoaded += Scenes.Build;
    }

    public static RCC_CarControllerV3 Player => GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<RCC_CarControllerV3>();
    public static RCC_CarControllerV3 Ghost => GameObject.FindGameObjectsWithTag("Ghost")[0].GetComponent<RCC_CarControllerV3>();

    public static void Start() => SceneManager.LoadScene(0);

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f) Frame();
    }

    public static void Frame(float seconds = 0.1f)
    {
        Time.Advance(seconds);
        GameObject[] fresh;
        // Start can create objects, so the search repeats until a pass finds none new; HashSet.Add
        // is false for objects already seen, so none is started twice.
        while ((fresh = Object.FindObjectsOfType<GameObject>().Where(g => started.Add(g)).ToArray()).Length > 0)
            foreach (GameObject g in fresh)
                if (g && g.activeInHierarchy) g.SendMessage("Start");
        Send("Update");
        // At timeScale 0, FixedUpdate and car movement stop while Update and OnGUI go on.
        if (Time.timeScale > 0)
        {
            Send("FixedUpdate");
            MoveCars();
        }
        Send("OnGUI");
        // Keys put in Input.down count as pressed for this one frame only.
        Input.down.Clear();
    }

    static void Send(string message)
    {
        foreach (GameObject g in Object.FindObjectsOfType<GameObject>())
            if (g && g.activeInHierarchy && started.Contains(g)) g.SendMessage(message);
    }

    static void MoveCars()
    {
        foreach (RCC_CarControllerV3 car in Object.FindObjectsOfType<RCC_CarControllerV3>())
        {
            if (car.canControl)
                car.transform.position += car.transform.rotation * Vector3.forward * ((car.gasInput - car.brakeInput) * carSpeed * Time.deltaTime);
            Collider body = car.GetComponent<Collider>();
            foreach (Collider trigger in Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger))
                if (Vector3.Distance(car.transform.position, trigger.transform.position) < triggerRadius && touching.Add((body, trigger)))
                {
                    car.gameObject.SendMessage("OnTriggerEnter", trigger);
                    trigger.gameObject.SendMessage("OnTriggerEnter", body);
                }
        }
    }
}
