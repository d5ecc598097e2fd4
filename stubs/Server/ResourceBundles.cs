// Stand-in for the game's servers: the asset bundles (zip archives of Assembly-CSharp/Assets/Resource) and their manifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Server
{
    /// <summary>
    /// One bundle: a zip whose entry names are the asset paths "Assets/Resource/&lt;relative path&gt;", as the
    /// engine stand-in's AssetBundle reads it. Hash and Crc are those the manifest lists for it.
    /// </summary>
    public sealed class ResourceBundle
    {
        public string Name { get; }
        public byte[] Bytes { get; }
        public IReadOnlyList<string> AssetPaths { get; }

        /// <summary>CRC-32 (IEEE, as zlib) of Bytes, checked by the client after the download.</summary>
        public uint Crc { get; }

        /// <summary>32 hex digits (MD5 of Bytes): the client's cache key, so it changes with the content.</summary>
        public string Hash { get; }

        public ResourceBundle(string name, byte[] bytes, IReadOnlyList<string> assetPaths)
        {
            Name = name;
            Bytes = bytes;
            AssetPaths = assetPaths;
            Crc = Crc32(bytes);
            using (var md5 = MD5.Create())
            {
                Hash = string.Concat(md5.ComputeHash(bytes).Select(b => b.ToString("x2")));
            }
        }

        private static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(i =>
        {
            var c = (uint)i;
            for (var k = 0; k < 8; k++)
                c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        public static uint Crc32(byte[] data)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in data)
                crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    /// <summary>
    /// The bundles built from the resource folder: one per top folder (named after it in lower case, e.g.
    /// "config" for Config/), plus "resource" for files lying in the folder itself.
    /// </summary>
    public sealed class ResourceBundles
    {
        public const string AssetPrefix = "Assets/Resource/";
        private const string RootBundleName = "resource";
        private static readonly DateTimeOffset EntryTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

        public string Folder { get; }
        public IReadOnlyList<ResourceBundle> Bundles { get; }

        /// <summary>The manifest.json text: JsonUtility's form of CompatibilityAssetBundleManifestData.</summary>
        public string ManifestJson { get; }

        private ResourceBundles(string folder, IReadOnlyList<ResourceBundle> bundles)
        {
            Folder = folder;
            Bundles = bundles;
            ManifestJson = JsonConvert.SerializeObject(new
            {
                m_Keys = bundles.Select(b => b.Name).ToArray(),
                m_Values = bundles.Select(b => new
                {
                    m_FileName = b.Name,
                    m_Crc = b.Crc,
                    m_Hash = b.Hash,
                    m_Dependencies = new string[0],
                }).ToArray(),
            });
        }

        public ResourceBundle Find(string name) => Bundles.FirstOrDefault(b => b.Name == name);

        /// <summary>Zips the folder's files (hidden files and Unity .meta files left out) into bundles.</summary>
        public static ResourceBundles Build(string folder)
        {
            folder = Path.GetFullPath(folder);
            var groups = new SortedDictionary<string, List<(string AssetPath, string File)>>(StringComparer.Ordinal);
            foreach (var file in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
            {
                var relative = Path.GetRelativePath(folder, file).Replace('\\', '/');
                if (relative.Split('/').Any(part => part.StartsWith(".", StringComparison.Ordinal))
                    || relative.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                    continue;
                var slash = relative.IndexOf('/');
                var bundle = slash < 0 ? RootBundleName : relative.Substring(0, slash).ToLowerInvariant();
                if (!groups.TryGetValue(bundle, out var list))
                    groups[bundle] = list = new List<(string, string)>();
                list.Add((AssetPrefix + relative, file));
            }

            var bundles = new List<ResourceBundle>();
            foreach (var group in groups)
            {
                var entries = group.Value.OrderBy(e => e.AssetPath, StringComparer.Ordinal).ToList();
                bundles.Add(new ResourceBundle(group.Key, Zip(entries), entries.Select(e => e.AssetPath).ToList()));
            }
            return new ResourceBundles(folder, bundles);
        }

        /// <summary>Same files, same bytes: entries in a fixed order with a fixed time, so the hash follows the content only.</summary>
        private static byte[] Zip(List<(string AssetPath, string File)> entries)
        {
            using (var stream = new MemoryStream())
            {
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true, Encoding.UTF8))
                {
                    foreach (var (assetPath, file) in entries)
                    {
                        var entry = archive.CreateEntry(assetPath, CompressionLevel.Optimal);
                        entry.LastWriteTime = EntryTime;
                        using (var output = entry.Open())
                        {
                            var bytes = File.ReadAllBytes(file);
                            output.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The resource folder: the configured one (relative to the current folder), else
        /// Assembly-CSharp/Assets/Resource of the repo found by walking up from the server's folder, the
        /// current folder, or the folder this project was built from.
        /// </summary>
        public static string FindFolder(string configured)
        {
            if (!string.IsNullOrEmpty(configured))
            {
                var full = Path.GetFullPath(configured);
                if (!Directory.Exists(full))
                    throw new DirectoryNotFoundException("The resource folder in the settings does not exist: " + full);
                return full;
            }

            var starts = new List<string> { AppContext.BaseDirectory, Environment.CurrentDirectory };
            var projectDir = typeof(ResourceBundles).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                .FirstOrDefault(a => a.Key == "ServerProjectDir")?.Value;
            if (!string.IsNullOrEmpty(projectDir))
                starts.Add(projectDir);

            foreach (var start in starts)
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var candidate = Path.Combine(dir.FullName, "Assembly-CSharp", "Assets", "Resource");
                    if (Directory.Exists(candidate))
                        return candidate;
                }
            }
            throw new DirectoryNotFoundException("Assembly-CSharp/Assets/Resource was not found above " + string.Join(", ", starts)
                + "; set ResourceDir in the server settings.");
        }
    }
}
