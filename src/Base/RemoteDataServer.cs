/*
 * Publishes a RemoteDataInfo at the "message" URI on the IPC port named by GetServerName, which is
 * where RemoteDataClient connects. Callers subscribe to incoming messages through AddHandler. The
 * single instance is set up in the static constructor. If any step throws, the error is logged and
 * AddHandler does nothing.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Solvimex.Utility.Misc;

namespace JalraLix.Base
{
    public class RemoteDataServer
    {
        private static readonly RemoteDataServer _instance;
        private RemoteDataInfo _remoteInfo;
        private bool _isready;

        public void AddHandler(RemoteDataInfo.CallEventHandler handler)
        {
            if (_remoteInfo != null && _isready)
            {
                // Each call adds a new wrapper delegate, so registering the same handler twice
                // makes it run twice per message.
                _remoteInfo.OnTrance += new RemoteDataInfo.CallEventHandler(handler.Invoke);
            }
        }

        public static RemoteDataServer Instance { get { return _instance; } }

        static RemoteDataServer()
        {
            _instance = new RemoteDataServer();
        }

        private RemoteDataServer()
        {
            try
            {
                _remoteInfo = new RemoteDataInfo();
                IpcServerChannel channel = new IpcServerChannel(RemoteDataInfo.GetServerName());
                ChannelServices.RegisterChannel(channel, true);
                // Publishes the existing object, so every client call reaches this same instance
                // and its handlers.
                RemotingServices.Marshal(_remoteInfo, "message", typeof(RemoteDataInfo));
                // Reached only when channel registration and publishing both succeeded.
                _isready = true;
            }
            catch (Exception ex)
            {
                LogHelper.Write(ex.Message);
            }
        }

    }
}
