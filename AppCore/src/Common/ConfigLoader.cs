using System.IO;
using Common;
using UnityEngine;

namespace AppCore.Common
{
    internal class ConfigLoader : IConfigLoader
    {
        private readonly string _path;

        public ConfigLoader(string path)
        {
            _path = path;
        }

        public string Load(string file)
        {
            // Drops the extension before joining under the base path, so "cfg/game.json" loads as
            // "cfg/game"; the out value is discarded.
            var t = ResourceLoader.Instance.Load<TextAsset>(Path.Combine(_path, Path.ChangeExtension(file, null)), out _);
            if (t != null)
                return t.text;

            // A missing asset yields null rather than an exception.
            return null;
        }
    }
}
