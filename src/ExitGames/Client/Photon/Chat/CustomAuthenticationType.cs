/*
 * Byte-backed authentication provider kinds, with None set to 255.
 */
namespace ExitGames.Client.Photon.Chat
{
    public enum CustomAuthenticationType : byte
    {
        Custom = 0,
        Steam = 1,
        Facebook = 2,
        None = 255
    }
}
