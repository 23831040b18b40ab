// Stand-in for the key holders that Unity IAP's obfuscator generates into a game (GooglePlayTangle,
// AppleTangle): none were generated for this build, so they hold no key.
namespace UnityEngine.Purchasing.Security
{
    public class GooglePlayTangle
    {
        public static byte[] Data() { return null; }
    }

    public class AppleTangle
    {
        public static byte[] Data() { return null; }
    }
}
