/*
 * Checks Vigencia against one fixed code. Encoding the listed fields must give that code, and
 * decoding it in each format must give the matching date, day count or text. Encriptar also
 * returns a message in place of a code when a field is out of range.
 */
using System;
using System.Globalization;
using EnsambladoTag;
using Xunit;
namespace EnsambladoTag.Tests
{
	public class VigenciaTests
	{
		// Day 15, month 3, year 27, registration month 2612, 30 days, registration day 14, 13:45:09.
		private const string Codigo = "TK799B28D0F01CDB491B";

		// Fecha is written and read in the current culture: the tests fix it.
		public VigenciaTests()
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// MesAlta and DiasActivacion stay fixed, so each test changes only the date, time and
		/// registration day.
		/// </summary>
		private static Vigencia Nueva(DateTime fecha, string hora, int diaAlta)
		{
			return new Vigencia { Fecha = fecha, Hora = hora, MesAlta = 2612, DiasActivacion = 30, DiaAlta = diaAlta };
		}

		[Fact]
		public void EncriptarEmpacaLosCampos()
		{
			Assert.Equal(Codigo, Nueva(new DateTime(2027, 3, 15), "13:45:09", 14).Encriptar());
		}

		[Fact]
		public void EncriptarRechazaDatosFueraDeRango()
		{
			DateTime fecha = new DateTime(2027, 3, 15);
			// The hour needs two digits and must be at most 23, so both "1:45:09" and "24:00:00"
			// fail.
			Assert.Equal("Formato incorrecto en hora", Nueva(fecha, "1:45:09", 14).Encriptar());
			Assert.Equal("Formato incorrecto en hora", Nueva(fecha, "24:00:00", 14).Encriptar());
			Assert.Equal("El año no puede ser mayor al 2099", Nueva(new DateTime(2100, 1, 1), "13:45:09", 14).Encriptar());
			Assert.Equal("La fecha de alta no es correcto.", Nueva(fecha, "13:45:09", 1001).Encriptar());
			Assert.Equal("Error en datos genrales proporcionados", Nueva(fecha, "ab:cd:ef", 14).Encriptar());
			Vigencia dias = Nueva(fecha, "13:45:09", 14);
			// 128 is rejected while 127 decodes back further down, so accepted day counts stop at
			// 127.
			dias.DiasActivacion = 128;
			Assert.Equal("El número de dias de activación de vigencia no puede ser mayor a 15", dias.Encriptar());
		}

		[Fact]
		public void DesEncriptarLeeCadaFormato()
		{
			Vigencia vigencia = new Vigencia();
			Assert.Equal("2027-03-15 13:45:09", vigencia.DesEncriptar(Codigo, "fecha"));
			Assert.Equal("30", vigencia.DesEncriptar(Codigo, "diasActivacion"));
			// MesAlta 2612 gives year 2026 and month 12, and DiaAlta 14 gives the day.
			Assert.Equal("2026-12-14", vigencia.DesEncriptar(Codigo, "diaAlta"));
			Assert.Equal("vigencia: 03/15/2027   13:45:09  Alta: Dia :14 Mes: 12 Año :26\r\n dias para Activación: 30", vigencia.DesEncriptar(Codigo, "cadenaCompleta"));
			Assert.Equal("", vigencia.DesEncriptar(Codigo, "otro"));
			Vigencia dias = Nueva(new DateTime(2027, 3, 15), "13:45:09", 14);
			dias.DiasActivacion = 127;
			Assert.Equal("127", vigencia.DesEncriptar(dias.Encriptar(), "diasActivacion"));
			// A code that cannot be read yields an empty string rather than an exception.
			Assert.Equal("", vigencia.DesEncriptar("TKZZZZZZZZZZZZZZZZ00", "fecha"));
		}
	}
}
