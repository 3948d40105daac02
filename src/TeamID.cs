/// <summary>
/// The side an objective or a result belongs to; None is the default for single-team levels.
/// </summary>
public enum TeamID
{
	TeamA = 0,
	TeamB = 1,
	Draw = 2,
	None = 3
}
