using System;

using System.Runtime.Serialization;


namespace Obdalia.Int.Pub.Common.Wcf
    {
    /// <summary>
    /// Failure marks expected outcomes; Exception marks problems needing debugging. Both clients
    /// and service must share these names.
    /// </summary>
    [DataContract]
    public enum WcfStatus
    {
        /// <summary>
        /// Success
        /// </summary>
        [EnumMember]
        Success,

        /// <summary>
        /// Predictable failure, such as local/remote object not found
        /// </summary>
        [EnumMember]
        Failure,

        /// <summary>
        /// Problem that requires debugging
        /// </summary>
        [EnumMember]
        Exception
    }
}
