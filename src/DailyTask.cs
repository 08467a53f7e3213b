/// <summary>
/// Holds one daily task's progress, target and claim flag. saveTask writes "id,current,claimed|"
/// with claimed as 1 or 0, and updateValue reads the current and claimed strings back, treating
/// only 1 as claimed. A task counts as finished once the current value reaches the target. For
/// DAILY_FUEL_BURNED both values are kept times 10000 and shown with two decimals, so a target of
/// 15000 reads "1.50".
/// </summary>
public class DailyTask {

	public int sortValue;
	public int taskID;
	public int taskCurrentValue;
	public int taskNeedValue;
	public bool wasClaimed;

	public DailyTask(int id, int needValue) {
        taskID = id;
		taskCurrentValue = 0;
		taskNeedValue = needValue;
		wasClaimed = false;
	}

	public void updateValue(string arrayValue, string wasClaimedNew) {
		taskCurrentValue = int.Parse(arrayValue);
		wasClaimed = int.Parse(wasClaimedNew)==1?true:false;
		TORVORO.d ("Update Daily Task Value: " + taskID + " curr: " + taskCurrentValue + " wasClaimed: " + wasClaimed);
	}

	public string saveTask() {
		return TORVOROUtils.emptyString + taskID + "," + taskCurrentValue + "," + (wasClaimed?1:0)+"|";
	}

	public bool isFinished() {
		if (taskCurrentValue >= taskNeedValue) {
			return true;
		} 
		return false;
	}

	public string getCurrentValue() {
		if (taskID == (int)GameIds.DAILY_FUEL_BURNED) {
			if (taskCurrentValue <= 0) {
				return "0.00";
			}
			// Fuel is stored scaled by 10000. For example, 25000 displays as "2.50".
			return string.Format ("{0:0.00}",(float)taskCurrentValue/10000f);
		}
		return TORVOROUtils.emptyString + taskCurrentValue;
	}

	public string getNeededValue() {
		if (taskID == (int)GameIds.DAILY_FUEL_BURNED) {
			return string.Format ("{0:0.00}",(float)taskNeedValue/10000f);

		}
		return TORVOROUtils.emptyString + taskNeedValue;
	}
}
