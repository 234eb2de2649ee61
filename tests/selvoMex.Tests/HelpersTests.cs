/*
 * Checks the selvoMex helpers in plyUtil and ply2D against engine types. The tests cover name and
 * value checks, type lookup and adding components by name, conversions between Unity structs,
 * child search by name or path, sprite scaling to a camera view and sorting order down a
 * hierarchy. Each test builds its own GameObjects, and Child creates a named object under a given
 * parent for the hierarchy cases.
 */
using System;
using selvoMex;
using UnityEngine;
using Xunit;

namespace selvoMex.Tests
{
	public class HelpersTests
	{
		[Fact]
		public void UtilityChecksNamesValuesAndTypes()
		{
			Assert.True(plyUtil.IsValidName("pilot_1"));
			Assert.False(plyUtil.IsValidName("1st"));
			Assert.False(plyUtil.IsValidName(""));

			Assert.True(plyUtil.IsEqual(null, null));
			// A number and its string form count as different unless the third argument is true.
			Assert.False(plyUtil.IsEqual(3, "3"));
			Assert.True(plyUtil.IsEqual(3, "3", true));
			// Compared as numbers, 2 is below 10, whereas as text "2" would sort after "10".
			Assert.True(plyUtil.Compare(2, "10") < 0);
			// A null operand makes Compare throw a plain Exception, the exact type Assert.Throws
			// requires.
			Assert.Throws<Exception>(() => plyUtil.Compare(null, 1));

			Assert.Equal(typeof(Transform), plyUtil.FindType("Transform"));
			Assert.Null(plyUtil.FindType("NoSuchType"));
			GameObject go = new GameObject("Ship");
			// Components are added by short type name, and an unknown name yields null rather than
			// an exception.
			Assert.IsType<SpriteRenderer>(plyUtil.AddComponent(go, "SpriteRenderer"));
			Assert.Null(plyUtil.AddComponent(go, "NoSuchComponent"));
			Assert.Same(go.GetComponent<SpriteRenderer>(), plyUtil.GetComponent<SpriteRenderer>(go.transform));
		}

		[Fact]
		public void ConvertHandlesUnityStructsAndRejectsTheRest()
		{
			// Vector4 to Vector2 keeps x and y, and Vector3 to Rect takes x, y and width, leaving
			// height 0.
			Assert.Equal(new Vector2(1, 2), plyUtil.Convert(new Vector4(1, 2, 3, 4), typeof(Vector2)));
			Assert.Equal(new Rect(1, 2, 3, 0), plyUtil.Convert(new Vector3(1, 2, 3), typeof(Rect)));
			// Vector2(2, 1) as Color32 gives 255 for both components, with the missing blue and
			// alpha at 0; the other way, 255 reads as 1.
			Assert.Equal(new Color32(255, 255, 0, 0), plyUtil.Convert(new Vector2(2, 1), typeof(Color32)));
			Assert.Equal(new Vector2(1, 0), plyUtil.Convert(new Color32(255, 0, 0, 255), typeof(Vector2)));
			Assert.Equal(5, plyUtil.Convert("5", typeof(int)));
			// A Vector3 has no conversion to int and throws InvalidCastException, while null
			// throws a plain Exception.
			Assert.Throws<InvalidCastException>(() => plyUtil.Convert(Vector3.one, typeof(int)));
			Assert.Throws<Exception>(() => plyUtil.Convert(null, typeof(int)));
			// Color takes 0..255 channels, divides them by 255 and sets alpha to 1.
			Assert.Equal(new Color(128 / 255f, 0, 1, 1), plyUtil.Color(128, 0, 255));
		}

		[Fact]
		public void ChildSearchTriesEachLevelBeforeGoingDeeper()
		{
			Transform root = new GameObject("Root").transform;
			Transform a = Child(root, "A");
			Transform deep = Child(Child(a, "A1"), "Target");
			Transform b = Child(root, "B");
			Child(b, "Target");

			// Neither child of root is named Target, and the Target under A/A1 is returned ahead
			// of B's shallower one, so A's subtree is searched before its sibling B.
			Assert.Same(deep, plyUtil.FindFirstChildRecursive(root, "Target"));
			Assert.Same(deep, plyUtil.FindFirstChildRecursive(root, "A/A1/Target"));
			Assert.Null(plyUtil.FindFirstChildRecursive(root, "Nothing"));
		}

		[Fact]
		public void SpriteScalesToTheCameraViewAndSortsDownTheTree()
		{
			Camera cam = new GameObject("Camera").AddComponent<Camera>();
			cam.orthographicSize = 5;
			cam.aspect = 1.6f;
			SpriteRenderer sr = new GameObject("Background").AddComponent<SpriteRenderer>();
			sr.transform.localScale = new Vector3(1, 1, 7);

			// With no sprite set yet, the scale comes back unchanged.
			Assert.Equal(new Vector3(1, 1, 7), ply2D.SpriteScale(sr, cam, ply2D.ScaleType.FitToBoth));
			sr.sprite = Sprite.Create(new Texture2D(400, 200), new Rect(0, 0, 400, 200), new Vector2(0.5f, 0.5f));
			// The camera sees 16 by 10 units (size 5, aspect 1.6), and the 400 by 200 sprite at
			// 100 pixels per unit is 4 by 2. Crop takes the larger ratio, max(16/4, 10/2) = 5, and
			// FitToBoth the smaller, 4. StretchWidth scales only x, to 4, and StretchBoth scales
			// each axis, to 4 and 5. Z keeps 7 in all.
			Assert.Equal(new Vector3(5, 5, 7), ply2D.SpriteScale(sr, cam, ply2D.ScaleType.ScaleAndCrop));
			Assert.Equal(new Vector3(4, 4, 7), ply2D.SpriteScale(sr, cam, ply2D.ScaleType.FitToBoth));
			Assert.Equal(new Vector3(4, 1, 7), ply2D.SpriteScale(sr, cam, ply2D.ScaleType.StretchWidth));
			Assert.Equal(new Vector3(4, 5, 7), ply2D.SpriteScale(sr, cam, ply2D.ScaleType.StretchBoth));

			Transform top = new GameObject("Top").transform;
			SpriteRenderer child = Child(top, "Child").gameObject.AddComponent<SpriteRenderer>();
			SpriteRenderer grandchild = Child(child.transform, "Grandchild").gameObject.AddComponent<SpriteRenderer>();
			// Each level below the start adds one to the order, giving the child 11 and the
			// grandchild 12, and the layer name reaches down to the grandchild.
			ply2D.UpdateSpriteSortOrderRecursive(top, "Ships", 10);
			Assert.Equal("Ships", grandchild.sortingLayerName);
			Assert.Equal(11, child.sortingOrder);
			Assert.Equal(12, grandchild.sortingOrder);
		}

		[Fact]
		public void OptionalVectorIsUsedOnlyWhenGiven()
		{
			Assert.False(new Vector2Optional().isUsed);
			// Assigning a Vector2 marks the optional as used.
			Vector2Optional given = new Vector2(3, 4);
			Assert.True(given.isUsed);
			Assert.Equal(new Vector3(3, 4, 0), (Vector3)given);
			Assert.Equal(0f, FloatRectOffset.zero.bottom);
		}

		static Transform Child(Transform parent, string name)
		{
			Transform t = new GameObject(name).transform;
			t.SetParent(parent);
			return t;
		}
	}
}
