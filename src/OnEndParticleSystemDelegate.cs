/// <summary>
/// Called when a particle effect, or anything else waited for, has ended.
/// </summary>
public delegate void OnEndParticleSystemDelegate();
