/// <summary>
/// The side an objective or a result belongs to. TeamA is 0, which Level also tests as an int;
/// None, the default for single-team levels, is not.
/// </summary>
public enum TeamID
{
	TeamA = 0,
	TeamB = 1,
	Draw = 2,
	None = 3
}
