/*
 * Poly2Tri orientation values CW, CCW and Collinear, numbered from zero.
 */
namespace Poly2Tri
{
	public enum Orientation
	{
		CW, CCW, Collinear
	}
}
