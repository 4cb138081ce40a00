using System;

namespace Library
{
	/// <summary>
	/// Base class for dynamically loaded remote classes.
	/// </summary>
	public abstract class ProdRemote
	{
		/// <summary>
		/// The loader reads VNum, Comment and RPath by name through reflection, so they must stay
		/// public fields.
		/// </summary>
		public string VNum;
		public string Comment;
		public string RPath;
		
		public ProdRemote()
		{
			// Start empty so the loader's ToString on VNum and Comment does not fail when a
			// plug-in leaves them unset.
			VNum = string.Empty;
			Comment = string.Empty;
			RPath = string.Empty;
		}

		/// <summary>
		/// DoRemote method.
		/// </summary>
		/// <param name="Profile">Object that describes the profile and all of the parameters for it.</param>
		/// <param name="DataPerson">Packet of Hosp Records that are relating to Hispanic or NonHispanic people.</param>
		/// <param name="DataIn">Packet of Hosp Records that are being updated.</param>
		public virtual void DoRemote(ProdProfile Profile, Packet DataPerson, Packet DataIn) {}
	}
}
