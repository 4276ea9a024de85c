/*
 * Four internal members, so reordering them shifts their implicit values 0 to 3.
 */
namespace A
{
	enum GFB
	{
		sExpValue,
		sPowerTime,
		sGreater,
		sGreaterOrEquals,
	}
}
