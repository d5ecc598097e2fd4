/*
 * Turns a Block into a three-element MessagePack array of UserId, BlockId and a nested PlayerInfo,
 * and reads that array back by position. The PlayerInfo slot is handled by the resolver's
 * formatter, so it takes up a single element however many fields it holds.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class BlockFormatter : IMessagePackFormatter<Block>
    {
        public void Serialize(ref MessagePackWriter writer, Block value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.UserId);
            writer.Write(value.BlockId);
            // A null Info is handed on to that formatter and not handled here.
            formatterResolver.GetFormatterWithVerify<PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        public Block Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int userId = 0;
            int blockId = 0;
            PlayerInfo info = null;
            // Indexes past 2 are skipped, and missing trailing elements keep their defaults. A
            // two-element array therefore yields a Block whose Info is null.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    case 0: userId = reader.ReadInt32(); break;
                    case 1: blockId = reader.ReadInt32(); break;
                    case 2: info = formatterResolver.GetFormatterWithVerify<PlayerInfo>().Deserialize(ref reader, options); break;
                    default: reader.Skip(); break;
                }
            }
            return new Block { UserId = userId, BlockId = blockId, Info = info };
        }
    }
}
