/*
 * A work item that shows a sign-out status, asks the session to sign out, logs any exception, and
 * goes offline whether or not that succeeded.
 */
using System;
using BrivoNia.Core;
using BrivoNia.Util;
using BrivoNia.Util.Threads;

namespace BrivoNia.MySpace {
    /// <summary>
    /// Signs the member out and goes offline.
    /// </summary>
    class Logout : IWorkItem {

        private Session session;

        public Logout(Session session) {
            this.session = session;
        }

        public void Run() {
            SendMessage.Status(this, Constants.SIGN_OUT_MSG, true);
            try {
                session.SignOut();
            }
            catch (Exception e) {
                Logger.Log(this, e);
            }
            // Reached on both paths, since the catch does not return.
            MainApp.Instance.OnlineStatusChanged(false);
            SendMessage.Status(this, Constants.OFFLINE, false);
        }
    }
}
