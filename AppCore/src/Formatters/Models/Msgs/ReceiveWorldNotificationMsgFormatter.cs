/*
 * Maps ReceiveWorldNotificationMsg to a three-element MessagePack array: Type at index 0, Content
 * at 1 and AddTime at 2. All three values, including the WorldNotificationType and the DateTime,
 * are encoded by formatters taken from options.Resolver, so that resolver decides their wire form.
 * Deserialize reads the slots back by position and builds the message after the loop.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ReceiveWorldNotificationMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<ReceiveWorldNotificationMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, ReceiveWorldNotificationMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Three matches the three writes below. A new field needs this count raised and a
            // matching case in Deserialize.
            writer.WriteArrayHeader(3);
            // GetFormatterWithVerify throws if the resolver has no formatter for the requested
            // type.
            formatterResolver.GetFormatterWithVerify<global::Models.WorldNotificationType>().Serialize(ref writer, value.Type, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
            // AddTime uses the resolver's DateTime formatter, so sender and receiver must use
            // compatible resolvers for the time to round-trip.
            formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.AddTime, options);
        }

        public ReceiveWorldNotificationMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The sender's element count bounds the loop, so arrays shorter or longer than three
            // both decode.
            var length = reader.ReadArrayHeader();
            var __Type__ = default(global::Models.WorldNotificationType);
            var __Content__ = default(string);
            var __AddTime__ = default(global::System.DateTime);

            // Missing slots keep their defaults. For example, length 1 leaves Content null and
            // AddTime at default(DateTime).
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.WorldNotificationType>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __Content__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __AddTime__ = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements beyond index 2 are consumed and ignored.
                        reader.Skip();
                        break;
                }
            }

            return new ReceiveWorldNotificationMsg
            {
                Type = __Type__,
                Content = __Content__,
                AddTime = __AddTime__,
            };
        }
    }
}
