/// <summary>
/// Fade modes (in, out or both), with several variants tied to a collision.
/// </summary>
public enum FadeInOutStatus
{
	In,
	Out,
	InOut,
	In_OutAfterCollision,
	InAfterCollision,
	OutAfterCollision,
    InOutAfterCollision,
}
