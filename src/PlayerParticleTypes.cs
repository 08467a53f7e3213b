/// <summary>
/// Particles of the Player object. The number is the index into Player.particleGlobalEmitter, so it
/// must match the order of the particles there; None plays nothing.
/// </summary>
public enum PlayerParticleTypes
{
	None = -1,
	Teleport = 0,
	DestroyPlayer = 1
};
