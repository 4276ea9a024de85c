/*
 * Internal enum with two members, implicitly numbered 0 and 1.
 */
namespace A
{
	enum HFB
	{
		sHasValue,
		sArcSecant,
	}
}
