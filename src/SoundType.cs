/// <summary>
/// The sounds AudioController plays; each has its own clip.
/// </summary>
public enum SoundType
{
    BarrelIn,
    BarrelOut,
    UltraShot,
    PerfectShot,
    Kill
}
