using System;

namespace BrivoNia.Util.Enums
{
    #region BINDVERB
    /// <summary>
    /// Description of BINDVERB.
    /// </summary>
    public enum BINDVERB
    {
        BINDVERB_GET = 0x0,
        BINDVERB_POST = 0x1,
        BINDVERB_PUT = 0x2,
        BINDVERB_CUSTOM = 0x3,
    } 
    #endregion

    #region BSCF
    /// <summary>
    /// The BSCF enumeration indicates important 
    /// characteristics of the current data notification.
    /// </summary>
    public enum BSCF
    {
        /// <summary>
        /// Each value is a distinct bit, so several can be set in one notification. First and last
        /// together give 0x5.
        /// </summary>
        BSCF_FIRSTDATANOTIFICATION = 0x1,
        BSCF_INTERMEDIATEDATANOTIFICATION = 0x2,
        BSCF_LASTDATANOTIFICATION = 0x4,
        BSCF_DATAFULLYAVAILABLE = 0x8,
        BSCF_AVAILABLEDATASIZEUNKNOWN = 0x10
    }
    #endregion

    /// <summary>
    /// Description of ADDURL_FLAG.
    /// </summary>
    public enum ADDURL_FLAG
    {
        /// <summary>
        /// ADDURL_FIRST and ADDURL_ADDTOHISTORYANDCACHE are both 0, so converting 0 back to a name
        /// may give either one.
        /// </summary>
        ADDURL_FIRST = 0,
        ADDURL_ADDTOHISTORYANDCACHE = 0,
        ADDURL_ADDTOCACHE = 1,
        ADDURL_Max = Int32.MaxValue,
    }
}
