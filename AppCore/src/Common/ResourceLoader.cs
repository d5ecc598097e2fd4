/*
 * Holds the loader that ResourcePool uses; assign it before ResourcePool.Init.
 */
using Common;
using UnityEngine;

namespace AppCore.Common
{
    public static class ResourceLoader
    {
        public static IResourceLoader Instance { get; set; }
    }
}
