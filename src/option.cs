/// <summary>
/// How PhoneFPS measures the frame rate: PerSecond counts the frames of each second, PerDuration
/// works it out from one frame time every "duration" seconds.
/// </summary>
public enum option
{
	PerSecond,
	PerDuration
}
