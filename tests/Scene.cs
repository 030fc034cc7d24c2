using System;
using System.IO;
using OutbackHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutbackTests
{
    // Starts the host on a scene, with the save folder in a temporary place and the rolls seeded.
    public class Scene : IDisposable
    {
        readonly StringWriter m_out = new StringWriter();
        readonly Host m_host;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "outback-test-" + Guid.NewGuid().ToString("N"));

        public Scene(string name)
        {
            Directory.CreateDirectory(Data);
            Environment.SetEnvironmentVariable("OUTBACK_DATA", Data);
            m_host = new Host(m_out);
            m_host.Start(name);
            UnityEngine.Random.InitState(1);
        }

        // Runs the commands, one a line, and gives what they printed.
        public string Do(string commands)
        {
            m_out.GetStringBuilder().Clear();
            foreach (var line in commands.Split('\n'))
                m_host.Execute(line);
            return m_out.ToString();
        }

        // An object by its name, or by its path below a uniquely named one ("A/B") or below the Nth of several
        // ("A#N/B"); null when that child is not there.
        public static GameObject Find(string path)
        {
            int slash = path.IndexOf('/', path.IndexOf('#') + 1);
            if (slash < 0)
                return Host.Find(path);
            return Host.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1))?.gameObject;
        }

        public static T Get<T>(string path) where T : Component
        {
            return Find(path).GetComponent<T>();
        }

        public static bool On(string path)
        {
            return Find(path).activeInHierarchy;
        }

        public void Dispose()
        {
            Directory.Delete(Data, true);
        }
    }
}
