/*
 * Abstract MonoBehaviour base holding only two public flags, unlock and started.
 */
using UnityEngine;

public abstract class Controller : MonoBehaviour {
	public bool unlock;
	public bool started;
}
