/// <summary>
/// The framework's name for StartStopParticleScript: plays its particle systems and calls the end
/// delegate once they have all ended.
/// </summary>
public class RapidStartStopParticleScript : StartStopParticleScript
{
}
