/*
 * Lists a boss's states, from unknown and idle through three attacks to dead.
 */
using UnityEngine;

public enum BossState
{
    BossUnknown, BossIdle, BossMoving, BossRuning, BossJumping, BossAttack1, BossAttack2, BossAttack3, BossDead
};
