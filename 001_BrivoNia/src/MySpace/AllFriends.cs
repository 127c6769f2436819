/*
 * Loads the signed-in user's whole friend list, one page at a time. Run follows the configured
 * all-friends link and clears mySpaceData.Friends. It then alternates two steps: ExtractFriends
 * reads the page currently loaded in session.WebRobot, and the page's postback form is submitted
 * with the next-page argument that ExtractFriends returned. This repeats until no next-page link
 * is found. Afterwards session.LoadingFriends is cleared and the session returns to its home page.
 * All of this depends on the page names, link texts and regex patterns held in
 * session.MySpaceConfig.
 */
using System;
using foxtrot.xray;
using BrivoNia.Data;
using BrivoNia.Util;
using BrivoNia.Core;
using System.Threading;
using BrivoNia.Util.Threads;
using System.Text.RegularExpressions;

namespace BrivoNia.MySpace {
    class AllFriends :IWorkItem{

        /// <summary>
        /// Link texts containing this phrase, compared in lower case, are treated as navigation
        /// rather than friends.
        /// </summary>
        private static readonly string BACK_TO = "back to";
        
        private Session session;
        private MySpaceData mySpaceData;

        public AllFriends(Session session, MySpaceData mySpaceData) {
            this.session = session;
            this.mySpaceData = mySpaceData;
        }
        
        public void Run() {
            // When offline, nothing is loaded and neither Friends nor LoadingFriends is changed.
            if(!MainApp.Instance.Online) return;
            MainApp.Instance.StatusMessage(Constants.LOADING_FRIENDS_MSG, true);

            foxtrot.xray.Link link = session.GetLinkByName(Constants.ALL_FRIENDS);
            if (link != null) {
                this.session.LoadPage(link);                
                // Empty the Friends HashTable
                this.mySpaceData.Friends.Clear();

                // Seeded with a non-empty value so that the loop body runs at least once; after
                // that, each pass takes its value from the page just loaded.
                string nextPageEventArg = "1";
                while(nextPageEventArg.Length > 0) {                                        
                    nextPageEventArg = this.ExtractFriends();
                    if (nextPageEventArg.Length > 0) {
                        Core.Config.MySpacePage allFriendsPage = session.MySpaceConfig.GetPage(Constants.ALL_FRIENDS);
                        if (allFriendsPage != null) {
                            // Locate the Asp.Net navigation form fields from the source and submit to get the next page
                            Form form = session.WebRobot.GetFormByName(allFriendsPage.GetParameter(Constants.FORM_NAME));
                            Input.Hidden eventTarget = (Input.Hidden) form.GetFieldByName(allFriendsPage.GetParameter(Constants.EVENT_TARGET));
                            Input.Hidden eventArgument = (Input.Hidden) form.GetFieldByName(allFriendsPage.GetParameter(Constants.EVENT_ARGUMENT));
                            // Get config out and overwrite
                            Core.Config.MySpaceLink nextPageLink = session.MySpaceConfig.GetLink(Constants.NEXT_PAGE);
                            // The postback target is the next-page link's configured
                            // ContainedText, and the argument is the page value captured from that
                            // link's address.
                            eventTarget.Value = nextPageLink.ContainedText;
                            eventArgument.Value = nextPageEventArg;
                            // This is important, since the Asp.Net form does multiple postbacks asynchronously
                            Thread.Sleep(2);                        
                            session.WebRobot.SubmitForm(form);
                        }
                    }
                }
                session.LoadingFriends = false;
                session.Homepage();
            }                        
        }

        /// <summary>
        /// Extracts the friends for the current page loaded in the WebRobot, and adds them to the MySpaceData.
        /// It returns a non-empty string if there are more pages to load
        /// </summary>
        private string ExtractFriends() {
            // Stays empty unless a next-page link is found, which is what ends the loop in Run.
            string nextPage = string.Empty;
            Core.Config.MySpaceLink nextPageLink = session.MySpaceConfig.GetLink(Constants.NEXT_PAGE);
            for (int l =0 ;l< session.WebRobot.Links.Length;l++) {
                foxtrot.xray.Link aLink = session.WebRobot.Links[l];
                Core.Config.MySpaceLink friendProfileLink = session.MySpaceConfig.GetLink(Constants.FRIEND_PROFILE);
                if (aLink.LinkAddress.Contains(friendProfileLink.ContainedText)
                    && aLink.LinkText.Length > 0) {                    
                    string name = aLink.LinkText;

                    // The lower-cased comparison means that "Back To ..." in any casing is also
                    // skipped.
                    if (name.ToLower().Contains(BACK_TO)) continue;

                    // Takes the first capture group of the FRIEND_ID pattern, or "" when the
                    // address does not match.
                    string  friendid = getValue(aLink.LinkAddress,session.MySpaceConfig.GetPattern(Constants.FRIEND_ID));
                    // int.Parse throws FormatException if the captured text is not an integer. The
                    // user's own id is excluded from the list.
                    if (friendid.Length > 0 && int.Parse(friendid) != mySpaceData.Id) {
                        // The friend id is put in front of the image pattern, so the regex only
                        // matches image markup that follows that id in the page source.
                        string imageUrl = getValue(session.WebRobot.HTMLSource, friendid + session.MySpaceConfig.GetPattern(Constants.FRIEND_IMAGE));
                        MySpaceFriend friend = new MySpaceFriend(friendid,name,imageUrl);
                        // Removing first lets a friend seen again replace the earlier entry, since
                        // Hashtable.Add would throw on the duplicate id.
                        if (mySpaceData.Friends.Contains(friend.Id)) {
                            mySpaceData.Friends.Remove(friend.Id);
                        }
                        mySpaceData.Friends.Add(friend.Id,friend);
                    }
                }
                else if (nextPage.Length == 0
                    && aLink.LinkAddress.Contains(nextPageLink.ContainedText)
                    && aLink.LinkText.Contains(nextPageLink.LinkText)) {
                    nextPage = getValue(aLink.LinkAddress, session.MySpaceConfig.GetPattern(Constants.NEXT_PAGE));
                }

            }
            return nextPage;
        }

        /// <summary>
        /// Returns the first capture group of pattern in input, or "" when there is no match or the
        /// pattern has no group. For example, the pattern "id=(\d+)" applied to "a?id=42" yields
        /// "42". A null pattern makes Regex.Match throw.
        /// </summary>
        private string getValue(string input, string pattern) {
            Match match = Regex.Match(input, pattern);
            string result;
            if (match.Success && match.Groups.Count > 1) {
                result = match.Groups[1].Value;
            }
            else {
                result = string.Empty;
            }

            return result;
        }


    }
}
