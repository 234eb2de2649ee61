/*
 * Round-trips values of many types through velnoVan's GetBytes and ToObject, given the target
 * type. It also checks UniqueID creation, copying, equality, emptiness and parsing.
 */
using System;
using selvoMex;
using UnityEngine;
using Xunit;

namespace selvoMex.Tests
{
	public class PackingAndIdTests
	{
		enum Rank { Cadet, Captain }

		[Fact]
		public void ValuesPackToBytesAndBack()
		{
			object[] values = { 7, true, 1.5f, "pilot", new Vector2(1, 2), new Vector3(1, 2, 3), new Vector4(1, 2, 3, 4),
				new Quaternion(0, 0, 0.7f, 0.7f), new Rect(1, 2, 3, 4), new Color(0.1f, 0.2f, 0.3f, 1f), new Color32(1, 2, 3, 4),
				'x', (byte)9, (sbyte)-5, (short)-300, (ushort)300, 7u, -7L, 7UL, 2.25, 1.1m, Rank.Captain };
			foreach (object value in values)
				Assert.Equal(value, velnoVan.ToObject(value.GetType(), velnoVan.GetBytes(value)));

			// An int packs to four little-endian bytes.
			Assert.Equal(new byte[] { 1, 0, 0, 0 }, velnoVan.GetBytes(1));
			// An sbyte packs to two bytes, not one.
			Assert.Equal(2, velnoVan.GetBytes((object)(sbyte)-5).Length);
			Assert.Empty(velnoVan.GetBytes((object)null));
			// The empty string packs to no bytes and so reads back as null. A DateTime is not
			// packed and gives an empty array too.
			Assert.Null(velnoVan.ToObject(typeof(string), velnoVan.GetBytes("")));
			Assert.Empty(velnoVan.GetBytes((object)new DateTime(2020, 1, 1)));
		}

		[Fact]
		public void IdsAreUniqueAndCopiesEqual()
		{
			UniqueID id = UniqueID.Create();
			UniqueID copy = id.Copy();

			Assert.True(id == copy);
			Assert.Equal(id.GetHashCode(), copy.GetHashCode());
			Assert.False(id == UniqueID.Create());
			Assert.False(id.IsEmpty);
			Assert.True(UniqueID.CreateEmpty().IsEmpty);
			Assert.True(new UniqueID().IsEmpty);
			Assert.False(id.Equals(null));
			// The list holds the copy, not id itself, so ListContains matches by value.
			Assert.True(UniqueID.ListContains(new System.Collections.Generic.List<UniqueID> { UniqueID.Create(), copy }, id));
			// Create with a string parses it and throws FormatException on text that is not a
			// GUID.
			Assert.Throws<FormatException>(() => UniqueID.Create("not a guid"));
		}
	}
}
