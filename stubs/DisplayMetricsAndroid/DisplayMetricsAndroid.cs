// Stand-in for the Android device's display metrics: the host sets the density (1 until set).
public static class DisplayMetricsAndroid
{
    public static float Density { get; set; } = 1f;
}
