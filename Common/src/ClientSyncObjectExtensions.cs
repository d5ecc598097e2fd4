namespace Common
{
    /// <summary>
    /// Reads and writes a synced object's property by name, as the sync notices address it.
    /// </summary>
    public static class ClientSyncObjectExtensions
    {
        public static object GetValue(this IClientSyncObject syncObject, string name)
        {
            return PropertyHelper.GetValue(syncObject, name);
        }

        public static void SetValue(this IClientSyncObject syncObject, string name, object value)
        {
            PropertyHelper.SetValue(syncObject, name, value);
        }
    }
}
