using UnityEngine;

namespace TapjoyUnity
{
    // This is a sample demonstrating how to extend the TapjoyCallbacks object.
    // This subclass can be used to receive callbacks from objects created through other methods on TapjoyUnity
    // For the classes handled here, callbacks are redirected to your subclass.
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /// <summary>
        /// Returns an empty string rather than a user id.
        /// </summary>
        public override string GetFyberUserId()
        {
            return string.Empty;
        }
    }
}
