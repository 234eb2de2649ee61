/*
 * Wave setup signals; only CreateEnemySignal carries data, a PoolEnemyVO, and Combat queues most
 * of their commands.
 */
using strange.extensions.signal.impl;

public class SpawnEnemySignal : Signal { }

public class CreateEnemySignal : Signal<PoolEnemyVO> { }

public class CreatePlayerShipSignal : Signal { }

public class InitWinLoseManagerSignal : Signal { }

public class InitEnemyFormationSignal : Signal { }
