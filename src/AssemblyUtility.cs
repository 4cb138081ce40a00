using System.Reflection;

namespace Library
{
	/// <summary>
	/// Helper for loading assemblies from files.
	/// </summary>
	public static class AssemblyUtility
	{
		/// <summary>
		/// Loads the assembly in a file.
		/// </summary>
		/// <param name="a_path">Path of the assembly file.</param>
		public static Assembly Get(string a_path)
		{
			return Assembly.LoadFrom(a_path);
		}
	}
}
