// Small helpers for the scene and prefab builders: objects, UI objects and children.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Build
    {
        /// <summary>
        /// With a parent, the child keeps its local values because worldPositionStays is false, so
        /// it starts at the parent's origin. With no parent, it is a scene root.
        /// </summary>
        public static GameObject Object(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// The RectTransform is added right after the object is made, before any UI component goes
        /// on it.
        /// </summary>
        public static GameObject UI(string name, GameObject parent = null)
        {
            var go = Object(name, parent);
            go.AddComponent<RectTransform>();
            return go;
        }

        /// <summary>
        /// An empty default text is left out of Host's dump, which lists only non-empty texts.
        /// </summary>
        public static Text Label(string name, GameObject parent, string text = "")
        {
            var t = UI(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>
        /// With no sprite name the image has no sprite, and the dump skips it as well.
        /// </summary>
        public static Image Picture(string name, GameObject parent, string sprite = null)
        {
            var image = UI(name, parent).AddComponent<Image>();
            if (sprite != null) image.sprite = Sprite.Create(sprite);
            return image;
        }

        /// <summary>A button wired as a scene file wires it: a persistent call to the given method.</summary>
        public static Button Button(string name, GameObject parent, Action onClick = null)
        {
            var button = UI(name, parent).AddComponent<Button>();
            // Without a handler no listener is added, as with the defeat panel's Back and Upgrade
            // buttons.
            if (onClick != null) button.onClick.AddPersistentListener(onClick);
            return button;
        }

        /// <summary>Blank placeholder sprites named prefix1..prefixN.</summary>
        public static Sprite[] Sprites(string prefix, int count)
        {
            var sprites = new Sprite[count];
            // Names count from 1: Sprites("card", 3) gives card1, card2 and card3.
            for (int i = 0; i < count; i++) sprites[i] = Sprite.Create(prefix + (i + 1));
            return sprites;
        }

        public static Camera MainCamera(Vector3 position, float size = 5f)
        {
            var go = Object("Main Camera");
            // MainCamera is the tag Unity's Camera.main looks for.
            go.tag = "MainCamera";
            go.transform.position = position;
            var cam = go.AddComponent<Camera>();
            // Orthographic size is half the view's height in world units.
            cam.orthographicSize = size;
            return cam;
        }
    }
}
