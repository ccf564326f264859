/// <summary>
/// How JoystickCircle turns the finger's distance from the centre into outputForce. Quadratic is
/// named in the comment on JoystickCircle.forceOutputType but has no curve there, so choosing it
/// only logs "Unknown output force Type".
/// </summary>
public enum OutputForceType
{
	Linear,
	Quadratic,
	Cubic,
	Exponential
}
