/// <summary>
/// Versus end menu whose Start and Update only call the base.
/// </summary>
public class GUIEndVersus : GUIMenuView
{
	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}
}
