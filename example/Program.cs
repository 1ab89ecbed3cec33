/*
 * The start: does the Unity player's part and no more. It makes the assets, loads the menu, and
 * plays frames from the lines typed on standard input, as the README shows.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    /// <summary>
    /// A new world with the menu loaded and its first frame played.
    /// </summary>
    public static void Start()
    {
        World.Reset();
        Scenes.Setup();
        World.Load("Menu");
        World.Step();
    }

    /// <summary>
    /// One typed line: "[N] [KEY ...]", "click NAME", "type NAME TEXT", "mouse X Y" or "show".
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click":
                    Click(words[1]);
                    break;
                case "type":
                    GameObject.Find(words[1]).GetComponent<TMP_InputField>().text = string.Join(" ", words.Skip(2));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    int count = 1;
                    bool counted = words.Length > 0 && int.TryParse(words[0], out count);
                    var keys = words.Skip(counted ? 1 : 0).Select(Key).ToArray();
                    for (int i = 0; i < (counted ? count : 1); i++)
                    {
                        World.Step(keys);
                    }
                    break;
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("error: " + line + ": " + e.Message);
        }
    }

    static KeyCode Key(string name) =>
        !char.IsDigit(name[0]) && Enum.TryParse(name, out KeyCode key) ? key : throw new ArgumentException("no key or command named " + name);

    /// <summary>
    /// Clicks the button on the active object with that name, else calls that public method of
    /// an active script, as a button's On Click would.
    /// </summary>
    static void Click(string name)
    {
        var button = GameObject.Find(name)?.GetComponent<Button>();
        var script = World.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(s => s.GetType().GetMethod(name, Type.EmptyTypes) != null);
        Action click = button != null ? button.onClick.Invoke
            : script != null ? () => script.GetType().GetMethod(name, Type.EmptyTypes).Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null)
            : throw new ArgumentException("nothing to click named " + name);
        try
        {
            click();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var shown in World.Objects)
        {
            string line = $"{shown.name} [{shown.tag}] at {(Vector2)shown.transform.position}";
            var body = shown.GetComponent<Rigidbody2D>();
            var sprite = shown.GetComponent<SpriteRenderer>();
            var image = shown.GetComponent<Image>();
            var text = shown.GetComponent<TextMeshProUGUI>();
            var field = shown.GetComponent<TMP_InputField>();
            var animator = shown.GetComponent<Animator>();
            var network = shown.GetComponent<NetworkManager>();
            line += body == null ? "" : $" velocity {body.velocity}";
            line += sprite == null ? "" : $" sprite {sprite.sprite?.name} colour {sprite.color}";
            line += image == null ? "" : $" image {image.sprite?.name} colour {image.color}";
            line += text == null ? "" : $" text \"{text.text}\"";
            line += field == null ? "" : $" input \"{field.text}\"";
            line += animator == null ? "" : $" animator state {animator.state} trigger {animator.trigger}";
            line += network == null ? "" : $" mode {network.mode}";
            Console.WriteLine(line);
        }
    }
}
