/*
 * Derives from CharacterBehavior and adds no members, so it behaves exactly like its base.
 */
using UnityEngine;

public class CanBounce : CharacterBehavior {
}
