// Stand-in for Unity's UnityEngine.AnimatorStateInfo: name hashes, normalized time and length of a playing state.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(string fullPath, string shortName, float normalizedTime, float length)
		{
			fullPathHash = Animator.StringToHash(fullPath);
			shortNameHash = Animator.StringToHash(shortName);
			this.normalizedTime = normalizedTime;
			this.length = length;
		}

		public int fullPathHash { get; private set; }
		public int shortNameHash { get; private set; }
		public float normalizedTime { get; private set; }
		public float length { get; private set; }
	}
}
