namespace Library
{
	/// <summary>
	/// Object that describes the profile and all of the parameters for it.
	/// </summary>
	public class ProdProfile
	{
	}
}
