/*
 * Runs two round trips: it encodes folio 123 and one validity record, prints each code, then
 * decodes each code with a new instance.
 */
using System;
using EnsambladoTag;
namespace Ejemplo
{
	public class Programa
	{
		public static void Main()
		{
			Folio folio = new Folio();
			folio.NumeroFolio = 123;
			string codigoFolio = folio.Encriptar();
			Console.WriteLine("Folio " + folio.NumeroFolio + ": " + codigoFolio);
			Console.WriteLine("Leído: " + new Folio().DesEncriptar(codigoFolio));

			Vigencia vigencia = new Vigencia();
			vigencia.Fecha = new DateTime(2027, 3, 15);
			vigencia.Hora = "13:45:09";
			// MesAlta packs year 26 and month 12.
			vigencia.MesAlta = 2612;
			vigencia.DiasActivacion = 30;
			vigencia.DiaAlta = 14;
			string codigoVigencia = vigencia.Encriptar();
			Console.WriteLine("Vigencia: " + codigoVigencia);
			// These four format names each select one reading of the same code.
			foreach (string tipo in new string[] { "cadenaCompleta", "fecha", "diasActivacion", "diaAlta" })
			{
				Console.WriteLine(tipo + ": " + new Vigencia().DesEncriptar(codigoVigencia, tipo));
			}
		}
	}
}
