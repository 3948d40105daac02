/// <summary>
/// The signed-in player: the name from the BREAKFAST_USER setting, else "Player".
/// </summary>
public static class UserDataProvider
{
	public static string GetCurrentUser()
	{
		return System.Environment.GetEnvironmentVariable("BREAKFAST_USER") ?? "Player";
	}
}
