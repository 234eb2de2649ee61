/*
 * Exposes camera corner points, frustum planes, a damage UI toggle, the current and previous
 * combat types, and the game type.
 */
using UnityEngine;

public interface IGameManager
{
	Vector3 bottomLeft { get; }
	Vector3 bottomRight { get; }
	Vector3 topLeft { get; }
	Vector3 topRight { get; }

	bool ShowDamageUI { get; set; }

	Plane[] frustumPanels { get; }

	CombatType CurrentType { get; set; }
	CombatType LastType { get; set; }
	GameType GameType { get; }
}
