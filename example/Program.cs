// The start: plays Unity's part and no more. It lays out what the scenes hold, turns typed lines
// into clicks and prints what the screen would show.
//   NAME=TEXT    types TEXT into the field NAME
//   click NAME   left click on the object NAME (a button, or a cell "x/y")
//   right NAME   right click on it
using System;
using System.Text;
using Assets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // The menu's fields as the scene holds them, spelt as PlayButton looks them up.
    static readonly (string name, string text)[] Fields = { ("Board Width", "15"), ("Board Heigth", "10"), ("Bombe Amount", "15") };

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(line));
        }
    }

    /// <summary>Loads "Main Menu", as Unity does with the first scene of the build.</summary>
    public static void Start()
    {
        SceneManager.sceneLoaded = Layout;
        SceneManager.LoadScene("Main Menu");
        Host.Frame();
    }

    // What the engine scenes hold.
    static void Layout(Scene scene)
    {
        GameObject cam = new GameObject { name = "Main Camera", tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 6;
        if (scene.name == "Main Menu")
        {
            foreach ((string name, string text) in Fields)
            {
                new GameObject { name = name }.AddComponent<InputField>().text = text;
            }
            Button<PlayButton>("Play", 0);
        }
        else
        {
            Button<RePlayButton>("Replay", 0);
            Button<MainButton>("Menu", -2);
        }
        Button<ExitButton>("Exit", -4);
    }

    static void Button<T>(string name, float y) where T : MonoBehaviour, new()
    {
        GameObject button = new GameObject { name = name };
        button.transform.position = new Vector3(0, y);
        button.AddComponent<T>();
        button.AddComponent<PolygonCollider2D>();
    }

    /// <summary>Carries out one typed line, running frames until it has taken effect, and returns the screen.</summary>
    public static string Do(string line)
    {
        string[] words = line.Split(' ', 2);
        int equals = line.IndexOf('=');
        string name = equals >= 0 ? line.Substring(0, equals) : words[words.Length - 1];
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            return "No object is named " + name;
        }
        if (equals >= 0 && target.TryGetComponent(out InputField field))
        {
            field.text = line.Substring(equals + 1);
        }
        else if (words[0] == "click" || words[0] == "right")
        {
            Input.Press(words[0] == "click" ? 0 : 1, Camera.main.WorldToScreenPoint(target.transform.position));
            // The click's frame, then Start on what it added.
            Host.Frame();
            Host.Frame();
        }
        else
        {
            return "Type NAME=TEXT, click NAME or right NAME";
        }
        return Screen();
    }

    static string Screen()
    {
        string scene = SceneManager.GetActiveScene().name;
        StringBuilder screen = new StringBuilder("[" + scene + "]");
        if (scene == "Main Menu")
        {
            foreach ((string name, string _) in Fields)
            {
                screen.Append("\n" + name + ": " + GameObject.Find(name).GetComponent<InputField>().text);
            }
        }
        if (scene == "GAME" && GameObject.Find("current bombe") is GameObject label)
        {
            Game game = GameObject.Find("Game").GetComponent<Game>();
            screen.Append("\n" + label.GetComponent<Text>().text);
            for (int y = game.boardheight - 1; y >= 0; y--)
            {
                screen.Append("\n");
                for (int x = 0; x < game.boardwidth; x++)
                {
                    string sprite = GameObject.Find(x + "/" + y).GetComponent<SpriteRenderer>().sprite?.name;
                    screen.Append(sprite == "Hidder" ? "#" : sprite == "Flag" ? "F" : sprite ?? "?");
                }
            }
        }
        return screen.ToString();
    }
}
