/*
 * Tracks progress on daily tasks and stores it as one string in the game config. Each progress
 * call goes through updateTask. If the stored day differs from today, updateTask resets
 * everything, then adds the given amount to the task with that ID. The stored string starts with a
 * "day,taken" header, followed by one '|'-separated segment per task. loadDailyTask rebuilds the
 * task list from config data and restores the saved values, and saveDailyTask writes the current
 * state back. clearDailyTask rebuilds the list, marks the global reward as untaken and saves at
 * once.
 */
using System;
using System.Collections.Generic;

public class DailyTaskUtils {
    /// <summary>
    /// The check compares today with the day in the stored string, not with anything held in
    /// memory. So the first update on a new day wipes the previous day's progress before counting.
    /// Unknown IDs are ignored, but only after that reset check has run.
    /// </summary>
    private static void updateTask(int taskID, int updateBy) {
        int currentDay=DateTime.Today.DayOfYear;
        int saveDay=getSavedDay();
        if(saveDay!=currentDay) {
            clearDailyTask();
        }
        
        DailyTask task=GameData.getDailyTaskForID(taskID);
        if(task==null) return;
        
        task.taskCurrentValue+=updateBy;
    }
    
    public static void updateTaskOpenBase() {
        updateTask(0,1);
    }
    
    public static void updateTaskDigFields() {
        updateTask(1,1);
    }
    
    public static void updateTaskFindTreasures() {
        updateTask(2,1);
    }
    
    public static void updateTaskFindMinerals() {
        updateTask(3,1);
    }
    
    public static void updateTaskSellMinerals(int numberOfMineralsSold) {
        updateTask(4,numberOfMineralsSold);
    }

    public static void updateTaskTakeGoldReward() {
        updateTask(5,1);
    }
    
    public static void updateTaskBurnFuel(float burnFuel) {
        // Fuel is scaled by 10000 and truncated to an int. For example, burning 0.05 adds 500,
        // while burning 0.00005 becomes 0.5 and adds nothing.
        updateTask(6,(int) (burnFuel*10000d));
    }
    
    public static void setAsWasClaimedGlobalReward() {
        GameData.updateGlobalDailyTaskTaken(true);
        // Saving right away keeps a claimed reward across a restart.
        GC.@get().saveConfig();
    }
    
    public static List<DailyTask> getNewDailyTaskList(TORVOROData data) {
        List<DailyTask> list=new List<DailyTask>();

        // The array is read as pairs passed to the DailyTask constructor. For example, [0,5,1,200]
        // gives DailyTask(0,5) and DailyTask(1,200).
        int[] tasksID=data.getIArray("dailyTaskTODO");
        if(tasksID != null) {
            for(int i=0;i<tasksID.Length;i+=2)
                list.Add(new DailyTask(tasksID[i],tasksID[i+1]));
        } else {
            //Default values in case there is an error while loading the JSON
            list.Add(new DailyTask(0,5));
            list.Add(new DailyTask(1,200));
            list.Add(new DailyTask(2,5));
            list.Add(new DailyTask(3, 30));
            list.Add(new DailyTask(4,20));
            list.Add(new DailyTask(5,2));
            list.Add(new DailyTask(6,300000));
        }
        
        //TASK LIST ALWAY HAS NEW TASK INITIALIZED
        list.Add(new DailyTask(-1,0));

        return list;
    }
    
    public static void loadDailyTask(string dailyTask) {
        if(dailyTask==null) {
            clearDailyTask();
            return;
        }
        string[] dailyTaskPaths = dailyTask.Split('|');
        if(dailyTaskPaths==null || dailyTaskPaths.Length<1 || dailyTaskPaths[0].Length==0) {
            clearDailyTask();
            return;
        }
        
        string[] daysAndIsTaken = dailyTaskPaths[0].Split(',');
        int currentDay=DateTime.Today.DayOfYear;
        int day = -1;
        int.TryParse(daysAndIsTaken[0],out day);
        if(day!=currentDay) {
            clearDailyTask();
            return;
        } 
        
        // Which tasks exist comes from config data; the saved string only supplies values for
        // them.
        GameData.dailyTasks=getNewDailyTaskList(GC.Data);
        // A failed parse leaves 0, so any flag other than "1" means the reward was not taken.
        int.TryParse(daysAndIsTaken[1],out day);
        GameData.updateGlobalDailyTaskTaken(day==1?true:false);

        int count=GameData.getDailyTaskCount();
        // Segment i+1 pairs with task i because segment 0 is the day header. A segment without
        // exactly three fields, a mismatched ID or any exception skips only that task.
        for(int i=0;i<count;i++) {
            try {
                DailyTask task = GameData.getDailyTaskFor(i);
                string[] taskString = dailyTaskPaths[i + 1].Split(',');
                if(taskString==null || taskString.Length!=3)
                    continue;
                
                int taskID = int.Parse(taskString[0]);
                if(task!=null && task.taskID==taskID) {
                    task.updateValue(taskString[1],taskString[2]);
                }
            } catch {
            }
        }
    }
    
    public static string saveDailyTask() {
        bool wasTaken=GameData.wasGlobalDailyTaskTaken();
        
        // For example, on day 123 with the reward untaken, the header is "123,0|". Task segments
        // are appended after it.
        string toSave=TORVOROUtils.emptyString+DateTime.Today.DayOfYear+","+(wasTaken?1:0)+"|";
        int count=GameData.getDailyTaskCount();
        // With no tasks, the previously stored string is returned unchanged.
        if(count==0) {
            //ERROR
            return GC.game().dailyTask;
        }
        
        for(int i=0;i<count;i++) {
            DailyTask task=GameData.getDailyTaskFor(i);
            if(task!=null)
                toSave+=task.saveTask();
        }
        return toSave;
    }
    
    public static bool wasClaimedGlobalReward() {
        return GameData.wasGlobalDailyTaskTaken();
    }
        
    //AUX
    private static int getSavedDay() {
        // Returns -1 when no day can be read. Since -1 never equals a day of year, updateTask then
        // clears the tasks.
        string[] dailyTaskPaths = GC.game().dailyTask.Split('|');
        if(dailyTaskPaths==null || dailyTaskPaths.Length<1) {
            return -1;
        }
        
        string[] daysAndIsTaken = dailyTaskPaths[0].Split(',');
        if(daysAndIsTaken==null || daysAndIsTaken[0].Length<=0) {
            return -1;
        }
        return int.Parse(daysAndIsTaken[0]);
    }

    private static void clearDailyTask() {
		TORVORO.d("clearDailyTask");
        // The list is rebuilt and the global reward made takeable before saving, so the stored
        // string carries today's day and fresh tasks.
        GameData.dailyTasks=getNewDailyTaskList(GC.Data);
        GameData.updateGlobalDailyTaskTaken(false);
        GC.game().dailyTask=saveDailyTask();
        GC.@get().saveConfig();
    }
}
