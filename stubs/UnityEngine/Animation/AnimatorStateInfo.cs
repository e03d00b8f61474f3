// Stand-in for Unity's UnityEngine.AnimatorStateInfo: handed to the state machine behaviours, which read none of it.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
	}
}
