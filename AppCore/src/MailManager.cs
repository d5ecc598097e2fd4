/*
 * Sends mail actions to the server: reading a mail, taking its attachments, deleting one mail and
 * deleting several at once. Each server reply is reported through its own callback. Every action
 * method builds its request, sends it and returns at once, and a Success return means only that
 * the send went through. Start registers one handler per response type and Stop removes all four,
 * so replies reach this class only between those calls. Each handler passes just the response's
 * error code to its callback.
 */
using Common;
using Models.Msgs;
using System;
using Network;
using Models;

namespace AppCore
{
    /// <summary>
    /// 邮件管理
    /// </summary>
    public class MailManager : Singleton<MailManager>
    {
        /// <summary>
        /// 读取邮件通知
        /// </summary>
        public Action<MailManager, int> OnReadMail { get; set; }

        /// <summary>
        /// 领取邮件附件通知
        /// </summary>
        public Action<MailManager, int> OnTakeMailAttachments { get; set; }

        /// <summary>
        /// 删除邮件通知
        /// </summary>
        public Action<MailManager, int> OnDeleteMail { get; set; }

        /// <summary>
        /// 批量删除邮件通知
        /// </summary>
        public Action<MailManager, int> OnBatchDeleteMails { get; set; }

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<ReadMailRspMsg>(HandleReadMailRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<TakeMailAttachmentsRspMsg>(HandleTakeMailAttachmentsRspMsg);
            // The delete operation uses the Remove message types, while the public method and its
            // callback use Delete naming; both names must be kept in step when the operation
            // changes.
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<RemoveMailRspMsg>(HandleDeleteMailRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<BatchRemoveMailsRspMsg>(HandleBatchRemoveMailsRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<ReadMailRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<TakeMailAttachmentsRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<RemoveMailRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<BatchRemoveMailsRspMsg>();

        }

        /// <summary>
        /// 读取邮件
        /// </summary>
        /// <returns>错误码</returns>
        public int ReadMail(int mailId)
        {
            // The mail id is sent as given; no local check is made before sending.
            var req = new ReadMailReqMsg()
            {
                MailId = mailId
            };

            // NotConnected is the only failure reported right away; a server-side rejection
            // arrives later as the error code passed to OnReadMail.
            if (!Singleton<NetClientServiceManager>.Instance.Send(req))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// 领取邮件附件
        /// </summary>
        /// <returns>错误码</returns>
        public int TakeMailAttachments(int mailId)
        {
            var req = new TakeMailAttachmentsReqMsg()
            {
                MailId = mailId
            };

            // Success here does not mean the attachments were granted; that result arrives through
            // OnTakeMailAttachments.
            if (!Singleton<NetClientServiceManager>.Instance.Send(req))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// 删除邮件
        /// </summary>
        /// <returns>错误码</returns>
        public int DeleteMail(int mailId)
        {
            // Single deletion sends RemoveMailReqMsg, and its reply is handled by
            // HandleDeleteMailRspMsg.
            var req = new RemoveMailReqMsg()
            {
                MailId = mailId
            };

            if (!Singleton<NetClientServiceManager>.Instance.Send(req))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// 批量删除邮件
        /// </summary>
        /// <returns>错误码</returns>
        public int BatchDeleteMails(int[] mailIds)
        {

            // The array reference goes into the request as is, so a null or empty array is sent
            // unchanged.
            var req = new BatchRemoveMailsReqMsg()
            {
                MailIds = mailIds
            };

            if (!Singleton<NetClientServiceManager>.Instance.Send(req))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }


        /// <summary>
        /// 读取邮件响应
        /// </summary>
        void HandleReadMailRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<ReadMailRspMsg>();

            if (OnReadMail != null)
            {
                // The callback carries no mail id, so when several reads are in flight a caller
                // cannot tell from the callback alone which one finished.
                OnReadMail(this, rsp.ErrorCode);
            }
        }

        /// <summary>
        /// 领取邮件附件响应
        /// </summary>
        void HandleTakeMailAttachmentsRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<TakeMailAttachmentsRspMsg>();

            if (OnTakeMailAttachments != null)
            {
                OnTakeMailAttachments(this, rsp.ErrorCode);
            }
        }

        /// <summary>
        /// 删除邮件响应
        /// </summary>
        void HandleDeleteMailRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<RemoveMailRspMsg>();

            if (OnDeleteMail != null)
            {
                // As with reads, only the error code is reported, not which mail was removed.
                OnDeleteMail(this, rsp.ErrorCode);
            }
        }

        /// <summary>
        /// 批量删除邮件响应
        /// </summary>
        void HandleBatchRemoveMailsRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<BatchRemoveMailsRspMsg>();

            if (OnBatchDeleteMails != null)
            {
                // A single error code comes back for the whole batch, not one result per mail.
                OnBatchDeleteMails(this, rsp.ErrorCode);
            }
        }


    }
}
