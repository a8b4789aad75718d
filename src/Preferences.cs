using UniRx;

/// <summary>
/// Settings shared by the whole app, on by default. VSharedPreferences saves and restores them.
/// </summary>
public static class Preferences
{
	public static ReactiveProperty<bool> soundEnabled = new ReactiveProperty<bool>(true);
	public static ReactiveProperty<bool> vibrationEnabled = new ReactiveProperty<bool>(true);
}
