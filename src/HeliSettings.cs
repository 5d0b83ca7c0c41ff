/// <summary>
/// A static flag, enemyFollowPlayer, that starts off.
/// </summary>
public static class HeliSettings {
	public static bool enemyFollowPlayer = false;
}
