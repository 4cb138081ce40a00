using System;
using Library;

namespace Hello
{
	/// <summary>
	/// Example plug-in: prints one line about itself.
	/// </summary>
	public class Hello : ProdRemote
	{
		public Hello()
		{
			VNum = "1.0";
			Comment = "Hello plug-in";
		}

		public override void DoRemote(ProdProfile Profile, Packet DataPerson, Packet DataIn)
		{
			Console.WriteLine(Comment + " Version " + VNum + " in " + RPath);
		}
	}
}
