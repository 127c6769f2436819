using System;
using foxtrot.xray;
using BrivoNia.Core;
using BrivoNia.Core.Config;
using BrivoNia.Util;
using BrivoNia.Util.Threads;

namespace BrivoNia.MySpace {
    /// <summary>
    /// Sends a message to a friend through the site's send-message page.
    /// </summary>
    class SendMessage : IWorkItem {

        protected string what = "Message";
        private Session session;
        private MySpacePage page;
        private int friendId;
        private string subject;
        private string body;

        public SendMessage(Session session, MySpacePage page, int friendId, string subject, string body) {
            this.session = session;
            this.page = page;
            this.friendId = friendId;
            this.subject = subject;
            this.body = body;
        }

        public void Run() {
            bool sent = false;
            Status(this, "Sending " + what + " to " + friendId, true);
            try {
                sent = Submit(session, page, string.Format(page.Url, friendId, session.MyToken),
                    Constants.SUBJECT_FIELD, subject, Constants.BODY_FIELD, body);
            }
            catch (Exception e) {
                Logger.Log(this, e);
            }
            Status(this, what + (sent ? " sent to " : " failed for ") + friendId, false);
        }

        /// <summary>
        /// Shows a step on the status line and in the message log.
        /// </summary>
        internal static void Status(object initiator, string message, bool loading) {
            Logger.Info(initiator, message, true);
            MainApp.Instance.StatusMessage(message, loading);
        }

        /// <summary>
        /// Opens the url, fills the page's form (pairs of parameter name and value; a parameter
        /// the page lacks is skipped), submits it and tells whether the answer holds the success mark.
        /// </summary>
        internal static bool Submit(Session session, MySpacePage page, string url, params string[] fields) {
            session.LoadPage(url);
            Form form = session.WebRobot.GetFormByName(page.GetParameter(Constants.FORM_NAME));
            for (int i = 0; i < fields.Length; i += 2) {
                string field = page.GetParameter(fields[i]);
                if (field != null) {
                    form.GetFieldByName(field).Value = fields[i + 1];
                }
            }
            session.WebRobot.SubmitForm(form);
            return session.WebRobot.HTMLSource.Contains(page.GetParameter(Constants.SUCCESS));
        }
    }
}
