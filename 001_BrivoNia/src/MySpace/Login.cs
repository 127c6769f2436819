/*
 * A work item whose Run shows a status and submits the sign-in form with the saved email and
 * password. On success it reads the member id from the answer page with the configured MY_ID
 * pattern, extracts the session token, and reports online. A failed success check or any
 * exception, including one from parsing the id, ends offline with the failure message.
 */
using System;
using System.Text.RegularExpressions;
using BrivoNia.Core;
using BrivoNia.Core.Config;
using BrivoNia.Data;
using BrivoNia.Util;
using BrivoNia.Util.Threads;

namespace BrivoNia.MySpace {
    /// <summary>
    /// Signs the member in with the saved email and password and reads the member's id.
    /// </summary>
    class Login : IWorkItem {

        private Session session;
        private MySpacePage page;
        private MySpaceData mySpaceData;

        public Login(Session session, MySpacePage page, MySpaceData mySpaceData) {
            this.session = session;
            this.page = page;
            this.mySpaceData = mySpaceData;
        }

        public void Run() {
            SendMessage.Status(this, Constants.SIGN_IN_MSG, true);
            try {
                if (SendMessage.Submit(session, page, page.Url,
                    Constants.EMAIL_FIELD, mySpaceData.Email, Constants.PASSWORD_FIELD, mySpaceData.Password)) {
                    Match match = Regex.Match(session.WebRobot.HTMLSource, session.MySpaceConfig.GetPattern(Constants.MY_ID));
                    // If the pattern does not match, group 1 is empty and int.Parse throws; the
                    // catch turns that into a failed sign-in.
                    mySpaceData.Id = int.Parse(match.Groups[1].Value);
                    session.ExtractMyToken();
                    MainApp.Instance.OnlineStatusChanged(true);
                    SendMessage.Status(this, Constants.ONLINE, false);
                    return;
                }
            }
            catch (Exception e) {
                Logger.Log(this, e);
            }
            MainApp.Instance.OnlineStatusChanged(false);
            SendMessage.Status(this, Constants.FAILED_MSG, false);
        }
    }
}
