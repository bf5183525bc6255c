/*
 * Checks that Folio encodes 123 to a fixed code, rejects an eight-digit number with a message, and
 * decodes 9999999 back to its digits.
 */
using EnsambladoTag;
using Xunit;
namespace EnsambladoTag.Tests
{
	public class FolioTests
	{
		[Fact]
		public void EncriptarDaElCodigoOElMensaje()
		{
			Assert.Equal("TKZ0000007B30", new Folio { NumeroFolio = 123 }.Encriptar());
			Assert.Equal("Longitud del Folio no válido.", new Folio { NumeroFolio = 12345678 }.Encriptar());
		}

		[Fact]
		public void DesEncriptarLeeElCodigoDeEncriptar()
		{
			Assert.Equal("9999999", new Folio().DesEncriptar(new Folio { NumeroFolio = 9999999 }.Encriptar()));
		}
	}
}
