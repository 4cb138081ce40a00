namespace Library
{
	/// <summary>
	/// Packet of Hosp Records handed to a ProdRemote class.
	/// </summary>
	public class Packet
	{
	}
}
