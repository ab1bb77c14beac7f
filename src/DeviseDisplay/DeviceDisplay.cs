using UnityEngine;
 
namespace DeviseDisplay
{
    //----DeviceDisplay script gets the current screen density as a scale factor
    public class DeviceDisplay : MonoBehaviour
    {
        public static float ScaleFactor
        {
            get 
            {
                float factor = 1;
    
                // The initial 1 is always overwritten by the Android density value.
                factor = DisplayMetricsAndroid.Density;
 
                return factor;
            }
        }       
    }
}
