/*
 * xUnit tests for mEncriptar and mdUtil: an encrypt and decrypt round trip through temporary
 * files, plus the output of the hex and address helpers.
 */
using System.IO;
using Xunit;

namespace ConfigFP
{
	public class PruebasUtil
	{
		[Fact]
		public void EncriptarYDesencriptarDevuelveElTexto()
		{
			string sTexto = Path.GetTempFileName();
			string sCifrado = Path.GetTempFileName();
			File.WriteAllText(sTexto, "Hola, ConfigFP");
			mEncriptar.EncryptFile(sTexto, sCifrado);
			Assert.NotEqual("Hola, ConfigFP", File.ReadAllText(sCifrado));
			Assert.Equal("Hola, ConfigFP", mEncriptar.DecryptFile(sCifrado));
			mEncriptar.EncryptFile(sTexto, sCifrado);
		}

		[Fact]
		public void TramaHexSeDetieneEn250Bytes()
		{
			// Each byte takes three characters, a space and two hex digits, so 300 input bytes are
			// cut to 250 × 3 = 750 characters.
			Assert.Equal(250 * 3, mdUtil.Trama_Hex(new string('A', 300)).Length);
		}

		[Fact]
		public void StrDireccionDaLosBytesDeFilaPor1024()
		{
			// 33 × 1024 = 33792 = 0x8400, which comes out as three big-endian bytes: 00 84 00.
			Assert.Equal(" 00 84 00", mdUtil.Trama_Hex(mdUtil.Str_Direccion(33)));
		}

		[Fact]
		public void HexToDecDeTextoNoHexEsCero()
		{
			Assert.Equal(0L, mdUtil.Hex_to_Dec("XZ"));
		}
	}
}
