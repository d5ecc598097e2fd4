/*
 * Request carrying an int array of mail ids, so several mails can be removed in one message.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1381)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BatchRemoveMailsReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int[] MailIds;
    }
}
