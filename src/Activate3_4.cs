/*
 * Empty state machine behaviour; attaching it to a state changes nothing.
 */
using UnityEngine;

public class Activate3_4 : StateMachineBehaviour {
}
