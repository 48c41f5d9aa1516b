/*
 * Entity storing one fuel price valid from FechaDesde to FechaHasta for a fuel identifier, mapped
 * through data-annotation attributes. It is keyed by a Guid, while the database fills in
 * Secuencia.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualaLin.NoticiasRD.BO
{
	public class ValuacionCombustible
	{
		[Key]
		public Guid ValuacionCombustibleID { get; set; }

		[Required]
		public string CombustibleID { get; set; }

		[Required]
		public DateTime FechaDesde { get; set; }

		[Required]
		public DateTime FechaHasta { get; set; }

		[Required]
		public decimal Precio { get; set; }

		/// <summary>
		/// The database assigns this value on insert, not the caller.
		/// </summary>
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public int Secuencia { get; set; }
	}
}
