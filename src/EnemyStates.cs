/// <summary>
/// A soldier's state in SoldiersScript, read by SoldierWeapon.
/// </summary>
public enum EnemyStates { IDLE, RUN, FIRE, DEAD }
