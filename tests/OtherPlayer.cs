using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using Models.Msgs;
using Network;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Another player on his own connection, keeping every message the server sends him. Named, he registers
    /// under that name, logs in and enters the game; unnamed, he logs in as a player the server made with a
    /// random nickname, not yet entered.
    /// </summary>
    internal sealed class OtherPlayer : IDisposable
    {
        private readonly INetClientService _service = NetClientServiceFactory.Create("tcp");
        public readonly List<object> Received = new List<object>();
        public readonly string NickName;
        public readonly int UserId;

        public OtherPlayer(string name = null)
        {
            var getMessage = typeof(NetPackage).GetMethod(nameof(NetPackage.GetMessage));
            _service.OnHandlePackage += (s, package) => Received.Add(getMessage.MakeGenericMethod(package.MessageType).Invoke(package, null));
            var connected = false;
            _service.OnConnected += s => connected = true;
            _service.Connect($"tcp://127.0.0.1:{TestHost.Server.GamePort}");
            Assert.True(TestHost.Pump(() => connected));
            if (name == null)
            {
                NickName = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
                UserId = TestHost.Server.AddPlayer(NickName);
                var account = TestHost.Server.WithState(s => s.FindAccount(UserId).Name);
                Send(new LoginReqMsg { AccountType = AccountType.Default, Account = account, Password = string.Empty });
                Assert.Equal(0, Got<LoginRspMsg>().ErrorCode);
                return;
            }
            Send(new RegistReqMsg { Account = name, Password = name, Device = name });
            Got<RegistRspMsg>();
            Send(new LoginReqMsg { AccountType = AccountType.Default, Account = name, Password = name });
            Got<LoginRspMsg>();
            Send(new EnterGameReqMsg());
            Got<EnterGameRspMsg>();
            UserId = TestHost.Server.WithState(state => state.AccountsByName[name].UserId);
        }

        public void Send<T>(T message) where T : struct => Assert.True(_service.Send(message));

        /// <summary>
        /// Waits for the first message of that type that matches.
        /// </summary>
        public T Got<T>(Func<T, bool> match = null) where T : struct
        {
            T found = default;
            Assert.True(TestHost.Pump(() =>
            {
                var hit = Received.OfType<T>().Where(m => match == null || match(m)).Take(1).ToList();
                if (hit.Count > 0)
                    found = hit[0];
                return hit.Count > 0;
            }), "no " + typeof(T).Name);
            return found;
        }

        public void Dispose() => _service.Disconnect();
    }
}
