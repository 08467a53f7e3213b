/// <summary>
/// Build indices of the scenes the code loads by type. "Play" and "Continue" load City to reach the
/// game scene (2). The world scenes are computed as 4 + 2 x world (PhoneSC.onAwake) and loaded
/// additively over it.
/// </summary>
public enum SceneType
{
	City = 2
};
