namespace NorreRex.Managers
{
    using NorreRex.Controllers;

    /// <summary>
    /// Manages specialized objects
    /// </summary>
    public class SpecializedObjectManager : AbstractDesktopManager
    {
        #region Variables

        /// <summary>
        /// Lock object to block concurrent access
        /// </summary>
        private static readonly object m_LockObject = new object();

        #endregion //Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecializedObjectManager"/> class.
        /// </summary>
        /// <param name="_mcc">
        /// The _mcc.
        /// </param>
        internal SpecializedObjectManager(MobileCoreController _mcc)
            : base(_mcc)
        {
        }

        #endregion //Constructors
    }
}
