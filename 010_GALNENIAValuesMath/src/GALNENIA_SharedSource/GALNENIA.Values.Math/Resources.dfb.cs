/*
 * Three internal enum members, implicitly valued 0, 1 and 2 in order.
 */
namespace A
{
	enum DFB
	{
		sDerivedValue,
		sDivValue,
		sDragForce,
	}
}
