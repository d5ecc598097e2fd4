// Stand-in for the game's servers: runs the live-config, resource and game endpoints on 127.0.0.1 until Ctrl+C.
using System;
using System.IO;
using System.Threading;
using AppCore.Resolvers;
using Common;
using Common.MessagePackExtensions;
using MessagePack;
using MessagePack.Resolvers;
using Network;
using Newtonsoft.Json;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
            var settings = JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(path));
            // The same options and message ids as the client's App.Start.
            MessagePackSerializer.DefaultOptions = MessagePackSerializerOptions.Standard
                .WithResolver(CompositeResolver.Create(GeneratedResolver.Instance, CustomResolver.Instance, StandardResolver.Instance))
                .WithCompression(MessagePackCompression.Lz4Block);
            Singleton<NetMessageManager>.Instance.Start(new[] { "Models" });

            var server = new GameServerHost(settings);
            server.Start();
            Console.WriteLine($"Live config at {server.LiveConfigUrl}, game at tcp://127.0.0.1:{server.GamePort}");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Stop();
        }
    }
}
