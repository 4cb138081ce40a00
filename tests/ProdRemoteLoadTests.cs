/*
 * Tests the plug-in loader by compiling small plug-in assemblies with Roslyn into a fresh
 * temporary directory, then calling ProdRemoteLoad.Invoke on them. The tests check that a good
 * plug-in receives its arguments, that each kind of bad plug-in yields the expected message, and
 * that AssemblyResolve finds dependencies in that directory.
 */
using System;
using System.IO;
using System.Linq;
using Library;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Xunit;

public class ProdRemoteLoadTests
{
	/// <summary>
	/// Compiled plug-ins reference the platform assemblies plus the Library assembly; Distinct
	/// keeps Library from being listed twice if it is already among them.
	/// </summary>
	private static MetadataReference[] s_refs = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator)
		.Append(typeof(ProdRemote).Assembly.Location).Distinct().Select(p => MetadataReference.CreateFromFile(p)).ToArray();
	/// <summary>
	/// The trailing slash matters because AssemblyResolve and the expected messages join the
	/// directory and file name directly.
	/// </summary>
	private string m_szDir = Directory.CreateTempSubdirectory().FullName + "/";

	/// <summary>
	/// Compiles a_code into the file a_name in the test directory.
	/// </summary>
	private void Compile(string a_name, string a_code)
	{
		// The assembly name is the file name without its extension, so "Dep.dll" gives assembly
		// "Dep", which the resolver test relies on.
		var comp = CSharpCompilation.Create(Path.GetFileNameWithoutExtension(a_name), new[] { CSharpSyntaxTree.ParseText("using System; using Library; " + a_code) },
			s_refs, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
		Assert.True(comp.Emit(m_szDir + a_name).Success);
	}

	private string Fail(string a_name)
	{
		// Assert.Throws needs exactly Exception, not a subclass, and the null arguments are never
		// used by these failing plug-ins.
		return Assert.Throws<Exception>(() => ProdRemoteLoad.Invoke(m_szDir, a_name, null, null, null)).Message;
	}

	[Fact]
	public void InvokeRunsPlugin()
	{
		// The plug-in stores its inputs in AppDomain data so the test can read them back after the
		// call.
		Compile("Good.DLL", "namespace Good { public class Good : ProdRemote { public override void DoRemote(ProdProfile p, Packet a, Packet b) { AppDomain.CurrentDomain.SetData(\"Good\", new object[] { RPath, p, a, b }); } } }");
		ProdProfile profile = new ProdProfile();
		Packet person = new Packet(), data = new Packet();
		ProdRemoteLoad.Invoke(m_szDir, "Good", profile, person, data);
		Assert.Equal(new object[] { m_szDir, profile, person, data }, (object[])AppDomain.CurrentDomain.GetData("Good"));
	}

	[Fact]
	public void InvokeReportsBadPlugins()
	{
		Compile("NoClass.DLL", "namespace NoClass { public class Other : ProdRemote {} }");
		Compile("Indirect.DLL", "namespace Indirect { public class Mid : ProdRemote {} public class Indirect : Mid {} }");
		Compile("Ctor.DLL", "namespace Ctor { public class Ctor : ProdRemote { public Ctor() { throw new Exception(\"ctor\"); } } }");
		Compile("Err.DLL", "namespace Err { public class Err : ProdRemote { public Err() { Comment = \"Test\"; VNum = \"2\"; } public override void DoRemote(ProdProfile p, Packet a, Packet b) { throw new Exception(\"run\"); } } }");
		Assert.StartsWith("ProdRemoteLoad.Invoke - Cannot load file \"" + m_szDir + "Missing.DLL\"", Fail("Missing"));
		Assert.StartsWith("ProdRemoteLoad.Invoke - Cannot find class \"NoClass\"", Fail("NoClass"));
		// A class that derives from ProdRemote only through another class is expected to be
		// rejected.
		Assert.Equal("ProdRemoteLoad.Invoke - Class \"Indirect\" was not derived from Library.ProdRemote", Fail("Indirect"));
		Assert.Equal("ProdRemoteLoad.Invoke - Cannot make class \"Ctor\" {ctor}", Fail("Ctor"));
		Assert.Equal("ProdRemoteLoad.Invoke - Error in class \"Err\" (Test Version 2) - {run}", Fail("Err"));
	}

	[Fact]
	public void AssemblyResolveFindsDependencyInDirectory()
	{
		Compile("Dep.dll", "namespace Dep { public class Dep {} }");
		AssemblyResolve resolve = new AssemblyResolve(m_szDir);
		// The version part is dropped, so the resolver looks for m_szDir + "Dep.dll".
		Assert.Equal("Dep", resolve.EventHandler(null, new ResolveEventArgs("Dep, Version=1.0.0.0")).GetName().Name);
		Assert.Null(resolve.EventHandler(null, new ResolveEventArgs("Absent, Version=1.0.0.0")));
	}
}
