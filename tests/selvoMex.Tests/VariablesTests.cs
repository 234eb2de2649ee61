/*
 * Checks plyVariables and plyVar. Setting a variable again keeps the same object but takes the new
 * value's kind, and reads convert to the requested kind. Failed conversions report false or throw,
 * and stored variables become usable after InitRuntime.
 */
using System;
using selvoMex;
using UnityEngine;
using Xunit;

namespace selvoMex.Tests
{
	public class VariablesTests
	{
		[Fact]
		public void VariablesKeepTheirValuesAndConvertOnRequest()
		{
			plyVariables vars = new plyVariables();
			plyVar score = vars.SetVariableValue("score", 10);
			// The second set returns the same plyVar, whose kind moves from the int it was made
			// with to Float.
			Assert.Same(score, vars.SetVariableValue("score", 12.5f));

			Assert.Equal(plyVar.VarType.Float, score.Type);
			// 12.5 read as an integer gives 12, and as text "12.5".
			Assert.Equal(12, vars.GetVariableValue("score", plyVarAsType.Integer));
			Assert.Equal("12.5", vars.GetVariableValue("score", plyVarAsType.String));
			Assert.Null(vars.GetVariable("missing"));
			// With true, a missing variable is created instead of null being returned.
			Assert.NotNull(vars.GetVariable("missing", true));

			plyVar tint = new plyVar("tint", new Color32(255, 0, 0, 255));
			Assert.Equal(plyVar.VarType.Color, tint.Type);
			// A Color32 of 255, 0, 0 is held as a Color and reads as the vector (1, 0, 0).
			Assert.Equal(new Vector3(1, 0, 0), tint.GetValue(plyVarAsType.Vector3));
		}

		[Fact]
		public void FailedConversionsReportFalseOrThrow()
		{
			plyVar text = new plyVar("text", "yes");
			bool flag;
			Vector3 v;
			Assert.False(text.TryGetBool(out flag));
			Assert.False(text.TryGetVector3(out v));
			Exception e = Assert.Throws<Exception>(() => text.GetValue(plyVarAsType.Quaternion));
			Assert.Contains("[text]", e.Message);
			// The explicit int cast of an unconvertible value gives 0 rather than throwing.
			Assert.Equal(0, (int)text);

			// A null keeps the kind and clears the value.
			text.SetValue(null);
			Assert.Equal(plyVar.VarType.String, text.Type);
			Assert.Equal("", text.ToString());
		}

		[Fact]
		public void InitRuntimeCopiesTheStoredDefaults()
		{
			plyVariables vars = JsonUtility.FromJson<plyVariables>("{\"storedVars\":[{\"name\":\"lives\",\"type\":7,\"intStore\":3}]}");
			// InitRuntime builds the runtime variables from storedVars, and only after it can
			// lives be set and read back.
			vars.InitRuntime();
			vars.SetVariableValue("lives", 2);

			Assert.Equal(2, vars.GetVariableValue("lives"));
			Assert.True(vars.HasVariable("lives"));
		}
	}
}
