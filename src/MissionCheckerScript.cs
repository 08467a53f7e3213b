/// <summary>
/// Checks the daily tasks: when the saved tasks belong to another day, a fresh list is started.
/// </summary>
public class MissionCheckerScript : TORVOROTaskCheckerInterface
{
	public override void checkTasks() {
		DailyTaskUtils.loadDailyTask(GC.game().dailyTask);
	}
}
