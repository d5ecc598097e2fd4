/*
 * Holds the local player. Assigning MyPlayer unregisters the old player from ClientSyncManager,
 * registers the new one, and then raises OnMyPlayerChanged with the new and old values. Start and
 * Stop have no work to do.
 */
using System;
using Common;
using Models;
using AppCore.Utility;
using Network;
using AppCore.Controllers;
using Models.Msgs;

namespace AppCore
{
    public class PlayerManager : Singleton<PlayerManager>
    {
        public Player MyPlayer
        {
            get
            {
                return _myPlayer;
            }
            internal set
            {
                // Assigning the same reference again does nothing, so the sync registration is not
                // repeated and no event is raised.
                if (_myPlayer == value)
                {
                    return;
                }

                var oldPlayer = _myPlayer;
                if (_myPlayer != null)
                {
                    Singleton<ClientSyncManager>.Instance.RemoveSyncObject(_myPlayer);
                }

                _myPlayer = value;
                if (_myPlayer != null)
                {
                    Singleton<ClientSyncManager>.Instance.AddSyncObject(_myPlayer);
                }

                OnMyPlayerChanged?.Invoke(this, _myPlayer, oldPlayer);
            }
        }

        /// <summary>
        /// Returns 0 while no player is set; PhotoManager compares requested user ids against this
        /// value.
        /// </summary>
        public static int MyUserId
        {
            get
            {
                if (Singleton<PlayerManager>.Instance.MyPlayer != null)
                {
                    return Singleton<PlayerManager>.Instance.MyPlayer.UserId;
                }

                return 0;
            }
        }

        public Action<PlayerManager, Player, Player> OnMyPlayerChanged
        {
            get;
            set;
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        private Player _myPlayer;
    }
}
