/*
 * Attaches a public integer index to a game object and adds no behaviour.
 */
using UnityEngine;

public class Block : MonoBehaviour {

	public int blockIndex;
}
