// Stand-in for Android.Graphics and Android.Graphics.Drawables: colours, bitmaps decoded from PNG data, and drawables by resource name.
using System.Linq;
using Android.Content.Res;

namespace Android.Graphics
{
	public struct Color
	{
		readonly uint argb;

		Color(uint argb) { this.argb = argb; }

		public static Color Red => new Color(0xFFFF0000);
		public static Color Green => new Color(0xFF00FF00);
		public static Color Blue => new Color(0xFF0000FF);
		public static Color Yellow => new Color(0xFFFFFF00);

		public static explicit operator int(Color color) => unchecked((int)color.argb);
	}

	public class Bitmap : Java.Lang.Object
	{
		internal Bitmap(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; }
		public int Height { get; }
		public int ByteCount => Width * Height * 4;

		public override string ToString() => $"bitmap {Width}x{Height}";
	}

	public static class BitmapFactory
	{
		static readonly byte[] pngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

		// Reads a PNG's size from its header; null for data it cannot decode, as Android answers.
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
		{
			// Only PNG data is recognised, so JPEG, GIF or WebP gives null here though Android
			// decodes those.
			if (length < 24 || !data.Skip(offset).Take(8).SequenceEqual(pngSignature))
				return null;
			int Int32At(int at) => (data[offset + at] << 24) | (data[offset + at + 1] << 16) | (data[offset + at + 2] << 8) | data[offset + at + 3];
			return new Bitmap(Int32At(16), Int32At(20));
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		readonly string name;

		internal Drawable(string name) { this.name = name; }

		public override string ToString() => name;
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Resources res, Bitmap bitmap) : base(bitmap.ToString()) { }
	}

	// Shows its first layer until StartTransition, then its last.
	public class TransitionDrawable : Drawable
	{
		readonly Drawable[] layers;
		bool started;

		public TransitionDrawable(Drawable[] layers) : base(null) { this.layers = layers; }

		public bool CrossFadeEnabled { get; set; }

		/// <summary>
		/// The duration is ignored: the last layer shows at once, where Android fades to it over
		/// durationMillis.
		/// </summary>
		public void StartTransition(int durationMillis) => started = true;

		public override string ToString() => (started ? layers.Last() : layers[0]).ToString();
	}
}
