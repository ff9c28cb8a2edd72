/// <summary>
/// Delegate signatures for the game's callbacks and events, plus the TileSide enumeration with
/// explicit values 0 to 10.
/// </summary>
public delegate void BountyBagEvent(BountyBag bag);
public delegate void CastleBlockEvent(CastleBlock block);
public delegate void CastleEvent();
public delegate void ParticleMagnetEvent();
public delegate void PlayerTapEvent();
public delegate void ScheduledAction();
public enum TileSide : int {
C = 0,
NW = 1,
N = 2,
NE = 3,
W = 4,
E = 5,
SW = 6,
S = 7,
SE = 8,
T = 9,
T_Top = 10,
}
public delegate void TurretEvent();
public delegate void WeaponEvent(Weapon weapon);
