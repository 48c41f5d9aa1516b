using Android.OS;
using Android.Runtime;
using Java.Interop;
#if !XAMCORE_4_0
using Object = Java.Lang.Object;
#endif

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using Android.Content;

namespace QualaLin.NoticiasRD.BO
{
	public class vw_Articulos : Object, IParcelable
	{
		[ExportField ("CREATOR")]
		public static ArticulosCreator InitializeCreator ()
		{
			return new ArticulosCreator ();
		}

		public vw_Articulos ()
		{
		}

		public vw_Articulos (global::Android.OS.Parcel source) {
			FuenteID = Guid.Parse (source.ReadString ());
			Fuente = source.ReadString ();
			Seccion = source.ReadString ();
			Titulo = source.ReadString ();
			URL = source.ReadString ();
			Descripcion = source.ReadString ();
			Sinopsis = source.ReadString ();
			Categoria = source.ReadString ();
			Autor = source.ReadString ();
			var fecha = source.ReadString ();
			FechaPublicacion = string.IsNullOrEmpty (fecha) ? (DateTime?)null : DateTime.Parse (fecha, new CultureInfo ("es-DO"));
			Adjunto = source.ReadString ();
		}

		[Key]
		public Guid ArticuloID { get; set; }

		public Guid? ResumenNoticiasID { get; set; }

		public Guid FuenteID { get; set; }

		[StringLength (100)]
		public string Fuente { get; set; }

		public Guid? SeccionID { get; set; }

		[StringLength (100)]
		public string Seccion { get; set; }

		[StringLength (1024)]
		public string Titulo { get; set; }

		[StringLength (1024)]
		public string URL { get; set; }

		[Column (TypeName = "text")]
		public string Descripcion { get; set; }

		[Column (TypeName = "text")]
		public string Sinopsis { get; set; }

		[StringLength (100)]
		public string Categoria { get; set; }

		[StringLength (100)]
		public string Autor { get; set; }

		public DateTime? FechaPublicacion { get; set; }

		[StringLength (1024)]
		public string Adjunto { get; set; }

		public int? Secuencia { get; set; }

		public int DescribeContents ()
		{
			return 0;
		}

		public void ReadFromParcel (Parcel input)
		{
			FuenteID = Guid.Parse (input.ReadString ());
			Fuente = input.ReadString ();
			Seccion = input.ReadString ();
			Titulo = input.ReadString ();
			URL = input.ReadString ();
			Descripcion = input.ReadString ();
			Sinopsis = input.ReadString ();
			Categoria = input.ReadString ();
			Autor = input.ReadString ();
			var fecha = input.ReadString ();
			FechaPublicacion = string.IsNullOrEmpty (fecha) ? (DateTime?)null : DateTime.Parse (fecha, new CultureInfo("es-DO"));
			Adjunto = input.ReadString ();
		}

		public void WriteToParcel (Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
		{
			dest.WriteString(FuenteID.ToString());
			dest.WriteString(Fuente);
			dest.WriteString(Seccion);
			dest.WriteString (Titulo);
			dest.WriteString (URL);
			dest.WriteString(Descripcion);
			dest.WriteString(Sinopsis);
			dest.WriteString (Categoria);
			dest.WriteString(Autor);
			dest.WriteString(FechaPublicacion.HasValue ? FechaPublicacion.Value.ToString("dd/MM/yyyy HH:mm:ss") : string.Empty);
			dest.WriteString(Adjunto);
		}
	}

	public class ArticulosCreator : Object, IParcelableCreator
	{
		public Object CreateFromParcel (Parcel source)
		{
			return new vw_Articulos (source);
		}

		public Object[] NewArray (int size)
		{
			return new Object[size];
		}
	}
}
