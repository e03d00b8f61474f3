/*
 * Adds no members to CanBeInfected, so it is only a distinct component type.
 */
using UnityEngine;

public class InfectedGeorge : CanBeInfected {

}
