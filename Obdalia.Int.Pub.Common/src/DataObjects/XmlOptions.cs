using System;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects
{
    /// <summary>
    /// To give options on how to transfer data between client and server
    /// </summary>
    [DataContract]
    [Flags]
    public enum XmlOptions
    {
        /// <summary>
        /// No option
        /// </summary>
        [EnumMember]
        None = 0x0000,

        /// <summary>
        /// New record on client
        /// </summary>
        [EnumMember]
        New = 0x0001,

        /// <summary>
        /// existing record updated on client
        /// </summary>
        [EnumMember]
        Modified = 0x0002,

        /// <summary>
        /// To be deleted on server
        /// </summary>
        [EnumMember]
        Deleted = 0x0004,

        /// <summary>
        /// Existing record that is unchanged on client
        /// </summary>
        [EnumMember]
        Active = 0x0008
    }
}
