// Stand-in for NGUI's EventDelegate: a call to a public parameterless method, found by name on the
// target when it runs, so an override in the target's class is the one called.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public MonoBehaviour target => mTarget;
    public string methodName => mMethodName;

    /// <summary>Calls the method; false when the target is gone or has no such method.</summary>
    public bool Execute()
    {
        if (mTarget == null)
        {
            return false;
        }
        MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no public method " + mMethodName + "()");
            return false;
        }
        ((Action)Delegate.CreateDelegate(typeof(Action), mTarget, method))();
        return true;
    }

    /// <summary>Runs every delegate of the list in order.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].Execute();
            }
        }
    }
}
