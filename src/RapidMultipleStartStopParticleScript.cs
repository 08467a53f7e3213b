/// <summary>
/// The framework's name for FieldParticleEmiterScript: several start/stop particle children, of
/// which playParticles plays the one at an index.
/// </summary>
public class RapidMultipleStartStopParticleScript : FieldParticleEmiterScript
{
}
