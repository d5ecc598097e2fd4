/*
 * Turns a NotifyRechargeCompletedMsg into a one-entry MessagePack array holding its double
 * Quantity, and back. The number is written and read directly as a floating-point value, without a
 * nested formatter.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System.Buffers;
using AppCore.Formatters.Models;
namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyRechargeCompletedMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyRechargeCompletedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyRechargeCompletedMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Quantity is a double, so this Write overload emits a 64-bit MessagePack float entry.
            writer.Write(value.Quantity);
        }

        public global::Models.Msgs.NotifyRechargeCompletedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil where the array should start throws InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            double quantity = default(double);
            // Example: [2.5] gives Quantity 2.5; [] gives 0; [2.5, "x"] also gives 2.5, with the
            // string skipped.
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        quantity = reader.ReadDouble();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.NotifyRechargeCompletedMsg
            {
                Quantity = quantity
            };
        }
    }
}
