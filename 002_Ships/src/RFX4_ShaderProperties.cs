/// <summary>
/// Shader property names, written with leading underscores as enum members.
/// </summary>
public enum RFX4_ShaderProperties
{
	_TintColor,
	_Cutoff,
	_Color,
	_EmissionColor,
	_MaskPow,
	_Cutout,
    _Speed,
	_BumpAmt
}
