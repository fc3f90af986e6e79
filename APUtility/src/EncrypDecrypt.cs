namespace APUtility.EncryptDecrypt
{
    /// <summary>
    /// The services take an IEncrypDecrypt and call none of it; this is the one the start hands them.
    /// </summary>
    public class EncrypDecrypt : IEncrypDecrypt
    {
    }
}
