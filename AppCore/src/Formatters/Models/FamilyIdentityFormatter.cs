/*
 * Writes FamilyIdentity as the int behind the member and restores it with a cast on read, so
 * renaming leaves stored data readable but renumbering does not.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FamilyIdentityFormatter : IMessagePackFormatter<global::Models.FamilyIdentity>
    {
        #region IMessagePackFormatter<FamilyIdentity> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.FamilyIdentity value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.FamilyIdentity Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // There is no check that the number names a member.
            return (global::Models.FamilyIdentity)reader.ReadInt32();
        }

        #endregion
    }
}
