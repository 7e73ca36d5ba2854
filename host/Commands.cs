// The host's commands: one a line from stdin, printing what the screen shows.
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Commands
    {
        static TextWriter Out { get { return GameHost.Out; } }

        // Runs one command; false once the game has quit.
        public static bool Run(string line)
        {
            // Splitting into at most two words keeps the rest of the line whole, so text for
            // `type` keeps its inner spaces; args splits that rest again for commands that take
            // several fields.
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing and keeps the read loop going.
            if (words.Length == 0) return true;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            string[] args = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Bad numbers, unknown objects and missing components end up here as an error line,
            // and the host keeps reading; only a quit stops it.
            try { if (!Do(words[0], arg, args)) return false; }
            catch (Exception e) { Out.WriteLine("error: " + e.Message); }
            // Commands that run frames or trigger handlers can set Engine.QuitRequested, which is
            // reported with the same "quit" line as the quit command.
            if (!Engine.QuitRequested) return true;
            Out.WriteLine("quit");
            return false;
        }

        static bool Do(string command, string arg, string[] args)
        {
            // In Unity input is handled after Start: a scene loaded at the end of the last frame starts first.
            if ("click press hover type set cell".Split(' ').Contains(command)) Engine.RunStarts();
            switch (command)
            {
                case "frames": Frames(int.Parse(arg)); break;
                // Seconds become whole frames, rounded up: 0.51 s is 30.6 frames at 1/60 s, so 31
                // frames run.
                case "wait": Frames((int)Math.Ceiling(Float(arg) / GameHost.Frame)); break;
                case "scene": Engine.LoadScene(arg); break;
                case "click": Click(Find(arg)); break;
                // Any second word other than "down" sends a release.
                case "press": UICamera.Notify(Find(args[0]), "OnPress", args[1] == "down"); break;
                case "hover": Hover(Find(args[0]), args[1] == "on"); break;
                // The text is the unsplit rest after the object name, so spaces inside it survive.
                case "type": Find(args[0]).GetComponent<UIInput>().value = arg.Substring(args[0].Length).Trim(); break;
                case "set": Set(Find(args[0]), args[1]); break;
                case "key":
                    // KeyCode names match regardless of case; with no state given, the key is held
                    // for exactly one frame and then released.
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), args[0], true);
                    if (args.Length > 1) { Engine.SetKey(key, args[1] == "down"); break; } // held until "key K up"
                    Engine.SetKey(key, true);
                    Frames(1);
                    Engine.SetKey(key, false);
                    break;
                case "mouse": Engine.SetMouse(new Vector3(Float(args[0]), Float(args[1]), 0)); break;
                case "button": Engine.SetButton(int.Parse(args[0]), args[1] == "down"); break;
                case "cell": Board.Point(int.Parse(args[0]), int.Parse(args[1])); break;
                case "pause": Engine.Pause(arg == "on"); break;
                case "window": Window(); break;
                case "resize": Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), Screen.fullScreen); break;
                case "fullscreen": Screen.fullScreen = !Screen.fullScreen; break; // Alt+Enter
                case "print": Print(Find(arg)); break;
                // With no argument the tree starts from every live root object.
                case "tree": Tree(arg == "" ? null : Find(arg).transform, 0); break;
                case "board": Board.Print(); break;
                case "quit": Out.WriteLine("quit"); return false;
                default: Out.WriteLine("unknown command: " + command); break;
            }
            return true;
        }

        static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        public static void Frames(int n)
        {
            // The loop stops as soon as a frame sets QuitRequested, so no frames run after a quit.
            for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step(GameHost.Frame);
        }

        // An object by name or path ("Root/Child/Leaf"), active ones first; inactive ones too.
        // "Name#N" as the first part takes the n-th active object of that name.
        public static GameObject Find(string path)
        {
            // Only the first segment is compared with object names; the rest is passed to
            // Transform.Find below each match.
            string[] parts = path.Split(new[] { '/' }, 2);
            string[] nth = parts[0].Split('#');
            // "#N" counts only active matches, starting at 1, so "Button#2" skips the first active
            // Button.
            int n = nth.Length > 1 ? int.Parse(nth[1]) : 1;
            GameObject hit = null;
            foreach (GameObject go in Engine.Live())
            {
                if (go.name != nth[0]) continue;
                Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
                if (t == null) continue;
                // Only active matches count down, so with n = 1 the first active match returns at
                // once.
                if (t.gameObject.activeInHierarchy && --n == 0) return t.gameObject;
                // The fallback is the first match found, which with a plain name can only be an
                // inactive one; with "#N" a count that is never reached throws instead.
                if (hit == null && nth.Length == 1) hit = t.gameObject;
            }
            if (hit == null) throw new ArgumentException("no object " + path);
            return hit;
        }

        // A disabled collider takes no touch.
        static bool Touchable(GameObject go)
        {
            Collider c = go.GetComponent<Collider>();
            return c == null || c.enabled;
        }

        // NGUI's press, release and click.
        public static void Click(GameObject go)
        {
            // A disabled collider makes the click do nothing, with no error.
            if (!Touchable(go)) return;
            UICamera.Notify(go, "OnPress", true);
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
        }

        static void Hover(GameObject go, bool on)
        {
            if (!Touchable(go)) return;
            // Hovering off clears hoveredObject whichever object held it.
            UICamera.hoveredObject = on ? go : null;
            UICamera.Notify(go, "OnHover", on);
        }

        static void Set(GameObject go, string value)
        {
            // The component decides how the value is read: a slider takes a float, a toggle takes
            // "true" or "false", and anything else is treated as a tk2d scrollbar.
            if (go.GetComponent<UISlider>() != null) go.GetComponent<UISlider>().value = Float(value);
            else if (go.GetComponent<UIToggle>() != null) go.GetComponent<UIToggle>().value = bool.Parse(value);
            else go.GetComponent<tk2dUIScrollbar>().Value = Float(value);
        }

        public static void Print(GameObject go)
        {
            Out.WriteLine(go.name + " active=" + go.activeInHierarchy + " pos=" + go.transform.position +
                " rot=" + go.transform.rotation.eulerAngles + " scale=" + go.transform.localScale);
            // Only components that Describe recognises print a line.
            foreach (Component c in go.components)
            {
                string s = Describe(c);
                if (s != null) Out.WriteLine("  " + c.GetType().Name + " " + s);
            }
        }

        // The window's size and mode, the cursor and the volumes.
        static void Window()
        {
            Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "window {0}x{1} {2} cursor={3} music={4:F2} sfx={5:F2}",
                Screen.width, Screen.height, Screen.fullScreen ? "fullscreen" : "windowed",
                Cursor.texture != null ? Cursor.texture.name : "system", SoundManager.GetVolumeMusic(), SoundManager.GetVolumeSFX()));
        }

        static string Describe(Component c)
        {
            var w = c as UIWidget;
            // The widget's alpha and colour are added only to labels, sprites and textures; the
            // first type that matches below decides the line.
            string look = w != null ? " alpha=" + w.finalAlpha.ToString("F2", CultureInfo.InvariantCulture) + " color=" + w.color : "";
            if (c is UILabel) return "text=\"" + ((UILabel)c).text + "\"" + look;
            if (c is UISprite) return "sprite=" + ((UISprite)c).spriteName + " fill=" + ((UISprite)c).fillAmount.ToString("F2", CultureInfo.InvariantCulture) + look;
            if (c is UITexture) return "texture=" + (((UITexture)c).mainTexture != null ? ((UITexture)c).mainTexture.name : "none") + look;
            if (c is UIPanel) return "alpha=" + ((UIPanel)c).alpha.ToString("F2", CultureInfo.InvariantCulture);
            if (c is UISlider) return "value=" + ((UISlider)c).value.ToString("F2", CultureInfo.InvariantCulture);
            if (c is UIToggle) return "value=" + ((UIToggle)c).value;
            if (c is UIInput) return "value=\"" + ((UIInput)c).value + "\"";
            if (c is tk2dSprite) return "sprite=" + (((tk2dSprite)c).CurrentSprite != null ? ((tk2dSprite)c).CurrentSprite.name : "none") + " color=" + ((tk2dSprite)c).color;
            if (c is tk2dTextMesh) return "text=\"" + ((tk2dTextMesh)c).text + "\"";
            if (c is tk2dUIScrollbar) return "value=" + ((tk2dUIScrollbar)c).Value.ToString("F2", CultureInfo.InvariantCulture);
            return null;
        }

        static void Tree(Transform t, int depth)
        {
            if (t == null)
            {
                foreach (GameObject go in Engine.Live().Where(o => o.transform.parent == null)) Tree(go.transform, 0);
                return;
            }
            // activeSelf is used, so a child of an inactive parent is not marked inactive itself.
            Out.WriteLine(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
            foreach (Transform child in t) Tree(child, depth + 1);
        }
    }
}
