/*
 * Converts Unity and .NET values to byte arrays and back. For the types it byte-swaps, it always
 * writes and expects little-endian layout. Each typed GetBytes overload has a matching To* reader,
 * and vectors, rects and float colors are written as consecutive 4-byte floats in component order.
 * GetBytes(object) and ToObject(Type, byte[]) dispatch on the exact type to these pairs, so bytes
 * written by one are read back by the other only when the same Type is passed in. The only shared
 * state is a lazily created UTF-8 encoder used by both string methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace selvoMex
{
	public class velnoVan
	{
		/// <summary>
		/// Created on first use by either GetBytes(string) or ToString(byte[]) and reused
		/// afterwards; both methods check and assign it without any locking.
		/// </summary>
		private static System.Text.UTF8Encoding textEncoder;

		/// <summary>
		/// Copies components one-to-one, so a Quaternion keeps its x, y, z, w order when it travels
		/// through the Vector4 byte format.
		/// </summary>
		public static Quaternion Vector4ToQuaternion( Vector4 v ) {
			return new Quaternion( v.x, v.y, v.z, v.w );
		}
		
		public static Vector4 QuaternionToVector4T( Quaternion v ) {
			return new Vector4( v.x, v.y, v.z, v.w );
		}

		/// <summary>
		/// BitConverter writes in host order, so reversing on a big-endian host makes every
		/// fixed-size overload here emit little-endian bytes; for example, int 1 becomes {01, 00,
		/// 00, 00} on any host. For bool the array holds a single byte, so the reverse changes
		/// nothing.
		/// </summary>
		public static byte[] GetBytes( bool v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		/// <summary>
		/// A char is written as its 2-byte UTF-16 code unit, for example 'A' as {41, 00}.
		/// </summary>
		public static byte[] GetBytes( char v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		public static byte[] GetBytes( byte v ) {
			return new byte[] { v };
		}
		/// <summary>
		/// The value is widened to short so its sign is kept, which makes the result two bytes
		/// rather than one: -1 becomes {FF, FF}. ToSByte reads it back through ToInt16.
		/// </summary>
		public static byte[] GetBytes( sbyte v ) {
			return GetBytes( (short)v );
		}
		public static byte[] GetBytes( int v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		public static byte[] GetBytes( uint v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		public static byte[] GetBytes( short v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		public static byte[] GetBytes( ushort v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		public static byte[] GetBytes( long v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		public static byte[] GetBytes( ulong v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		public static byte[] GetBytes( float v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		public static byte[] GetBytes( double v ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.GetBytes( v );
			var data = BitConverter.GetBytes( v ); Array.Reverse( data ); return data;
		}
		/// <summary>
		/// Writes the four ints from decimal.GetBits as 16 bytes in host order, without the swap
		/// the other overloads apply; ToDecimal reads them back in that same host order. For
		/// example, 1m gives bits {1, 0, 0, 0}, so on a little-endian host byte 0 is 01 and the
		/// other 15 bytes are zero.
		/// </summary>
		public static byte[] GetBytes( decimal v ) {
			int[] bits = decimal.GetBits( v );
			var lst = new List<byte>();
			for( int i = 0; i < bits.Length; ++i ) {
				lst.AddRange( BitConverter.GetBytes( bits[i] ) );
			}
			return lst.ToArray();
		}
		/// <summary>
		/// A null string is encoded as "", so null and the empty string both produce an empty array
		/// and cannot be told apart when read back.
		/// </summary>
		public static byte[] GetBytes( string v ) {
			if( textEncoder == null ) textEncoder = new System.Text.UTF8Encoding();
			if( v == null ) v = "";
			return textEncoder.GetBytes( v );
		}
		/// <summary>
		/// Produces 8 bytes, x then y; each float is made little-endian on its own before the two
		/// are concatenated.
		/// </summary>
		public static byte[] GetBytes( Vector2 v ) {
			var bX  = BitConverter.GetBytes( v.x );
			var bY  = BitConverter.GetBytes( v.y );
			if( BitConverter.IsLittleEndian == false ) {
				Array.Reverse( bX );
				Array.Reverse( bY );
			}
			var lst = new List<byte>();
			lst.AddRange( bX );
			lst.AddRange( bY );
			return lst.ToArray();
		}
		/// <summary>
		/// Produces 12 bytes, with x, y and z at offsets 0, 4 and 8, where ToVector3 expects them.
		/// </summary>
		public static byte[] GetBytes( Vector3 v ) {
			var bX  = BitConverter.GetBytes( v.x );
			var bY  = BitConverter.GetBytes( v.y );
			var bZ  = BitConverter.GetBytes( v.z );
			if( BitConverter.IsLittleEndian == false ) {
				Array.Reverse( bX );
				Array.Reverse( bY );
				Array.Reverse( bZ );
			}
			var lst = new List<byte>();
			lst.AddRange( bX );
			lst.AddRange( bY );
			lst.AddRange( bZ );
			return lst.ToArray();
		}
		/// <summary>
		/// Produces 16 bytes in x, y, z, w order; the object overloads also use this layout for
		/// Quaternion.
		/// </summary>
		public static byte[] GetBytes( Vector4 v ) {
			var bX  = BitConverter.GetBytes( v.x );
			var bY  = BitConverter.GetBytes( v.y );
			var bZ  = BitConverter.GetBytes( v.z );
			var bW  = BitConverter.GetBytes( v.w );
			if( BitConverter.IsLittleEndian == false ) {
				Array.Reverse( bX );
				Array.Reverse( bY );
				Array.Reverse( bZ );
				Array.Reverse( bW );
			}
			var lst = new List<byte>();
			lst.AddRange( bX );
			lst.AddRange( bY );
			lst.AddRange( bZ );
			lst.AddRange( bW );
			return lst.ToArray();
		}
		/// <summary>
		/// Writes the float channels r, g, b, a as 16 bytes, unlike Color32, which uses one byte
		/// per channel.
		/// </summary>
		public static byte[] GetBytes( Color v ) {
			var bR  = BitConverter.GetBytes( v.r );
			var bG  = BitConverter.GetBytes( v.g );
			var bB  = BitConverter.GetBytes( v.b );
			var bA  = BitConverter.GetBytes( v.a );
			if( BitConverter.IsLittleEndian == false ) {
				Array.Reverse( bR );
				Array.Reverse( bG );
				Array.Reverse( bB );
				Array.Reverse( bA );
			}
			var lst = new List<byte>();
			lst.AddRange( bR );
			lst.AddRange( bG );
			lst.AddRange( bB );
			lst.AddRange( bA );
			return lst.ToArray();
		}
		/// <summary>
		/// Single bytes need no swapping, and ToColor32 reads indexes 0 to 3 in this same order.
		/// </summary>
		public static byte[] GetBytes( Color32 v ) {
			// 4byte 单字节
			return new byte[] { v.r, v.g, v.b, v.a };
		}
		/// <summary>
		/// The layout is x, y, width, height, matching the argument order ToRect passes to the Rect
		/// constructor.
		/// </summary>
		public static byte[] GetBytes( Rect v ) {
			var bX  = BitConverter.GetBytes( v.x );
			var bY  = BitConverter.GetBytes( v.y );
			var bX1 = BitConverter.GetBytes( v.width );
			var bY1 = BitConverter.GetBytes( v.height );
			if( BitConverter.IsLittleEndian == false ) {
				Array.Reverse( bX );
				Array.Reverse( bY );
				Array.Reverse( bX1 );
				Array.Reverse( bY1 );
			}
			var lst = new List<byte>();
			lst.AddRange( bX );
			lst.AddRange( bY );
			lst.AddRange( bX1 );
			lst.AddRange( bY1 );
			return lst.ToArray();
		}
		/// <summary>
		/// 原始数据。正向解检时。必须强制转成对应类型
		/// </summary>
		public static byte[] GetBytes( object obj ) {
			// Both null and any type not matched below yield an empty array, which ToObject in
			// turn maps back to null.
			if( obj == null ) return new byte[0];

			// The checks compare the exact runtime type. Enums are tested first and converted with
			// Convert.ToInt32, so every enum is stored as 4 bytes whatever its underlying type.
			var t  = obj.GetType();
			// Enum
			if( t.IsEnum         ) return GetBytes( Convert.ToInt32( obj ) );
			// 辅助
			if( t == typeof( string  ) ) return GetBytes( (string )obj     );
			// 基本
			if( t == typeof( int     ) ) return GetBytes( (int    )obj     );
			if( t == typeof( bool    ) ) return GetBytes( (bool   )obj     );
			if( t == typeof( float   ) ) return GetBytes( (float  )obj     );
			if( t == typeof( Vector2 ) ) return GetBytes( (Vector2)obj     );
			if( t == typeof( Vector3 ) ) return GetBytes( (Vector3)obj     );
			if( t == typeof( Vector4 ) ) return GetBytes( (Vector4)obj     );
			// A Quaternion is stored through its Vector4 form as 16 bytes, and ToObject reverses
			// this through ToVector4.
			if( t == typeof( Quaternion ) ) return GetBytes( QuaternionToVector4T( (Quaternion)obj ) );
			if( t == typeof( Rect    ) ) return GetBytes( (Rect   )obj     );
			if( t == typeof( Color   ) ) return GetBytes( (Color  )obj     );
			// better
			if( t == typeof( Color32 ) ) return GetBytes( (Color32)obj     );
			if( t == typeof( char    ) ) return GetBytes( (char   )obj     );
			if( t == typeof( byte    ) ) return GetBytes( (byte   )obj     );
			if( t == typeof( sbyte   ) ) return GetBytes( (sbyte  )obj     );
			if( t == typeof( short   ) ) return GetBytes( (short  )obj     );
			if( t == typeof( ushort  ) ) return GetBytes( (ushort )obj     );
			if( t == typeof( uint    ) ) return GetBytes( (uint   )obj     );
			if( t == typeof( long    ) ) return GetBytes( (long   )obj     );
			if( t == typeof( ulong   ) ) return GetBytes( (ulong  )obj     );
			if( t == typeof( double  ) ) return GetBytes( (double )obj     );
			if( t == typeof( decimal ) ) return GetBytes( (decimal)obj     );

			return new byte[0];
		}

		/// <summary>
		/// The readers expect the width written by the matching GetBytes. On a big-endian host each
		/// reader reverses the caller's array in place before reading, so the buffer passed in is
		/// changed.
		/// </summary>
		public static bool  ToBool( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToBoolean( value, 0 );
			Array.Reverse( value );			  return BitConverter.ToBoolean( value, 0 );
		}
		public static char  ToChar( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToChar( value, 0 );
			Array.Reverse( value );			  return BitConverter.ToChar( value, 0 );
		}
		/// <summary>
		/// Only index 0 is read.
		/// </summary>
		public static byte  ToByte( byte[] value ) {
			return value[0];
		}
		/// <summary>
		/// Expects the two bytes from GetBytes(sbyte), read as a short and then cast: {FF, FF}
		/// gives short -1, which becomes sbyte -1.
		/// </summary>
		public static sbyte ToSByte( byte[] value ) {
			return (sbyte)ToInt16( value );
		}
		public static int   ToInt32( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToInt32( value, 0 ); 
			Array.Reverse( value );			  return BitConverter.ToInt32( value, 0 ); 
		}
		public static uint  ToUInt32( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToUInt32( value, 0 );
			Array.Reverse( value );			  return BitConverter.ToUInt32( value, 0 );
		}
		public static short ToInt16( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToInt16( value, 0 ); 
			Array.Reverse( value );			  return BitConverter.ToInt16( value, 0 ); 
		}
		public static ushort ToUInt16( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToUInt16( value, 0 ); 
			Array.Reverse( value );			  return BitConverter.ToUInt16( value, 0 ); 
		}
		public static long  ToInt64( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToInt64( value, 0 );  
			Array.Reverse( value );			  return BitConverter.ToInt64( value, 0 );  
		}
		public static ulong ToUInt64( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToUInt64( value, 0 ); 
			Array.Reverse( value );			  return BitConverter.ToUInt64( value, 0 ); 
		}
		public static float ToFloat( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToSingle( value, 0 ); 
			Array.Reverse( value );			  return BitConverter.ToSingle( value, 0 ); 
		}
		public static double ToDouble( byte[] value ) {
			if( BitConverter.IsLittleEndian ) return BitConverter.ToDouble( value, 0 ); 
			Array.Reverse( value );			  return BitConverter.ToDouble( value, 0 ); 
		}
		public static decimal ToDecimal( byte[] value ) {
			// Any length other than 16 throws System.Exception before any bytes are read.
			if( value.Length != 16 ) throw new System.Exception( "A decimal must be created from exactly 16 bytes" );
			int[] bits = new int[4];
			// i takes the values 0, 4, 8 and 12, filling bits[0] through bits[3] in the order
			// GetBytes(decimal) wrote them.
			for( int i = 0; i <= 15; i += 4 ) {
				bits[i/4] = BitConverter.ToInt32( value, i );
			}
			return new decimal( bits );
		}
		public static string ToString( byte[] value ) {
			// An empty array returns "" without creating the encoder.
			if( value.Length == 0 ) return "";

			if( textEncoder == null ) textEncoder = new System.Text.UTF8Encoding();
			return textEncoder.GetString( value, 0, value.Length );
		}
		public static Rect ToRect( byte[] value ) {
			// Each float is reversed within its own 4-byte slot, because the fields are separate
			// little-endian floats; reversing the whole array would also swap their order. The
			// input needs at least 16 bytes and is modified in place.
			if( !BitConverter.IsLittleEndian ) {
				Array.Reverse( value, 0, 4);
				Array.Reverse( value, 4, 4);
				Array.Reverse( value, 8, 4);
				Array.Reverse( value, 12, 4);
			}
			float x  = BitConverter.ToSingle( value, 0 );
			float y  = BitConverter.ToSingle( value, 4 );
			float x1 = BitConverter.ToSingle( value, 8 );
			float y1 = BitConverter.ToSingle( value, 12 );
			return new Rect( x, y, x1, y1 );
		}
		/// <summary>
		/// Needs at least 8 bytes; on a big-endian host the two 4-byte slots are swapped in place.
		/// </summary>
		public static Vector2 ToVector2( byte[] value ) {
			if( !BitConverter.IsLittleEndian ) {
				Array.Reverse( value, 0, 4);
				Array.Reverse( value, 4, 4);
			}
			float x = BitConverter.ToSingle( value, 0 );
			float y = BitConverter.ToSingle( value, 4 );
			return new Vector2( x, y );
		}
		/// <summary>
		/// Needs at least 12 bytes: x, y and z at offsets 0, 4 and 8.
		/// </summary>
		public static Vector3 ToVector3( byte[] value ) {
			if( !BitConverter.IsLittleEndian ) {
				Array.Reverse( value, 0, 4);
				Array.Reverse( value, 4, 4);
				Array.Reverse( value, 8, 4);
			}
			float x = BitConverter.ToSingle( value, 0 );
			float y = BitConverter.ToSingle( value, 4 );
			float z = BitConverter.ToSingle( value, 8 );
			return new Vector3( x, y, z );
		}
		/// <summary>
		/// Needs at least 16 bytes; ToObject also uses it to rebuild a Quaternion.
		/// </summary>
		public static Vector4 ToVector4( byte[] value ) {
			if( !BitConverter.IsLittleEndian ) {
				Array.Reverse( value, 0, 4);
				Array.Reverse( value, 4, 4);
				Array.Reverse( value, 8, 4);
				Array.Reverse( value, 12, 4);
			}
			float x = BitConverter.ToSingle( value, 0 );
			float y = BitConverter.ToSingle( value, 4 );
			float z = BitConverter.ToSingle( value, 8 );
			float w = BitConverter.ToSingle( value, 12 );
			return new Vector4( x, y, z, w );
		}
		/// <summary>
		/// Reads four float channels from 16 bytes; the 4-byte Color32 form goes through ToColor32
		/// instead.
		/// </summary>
		public static Color ToColor( byte[] value ) {
			if( !BitConverter.IsLittleEndian ) {
				Array.Reverse( value, 0, 4);
				Array.Reverse( value, 4, 4);
				Array.Reverse( value, 8, 4);
				Array.Reverse( value, 12, 4);
			}
			float r = BitConverter.ToSingle( value, 0 );
			float g = BitConverter.ToSingle( value, 4 );
			float b = BitConverter.ToSingle( value, 8 );
			float a = BitConverter.ToSingle( value, 12 );
			return new Color( r,g,b,a );
		}
		/// <summary>
		/// Reads one byte per channel with no byte-order handling, the mirror of GetBytes(Color32).
		/// </summary>
		public static Color32 ToColor32( byte[] value ) {
			return new Color32( value[0], value[1], value[2], value[3] );
		}
		public static object ToObject( Type t, byte[] value ) {
			// A null type, a null array or an empty array returns null. So a string written as ""
			// comes back here as null, while ToString on the same bytes gives "". An enum is read
			// as a 4-byte int and turned into a value of t with Enum.ToObject.
			if( t == null || value == null || value.Length == 0 ) return null;
			// Enum
			if( t.IsEnum         ) return Enum.ToObject  ( t, ToInt32( value ) );
			// 辅助
			if( t == typeof( string  ) ) return ToString( value );
			// 基本
			if( t == typeof( int     ) ) return ToInt32  ( value );
			if( t == typeof( bool    ) ) return ToBool   ( value );
			if( t == typeof( float   ) ) return ToFloat  ( value );
			if( t == typeof( Vector2 ) ) return ToVector2( value );
			if( t == typeof( Vector3 ) ) return ToVector3( value );
			if( t == typeof( Vector4 ) ) return ToVector4( value );
			// A Quaternion is decoded as a Vector4 and then copied component-wise, matching how
			// GetBytes(object) stored it.
			if( t == typeof( Quaternion ) ) return Vector4ToQuaternion( ToVector4( value ) );
			if( t == typeof( Rect    ) ) return ToRect   ( value ); 
			if( t == typeof( Color   ) ) return ToColor  ( value );
			// better
			if( t == typeof( Color32 ) ) return ToColor32( value ); 
			if( t == typeof( char    ) ) return ToChar   ( value ); 
			if( t == typeof( byte    ) ) return ToByte   ( value ); 
			if( t == typeof( sbyte   ) ) return ToSByte  ( value ); 
			if( t == typeof( short   ) ) return ToInt16  ( value ); 
			if( t == typeof( ushort  ) ) return ToUInt16 ( value ); 
			if( t == typeof( uint    ) ) return ToUInt32 ( value ); 
			if( t == typeof( long    ) ) return ToInt64  ( value ); 
			if( t == typeof( ulong   ) ) return ToUInt64 ( value ); 
			if( t == typeof( double  ) ) return ToDouble ( value ); 
			if( t == typeof( decimal ) ) return ToDecimal( value ); 

			// A type that matches none of the checks above returns null, just as GetBytes(object)
			// returns an empty array for it.
			return null;
		}
	}	
}
