namespace CydaRo.SDK
{
	/// <summary>
	/// Provides access to an instance of an <see cref="T:ObjectInstanceData"/>
	/// associated with a CydaRo object.
	/// </summary>
	public interface IObjectInstanceProvider
	{
		/// <summary>
		/// Creates the data associated with an instance of the object.
		/// </summary>
		ObjectInstanceData CreateData();

		/// <summary>
		/// Gets or sets the data associated with an instance of the object.
		/// </summary>
		/// <value>The instance of the data.</value>
		ObjectInstanceData Data { get; set; }
	}
}
