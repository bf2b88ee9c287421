// Stand-in for Unity's Resources.Load over the game's Resources folder copied beside the program:
// NAME.json becomes the object named by its "$type" (a table class or Material), NAME.wav an
// AudioClip named after the file, and a name the host registered as a prefab gives that prefab.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static Object Load(string path)
        {
            if (Player.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            if (cache.TryGetValue(path, out Object found)) return found;
            string file = Path.Combine(Folder, path);
            Object asset = null;
            if (File.Exists(file + ".json")) asset = FromJson(File.ReadAllText(file + ".json"));
            else if (File.Exists(file + ".wav")) asset = FromWav(File.ReadAllBytes(file + ".wav"));
            if (asset == null) return null;
            asset.name = Path.GetFileName(path);
            return cache[path] = asset;
        }

        static Object FromJson(string json)
        {
            string typeName = JsonDocument.Parse(json).RootElement.GetProperty("$type").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName)).FirstOrDefault(t => t != null);
            var options = new JsonSerializerOptions { IncludeFields = true };
            return (Object)JsonSerializer.Deserialize(json, type, options);
        }

        static AudioClip FromWav(byte[] wav)
        {
            int byteRate = BitConverter.ToInt32(wav, 28), dataSize = BitConverter.ToInt32(wav, 40);
            return new AudioClip { length = (float)dataSize / byteRate };
        }
    }
}
