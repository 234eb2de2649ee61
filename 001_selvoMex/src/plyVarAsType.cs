/*
 * Names the types a variable value can be read as: Unity objects, vectors, colors and numbers.
 */
using UnityEngine;
using System;

namespace selvoMex
{
public enum plyVarAsType
{
	SystemObject,
	UnityObject,
	GameObject,
	Component,
	Prefab,
	Bool,
	Integer,
	Float,
	String,
	Vector2,
	Vector3,
	Vector4,
	Color,
	Color32,
	Rect,
	Quaternion,
	Char,
	Byte,
	SByte,
	Int16,
	Int32,
	Int64,
	UInt16,
	UInt32,
	UInt64,
	Single,
	Double,
	Decimal
}

}
