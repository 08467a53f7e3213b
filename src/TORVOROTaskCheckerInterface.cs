/// <summary>
/// The game's check of its missions and tasks, run by the controller whenever the app comes back
/// from the background (a day may have passed meanwhile).
/// </summary>
public abstract class TORVOROTaskCheckerInterface
{
	public abstract void checkTasks();
}
