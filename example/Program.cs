// The engine player's part: makes one GameObject with the named component (Main by default), runs
// the first frame, then reads commands, one a line, until input ends: run N, look X Y, click [name], show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

string component = args.Length > 0 ? args[0] : "Main";
new GameObject(component).AddComponent(typeof(global::Main).Assembly.GetType(component));
Player.Frame();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
        case "run":
            for (int i = int.Parse(words[1]); i > 0; i--) Player.Frame();
            break;
        case "look":
            Player.Look(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            break;
        case "click":
            Click(words.Length > 1 ? words[1] : null);
            break;
        case "show":
            foreach (Transform screen in Screens())
            {
                foreach (string text in screen.gameObject.GetComponentsInChildren<Text>().Select(t => t.name + ": " + t.text).Distinct())
                {
                    Console.WriteLine(text);
                }
            }
            break;
    }
}

// The active screens under the Canvas, oldest first.
Transform[] Screens()
{
    GameObject canvas = GameObject.Find("Canvas");
    return canvas ? canvas.GetComponentsInChildren<Transform>().Where(t => t.parent == canvas.transform).ToArray() : new Transform[0];
}

// A click on the named object under the Canvas, or on the newest screen; else a press of the OnGUI
// button with that label.
void Click(string name)
{
    Transform target = name == null ? Screens().LastOrDefault()
        : Screens().SelectMany(s => s.gameObject.GetComponentsInChildren<Transform>()).FirstOrDefault(t => t.name == name);
    if (target)
    {
        Player.Click(target.gameObject);
    }
    else if (name != null)
    {
        Player.Press(name);
    }
}
