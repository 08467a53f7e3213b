/*
 * Plays the game's sound effects and music through RGSSoundManager, pairing a clip picked by fixed
 * index from efxTable or musicTable with a per-sound volume held in a public float field. One-shot
 * effects go through playDynamic. The engine, driving, digging and Mamut run sounds use playStatic
 * on a numbered channel that a matching stop call clears: channel 0 for the first three, channel 1
 * for the Mamut run. The Mamut hit, death and jump sounds first stop channel 1 through the static
 * factory() accessor, and music is chosen by scene id.
 */
using UnityEngine;

//________________________________________
//	
//	SOUNDS
//
//	CAREFULLY EDIT THIS FILE
//	IF YOU GET EXCEPTION MAKE SURE
//	THAT ALL SOUNDS ARE ASSIGNED !!!
//	A NULL SOUND CAN RESULT IN EXCEPTION
//

public class FactorySound : RGSFactorySound
{
	// #1 Volume Fields
	// #2 Play Sounds
	// #3 OnAwake
	
	public float ClickButton = 1f;
	/// <summary>
	/// ClickButton above and each field below hold the volume passed to the sound manager with the
	/// matching clip; being public, other code or the Unity inspector can tune them without
	/// touching the play methods.
	/// </summary>
	public float ChangeTab = 1f;
	public float CloseButton = 1f;
	public float SellAllMineralsButton = 1f;
	public float AddCoins = 1f;
	public float BuyButton = 1f;
	public float ClaimRewards = 1f;
	public float UpgradeDiggerOnNewTier = 1f;
	public float ShopRefill = 1f;
	public float ShopRepair = 1f;
	public float ThrowMineral = 1f;
	public float TurnOnNavigation = 1f;
	public float ArrivedToDestination = 1f;
	public float CantFindItem = 1f;
	public float FoundNewItem = 1f;
	public float EnterShop = 1f;
	public float BuildBase = 1f;
	public float BuildTeleport = 1f;
	public float EnterTeleport = 1f;
	public float GameOver = 1f;
	public float MineActivated = 1f;
	public float DiggerDeath = 1f;
	public float FallHit = 1f;
	public float IceBreake = 1f;
	public float LawaHit = 1f;
	public float GasHit = 1f;
	public float DiggerHit = 1f;
	public float WaterHit = 1f;
	public float StoneFalling = 1f;
	public float BombDynamiteExplosion = 1f;
	public float WinGame = 1f;
	public float Thunder = 1f;
	public float CloudPoof = 1f;
	public float TakeMineral = 1f;
	public float LowFuel = 1f;
	public float AddShield = 1f;
	public float AbsorbShield = 1f;
	public float FallingBlocks = 1f;
	public float DestroyBlock = 1f;
	public float MamutHit = 1f;
	public float MamutDead = 1f;
	public float MamutJump = 1f;
	public float MamutRun = 1f;
	/// <summary>
	/// Engine is the only volume above 1 and Driving is the lowest value here; both feed playStatic
	/// on channel 0.
	/// </summary>
	public float Engine = 2f;
	public float Driving = 0.02f;
	public float Digging = 1f;
	/// <summary>
	/// The three music volumes are read only by playMusic, one per handled scene id.
	/// </summary>
	public float MusicCity = 0.45f;
	public float MusicIce = 0.3f;
	public float MusicIceBattle = 0.45f;
    
	//_________________________________________________________
	//
	//	PLAYING SOUNDS or VIBRATIONS
	//
	public override void playClickButton ()
	{
		// Every one-shot effect follows this shape: a hard-coded efxTable index plus its volume
		// field, so reordering efxTable silently changes which clip each method plays.
		RGSSoundManager.sound ().playDynamic (efxTable [1], ClickButton);
	}

	public override void playChangeTab ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [12], ChangeTab);
	}

	public override void playCloseButton ()
	{
	}
    
	public void playThunder ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [41], Thunder);
	}

	public void playCloudPoof ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [42], CloudPoof);
	}

	public void playSellAllMineralsButton ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [3], SellAllMineralsButton);
	}

	public void playAddCoins ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [0], AddCoins);
	}
    
	public void playBuyButton ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [14], BuyButton);
	}
    
	public void playClaimRewards ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [4], ClaimRewards);
	}
    
	public void playUpgradeDiggerOnNewTier ()
	{
		// Index 4 is shared with playClaimRewards, so swapping that clip changes both sounds.
		RGSSoundManager.sound ().playDynamic (efxTable [4], UpgradeDiggerOnNewTier);
	}
	#region / SHOP /
    
	public void playShopRefill ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [16], ShopRefill);
	}
    
	public void playShopRepair ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [17], ShopRepair);
	}

	public void playThrowMineral ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [15], ThrowMineral);
	}
	#endregion
    
	#region / IN-GAME :: FOR MAP PLAYER
    
	public void playTurnOnNavigation ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [18], TurnOnNavigation);
	}
    
	public void playArrivedToDestination ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [20], ArrivedToDestination);
	}
    
	public void playCantFindItem ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [22], CantFindItem);
	}
    
	public void playFoundNewItem ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [2], FoundNewItem);
	}
    
	public void playEnterShop ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [19], EnterShop);
	}
    
	public void playBuildBase ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [10], BuildBase);
	}
    
	public void playBuildTeleport ()
	{
		// Uses index 10, the same clip as playBuildBase.
		RGSSoundManager.sound ().playDynamic (efxTable [10], BuildTeleport);
	}
    
	public void playEnterTeleport ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [21], EnterTeleport);
	}
    
	public void playGameOver ()
	{
	}
    
	public void playMineActivated ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [31], MineActivated);
	}
    
	public void playDiggerDeath ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [26], DiggerDeath);
	}
    
	public void playFallHit ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [23], FallHit);
	}
    
	public void playIceBreake ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [27], IceBreake);
	}
    
	public void playLawaHit ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [28], LawaHit);
	}
    
	public void playGasHit ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [30], GasHit);
	}
    
	public void playElectricityHit ()
	{
	}
    
	public void playDiggerHit ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [29], DiggerHit);
	}
    
	public void playWaterHit ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [24], WaterHit);
	}
    
	public void playStoneFalling ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [8], StoneFalling);
	}
    
	public void playBombDynamiteExplosion ()
	{
		// Index 26 is also the digger death clip, so both events sound the same.
		RGSSoundManager.sound ().playDynamic (efxTable [26], BombDynamiteExplosion);
	}
	#endregion
    
	#region
	//BOSS
    
	public void playWinGame ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [13], WinGame);
	}
    
	public void playTakeMineral ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [36], TakeMineral);
	}
    
	public void playLowFuel ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [7], LowFuel);
	}
    
	public void playAddShield ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [39], AddShield);
	}
    
	public void playAbsorbShield ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [40], AbsorbShield);
	}
    
	public void playFallingBlocks ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [34], FallingBlocks);
	}
    
	public void playDestroyBlock ()
	{
		RGSSoundManager.sound ().playDynamic (efxTable [35], DestroyBlock);
	}
    
	public void playMamutHit ()
	{
		// Stopping channel 1 first ends any Mamut run sound before the one-shot starts, so the two
		// don't overlap; playMamutDead and playMamutJump do the same.
		factory ().stopMamutRun ();
		RGSSoundManager.sound ().playDynamic (efxTable [32], MamutHit);
	}
    
	public void playMamutDead ()
	{
		factory ().stopMamutRun ();
		RGSSoundManager.sound ().playDynamic (efxTable [33], MamutDead);
	}
    
	public void playMamutJump ()
	{
		factory ().stopMamutRun ();
		RGSSoundManager.sound ().playDynamic (efxTable [37], MamutJump);
	}

	public void playMamutRun ()
	{
		// Channel 1 is separate from channel 0, so the Mamut run can play alongside the engine,
		// driving or digging sound; in this class only stopMamutRun clears channel 1.
		RGSSoundManager.sound ().playStatic (1, efxTable [38], MamutRun, true);
	}

	public void stopMamutRun ()
	{
		RGSSoundManager.sound ().stopStatic (1);
	}
    
    
	#endregion
	#region GAMEPLAY / CAUTION
    
	//ENGINE
	public void playEngine ()
	{
		// Engine, driving and digging share static channel 0, so starting one replaces the other
		// and any stop call silences whichever is playing.
		RGSSoundManager.sound ().playStatic (0, efxTable [6], Engine, true);
	}
    
	public void stopEngine ()
	{
		RGSSoundManager.sound ().stopStatic (0);
	}
    
	//DRIVING :: WHEN PLAYER USE NITRO or STANDARD CONTROLS	OR :: NAVIGATION
	public void playDriving ()
	{
		// Digger settings id 4 gets its own clip, efxTable[9], at a fixed 0.2 volume that ignores
		// the Driving field; every other id plays efxTable[11] at Driving. Example: id 4 plays
		// clip 9 at 0.2, id 2 plays clip 11 at the default 0.02.
		int id = PlayerController.world ().diggerSettingsId;
		if (id == 4) {
			RGSSoundManager.sound ().playStatic (0, efxTable [9], 0.2f, true);
			
		} else {
			RGSSoundManager.sound ().playStatic (0, efxTable [11], Driving, true);
		}
	}
    
	public void stopDriving ()
	{
		RGSSoundManager.sound ().stopStatic (0);
	}
    
	//USE DIGGER TO DIG BLOCK
	public void playDigging ()
	{
		RGSSoundManager.sound ().playStatic (0, efxTable [5], Digging, true);
	}
    
	public void stopDigging ()
	{
		RGSSoundManager.sound ().stopStatic (0);
	}
    
	#endregion
    
	#region Music
    
	public override void playMusic (int sceneID)
	{
		// Only scene ids 1, 2 and -10 start music; for any other id no call is made, so whatever
		// is already playing is left as it is. Example: scene 2 plays musicTable[1] at MusicIce,
		// 0.3 by default.
		if (sceneID == 1) {
			RGSSoundManager.sound ().playMusic (musicTable [0], MusicCity);
				
		} else if (sceneID == 2) {
			RGSSoundManager.sound ().playMusic (musicTable [1], MusicIce);
				
		} else if (sceneID == -10) {
			RGSSoundManager.sound ().playMusic (musicTable [2], MusicIceBattle);
		}
	}
    
	#endregion

	protected override void onAwake ()
	{
	}
    
	//_____________________________________________________
	public static FactorySound factory ()
	{
		// Casts the base class's shared instance to this type; a null instance gives null, and an
		// instance of another RGSFactorySound subclass makes the cast throw InvalidCastException.
		// The Mamut play methods rely on this to reach stopMamutRun.
		return (FactorySound)RGSFactorySound.instance;
	}
}
