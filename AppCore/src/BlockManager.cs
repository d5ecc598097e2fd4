/*
 * Client-side copy of the player's block list, keyed by BlockId and kept in step with server
 * messages. The server pushes the full list at init, plus per-entry info changes. AddBlock and
 * RemoveBlock send requests, and their responses update the dictionary before the matching
 * callback fires. Stop unregisters the handlers and empties the list, so Blocks stays empty until
 * the next init message.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class BlockManager : Singleton<BlockManager>
    {
        #region 非序列化字段
        private readonly Dictionary<int, Block> _blocks = new Dictionary<int, Block>();
        #endregion

        #region 公开属性
        /// <summary>
        /// A read-only view of the live dictionary, so callers see later changes without re-reading
        /// it.
        /// </summary>
        public IReadOnlyDictionary<int, Block> Blocks => _blocks;
        #endregion

        #region 公开事件
        public Action<BlockManager> OnNotifyInitBlocks
        {
            get; set;
        }
        public Action<BlockManager, int, Block> OnAddBlock
        {
            get; set;
        }
        public Action<BlockManager, int, Block> OnRemoveBlock
        {
            get; set;
        }
        public Action<BlockManager, Block> OnNotifyBlockInfoChanged
        {
            get; set;
        }
        #endregion

        // 启动
        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyInitBlocksMsg>(HandleNotifyInitBlocksRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<AddBlockRspMsg>(HandleAddBlockRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<RemoveBlockRspMsg>(HandleRemoveBlockRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyBlockInfoChangedMsg>(HandleNotifyBlockInfoChangedMsg);
        }

        // 停止
        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyInitBlocksMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<AddBlockRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<RemoveBlockRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyBlockInfoChangedMsg>();
            _blocks.Clear();
        }

        // 添加屏蔽
        public int AddBlock(int blockId)
        {
            AddBlockReqMsg reqMsg = new AddBlockReqMsg
            {
                BlockId = blockId
            };
            // Success only means the request went out; the result comes through OnAddBlock.
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref reqMsg))
            {
                return ErrorCode.NotConnected;
            }
            return ErrorCode.Success;
        }

        // 移除屏蔽
        public int RemoveBlock(int blockId)
        {
            RemoveBlockReqMsg reqMsg = new RemoveBlockReqMsg
            {
                BlockId = blockId
            };
            // Success only means the request went out; the result comes through OnRemoveBlock.
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref reqMsg))
            {
                return ErrorCode.NotConnected;
            }
            return ErrorCode.Success;
        }

        private void HandleNotifyInitBlocksRspMsg(INetClientService service, NetPackage package)
        {
            NotifyInitBlocksMsg notify = package.GetMessage<NotifyInitBlocksMsg>();
            // The init message replaces the whole list; Dictionary.Add throws if the message
            // repeats a BlockId.
            _blocks.Clear();
            foreach (Block block in notify.Blocks)
            {
                _blocks.Add(block.BlockId, block);
            }

            OnNotifyInitBlocks?.Invoke(this);
        }

        private void HandleAddBlockRspMsg(INetClientService service, NetPackage package)
        {
            AddBlockRspMsg rspMsg = package.GetMessage<AddBlockRspMsg>();
            if (rspMsg.ErrorCode == ErrorCode.Success)
            {
                // An id already present keeps its existing entry. The callback fires in every
                // case, including failure, and carries the response's Block.
                if (!_blocks.ContainsKey(rspMsg.Block.BlockId))
                {
                    _blocks.Add(rspMsg.Block.BlockId, rspMsg.Block);
                }
            }
            OnAddBlock?.Invoke(this, rspMsg.ErrorCode, rspMsg.Block);
        }

        private void HandleRemoveBlockRspMsg(INetClientService service, NetPackage package)
        {
            RemoveBlockRspMsg rspMsg = package.GetMessage<RemoveBlockRspMsg>();
            // Responses for an id not held locally are dropped with no callback, whatever the
            // error code. For a known id, the callback gets the local Block even after it has been
            // removed.
            if (_blocks.TryGetValue(rspMsg.BlockId, out Block block))
            {
                if (rspMsg.ErrorCode == ErrorCode.Success)
                {
                    _blocks.Remove(rspMsg.BlockId);
                }
                OnRemoveBlock?.Invoke(this, rspMsg.ErrorCode, block);
            }
        }

        private void HandleNotifyBlockInfoChangedMsg(INetClientService service, NetPackage package)
        {
            NotifyBlockInfoChangedMsg notify = package.GetMessage<NotifyBlockInfoChangedMsg>();
            if(_blocks.TryGetValue(notify.BlockId, out Block block))
            {
                // The stored Block is changed in place, so any reference obtained through Blocks
                // sees the new Info; unknown ids are ignored.
                block.Info = notify.Info;
                OnNotifyBlockInfoChanged?.Invoke(this, block);
            }
        }
    }
}
