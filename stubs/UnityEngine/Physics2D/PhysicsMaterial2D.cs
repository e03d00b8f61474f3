// Stand-in for Unity's UnityEngine.PhysicsMaterial2D: a named value (no solver uses it).
namespace UnityEngine
{
	public class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D() { }
		public PhysicsMaterial2D(string name) { this.name = name; }
	}
}
