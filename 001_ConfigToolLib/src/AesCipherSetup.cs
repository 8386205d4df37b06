using System.Security.Cryptography;
using System.Text;

internal sealed class AesCipherSetup
{
    /// <summary>
    /// The Key setter accepts only 16, 24 or 32 bytes and the IV setter only 16; ASCII gives one
    /// byte per character.
    /// </summary>
    private AesCryptoServiceProvider aesCryptoProvider = null;

    /// <summary>
    /// Class constructor
    /// </summary>
    public AesCipherSetup()
    {
        // Class containing AES cryptographic service provider.
        aesCryptoProvider = new AesCryptoServiceProvider();

        // Cryptographic key.
        aesCryptoProvider.Key = Encoding.ASCII.GetBytes(@"KEY_PLACEHOLDER_0123456789ABCDEF");

        // Initialization vector (IV)
        aesCryptoProvider.IV = Encoding.ASCII.GetBytes(@"IV_PLACEHOLDER_0");
    }
}
