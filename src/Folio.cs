/*
 * Turns a numeric folio into a text code and back. Encriptar writes it as eight uppercase hex
 * digits after "TKZ", appends a two-digit XOR checksum and keeps the result in vId. DesEncriptar
 * parses those hex digits into the same folio field that NumeroFolio exposes and returns it as
 * decimal text.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic;
namespace EnsambladoTag
{
	public class Folio
	{
		private long _folio;

		public string vId;

		private Random _random;

		public Folio()
		{
			vId = "";
		}

		public long NumeroFolio
		{
			get
			{
				return _folio;
			}
			set
			{
				_folio = value;
			}
		}

		protected string DecABin(long peNum, short pePadLeft)
		{
			return Convert.ToString(peNum, 2).PadLeft(pePadLeft, '0');
		}

		protected long BinADec(string peBin)
		{
			return Convert.ToInt64(peBin, 2);
		}

		protected int Aleatorio()
		{
			if (_random == null)
				_random = new Random();
			return _random.Next(0, 15);
		}

		public string DesEncriptar(string peLectura)
		{
			try
			{
				// Characters 4 to 11 hold the eight hex digits after the leading "TKZ"; the checksum
				// is never checked here.
				string hex = Strings.Mid(peLectura, 4, 8);
				long valor = long.Parse(hex, NumberStyles.HexNumber);
				string binario = Convert.ToString(valor, 2).PadLeft(32, '0');
				_folio = BinADec(binario);
				return _folio.ToString();
			}
			catch (Exception)
			{
				// A code whose hex part fails to parse returns an empty string and leaves the
				// folio as it was.
				return string.Empty;
			}
		}

		public string Encriptar()
		{
			string hex;
			try
			{
				string binario = string.Empty;
				if (_folio.ToString().Trim().Length == 0)
				{
					return "Folio vació.";
				}
				// Numbers longer than seven digits are refused, so 9999999 is the largest positive
				// folio accepted.
				if (_folio.ToString().Trim().Length > 7)
				{
					return "Longitud del Folio no válido.";
				}
				binario = DecABin(_folio, 32);
				long valor = Convert.ToInt64(binario, 2);
				// Folio 255 gives FF, padded to 000000FF, so vId begins TKZ000000FF.
				hex = valor.ToString("X").PadLeft(8, '0');
			}
			catch (Exception)
			{
				return "Falla en el cifrado.";
			}
			vId = "TKZ" + hex;
			vId += CalcChkSum(vId);
			return vId;
		}

		private string CalcChkSum(string dato)
		{
			checked
			{
				if (Strings.Len(dato) > 0)
				{
					byte b = 0;
					int largo = Strings.Len(dato);
					for (int i = 1; i <= largo; i++)
					{
						// XORs each character code into one byte; the prefix and hex digits are
						// all ASCII, so each code fits.
						b = (byte)(b ^ Strings.Asc(Strings.Mid(dato, i, 1)));
					}
					return Strings.Right("00" + Conversion.Hex(b), 2);
				}
				return "00";
			}
		}
	}
}
