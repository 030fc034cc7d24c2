// Stand-in for the Unity engine (UnityEngine): sprites, materials and mesh renderers as plain data; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    // A blank placeholder: only its name.
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal MeshRenderer owner;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string name, Color color) => colors[name] = color;

        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default(Color);
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;

        // As Unity: the renderer's own copy of its shared material, made on first use.
        public Material material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial.owner != this)
                    sharedMaterial = new Material(sharedMaterial ?? new Material()) { owner = this };
                return sharedMaterial;
            }
        }
    }
}
