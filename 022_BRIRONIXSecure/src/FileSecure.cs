namespace BRIRONIX.Secure
{
    /// <summary>
    /// File content protection: the same AES scheme as InfoSecure, on raw bytes (the ".enc" files).
    /// </summary>
    public static class FileSecure
    {
        public static byte[] EncryptFile(byte[] fileBytes, string key)
        {
            return InfoSecure.Encrypt(fileBytes, key);
        }

        public static byte[] DecryptFile(byte[] fileBytes, string key)
        {
            return InfoSecure.Decrypt(fileBytes, key);
        }
    }
}
