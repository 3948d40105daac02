/// <summary>
/// The kind of sound AudioManager plays.
/// </summary>
public enum AudioType
{
	CLIP
}
