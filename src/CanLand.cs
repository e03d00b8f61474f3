/*
 * Adds nothing to CharacterPlatformBehavior, so it keeps that class's fields and Update.
 */
using UnityEngine;

public class CanLand : CharacterPlatformBehavior {

}
