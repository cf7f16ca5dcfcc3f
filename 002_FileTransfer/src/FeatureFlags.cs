/*
 * Keeps one static switch, debugFlag, that starts false and is read through IsEnabled; code in the
 * same assembly may set it.
 */
namespace FileTransfer
{
    internal class FeatureFlags
    {
        internal static bool debugFlag;
        public FeatureFlags()
        {
        }
        static FeatureFlags()
        {
            debugFlag = false;
        }
        public static bool IsEnabled
        {
            get
            {
                return debugFlag;
            }
        }
    }
}
