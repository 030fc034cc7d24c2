// Stand-in for the Unity engine (UnityEngine): an Animator that keeps its parameters; nothing is animated but a
// plain root motion: the turns the host gives per float parameter.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<string, object> parameters;

        // Parameters by name: bools, floats, and triggers (true once set).
        public IReadOnlyDictionary<string, object> Parameters => parameters ??= new Dictionary<string, object>();
        // Root motion: per float parameter, degrees per second turned about Y at the value 1 (as the clip holds it).
        public Dictionary<string, float> TurnRates = new Dictionary<string, float>();

        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char c in name)
                h = unchecked(h * 31 + c);
            return h;
        }

        public void SetBool(string name, bool value) => set(name, value);
        public void SetFloat(string name, float value) => set(name, value);
        public void SetTrigger(string name) => set(name, true);

        // No clips and no layers: a played state and a layer's weight change nothing.
        public void Play(int stateNameHash, int layer = -1)
        {
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
        }

        private void Update()
        {
            foreach (var turn in TurnRates)
                if (Parameters.TryGetValue(turn.Key, out object v) && v is float f)
                    transform.Rotate(new Vector3(0, f * turn.Value * Time.deltaTime, 0));
        }

        private void set(string name, object value)
        {
            (parameters ??= new Dictionary<string, object>())[name] = value;
        }
    }
}
