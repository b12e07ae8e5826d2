/*
 * Encrypts one file into another, and decrypts a file back into a string, using DES. Both methods
 * build the same key and IV from the one constant, so DecryptFile only reads back what EncryptFile
 * wrote.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ConfigFP
{
	[global::Microsoft.VisualBasic.CompilerServices.StandardModule]
	internal sealed class mEncriptar
	{
		/// <summary>
		/// Its ASCII bytes are used as both the DES key and the IV, so it must encode to exactly 8
		/// bytes, the size DES accepts for each.
		/// </summary>
		private const string sSecretKey = "CHANGEME";

		public static void EncryptFile(string sInputFilename,string sOutputFilename)
		{
			FileStream fileStream = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
			FileStream outputStream = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);
			DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
			dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(sSecretKey);
			dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(sSecretKey);
			ICryptoTransform transform = dESCryptoServiceProvider.CreateEncryptor();
			CryptoStream cryptoStream = new CryptoStream(outputStream, transform, CryptoStreamMode.Write);
			checked
			{
				// The whole input is read at once; for a file longer than int.MaxValue bytes, the
				// checked cast throws OverflowException.
				byte[] buffer = new byte[(int)fileStream.Length];
				fileStream.Read(buffer, 0, buffer.Length);
				fileStream.Close();
				cryptoStream.Write(buffer, 0, buffer.Length);
				// Closing the crypto stream writes the final padded block and also closes the
				// output file; without this the encrypted output ends short.
				cryptoStream.Close();
			}
		}

		public static string DecryptFile(string sInputFilename)
		{
			DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
			dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(sSecretKey);
			dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(sSecretKey);
			FileStream fileStream = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
			ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor();
			CryptoStream stream = new CryptoStream(fileStream, transform, CryptoStreamMode.Read);
			// The reader decodes the decrypted bytes as text, and disposing it also closes the
			// crypto stream and the input file.
			using (StreamReader streamReader = new StreamReader(stream))
			{
				return streamReader.ReadToEnd();
			}
		}
	}
}
