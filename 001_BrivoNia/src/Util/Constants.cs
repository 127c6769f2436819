/*
 * Holds fixed strings shared across the program. These are the application title, user-visible
 * status and error texts, and short identifiers such as field, page and form names.
 */
using System;

namespace BrivoNia.Util
{
	/// <summary>
	/// Constants
	/// </summary>
	class Constants
	{
        /// <summary>
        /// The constructor is public although every member is static, so instances carry no state.
        /// </summary>
        public Constants()
        {
            // Do nothing
        }

        /// <summary>
        /// These are static readonly fields rather than const, so other code reads their values at
        /// run time instead of copying them in when it is compiled.
        /// </summary>
        public static readonly String ALL_FRIENDS          = "AllFriends";
        /// <summary>
        /// MainApp.Main also uses this as the mutex name, the lock file name and the message box
        /// caption, so changing it changes all three.
        /// </summary>
        public static readonly String APP_TITLE            = "BrivoNia";
        public static readonly String EMAIL_FIELD          = "EmailField";
        /// <summary>
        /// Text shown to the user. The keys that follow are identifiers, not display text.
        /// </summary>
        public static readonly String FAILED_MSG           = "Sign-In failed!";
        public static readonly String FORM_NAME            = "FormName";
        public static readonly String FRIEND_ID             = "FriendId";
        public static readonly String FRIEND_IMAGE         = "FriendImage";
        public static readonly String FRIEND_PROFILE       = "FriendProfile";
        public static readonly String HOMEPAGE             = "Homepage";
        public static readonly String LOADING_FRIENDS_MSG  = "Loading list of friends";
        public static readonly String MY_ID                = "MyId";
        public static readonly String NEXT_PAGE            = "NextPage";
        public static readonly String OFFLINE              = "Offline";
        public static readonly String ONLINE               = "Online";
        public static readonly String PAGE_FIELD           = "PageField";
        public static readonly String PASSWORD_FIELD       = "PasswordField";
        public static readonly String SIGN_IN_MSG          = "Signing-In";
        public static readonly String SIGN_OUT             = "SignOut";
        public static readonly String SIGN_OUT_MSG         = "Signing-Out";
        public static readonly String SUCCESS              = "Success";
        public static readonly String SUBJECT_FIELD        = "SubjectField";
        public static readonly String BODY_FIELD           = "BodyField";
        public static readonly String EVENT_TARGET         = "EventTarget";
        public static readonly String EVENT_ARGUMENT       = "EventArgument";
        public static readonly String UNTITLED             = "Untitled";
    }
}
