using System;

namespace BrivoNia.MySpace {
    /// <summary>
    /// Posts a comment on a friend's profile through the site's comment page.
    /// </summary>
    class Comment : SendMessage {

        public Comment(Session session, Core.Config.MySpacePage page, int friendId, string body)
            : base(session, page, friendId, null, body) {
            what = "Comment";
        }
    }
}
