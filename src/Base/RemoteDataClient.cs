/*
 * Connects this process to the RemoteDataInfo object that another process of the same user
 * publishes over IPC, and passes (mode, message) pairs to it. The single instance is built in the
 * static constructor. It registers a client channel, builds the URI from GetServerName plus the
 * "message" endpoint that RemoteDataServer publishes, and gets a proxy. If any step throws, the
 * error is logged, _isready stays false, and SendMessage does nothing from then on.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Security.Permissions;
using Solvimex.Utility.Misc;

namespace JalraLix.Base
{
    public class RemoteDataClient
    {
        private static readonly RemoteDataClient _instance;
        private RemoteDataInfo _remoteInfo;
        private bool _isready;

        /// <summary>
        /// Message ids sent to the running copy; each equals the RemoteEventMode it is handled as.
        /// </summary>
        public static class Message
        {
            public const int OTHER = (int)RemoteEventMode.ActiveWindow;
            public const int APP_LAUNCH = (int)RemoteEventMode.ActiveMenu;
            public const int APP_QUIT = (int)RemoteEventMode.TerminateApp;
        }

        /// <summary>
        /// Drops the message when setup failed, so callers never need to check for a missing proxy.
        /// </summary>
        public void SendMessage(int mode, string message)
        {
            if (_remoteInfo != null && _isready)
            {
                // Runs remotely. The server raises its OnTrance handlers with the same mode and
                // message.
                _remoteInfo.DataTrance(mode, message);
            }
        }

        /// <summary>
        /// RemoteDataClientのInstanceを取得する
        /// </summary>
        public static RemoteDataClient Instance { get { return _instance; } }

        static RemoteDataClient()
        {
            _instance = new RemoteDataClient();
        }

        private RemoteDataClient()
        {

            try
            {
                IpcClientChannel channel = new IpcClientChannel();
                ChannelServices.RegisterChannel(channel, true);
                string serverUri = String.Format("ipc://{0}/message", RemoteDataInfo.GetServerName());
                // Activator.GetObject only creates a proxy. Nothing reaches the server until the
                // first call.
                _remoteInfo = (RemoteDataInfo)Activator.GetObject(typeof(RemoteDataInfo), serverUri);
                // Assigned last, so it is true only when every step above succeeded.
                _isready = true;
            }
            catch (Exception ex) { LogHelper.Write(ex.Message); }

        }

    }
}
