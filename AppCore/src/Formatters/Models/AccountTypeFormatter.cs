/*
 * Writes AccountType as a MessagePack integer of its numeric value and reads it back by casting,
 * so renumbering members changes what is stored.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class AccountTypeFormatter : IMessagePackFormatter<global::Models.AccountType>
    {
        #region IMessagePackFormatter<AccountType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.AccountType value, MessagePackSerializerOptions options)
        {
            // The writer picks the shortest integer encoding, so a member valued 1 takes a single
            // byte.
            writer.Write((int)value);
        }

        public global::Models.AccountType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.AccountType)reader.ReadInt32();
        }

        #endregion
    }
}
