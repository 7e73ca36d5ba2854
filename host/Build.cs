// Small helpers to build scene objects and prefabs in code (art is a blank placeholder).
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Creates scene objects in code; every object sits at local (x, y, 0) under an optional
    /// parent, and each typed helper adds one component to it and returns that component.
    /// </summary>
    static class Build
    {
        public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            // The position is set after parenting, so x and y are relative to the parent; with no
            // parent they are world coordinates.
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static T Go<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
        {
            // Returns the added component rather than the object, so callers reach the object
            // through .gameObject.
            return Go(name, parent, x, y).AddComponent<T>();
        }

        public static UILabel Label(string name, Transform parent, string text = "")
        {
            var label = Go<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        public static UISprite Sprite(string name, Transform parent, string sprite = "")
        {
            var s = Go<UISprite>(name, parent);
            s.spriteName = sprite;
            return s;
        }

        // A button with a collider (NGUI's touch target) whose click runs target.method.
        public static UIButton Button(string name, Transform parent, MonoBehaviour target = null, string method = null)
        {
            var b = Go<UIButton>(name, parent);
            b.gameObject.AddComponent<BoxCollider>();
            // With no target, the button gets no click handler. Since the button is new, this
            // delegate is onClick[0], the entry that callers later give parameters.
            if (target != null) b.onClick.Add(new EventDelegate(target, method));
            return b;
        }

        public static tk2dSprite Tk(string name, Transform parent, tk2dSpriteCollectionData atlas, string sprite)
        {
            var s = Go<tk2dSprite>(name, parent);
            s.Collection = atlas;
            s.SetSprite(sprite);
            return s;
        }

        // The main camera: orthographic, 100 pixels a unit on a 768 pixel high screen.
        public static Camera MainCamera(Transform parent = null)
        {
            var cam = Go<Camera>("Main Camera", parent);
            cam.gameObject.tag = "MainCamera";
            cam.orthographic = true;
            // Half the screen height in units: 768 / 2 / 100 = 3.84.
            cam.orthographicSize = 3.84f;
            // At z -10 the camera sits in front of the objects Go places at z 0.
            cam.transform.localPosition = new Vector3(0, 0, -10);
            cam.gameObject.AddComponent<tk2dCamera>();
            return cam;
        }

        // Sets a script's [SerializeField] fields as the scene file would; returns the script for chaining.
        public static T Set<T>(this T target, string field, object value)
        {
            // The lookup walks from the runtime type up through each base type, because private
            // fields of a base class are only found on the type that declares them.
            for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                // The first match wins, so a derived class's field hides a base field with the
                // same name.
                if (f != null) { f.SetValue(target, value); return target; }
            }
            throw new System.ArgumentException("no field " + field + " on " + target.GetType().Name);
        }
    }
}
