/*
 * Turns strings into Base64 AES ciphertext and back, and hashes passwords with SHA-256. Each
 * public Encrypt or Decrypt runs a password, either the built-in one or the caller's, through
 * Rfc2898DeriveBytes with a shared salt. It takes the first 32 derived bytes as the AES key and
 * the next 16 as the IV, then hands them to a private byte-level helper that streams the data
 * through a CryptoStream. Text is UTF-16 encoded before encryption and decoded the same way
 * afterwards, so a value decrypts only with the password and salt it was encrypted with. The
 * hashing and comparison methods stand apart from the AES ones.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security;
using System.IO;

namespace Obdalia.Int.Pub.Common
{
    public class DataEncryption
    {

	        /// <summary>
	        /// Used by the overloads that take no password; its string form, not raw bytes, is
	        /// passed to the key derivation.
	        /// </summary>
	        private static string strTCPwd =	Convert.ToBase64String(Encoding.ASCII.GetBytes("PASSWORD_PLACEHOLDER"));
	        
		    /// <summary>
		    /// Salt for every derivation in this class; changing it leaves already stored
		    /// ciphertext undecryptable.
		    /// </summary>
		    private static byte[] salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

		    

        public static string Encrypt(string clearText)
        {
	    		byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);	
			    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(strTCPwd, salt);

			    // Successive GetBytes calls continue one output stream, so taking the key first
			    // and then the IV must match the order used in Decrypt.
			    byte[] encryptedData = Encrypt(clearBytes,pdb.GetBytes(32), pdb.GetBytes(16));
			    return Convert.ToBase64String(encryptedData);
	        }

	        public static string Encrypt(string clearText, string password)
	        {
	    		byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);	
			    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(password, salt);

			    byte[] encryptedData = Encrypt(clearBytes,pdb.GetBytes(32), pdb.GetBytes(16));
			    return Convert.ToBase64String(encryptedData);
	        }
		    private static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV) 
		    {
		        MemoryStream ms = new MemoryStream();
		        AesManaged alg = new AesManaged();
		        alg.Key = Key;
		        alg.IV = IV;
		        CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
		        cs.Write(clearData, 0, clearData.Length);
		        // Close flushes the final padded block into ms; reading ms before closing would
		        // lose that block.
		        cs.Close();
		        byte[] encryptedData = ms.ToArray();
		        return encryptedData;
		    }

		      

		    public static string Decrypt(string cipherText) 
		    {
			    byte[] cipherBytes = Convert.FromBase64String(cipherText);
			    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(strTCPwd, salt);
			    byte[] decryptedData = Decrypt(cipherBytes,pdb.GetBytes(32), pdb.GetBytes(16));
			    return System.Text.Encoding.Unicode.GetString(decryptedData, 0, decryptedData.Length);
		    }


		    public static string Decrypt(string cipherText, string Password) 
		    {
			    byte[] cipherBytes = Convert.FromBase64String(cipherText);
			    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(Password, salt);
			    byte[] decryptedData = Decrypt(cipherBytes,pdb.GetBytes(32), pdb.GetBytes(16));
			    return System.Text.Encoding.Unicode.GetString(decryptedData, 0, decryptedData.Length);
		    }


		    private static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV) 
		    {
		        MemoryStream ms = new MemoryStream();
		        AesManaged alg = new AesManaged();
		        alg.Key = Key;
		        alg.IV = IV;	    

		        // A wrong password or altered input normally fails the padding check when the
		        // stream closes, so the call throws instead of returning garbage.
		        CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
		        cs.Write(cipherData, 0, cipherData.Length);		    	    
		        cs.Close();		    
		        byte[] decryptedData = ms.ToArray();	    
		        return decryptedData;
		    }
		    public static byte[] EncryptPasswordBtye(string strPlainTextPwd)
		    {
			    SHA256Managed SHA = new SHA256Managed();

			    UTF8Encoding UTF8 = new UTF8Encoding();

			    byte[] bytHash = SHA.ComputeHash(UTF8.GetBytes(strPlainTextPwd));
			    SHA.Clear();
			    SHA = null;

			    return bytHash;
		    }


		    /// <summary>
		    /// Computes the same SHA-256 hash as EncryptPasswordBtye, but returns the 32 bytes as
		    /// 44 Base64 characters.
		    /// </summary>
		    public static string EncryptPasswordStr(string strPlainTextPwd)
		    {
			    SHA256Managed SHA = new SHA256Managed();

			    UTF8Encoding UTF8 = new UTF8Encoding();

			    byte[] bytHash = SHA.ComputeHash(UTF8.GetBytes(strPlainTextPwd));
			    SHA.Clear();
			    SHA = null;

			    return Convert.ToBase64String(bytHash);
		    }



		    /// <summary>
		    /// Compares lengths first, then each byte, returning false at the first difference; a
		    /// null array throws rather than returning false.
		    /// </summary>
		    public static bool PasswordsMatch(byte[] password1, byte[] password2)
		    {
			    try
			    {
				    if (password1.Length != password2.Length) return false;
				    for(int i = 0; i < password1.Length; i++)
				    {
					    if (password1[i] != password2[i]) return false;
				    }
				    return true;
			    }	
			    catch (IndexOutOfRangeException)
			    {
				    return false;
			    }		
		    }


		    /// <summary>
		    /// Uses ordinal string equality: two nulls count as a match, while one null against a
		    /// string does not.
		    /// </summary>
		    public static bool PasswordsMatch(string password1, string password2)
		    {
			    try
			    {	 
				    if (password1 == password2) 
				    { return true; }
				    else
				    { return false; }
			    }	
			    catch (Exception)
			    {
				    return false;
			    }		
		    }
    }
}
