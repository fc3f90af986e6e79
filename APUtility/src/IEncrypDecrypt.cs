/*
 * Declares an interface with no members, so implementing it requires nothing.
 */
namespace APUtility.EncryptDecrypt
{
    public interface IEncrypDecrypt
    {
    }
}
