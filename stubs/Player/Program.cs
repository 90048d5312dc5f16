// Stands in for the engine's player executable: starts the program and reads commands.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Starts the content server replacement, a fresh device and the program, then runs frames while it reads
    /// commands from standard input, one a line, printing each result. After each command
    /// about 0.1 s of frames run; frames go on while no command waits. The run ends with
    /// "quit", when the program quits, or when standard input ends.
    /// </summary>
    public static class Program
    {
        private const float FramesAfterCommand = 0.1f;

        public static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            StartContentServer();
            Android.Device.Reset();
            // Arguments NAME VALUE … set the device's state before the program starts.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                Android.Device.Set(args[i], args[i + 1]);
            }
            string dataRoot = Path.Combine(Directory.GetCurrentDirectory(), "playerdata");
            Session session = Session.Start(dataRoot);

            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(delegate()
            {
                try
                {
                    string line;
                    while ((line = Console.In.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }
                }
                catch (Exception)
                {
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            while (!session.Finished)
            {
                if (Engine.QuitRequested)
                {
                    Print(session.Execute("quit"));
                    break;
                }
                string command;
                if (lines.TryTake(out command))
                {
                    Print(session.Execute(command));
                    if (!session.Finished)
                    {
                        Engine.RunFor(FramesAfterCommand);
                    }
                }
                else if (lines.IsCompleted)
                {
                    Print(session.Execute("quit"));
                }
                else
                {
                    Engine.RunFor(1f / 60f);
                }
            }
            Console.Out.Flush();
            return 0;
        }

        /// <summary>
        /// Starts the content server replacement at the address the program's setting names
        /// (Resources/Config/server.json, resourceServerUri), and the ad host's stand-in on the
        /// next port as the http proxy.
        /// </summary>
        private static void StartContentServer()
        {
            try
            {
                string config = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "server.json"));
                string uri = (string)JObject.Parse(config)["resourceServerUri"];
                ContentServer.CatalogueServer.Start(uri);
                ContentServer.AdServer.Start(new Uri(uri).Port + 1).UseAsProxy();
            }
            catch (Exception e)
            {
                Console.Out.WriteLine("error: the content server did not start: " + e.Message);
            }
        }

        private static void Print(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Console.Out.WriteLine(text);
            }
            Console.Out.Flush();
        }
    }
}
