/*
 * Tests two rules: the Spanish relative-age text produced by `Layouts.RelativeTime`, and that a
 * `vw_Articulos` written to an Android Parcel reads back unchanged, both with and without a
 * publication date.
 */
using System;
using Android.OS;
using NoticiasRD.Helpers;
using QualaLin.NoticiasRD.BO;
using Xunit;

namespace NoticiasRD.Tests
{
	public class RuleTests
	{
		[Fact]
		public void RelativeTimeNamesEachAge()
		{
			// Some cases sit just past a unit so the coarser word wins: 90 seconds reads "hace un
			// minuto", 100 minutes "hace una hora", 30 hours "ayer", and 1 day 1 hour 10 minutes
			// still "ayer".
			var cases = new (TimeSpan age, string text)[]
			{
				(TimeSpan.FromSeconds(30), "hace 30 segundos"),
				(TimeSpan.FromSeconds(90), "hace un minuto"),
				(TimeSpan.FromMinutes(30), "hace 30 minutos"),
				(TimeSpan.FromMinutes(100), "hace una hora"),
				(TimeSpan.FromHours(5), "hace 5 horas"),
				(TimeSpan.FromHours(30), "ayer"),
				(new TimeSpan(3, 0, 30, 0), "hace 3 días"),
				(new TimeSpan(1, 1, 10, 0), "ayer"),
				(TimeSpan.FromDays(45), "hace un mes"),
				(TimeSpan.FromDays(100), "hace 3 meses"),
				(TimeSpan.FromDays(400), "hace un año"),
				(TimeSpan.FromDays(800), "hace 2 años"),
			};
			// Each age is subtracted from the current time at call time, so `RelativeTime`
			// measures against nearly the same clock.
			foreach (var (age, text) in cases)
				Assert.Equal(text, Layouts.RelativeTime(DateTime.Now - age));
		}

		/// <summary>
		/// The null case checks that a missing `FechaPublicacion` survives the parcel round trip.
		/// </summary>
		[Theory]
		[InlineData("2026-12-05T08:30:15")]
		[InlineData(null)]
		public void ArticleReadBackFromAParcelKeepsItsFields(string date)
		{
			var article = new vw_Articulos
			{
				FuenteID = Guid.NewGuid(), Fuente = "Hoy", Seccion = "Portada", Titulo = "Título", URL = "https://hoy.com.do/a", Descripcion = "Cuerpo",
				Sinopsis = "Resumen", Categoria = "País", Autor = "Ana", FechaPublicacion = date == null ? null : DateTime.Parse(date), Adjunto = "img/a.png"
			};
			var parcel = Parcel.Obtain();
			article.WriteToParcel(parcel, ParcelableWriteFlags.None);
			var copy = (vw_Articulos)vw_Articulos.InitializeCreator().CreateFromParcel(parcel);
			// Packing the eleven fields into a tuple lets one `Assert.Equal` compare them all by
			// value.
			Func<vw_Articulos, object> fields = a => (a.FuenteID, a.Fuente, a.Seccion, a.Titulo, a.URL, a.Descripcion, a.Sinopsis, a.Categoria, a.Autor, a.FechaPublicacion, a.Adjunto);
			Assert.Equal(fields(article), fields(copy));
		}
	}
}
