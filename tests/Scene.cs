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

        public static T Get<T>(string name) where T : Component
        {
            return Host.Find(name).GetComponent<T>();
        }

        public void Dispose()
        {
            Directory.Delete(Data, true);
        }
    }
}
