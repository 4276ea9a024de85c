/*
 * Five internal enum members, implicitly valued 0 through 4 in order.
 */
namespace A
{
	enum KFB
	{
		sAdmitValue,
		sEmaValue,
		sFirstIntensity,
		sLimitValue,
		sTimeConst,
	}
}
