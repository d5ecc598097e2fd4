/*
 * Fetches race records by define name and the current season's rank list from the server, caching
 * races so repeat lookups skip the network. GetRace answers from the cache when it can; otherwise
 * it sends a request whose response fills the cache. Both paths end in OnGetRace. GetRanks sends
 * the last change tag it received, and the ranks handler replaces, sorts and publishes Ranks.
 * Start must run before any ranks response arrives, because it creates the Ranks list.
 */
using Common;
using Models.Msgs;
using System;
using System.Collections.Generic;
using Network;
using Models;

namespace AppCore
{
    /// <summary>
    /// 道具模式管理
    /// </summary>
    public class LineGridRaceManager : Singleton<LineGridRaceManager>
    {
        /// <summary>
        /// Holds only races from successful responses with a non-null race, keyed by the race's
        /// DefineName; ClearCache empties it so the next GetRace goes to the server.
        /// </summary>
        readonly Dictionary<string, LineGridRace> _races = new Dictionary<string, LineGridRace>();
        /// <summary>
        /// Starts at 0 and changes only on a successful ranks response; it is echoed back in every
        /// GetRanks request.
        /// </summary>
        long _ranksChangeTag;

        /// <summary>
        /// 当前赛季排名列表
        /// </summary>
        public List<LineGridRace> Ranks { get; private set; }

        /// <summary>
        /// 获取道具模式通知
        /// </summary>
        public Action<LineGridRaceManager, int, LineGridRace> OnGetRace { get; set; }

        /// <summary>
        /// 获取当前赛季排名列表通知
        /// </summary>
        public Action<LineGridRaceManager, int> OnGetRanks { get; set; }


        public void Start()
        {
            // Calling Start again replaces the list, so references taken earlier no longer see
            // later updates.
            Ranks = new List<LineGridRace>();

            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GetLineGridRaceRspMsg>(HandleGetLineGridRaceRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GetLineGridRaceRanksRspMsg>(HandleGetLineGridRaceRanksRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GetLineGridRaceRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GetLineGridRaceRanksRspMsg>();
        }

        public LineGridRace GetRaceLocal(string defineName)
        {
            // Dictionary.TryGetValue throws ArgumentNullException for a null defineName instead of
            // returning null.
            if (_races.TryGetValue(defineName, out LineGridRace race))
            {
                return race;
            }

            return null;
        }

        public void ClearCache()
        {
            _races?.Clear();
        }

        /// <summary>
        /// 获取道具模式
        /// </summary>
        /// <returns>错误码</returns>
        public int GetRace(string defineName)
        {
            var race = GetRaceLocal(defineName);
            // On a cache hit the callback is handed to MessageLooper instead of being invoked
            // inline, and the captured race is reported with Success.
            if (race != null)
            {
                // 放到主线程执行
                Singleton<MessageLooper>.Instance.Post(delegate ()
                {
                    if (OnGetRace != null)
                    {
                       OnGetRace(this, ErrorCode.Success, race);
                    }
                });
            }
            else
            {
                var req = new GetLineGridRaceReqMsg()
                {
                    DefinName = defineName,
                };

                // NotConnected can only come from a cache miss whose Send fails; a cache hit
                // always returns Success.
                if (!Singleton<NetClientServiceManager>.Instance.Send(req))
                {
                    return ErrorCode.NotConnected;
                }
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// 获取当前赛季排名列表
        /// </summary>
        /// <returns>错误码</returns>
        public int GetRanks()
        {
            var req = new GetLineGridRaceRanksReqMsg()
            {
                ChangeTag = _ranksChangeTag,
            };

            if (!Singleton<NetClientServiceManager>.Instance.Send(req))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// 获取道具模式响应
        /// </summary>
        void HandleGetLineGridRaceRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<GetLineGridRaceRspMsg>();

            var race = rsp.Race;
            if (rsp.ErrorCode == ErrorCode.Success && race != null)
            {
                // A later response for the same define overwrites the earlier entry.
                _races[race.DefineName] = race;
            }

            if (OnGetRace != null)
            {
                OnGetRace(this, rsp.ErrorCode, race);
            }
        }

        /// <summary>
        /// 获取跑道赛季排名响应
        /// </summary>
        void HandleGetLineGridRaceRanksRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<GetLineGridRaceRanksRspMsg>();

            if (rsp.ErrorCode == ErrorCode.Success)
            {
                _ranksChangeTag = rsp.ChangeTag;
                // A successful response with null Ranks still advances the change tag but leaves
                // the existing list as it was.
                if (rsp.Ranks != null)
                {
                    Ranks.Clear();
                    Ranks.AddRange(rsp.Ranks);
                    // Entries are ordered by Define.DisplayName using string CompareTo, so entries
                    // shown as "B" then "A" end up "A", "B"; an entry whose Define is null would
                    // throw here.
                    Ranks.Sort((x, y) => {
                        return x.Define.DisplayName.CompareTo(y.Define.DisplayName);
                    });
                }
            }
            

            // OnGetRanks fires on failure too, and in that case Ranks is left unchanged.
            if (OnGetRanks != null)
            {
                OnGetRanks(this, rsp.ErrorCode);
            }
        }


    }
}
