/// <summary>
/// Screen shapes SetupScale knows: iPhone is 3:2, iPad is 4:3, NAN is unset or any other shape.
/// </summary>
public enum AspectRatioExtended
{
	NAN,
	iPhone,
	iPad
}
