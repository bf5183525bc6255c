/*
 * Packs a validity date and time plus registration data into a 64-bit code and unpacks it again.
 * Encriptar joins fixed-width bit fields in this order: day 5, month 4, year in century 7,
 * registration month 14, activation days 7, registration day 10, hour 5, minute 6, second 6. It
 * writes each 32-bit half as eight hex digits after "TK", adds an XOR checksum and keeps the
 * result in vId. DesEncriptar slices the same positions, so a width changed in one must change in
 * the other.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace EnsambladoTag
{
	public class Vigencia
	{
		private long _mesAlta;

		private DateTime _fecha;

		private string _hora;

		private int _diaAlta;

		private string _diasActivacion;

		public string vId;

		private int _dia;

		private int _mes;

		private int _año;

		private int _hr;

		private int _mn;

		private int _ss;

		private string _number;

		private bool _esValido;

		private Random _random;

		public Vigencia()
		{
			vId = "";
		}

		public DateTime Fecha
		{
			get
			{
				return _fecha;
			}
			set
			{
				_fecha = value;
			}
		}

		public string Hora
		{
			get
			{
				return _hora;
			}
			set
			{
				_hora = value;
			}
		}

		public string Numero
		{
			get
			{
				return _number;
			}
		}

		public bool EsValido
		{
			get
			{
				return _esValido;
			}
		}

		public long MesAlta
		{
			get
			{
				return _mesAlta;
			}
			set
			{
				_mesAlta = value;
			}
		}

		public int DiasActivacion
		{
			get
			{
				return Conversions.ToInteger(_diasActivacion);
			}
			set
			{
				_diasActivacion = Conversions.ToString(value);
			}
		}

		public int DiaAlta
		{
			get
			{
				return _diaAlta;
			}
			set
			{
				_diaAlta = value;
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

		public string DesEncriptar(string peLectura, string tipoCadenaRetorno)
		{
			try
			{
				// The hex halves sit at characters 3 to 10 and 11 to 18 after "TK"; the trailing
				// checksum is not checked.
				string hexAlto = Strings.Mid(peLectura, 3, 8);
				string hexBajo = Strings.Mid(peLectura, 11, 8);
				long alto = long.Parse(hexAlto, NumberStyles.HexNumber);
				long bajo = long.Parse(hexBajo, NumberStyles.HexNumber);
				string bitsAlto = Convert.ToString(alto, 2).PadLeft(32, '0');
				string bitsBajo = Convert.ToString(bajo, 2).PadLeft(32, '0');
				string bits = bitsAlto + bitsBajo;
				string bitsDia = Strings.Mid(bits, 1, 5);
				string bitsMes = Strings.Mid(bits, 6, 4);
				string bitsAño = Strings.Mid(bits, 10, 7);
				// This slice, bits 17 to 30, is the registration month alone; the activation days
				// start at bit 31.
				string bitsMesAlta = Strings.Mid(bits, 17, 14);
				string bitsDiasActivacion = Strings.Mid(bits, 31, 7);
				string bitsDiaAlta = Strings.Mid(bits, 38, 10);
				string bitsHora = Strings.Mid(bits, 48, 5);
				string bitsMinuto = Strings.Mid(bits, 53, 6);
				string bitsSegundo = Strings.Mid(bits, 59, 6);
				checked
				{
					// Year bits hold 0 to 127 and are added to 2000; an impossible date such as
					// day 0 or month 13 throws, and the method returns an empty string.
					_fecha = new DateTime((int)(2000 + BinADec(bitsAño)), (int)BinADec(bitsMes), (int)BinADec(bitsDia)).Date;
					_mesAlta = BinADec(bitsMesAlta);
					_diasActivacion = Conversions.ToString(BinADec(bitsDiasActivacion));
					_diaAlta = (int)BinADec(bitsDiaAlta);
					// Building a DateTime validates the time: five hour bits can reach 31, and any
					// hour above 23 throws into the catch.
					DateTime dateTime = new DateTime(2001, 1, 1, (int)BinADec(bitsHora), (int)BinADec(bitsMinuto), (int)BinADec(bitsSegundo));
					_hora = dateTime.Hour.ToString().PadLeft(2, '0') + ":" + dateTime.Minute.ToString().PadLeft(2, '0') + ":" + dateTime.Second.ToString().PadLeft(2, '0');
					string resultado = string.Empty;
					string año = string.Empty;
					string mes = string.Empty;
					// MesAlta is read as year digits then month digits. 2405 gives año 24 and mes
					// 05, while 241 gives mes 1, which the diaAlta form pads to 01. A one-digit
					// value makes Substring throw.
					año = _mesAlta.ToString().Substring(0, 2);
					mes = _mesAlta.ToString().Substring(2, _mesAlta.ToString().Length - 2);
					if (tipoCadenaRetorno == "cadenaCompleta")
					{
						resultado = "vigencia: " + Conversions.ToString(_fecha) + Strings.Space(3) + _hora + Strings.Space(1) + " Alta: Dia :" + _diaAlta.ToString() + " Mes: " + mes + " Año :" + año + "\r\n dias para Activación: " + _diasActivacion;
					}
					else if (tipoCadenaRetorno == "fecha")
					{
						resultado = _fecha.Date.ToString("yyyy-MM-dd") + Strings.Space(1) + _hora.Trim();
					}
					else if (tipoCadenaRetorno == "diasActivacion")
					{
						resultado = _diasActivacion;
					}
					else if (tipoCadenaRetorno == "diaAlta")
					{
						resultado = "20" + año + "-" + mes.PadLeft(2, '0') + "-" + _diaAlta.ToString().PadLeft(2, '0');
					}
					// An unrecognised tipoCadenaRetorno leaves resultado empty.
					return resultado;
				}
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		public string Encriptar()
		{
			string bitsAño = string.Empty;
			string bitsMes = string.Empty;
			string bitsDia = string.Empty;
			string hexAlto;
			string hexBajo;
			checked
			{
				try
				{
					if (DateTime.Compare(DateTime.Parse(Conversions.ToString(_fecha)).Date, DateAndTime.DateSerial(2099, 12, 31)) > 0)
					{
						return "El año no puede ser mayor al 2099";
					}
					// Only the last two digits of the year are kept, so 2024 is stored as 24,
					// binary 0011000.
					bitsAño = DecABin(Conversions.ToLong(Strings.Mid(_fecha.Year.ToString(), 3, 2)), 7);
					bitsMes = DecABin(_fecha.Month, 4);
					bitsDia = DecABin(_fecha.Day, 5);
					// Hora must be HH:mm:ss; the pieces are read at positions 1, 4 and 7.
					if (Strings.Len(_hora) != 8)
					{
						return "Formato incorrecto en hora";
					}
					string bitsHora = DecABin(Conversions.ToInteger(Strings.Mid(_hora, 1, 2)), 5);
					string bitsMinuto = DecABin(Conversions.ToInteger(Strings.Mid(_hora, 4, 2)), 6);
					string bitsSegundo = DecABin(Conversions.ToInteger(Strings.Mid(_hora, 7, 2)), 6);
					// This check follows the conversions but comes before any bits are joined, so
					// an out-of-range piece never reaches the code.
					if (Conversions.ToInteger(Strings.Mid(_hora, 1, 2)) > 23 || Conversions.ToInteger(Strings.Mid(_hora, 4, 2)) > 59 || Conversions.ToInteger(Strings.Mid(_hora, 7, 2)) > 59)
					{
						return "Formato incorrecto en hora";
					}
					// Fourteen bits hold up to 16383, which covers a year-then-month value such as
					// 2405.
					string bitsMesAlta = DecABin(_mesAlta, 14);
					// Seven bits hold at most 127, so any larger value is refused.
					if (Conversions.ToInteger(_diasActivacion) > 127)
					{
						return "El número de dias de activación de vigencia no puede ser mayor a 15";
					}
					string bitsDiasActivacion = DecABin(Conversions.ToInteger(_diasActivacion), 7);
					// Ten bits allow up to 1023; values above 1000 are refused.
					if (_diaAlta > 1000)
					{
						return "La fecha de alta no es correcto.";
					}
					string bitsDiaAlta = DecABin(_diaAlta, 10);
					string bits = bitsDia + bitsMes + bitsAño + bitsMesAlta + bitsDiasActivacion + bitsDiaAlta + bitsHora + bitsMinuto + bitsSegundo;
					string bitsAlto = Strings.Mid(bits, 1, 32);
					string bitsBajo = Strings.Mid(bits, 33, 32);
					long alto = Convert.ToInt64(bitsAlto, 2);
					long bajo = Convert.ToInt64(bitsBajo, 2);
					// Each half fits in 32 bits, so it prints as at most eight hex digits, padded
					// to exactly eight.
					hexAlto = alto.ToString("X").PadLeft(8, '0');
					hexBajo = bajo.ToString("X").PadLeft(8, '0');
				}
				catch (Exception)
				{
					// Any parse or conversion failure, such as non-numeric hour text, ends here
					// with a general message.
					return "Error en datos genrales proporcionados";
				}
			}
			vId = "TK" + hexAlto + hexBajo;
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
						// Same checksum as the folio code: every character code is folded into one
						// byte and shown as two hex digits, or "00" for an empty string.
						b = (byte)(b ^ Strings.Asc(Strings.Mid(dato, i, 1)));
					}
					return Strings.Right("00" + Conversion.Hex(b), 2);
				}
				return "00";
			}
		}
	}
}
