/*
 * Supplies a GC subclass with empty setup; tools() casts the shared TORVORO instance to it.
 */
using System;

public class ToolsGC : GC
{
	public override void gameInit()
	{
	}

	public override void startGame()
	{
		TORVORO.i("startGame");
	}

	public void resetData()
	{
	}

	public static ToolsGC tools()
	{
		return (ToolsGC)TORVORO._instance;
	}
}
