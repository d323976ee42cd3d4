// Stand-in for the update server: the real call asks the vendor's update server whether a newer
// version of the program is published. That server cannot be reached, so this answers "no newer
// version". It is compiled into 006_WrapSelfUpdate.
namespace WrapSelfUpdate
{
    internal static unsafe partial class SelfUpdateExports
    {
        /// <summary>
        /// Is a newer version available? 0: no newer version.
        /// </summary>
        public static long IsBEPTAvailable(SelfUpdate* pSelfUpdater)
        {
            return 0L;
        }
    }
}
