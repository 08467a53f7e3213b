using UnityEngine;

//_____________________________________________________
//
//	THIS IS THE MAIN SPRITE FACTORY
//	FEEL FREE TO ADD NEW SPRITE FACTORY
//	SAVE VARIABLES AS SPRITE[] WITH PREFIX
//
//	~ FUNCTIONS MUST BE DEEP CHECK FOR
//	~ "NULL RESULT" OR OUT_OF_BOUND
//	~ ERROR. IT CHECKS FOR THIS IN
//	~ BOTH WAYS
//
// UI SPRITE FACTORY

public class FactorySprite : TORVOROFactorySprites
{
	public Sprite[] gameUpgrades;
	public Sprite[] gameDiggers;
	public Sprite[] dailyTasks;
	public Sprite[] worldSprite0;
	public Sprite[] worldSprite1;

	public Sprite[] cityWorldsSprites;

	#region ......................
	public Sprite getUpgrade (int spritePos)
	{
		return checkAndReturn (gameUpgrades, spritePos);
	}
	
	public Sprite getDailyTask (int spritePos)
	{
		return checkAndReturn (dailyTasks, spritePos);
	}

	public Sprite getDigger (int spritePos)
	{
		return checkAndReturn (gameDiggers, spritePos);
	}

	public Sprite getMineralSprite (bool isMineral, int spritePos, int world)
	{
		// Values of 1000 and above carry a +1000 offset from the data array; it is removed before
		// the index lookup.
		if (spritePos > 999) {
			spritePos -= 1000; //NORMAL MINERAL :: plus 1000 comes from DATA ARRAY
		}

		// IDs 46 and 48 come from the global sprite factory in every world; any other ID outside
		// worlds 0 and 1 returns null.
		if (spritePos == (int)MineralType.Mineral_Special_Treasure_1) {
			//DIAMOND
			return GlobalSprites.factory ().getDiamond ();

		} else if (spritePos == (int)MineralType.Mineral_Special_Treasure_3) {
			//WOOD
			return GlobalSprites.factory ().getWood ();

		} else if (world == 0) {
			return checkAndReturn (worldSprite0, spritePos);

		} else if (world == 1) {
			return checkAndReturn (worldSprite1, spritePos);
		}

		return null;
	}
	#endregion

	#region OTHER_STATIC
	protected static FactorySprite fac = null;
	
	public static FactorySprite factory ()
	{
		// Stays null until the first FactorySprite's Awake runs.
		return fac;
	}
	#endregion

	#region INITIALIZATION
	protected override void onAwake ()
	{
		//EXTEND IT IF YOU NEED	
	}
	
	private void Awake ()
	{
		//SET INSTANCE
		if (FactorySprite.fac == null) {
			FactorySprite.fac = this;
			TORVORO.d ("====== Creating " + this.GetType ().Name + " instance =====");
			
		} else if (FactorySprite.fac != this) {
			Destroy (this.gameObject);
			return;
		}
		
		if (!isDestroyable) {
			DontDestroyOnLoad (this.gameObject); //DONT DESTROY ON LOAD
		}
		onAwake ();
	}
	#endregion INIT
}
