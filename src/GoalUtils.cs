/*
 * Updates per-world goal counters on a SaveWorld by overwriting them, adding to them, or keeping
 * the larger of the old and new values. Every value is cast to uint before it is passed on.
 */
using System;

public class GoalUtils {
    public static void updateDiggingDeepGoal(SaveWorld activeWorld, int ID, int newValue) {
        //Goals are saved using positive numbers, due to caves being represented with negative
        newValue=Math.Abs(newValue);
        
        long depthValue=activeWorld.getGoalValueFor(ID);
        
        if(depthValue>newValue)
            return;
        
        activeWorld.setGoalFor((uint)newValue,ID);
    }

    public static void updateDiggingFieldCountGoal(SaveWorld activeWorld, int ID, int toAdd) {
        // Passes toAdd through unchanged to the general add path.
        updateGoalWorldValueFor(activeWorld,ID,toAdd);
    }
    
    public static void updateGoalWorldValueFor(SaveWorld activeWorld, int ID, int toAdd) {
        activeWorld.upgradeGoalFor((uint)toAdd,ID);
    }
    
    public static void setGoalWorldValueIfBiggerThanBeforeFor(SaveWorld activeWorld, int ID, long newValue) {
        long oldValue=activeWorld.getGoalValueFor(ID);
        // Only a strictly larger value is stored.
        if(oldValue>=newValue)
            return;
        activeWorld.setGoalFor((uint)newValue,ID);
    }

    public static void setNewGoalWorldValueFor(SaveWorld activeWorld, int ID, long newValue) {
        activeWorld.setGoalFor((uint)newValue,ID);
    }
}
