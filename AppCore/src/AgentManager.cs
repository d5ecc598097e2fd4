/*
 * Keeps a cursor over the configured agent URLs and a per-URL confirmed flag. A successful
 * LiveController request resets both; Next advances and wraps, and Ensure confirms the current
 * agent.
 */
using Common;

namespace AppCore
{
    public class AgentManager : Singleton<AgentManager>
    {
        #region 非序列化字段
        private int _index;
        private bool[] _ensures;
        #endregion

        #region 公开属性
        /// <summary>
        /// An index of -1 means no agent is selected, as before any successful request or with an
        /// empty list.
        /// </summary>
        public string CurrentUrl => _index >= 0 ? AgentUrls[_index] : string.Empty;
        public bool AllEnsured
        {
            get
            {
                int count = 0;
                for(int i = 0; i < _ensures.Length; ++i)
                {
                    if (!_ensures[i])
                        continue;
                    ++count;
                }
                // With an empty flag array the count is 0 >= 0, so this reports true.
                return count >= _ensures.Length;
            }
        }
        #endregion

        #region 保护属性
        private string[] AgentUrls => Singleton<LiveController>.Instance.ClientConfig.AgentUrls;
        #endregion

        // 启动
        public void Start()
        {
            _index = -1;
            _ensures = new bool[0];

            Singleton<LiveController>.Instance.OnRequestSuccess += RequestSuccess;
        }

        // 停止
        public void Stop()
        {
            Singleton<LiveController>.Instance.OnRequestSuccess -= RequestSuccess;
        }

        // 切换到下一个Agent
        public void Next()
        {
            // Example with three URLs: index 2 becomes 3, wraps to 0 and clears every flag. With
            // no URLs, -1 becomes 0 and falls back to -1.
            if (_index < AgentUrls.Length)
            {
                ++_index;
                if (_index >= AgentUrls.Length)
                {
                    _index = AgentUrls.Length > 0 ? 0 : -1;
                    ResetEnsures();
                }
            }
        }

        // 确认当前Agent允许访问
        public void Ensure()
        {
            // Until the first successful request the flag array is empty, so this does nothing.
            if (_index >= 0 && _index < _ensures.Length)
                _ensures[_index] = true;
        }

        private void ResetEnsures()
        {
            for (int i = 0; i < _ensures.Length; ++i)
                _ensures[i] = false;
        }

        private void RequestSuccess(LiveController sender)
        {
            _index = AgentUrls.Length > 0 ? 0 : -1;
            _ensures = new bool[AgentUrls.Length];
        }
    }
}
