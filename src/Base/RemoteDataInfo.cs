/*
 * A remotable object shared between processes. The server publishes one instance, clients call
 * DataTrance on it through a proxy, and each call raises OnTrance in the server's process with a
 * RemoteDataInfoEventArg carrying the mode and message. GetServerName gives the IPC port name that
 * both sides must build identically. The lease override stops the published object from expiring.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Security.Permissions;

namespace JalraLix.Base
{
    public class RemoteDataInfo : MarshalByRefObject
    {
        public class RemoteDataInfoEventArg : EventArgs
        {
            private int _mode;
            public int Mode
            {
                set { _mode = value; }
                get { return _mode; }
            }
            private string _message = "";
            public string Message
            {
                set { _message = value; }
                get { return _message; }
            }
            public RemoteDataInfoEventArg(int mode, string message)
            {
                _mode = mode;
                _message = message;
            }
        }

        public delegate void CallEventHandler(RemoteDataInfoEventArg e);
        /// <summary>
        /// Backing delegate for OnTrance. The custom add/remove accessors only combine handlers
        /// into it and remove them from it.
        /// </summary>
        private CallEventHandler h;
        public event CallEventHandler OnTrance
        {
            add { h += value; }
            remove { h -= value; }
        }

        /// <summary>
        /// Executes in the publishing process. Any exception thrown by a handler is swallowed here
        /// and never returned to the calling client.
        /// </summary>
        public void DataTrance( int mode, string message)
        {
            try
            {
                if (h != null)
                    h(new RemoteDataInfoEventArg(mode, message));
            }
            catch (Exception ) { }
        }

        public static string GetServerName()
        {
            // Combines the user name and domain, so each user gets a separate port. Client and
            // server both call this, and the names must match for the URI to resolve.
            return String.Format("{0}.SolvimexDisplayUtility.{1}", Environment.UserName, Environment.UserDomainName);
        }
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();

            // A zero InitialLeaseTime gives the object an unlimited lifetime. It can only be
            // changed while the lease is still in its Initial state.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }
    }
}
