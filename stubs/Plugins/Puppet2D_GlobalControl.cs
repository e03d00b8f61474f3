// Stand-in for the Puppet2D rig controller: only the flip flag the game sets and reads.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour
{
	public bool flip;
}
