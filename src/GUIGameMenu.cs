/// <summary>
/// Runs ScrollIn before the base OnEnable on every enable.
/// </summary>
public class GUIGameMenu : GUIMenuView
{
	protected override void OnEnable()
	{
		ScrollIn();
		base.OnEnable();
	}

	protected override void Update()
	{
		base.Update();
	}
}
