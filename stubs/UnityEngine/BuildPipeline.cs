// Stand-in for Unity's Scriptable Build Pipeline runtime types (UnityEngine.Build.Pipeline): CompatibilityAssetBundleManifest and BundleDetails.
using System;
using System.Collections.Generic;

namespace UnityEngine.Build.Pipeline
{
    /// <summary>
    /// What the build wrote for one bundle. In JSON (JsonUtility) its fields are
    /// {"m_FileName": "config", "m_Crc": 1234567, "m_Hash": "&lt;32 hex digits&gt;", "m_Dependencies": []}
    /// (m_Crc is the CRC-32 of the bundle file, 0 for no check; see AssetBundle).
    /// </summary>
    [Serializable]
    public struct BundleDetails : IEquatable<BundleDetails>
    {
        [SerializeField] private string m_FileName;
        [SerializeField] private uint m_Crc;
        [SerializeField] private string m_Hash; // the hash's 32 hex digits (Hash128.ToString), so JsonUtility reads and writes it
        [SerializeField] private string[] m_Dependencies;

        public string FileName
        {
            get => m_FileName;
            set => m_FileName = value;
        }

        public uint Crc
        {
            get => m_Crc;
            set => m_Crc = value;
        }

        public Hash128 Hash
        {
            get => Hash128.Parse(m_Hash);
            set => m_Hash = value.ToString();
        }

        public bool Equals(BundleDetails other) => m_FileName == other.m_FileName && m_Crc == other.m_Crc && Hash == other.Hash;
        public override bool Equals(object obj) => obj is BundleDetails other && Equals(other);
        public override int GetHashCode() => (m_FileName?.GetHashCode() ?? 0) ^ (int)m_Crc ^ Hash.GetHashCode();
        public static bool operator ==(BundleDetails a, BundleDetails b) => a.Equals(b);
        public static bool operator !=(BundleDetails a, BundleDetails b) => !a.Equals(b);
    }

    /// <summary>The bundle list of a build with each bundle's hash and CRC (made by ScriptableObject.CreateInstance + SetResults).</summary>
    public class CompatibilityAssetBundleManifest : ScriptableObject
    {
        private readonly List<string> m_Names = new List<string>();
        private readonly Dictionary<string, BundleDetails> m_Details = new Dictionary<string, BundleDetails>();

        public void SetResults(Dictionary<string, BundleDetails> results)
        {
            m_Names.Clear();
            m_Details.Clear();
            if (results == null)
            {
                return;
            }
            foreach (var pair in results)
            {
                m_Names.Add(pair.Key);
                m_Details[pair.Key] = pair.Value;
            }
        }

        /// <summary>In the order given to SetResults.</summary>
        public string[] GetAllAssetBundles() => m_Names.ToArray();

        public Hash128 GetAssetBundleHash(string assetBundleName) => m_Details.TryGetValue(assetBundleName ?? string.Empty, out var d) ? d.Hash : default;

        public uint GetAssetBundleCrc(string assetBundleName) => m_Details.TryGetValue(assetBundleName ?? string.Empty, out var d) ? d.Crc : 0u;

        public override string ToString()
        {
            var text = new System.Text.StringBuilder();
            foreach (var name in m_Names)
            {
                var d = m_Details[name];
                text.AppendLine($"{name}: hash {d.Hash}, crc {d.Crc}");
            }
            return text.ToString();
        }
    }
}
