/*
 * An empty MonoBehaviour with no members of its own; InfectedGeorge derives from it.
 */
using UnityEngine;

public class CanBeInfected : MonoBehaviour {

}
