/*
 * Poly2Tri triangulation algorithm choice; DTSweep is the only value.
 */
namespace Poly2Tri
{
	public enum TriangulationAlgorithm
	{
		DTSweep
	}
}
