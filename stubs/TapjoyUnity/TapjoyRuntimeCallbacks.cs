// Stand-in for the Tapjoy ad SDK (TapjoyUnity): the callbacks base that the sample overrides.
namespace TapjoyUnity
{
    public class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId()
        {
            return null;
        }
    }
}
