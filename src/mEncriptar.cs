using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ConfigFP
{
	[global::Microsoft.VisualBasic.CompilerServices.StandardModule]
	internal sealed class mEncriptar
	{
		private const string sSecretKey = "CHANGEME";

		public static void EncryptFile(string sInputFilename,string sOutputFilename)
		{
			FileStream fileStream = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
			FileStream fileStream2 = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);
			DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
			string @string = sSecretKey;
			dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(@string);
			dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(@string);
			ICryptoTransform transform = dESCryptoServiceProvider.CreateEncryptor();
			CryptoStream cryptoStream = new CryptoStream(fileStream2, transform, CryptoStreamMode.Write);
			checked
			{
				byte[] buffer = new byte[(int)(fileStream.Length - 1L) + 1];
				fileStream.Read(buffer, 0, buffer.Length);
				fileStream.Close();
				cryptoStream.Write(buffer, 0, buffer.Length);
				cryptoStream.Close();
			}
		}

		public static string DecryptFile(string sInputFilename)
		{
			string @string = sSecretKey;
			DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
			dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(@string);
			dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(@string);
			FileStream fileStream = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
			ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor();
			CryptoStream stream = new CryptoStream(fileStream, transform, CryptoStreamMode.Read);
			using (StreamReader streamReader = new StreamReader(stream))
			{
				return streamReader.ReadToEnd();
			}
		}
	}
}
