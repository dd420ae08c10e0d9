namespace Obdalia.Int.Pub.Log
{
    /// <summary>
    /// Holds the text of the Obsolete attribute on LogMgr, so it must stay a compile-time constant.
    /// </summary>
    class DeprecatedMsgs
    {
        //<summary>
        //This is a custom obsolete message for the LogMgr class.
        //</summary>
        public const string DEPRECATED_MSG1 =
"\nThe Obdalia.Int.Pub.Log.LogMgr class is not actually being deprecated, but this message is" +
"\nbeing displayed as a reminder that if the referencing code is derived from the BSPBasePlugIn" +
"\nclass then it should be replaced by the equivalent the logging methods provided within the" +
"\nBSPBasePlugIn class.";
    }
}
