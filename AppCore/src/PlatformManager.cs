/*
 * Chooses and starts the platform implementation. Start collects each class marked with
 * PlatformAttribute by its simple type name and reads the Live/Platforms resource as JSON mapping
 * platform ids to settings. It takes the entry for the configured PlatformId, whose TypeName
 * selects the class. That class is constructed with the id and the JSON settings, then
 * initialised. If no marked class has that name, CurrentPlatform stays unset and Stop does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Common;

namespace AppCore
{
    public class PlatformManager : Singleton<PlatformManager>
    {
        public IPlatform CurrentPlatform
        {
            get;
            set;
        }

        public void Start(string[] assemblyStrings)
        {
            // 找出所有平台类型
            AttributeHelper.Foreach<PlatformAttribute>((attribute, type) =>
            {
                // Keyed by simple name, so two marked classes with the same name in different
                // namespaces make Add throw.
                _platformTypes.Add(type.Name, type);
                return true;
            });

            var jsonTextAsset = Resources.Load<TextAsset>(Path.Combine("Live", "Platforms"));
            string jsonText = jsonTextAsset.text;
            var root = JsonConvert.DeserializeObject<Dictionary<int, JObject>>(jsonText);
            var json = root[Singleton<LiveController>.Instance.Config.PlatformId];
            string platformTypeName = (string)json["TypeName"];
            Type platformType;
            if (_platformTypes.TryGetValue(platformTypeName, out platformType))
            {
                CurrentPlatform = Activator.CreateInstance(platformType, Singleton<LiveController>.Instance.Config.PlatformId, json) as IPlatform;
                CurrentPlatform.Init();
            }
        }

        public void Stop()
        {
            if (CurrentPlatform != null)
            {
                CurrentPlatform.Uninit();
            }
        }

        private readonly Dictionary<string, Type> _platformTypes = new Dictionary<string, Type>();
    }
}
