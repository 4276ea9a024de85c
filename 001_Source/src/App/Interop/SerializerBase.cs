namespace App.Interop
{
	/// <summary>
	/// Base of the object graph serializers.
	/// </summary>
	public abstract class SerializerBase
	{
	}
}
