/*
 * Looks up a named signature in the precompile context of a library, matched by library name and
 * vendor, and then resolves that signature's object GUID through a chain of compile contexts.
 * FindLibPreCompileContext feeds FindSignature, which relies on GetSignature. InstancePaths builds
 * on FindSignature and yields an empty sequence when any step finds nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.DeviceEditorSoftMotion 
{
	public static class LME
	{
		static public IEnumerable<string> InstancePaths( ICompileContext17 comCon, string name, string libName, string libVendor )
		{
			// A missing library or signature gives an empty sequence rather than null.
			var sig = FindSignature( comCon, name, libName, libVendor );
			if ( sig == null )
				return Enumerable.Empty<string>();

			return from p in comCon.InstancePaths( sig, true )
					select p.InstancePath;
		}

		//iterate over comcon based hierarchie
		static public ISignature GetSignature( ICompileContext17 comcon, Guid guid  )
		{
			// Walks from the given context up through its parents, and the first context that
			// knows the GUID wins. A nearer context therefore shadows its parents, and null comes
			// back only after the root has been checked.
			for ( var curComCon = comcon ; curComCon != null ; curComCon = curComCon.ParentContext ) {
				var sig = curComCon.GetSignature( guid );
				if ( sig != null ) {
					return sig;
				}
			}
			return null;
		}

		static public ISignature FindSignature( ICompileContext17 cc, string name, string libName, string libVendor )
		{
			ISignature foundSig = null;
			var libCompContext = FindLibPreCompileContext( libName, libVendor );
			if ( libCompContext != null ) {
				var libAxCountSig = libCompContext.GetSignature( name );
				if ( libAxCountSig != null ) {
					// The library context only supplies the GUID. The signature returned is the
					// one resolved through the caller's own context chain.
					foundSig = GetSignature( cc, libAxCountSig.ObjectGuid );
				}
			}
			return foundSig;
		}

		static public IPreCompileContext FindLibPreCompileContext( string libName, string libVendor )
		{
			// Compares name and vendor case-insensitively and ignores the parsed version. Paths
			// that fail to parse are skipped, and the result is null when nothing matches.
			return APEnvironment.LanguageModelMgr.LibraryContexts.FirstOrDefault( lib => {
																							string name;
																							string vendor;
																							string version;
																							return APEnvironment.LibraryLoader.ParseDisplayName( lib.LibraryPath, out name, out version, out vendor ) 
																									&& name.Equals( libName, StringComparison.InvariantCultureIgnoreCase )
																									&& vendor.Equals( libVendor, StringComparison.InvariantCultureIgnoreCase );
			} );
		}
	}
}
