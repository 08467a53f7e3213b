/// <summary>
/// Game services settings.
/// </summary>
public static class TORVOROGameServices
{
	/// <summary>IV of the encrypted data files the game downloads from its server.</summary>
	public static byte[] encryptVector = new byte[16];
}
