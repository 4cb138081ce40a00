using System;
using System.IO;
using System.Reflection;

namespace Library
{
	/// <summary>
	/// Finds the assemblies that a loaded class needs in its own directory.
	/// </summary>
	public class AssemblyResolve
	{
		private string m_szDir;

		/// <param name="a_dir">Directory path (with trailing slash).</param>
		public AssemblyResolve(string a_dir)
		{
			m_szDir = a_dir;
		}

		/// <summary>
		/// Handler for AppDomain.AssemblyResolve: loads name.dll from the directory, or returns null when it is not there.
		/// </summary>
		public Assembly EventHandler(object sender, ResolveEventArgs args)
		{
			string szFilePath = m_szDir + new AssemblyName(args.Name).Name + ".dll";
			return File.Exists(szFilePath) ? AssemblyUtility.Get(szFilePath) : null;
		}
	}
}
