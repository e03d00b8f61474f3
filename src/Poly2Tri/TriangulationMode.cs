/*
 * Poly2Tri triangulation modes Unconstrained, Constrained and Polygon, numbered from zero.
 */
namespace Poly2Tri
{
	public enum TriangulationMode
	{
		Unconstrained,
		Constrained,
		Polygon
	}
}
