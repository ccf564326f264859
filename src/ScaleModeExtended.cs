/// <summary>
/// How SetupScale fits a GUITexture to another screen shape: ScaleToFit changes its height,
/// ScaleToFill its width. NAN turns scaling off.
/// </summary>
public enum ScaleModeExtended
{
	NAN,
	ScaleToFit,
	ScaleToFill
}
