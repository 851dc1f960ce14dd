// The host's commands: wait, show, click, where, down/up/move, quit. Scenes come from Scenes, prefabs from
// Prefabs; the text dump of the active hierarchy stands in for the renderer.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        /// <summary>Registers the scene builders and loads the first scene, "Loading".</summary>
        public static void Boot()
        {
            // Builders must be registered before the first load looks up "Loading". One engine
            // step then runs the first frame.
            Scenes.Register();
            SceneManager.LoadScene("Loading");
            Engine.Step();
        }

        /// <summary>Runs one typed command; false on quit.</summary>
        public static bool Command(string line)
        {
            // Splits at the first run of spaces into a command and the rest: "down 960 540" gives
            // "down" and "960 540".
            var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing and keeps the loop running.
            if (parts.Length == 0) return true;
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                // Seconds are parsed with the invariant culture, so "wait 1.5" means one and a
                // half everywhere. A bad number throws.
                case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "show": Console.Out.Write(Show()); break;
                case "click": Click(arg); break;
                // Prints the found object's world x to two decimals, or says none has that name.
                case "where": var found = GameObject.Find(arg); Console.Out.WriteLine(found ? arg + " at x " + found.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) : "no object named " + arg); break;
                case "down":
                case "up":
                case "move":
                    // The first two numbers are the point. "move" passes null, "down" true and
                    // "up" false, then one frame runs.
                    var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    Input.QueueMouse(parts[0] == "move" ? (bool?)null : parts[0] == "down", new Vector2(xy[0], xy[1]));
                    Engine.Step();
                    break;
                case "quit": return false;
                default: Console.Out.WriteLine("unknown command: " + parts[0]); break;
            }
            return true;
        }

        /// <summary>Presses the active, interactable Button on the object named name, then runs a frame.</summary>
        public static bool Click(string name)
        {
            // The first Button found whose object has that name and is active, enabled and
            // interactable is used. A disabled or non-interactable one of the same name is passed
            // over.
            var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.isActiveAndEnabled && b.interactable);
            if (button == null) { Console.Out.WriteLine("no active button named " + name); return false; }
            button.Press();
            Engine.Step();
            return true;
        }

        /// <summary>The active hierarchy's texts, images and buttons, indented by depth.</summary>
        public static string Show()
        {
            // Output starts with the active scene's name in brackets.
            var sb = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]\n");
            foreach (var root in Engine.Roots) Dump(root.transform, 0, sb);
            return sb.ToString();
        }

        static bool Dump(Transform t, int depth, StringBuilder sb)
        {
            var go = t.gameObject;
            // An inactive object hides its whole subtree.
            if (!go.activeInHierarchy) return false;
            var own = new StringBuilder();
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text.Length > 0) own.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            var image = go.GetComponent<Image>();
            // Fill is shown only below 1, so 0.5 prints as "fill 0.5".
            if (image != null && image.enabled && image.sprite != null) own.Append(" [image ").Append(image.sprite.name).Append(image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "").Append(']');
            var button = go.GetComponent<Button>();
            if (button != null && button.enabled) own.Append(button.interactable ? " [button]" : " [button, off]");
            // Children are dumped into their own builder first. A node with nothing of its own and
            // no visible descendants is dropped, while one printed only for its descendants still
            // appears as part of the path.
            var children = new StringBuilder();
            foreach (Transform c in t) Dump(c, depth + 1, children);
            if (own.Length == 0 && children.Length == 0) return false;
            // Each level of depth indents by two spaces.
            sb.Append(new string(' ', depth * 2)).Append(go.name).Append(own).Append('\n').Append(children);
            return true;
        }
    }
}
