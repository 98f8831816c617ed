/// <summary>
/// Where a sound plays from. Camera is value 0.
/// </summary>
public enum SoundEffectPositonType
{
    //这个是背景音乐和音效
    Camera,

    Self,
}
