namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for ISettableObject.
	/// </summary>
	public interface ISettableObject
	{
		void	Clear();
		/// <summary>
		/// Clone returns object, so callers cast the result; Copy likewise accepts any object.
		/// </summary>
		object	Clone(bool bSet, bool bTotal);
		void	Copy(object o, bool bSet, bool bTotal);
	}
}
