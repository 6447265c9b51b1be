using Utils;

namespace DeviceLib
{
    /// <summary>
    /// Base for managers whose setup finishes in Initialize rather than in the constructor.
    /// </summary>
    public abstract class Manager
    {
        /* a flag that determines whether a class has been fully initialized */
        private bool mIsInitialized;

        /// <summary>
        /// Every manager starts uninitialized; only a subclass can set IsInitialized.
        /// </summary>
        public Manager()
        {
            mIsInitialized = false;
        }

        /* this function is used to finish the initialization */
        public virtual void Initialize() {
        }

        /* this function is used to handle messages from the message mediator */
        protected virtual void MMsgMediator_MessageReceived(ApplicationEventArgs e)
        {
        }

        public bool IsInitialized
        {
            get { return mIsInitialized; }
            protected set { mIsInitialized = value; }
        }
    }
}
