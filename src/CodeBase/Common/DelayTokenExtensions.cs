/*
 * Null-tolerant DelayToken calls for fields that may hold no token. With a null token, replace
 * returns false, destroy does nothing and the token counts as finished.
 */
namespace CodeBase.Common
{
    public static class DelayTokenExtensions
    {
        public static bool SafeReplaceDelay(this DelayToken token, float seconds)
        {
            return token != null && token.ReplaceDelay(seconds);
        }

        public static void SafeDestroy(this DelayToken token)
        {
            token?.Destroy();
        }

        public static bool IsFinished(this DelayToken token)
        {
            // True for a null token, and for a token whose entity was cleared by firing or by
            // Destroy.
            return token?.Entity == null;
        }
    }
}
