using System;
using Library;

namespace Host
{
	/// <summary>
	/// Example caller: loads plug-in args[1] from directory args[0].
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			try
			{
				ProdRemoteLoad.Invoke(args[0], args[1], new ProdProfile(), new Packet(), new Packet());
			}
			catch (Exception E)
			{
				Console.WriteLine(E.Message);
			}
		}
	}
}
