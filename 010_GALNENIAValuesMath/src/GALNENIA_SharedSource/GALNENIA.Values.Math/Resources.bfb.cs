/*
 * Internal enum of four names, implicitly numbered 0 to 3.
 */
namespace A
{
	enum BFB
	{
		sAbsValue,
		sAddValue,
		sAreaValue,
		sAverageValue,
	}
}
