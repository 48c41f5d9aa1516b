/*
 * LRU cache for Android bitmaps whose constructor capacity is counted in kilobytes, because each
 * entry's size is its bitmap byte count read through JNI.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace NoticiasRD
{
	class ImageCache : LruCache
	{
		public ImageCache (int size) : base (size)
		{
			
		}

		protected override int SizeOf (Java.Lang.Object key, Java.Lang.Object value)
		{
			var getByteCountMethod = JNIEnv.GetMethodID (JNIEnv.FindClass ("android/graphics/Bitmap"), "getByteCount", "()I");

			var byte_count = JNIEnv.CallIntMethod (value.Handle, getByteCountMethod);
			// Integer division rounds down, so 3000 bytes counts as 2 and a bitmap under 1024
			// bytes counts as 0.
			var kilo_bytes = byte_count / 1024;
			return kilo_bytes;
		}
	}
}
