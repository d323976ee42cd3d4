using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WrapSelfUpdate
{
    /// <summary>
    /// Provides access to the SelfUpdate library via managed code
    /// </summary>
    public unsafe class WrapperSelfUpdate : IDisposable
    {
        private SelfUpdate* m_pSelfUpdater = null; //handle to external SelfUpdate interface
        private WrapperSelfUpdate()
        // Class can only be instantiated from within, as the static factory method is the
        // only place we throw exceptions
        //
        {
        }

        /// <summary>
        /// Creates the SelfUpdate object for the config file that holds the current version.
        /// </summary>
        public WrapperSelfUpdate(string configPath)
        {
            m_pSelfUpdater = SelfUpdateExports.CreateSelfUpdate(configPath);
        }

        /// <summary>
        /// Performs the same release steps as WrapCleanup and Dispose(true).
        /// </summary>
        private void ReleaseSelfUpdater()
        {
            if (m_pSelfUpdater != null)
            {
                SelfUpdateExports.Cleanup(m_pSelfUpdater);
                // Cleanup must run before DeleteSelfUpdate, since the pointer is dangling once
                // deleted.
                SelfUpdateExports.DeleteSelfUpdate(m_pSelfUpdater);
                // Clearing the field makes any later call to this method, WrapCleanup or Dispose
                // do nothing, so the native object is deleted at most once.
                m_pSelfUpdater = null;
            }
        }

        /// <summary>
        /// Is the object valid?  Callers should check this before using the object.
        /// Note that all failure cases will return false;
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsValid()
        {
            SelfUpdate* pSelfUpdater = m_pSelfUpdater;
            if (pSelfUpdater != null)
            {
                return SelfUpdateExports.IsValid(pSelfUpdater);
            }

            // A null pointer, whether never set or already released, reports invalid.
            return false;
        }

        /// <summary>
        /// Cleanup the logging information
        /// </summary>
        public void WrapCleanup()
        {
            if (m_pSelfUpdater != null)
            {
                SelfUpdateExports.Cleanup(m_pSelfUpdater);
                SelfUpdateExports.DeleteSelfUpdate(m_pSelfUpdater);
                m_pSelfUpdater = null;
            }
        }

        /// <summary>
        /// Api call to determine if BEPT is available 
        /// </summary>
        public long WrapIsBEPTAvailable()
        {
            SelfUpdate* pSelfUpdater = m_pSelfUpdater;
            if (pSelfUpdater != null)
            {
                return SelfUpdateExports.IsBEPTAvailable(pSelfUpdater);
            }
            // Once released, 0 is returned without calling IsBEPTAvailable.
            return 0L;
        }

        /// <summary>
        /// Api call to read the current version from the config file; 0 when it was read. The
        /// version is left unchanged when it was not.
        /// </summary>
        public long WrapShowCurrentVersion(ref string version)
        {
            SelfUpdate* pSelfUpdater = m_pSelfUpdater;
            if (pSelfUpdater != null)
            {
                return SelfUpdateExports.ShowCurrentVersion(pSelfUpdater, ref version);
            }
            return 1L;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool bDisposing)
        {
            // When bDisposing is false, the native object is neither released nor cleared.
            if (bDisposing)
            {
                if (m_pSelfUpdater != null)
                {
                    SelfUpdateExports.Cleanup(m_pSelfUpdater);
                    SelfUpdateExports.DeleteSelfUpdate(m_pSelfUpdater);
                    m_pSelfUpdater = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
