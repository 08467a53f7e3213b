/// <summary>
/// Static trigger names by cause. Several death causes share "death" and both hit kinds share
/// "hit", so comparing against these strings cannot tell those causes apart; None is left null.
/// </summary>
public struct PlayerTriggerTypes {
	public static string None;
	public static string Teleport = "teleport";
	public static string Parachute = "parachute";
	public static string Reset = "reset";

	public static string DeathFallHit = "death";
	public static string DeathExplosion = "death";
	public static string Death = "death";
	public static string DeathGas = "death";
	public static string DeathWater = "iceDeath";
	public static string DeathLawa = "lawaDeath";
	public static string DeathStone = "stoneDeath";
	public static string DeathElectricity = "death";

	public static string Hit = "hit";
	public static string HitShield = "hit";
}
