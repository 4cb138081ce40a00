using System;
using System.Reflection;

namespace Library
{
	/// <summary>
	/// Class used to dynamically load ProdRemote type classes. Call ProdRemoteLoad.Invoke to activate the file.
	/// </summary>
	public class ProdRemoteLoad
	{
		/// <summary>
		/// Method to load a derived ProdRemote class. Maps the file name to the class name.
		/// The class file will get things like an assembly from the system, run the method, then return.
		/// </summary>
		/// <param name="a_dir">Directory path (with trailing slash).</param>
		/// <param name="a_name">Name of file (without extention). It should have the same name as the class.</param>
		/// <param name="Profile">Object that describes the profile and all of the parameters for it.</param>
		/// <param name="DataPerson">Packet of Hosp Records that are relating to Hispanic or NonHispanic people.</param>
		/// <param name="DataIn">Packet of Hosp Records that are being updated.</param>
		public static void Invoke(string a_dir, string a_name, ProdProfile Profile, Packet DataPerson, Packet DataIn)
		{
			// An empty result means success; any non-empty text becomes the thrown exception at
			// the end.
			string result = string.Empty;

			string szFilePath = a_dir + a_name + ".DLL";
			// The class is looked up as name.name, so the plug-in namespace and class must both
			// match the file name.
			string szClassPath = a_name + "." + a_name;

			AssemblyResolve AR = new AssemblyResolve(a_dir);
			// Lets the loaded library find its own dependencies in a_dir; it is unhooked after the
			// try so the handler does not outlive this call.
			AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(AR.EventHandler);

			try
			{
				Assembly asm = AssemblyUtility.Get(szFilePath);
				Type objType = asm.GetType(szClassPath);

				if (objType == null)
					result = "Cannot find class \"" + a_name + "\" in file \"" + szFilePath + "\"";
				else
				{
					// Only direct subclasses pass; a class deriving through an intermediate type
					// is rejected.
					if (objType.BaseType.FullName == "Library.ProdRemote")
					{
						//Get some of the metadata from the class
						FieldInfo fldVNum = objType.GetField("VNum");
						FieldInfo fldComment = objType.GetField("Comment");
						FieldInfo fldRPath = objType.GetField("RPath");
						MethodInfo methRemote = objType.GetMethod("DoRemote");

						//Call the class
						try
						{
							object objCode = Activator.CreateInstance(objType);
							// RPath is set before DoRemote runs so the plug-in can locate files
							// beside itself.
							fldRPath.SetValue(objCode, a_dir);

							try
							{								
								object[] parameters = new object[] { Profile, DataPerson, DataIn };
								methRemote.Invoke(objCode, parameters);
							}
							catch (Exception E)
							{
								// Invoke wraps plug-in errors, so the base exception is reported;
								// Comment and VNum come from the instance.
								result = "Error in class \"" + a_name + "\" (" + fldComment.GetValue(objCode).ToString() + " Version " + fldVNum.GetValue(objCode).ToString() +") - {" + E.GetBaseException().Message + "}";
							}
						}
						catch (Exception E)
						{
							result = "Cannot make class \"" + a_name + "\" {" + E.GetBaseException().Message + "}";
						}
					}
					else
						result = "Class \"" + a_name + "\" was not derived from Library.ProdRemote";
				}
			}
			catch (Exception E)
			{
				// Errors raised while building the message inside also land here.
				result = "Cannot load file \"" + szFilePath + "\" {" + E.Message + "}";
			}

			AppDomain.CurrentDomain.AssemblyResolve -= new System.ResolveEventHandler(AR.EventHandler);

			if (result.Length > 0)
			{
				throw new Exception("ProdRemoteLoad.Invoke - " + result);
			}
		}
	}
}
