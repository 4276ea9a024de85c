/*
 * Declares four internal enum members, valued 0 through 3 by declaration order.
 */
namespace A
{
	enum CFB
	{
		sCosValue,
		sCorrelationValue,
		sCountValue,
		sCumSumValue,
	}
}
