/// <summary>
/// The signed-in player.
/// </summary>
public static class UserDataProvider
{
	public static string GetCurrentUser()
	{
		return System.Environment.UserName;
	}
}
