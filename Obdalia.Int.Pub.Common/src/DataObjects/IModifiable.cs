namespace Obdalia.Int.Pub.Common.DataObjects
{
    /// <summary>
    /// Defines the IModifiable interface
    /// </summary>
    public interface IModifiable
    {
        /// <summary>
        /// Modified
        /// </summary>
        /// <value>true/false</value>
        bool Modified { get; set; }

        /// <summary>
        /// Modify
        /// </summary>
        void Modify();
    }

    
}
