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
                return DisplayMetricsAndroid.Density;
            }
        }       
    }
}
