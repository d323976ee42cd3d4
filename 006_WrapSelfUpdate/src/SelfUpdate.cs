using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace WrapSelfUpdate
{
    /// <summary>
    /// The native self-update object: whether its config file was read, and the current version
    /// read from it (an unmanaged string, released by SelfUpdateExports.Cleanup).
    /// </summary>
    public struct SelfUpdate
    {
        public bool Valid;
        public IntPtr CurrentVersion;
    }

    /// <summary>
    /// The self-update calls that WrapperSelfUpdate makes on its SelfUpdate object.
    /// </summary>
    internal static unsafe partial class SelfUpdateExports
    {
        /// <summary>
        /// Creates the object and reads the current version from the config file, an XML file
        /// whose root holds a Version element ("major.minor[.build]"). A file that cannot be read
        /// leaves the object invalid and the version unset.
        /// </summary>
        public static SelfUpdate* CreateSelfUpdate(string configPath)
        {
            SelfUpdate* pSelfUpdater = (SelfUpdate*)Marshal.AllocHGlobal(sizeof(SelfUpdate));
            pSelfUpdater->Valid = false;
            pSelfUpdater->CurrentVersion = IntPtr.Zero;
            try
            {
                string version = XElement.Load(configPath).Element("Version").Value.Trim();
                pSelfUpdater->CurrentVersion = Marshal.StringToHGlobalUni(version);
                pSelfUpdater->Valid = true;
            }
            catch (Exception)
            {
            }
            return pSelfUpdater;
        }

        /// <summary>
        /// Is the object valid (its config file was read)?
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsValid(SelfUpdate* pSelfUpdater)
        {
            return pSelfUpdater->Valid;
        }

        /// <summary>
        /// Gives the current version; 0 when it was read, 1 when the object is invalid, which
        /// leaves version unchanged.
        /// </summary>
        public static long ShowCurrentVersion(SelfUpdate* pSelfUpdater, ref string version)
        {
            if (!pSelfUpdater->Valid)
            {
                return 1L;
            }
            version = Marshal.PtrToStringUni(pSelfUpdater->CurrentVersion);
            return 0L;
        }

        /// <summary>
        /// Releases what the object holds; it is invalid afterwards.
        /// </summary>
        public static void Cleanup(SelfUpdate* pSelfUpdater)
        {
            if (pSelfUpdater->CurrentVersion != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pSelfUpdater->CurrentVersion);
                pSelfUpdater->CurrentVersion = IntPtr.Zero;
            }
            pSelfUpdater->Valid = false;
        }

        /// <summary>
        /// Frees the object itself.
        /// </summary>
        public static void DeleteSelfUpdate(SelfUpdate* pSelfUpdater)
        {
            Marshal.FreeHGlobal((IntPtr)pSelfUpdater);
        }
    }
}
