/// <summary>
/// Named tones take values 0 to 13; scripts cast 92 to 102 and 112 to 114 by number.
/// </summary>
public enum ToneType
{
    ButtonClick,
    bodyfall,
    headhit1,
    headhit2,
    headhit3,
    birdsing,
    birdfly1,
    birdfly2,
    birdfly3,
    birdfly4,
    birdground1,
    birdground2,
    yell,
    footstep,
}
