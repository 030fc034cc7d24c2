// Stand-in for the Unity engine (UnityEngine): an Animator that keeps its parameters and played states; nothing is
// animated but a plain root motion: the turns the host gives per float parameter.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Names behind the hashes made by StringToHash, so played states can be shown by name.
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        private Dictionary<string, object> parameters;
        private Dictionary<int, string> states;
        private Dictionary<int, float> layerWeights;

        // Parameters by name: bools, floats, and triggers (true once set).
        public IReadOnlyDictionary<string, object> Parameters => parameters ??= new Dictionary<string, object>();
        // Played state name by layer.
        public IReadOnlyDictionary<int, string> States => states ??= new Dictionary<int, string>();
        public IReadOnlyDictionary<int, float> LayerWeights => layerWeights ??= new Dictionary<int, float>();
        // Root motion: per float parameter, degrees per second turned about Y at the value 1 (as the clip holds it).
        public Dictionary<string, float> TurnRates = new Dictionary<string, float>();

        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char c in name)
                h = unchecked(h * 31 + c);
            names[h] = name;
            return h;
        }

        public void SetBool(string name, bool value) => set(name, value);
        public void SetFloat(string name, float value) => set(name, value);
        public void SetTrigger(string name) => set(name, true);

        public void Play(int stateNameHash, int layer = -1)
        {
            (states ??= new Dictionary<int, string>())[layer < 0 ? 0 : layer] = names.TryGetValue(stateNameHash, out string n) ? n : stateNameHash.ToString();
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            (layerWeights ??= new Dictionary<int, float>())[layerIndex] = weight;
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
