namespace Priletra.emaw.data
{
    using System;

    /// <summary>
    /// Defines the possible states an object can have
    /// </summary>
    [Flags]
    public enum ObjectState {

        /// <summary>
        /// The object has not been modified since it was created, loaded, or last saved
        /// </summary>
        Unchanged = 1,

        /// <summary>
        /// The object has been newly created
        /// </summary>
        Added = 2,

        /// <summary>
        /// The object has been modified
        /// </summary>
        Modified = 4,

        /// <summary>
        /// The object has been deleted
        /// </summary>
        Deleted = 0x08
    }
}
