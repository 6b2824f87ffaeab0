/*
 * Lists the states a player moves through, from attacks and dodges to injury.
 */
using UnityEngine;

namespace Battle2
{
    public enum playerState { free, beforeAtk, atk, afterAtk, beforeDodge, dodge, afterDodge, injure, happy }
}
