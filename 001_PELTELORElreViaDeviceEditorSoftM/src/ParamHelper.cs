using System;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
	static class ParamHelper
	{
		struct SercosParam
		{
			public uint SI;
			public uint IDN;
			public uint SE;
			public bool isParameter;
			public ushort paramSet;
		} 

		// this function checks the pattern and converts the string value to uint
		// 3 possible patterns:
		// XXX.Y.ZZ				->  IDNO.SIZEO.SERVICE
		// P.XXX.YYYY			->  PARAM.SET.IDNO
		// P.XXX.YYYY.Y.ZZ		->  PARAM.SET.IDNO.SIZEO.SERVICE
		public static bool ParseSercosIDN( string stValue, out uint uiValue )
		{
			// Both '-' and '.' split fields, so "P-0-1234" and "P.0.1234" parse alike. Any field
			// count other than 3 or 5 gives false.
			char[] separatorArray = { '-', '.' };
			string[] stValues = stValue.Trim().Split( separatorArray );
			SercosParam? param = null;

			// A missing or malformed field makes the result null; the empty catch also turns any
			// exception into a plain false.
			try
			{
				if( stValues.Length == 5 )
				{
					param = ParseSercosIDN5( stValues );
				}
				else if( stValues.Length == 3 )
				{
					param = ParseSercosIDN3( stValues );
				}
			}
			catch
			{

			}

			if( param.HasValue )
			{
				SercosParam p = param.Value;
				// Bit layout: SI in bits 24-31, SE in 16-23, paramSet in 12-14, IDN in 0-11. For
				// example "P.1.100" gives (1<<12)|100|0x8000 = 0x9064. Larger values are masked
				// and never rejected.
				uiValue = ( ( p.paramSet & 0x0007u ) << 12 ) | ( p.IDN & 0x0FFF ) | ( ( p.SI & 0x00FF ) << 24 ) | ( ( p.SE & 0x00FF ) << 16 );
				// Bit 15 marks a "P" parameter. An "S" prefix or the three-number form leaves it
				// clear.
				uiValue |= (uint)( p.isParameter ? 0x8000 : 0 );
				return true;
			}
			// The out value is zero on every failure path, so callers must check the return value.
			uiValue = 0;
			return false;
		}

		static SercosParam? ParseSercosIDN3( string[] stValues )
		{
			bool ok = true;
			SercosParam sercosParam = new SercosParam();

			// The prefix check ignores case. A first field of "P" or "S" selects the P.XXX.YYYY
			// form; anything else is read as XXX.Y.ZZ.
			if( stValues[0].ToUpperInvariant() == "P" || stValues[0].ToUpperInvariant() == "S" )
			{
				sercosParam.isParameter = stValues[0].ToUpperInvariant() == "P" ? true : false;
				ok &= ushort.TryParse( stValues[1], out sercosParam.paramSet );
				ok &= uint.TryParse( stValues[2], out sercosParam.IDN );
			}
			else
			{
				ok &= uint.TryParse( stValues[0], out sercosParam.IDN );
				// An "x" in the SIZEO position leaves SI at 0 instead of failing to parse.
				if( stValues[1].ToLowerInvariant() != "x" )
					ok &= uint.TryParse( stValues[1], out sercosParam.SI );
				ok &= uint.TryParse( stValues[2], out sercosParam.SE );
			}

			return ok ? sercosParam : (SercosParam?)null;
		}

		static SercosParam? ParseSercosIDN5( string[] stValues )
		{
			bool bOk = true;
			SercosParam sercosParam = new SercosParam();
			// The five-field form requires a P or S prefix; any other prefix fails, but the
			// remaining fields are still parsed.
			if( stValues[0].ToUpperInvariant() == "P" || stValues[0].ToUpperInvariant() == "S" )
			{
				sercosParam.isParameter = stValues[0].ToUpperInvariant() == "P" ? true : false;
			}
			else
				bOk = false;
			bOk &= ushort.TryParse( stValues[1], out sercosParam.paramSet );
			bOk &= uint.TryParse( stValues[2], out sercosParam.IDN );
			if( stValues[3].ToLowerInvariant() != "x" )
				bOk &= uint.TryParse( stValues[3], out sercosParam.SI );
			bOk &= uint.TryParse( stValues[4], out sercosParam.SE );
			return bOk ? sercosParam : (SercosParam?)null;
		}

		/// <summary>
		/// Modifies the IParameter with index as parameterId. If the parameter dont exist, it will be created
		/// with the given name, online and offline access rights, ChannelType.Default and the given type name
		/// </summary>
		public static bool SetConfigParameter( IConnectorEditorFrame editor , IIoModuleEditorHelper editorhelper, int nConnectorId, long lParamNumber, string sValue, string sName, AccessRight arOnline, AccessRight arOffline, string sType )
		{
			// The first lookup is read-only, so write access is taken only when the value must be
			// added or changed. If no connector is found here, the method returns false.
			IConnector readConn = GetConnector( editor , editorhelper , nConnectorId, false );
			if( readConn == null )
				return false;
			IParameter p = readConn.HostParameterSet.GetParameter( lParamNumber );
			IConnector conn = null;
			if( p == null )
			{
				conn = GetConnector( editor , editorhelper , nConnectorId , true );
				if( conn == null )
					return false;
				p = conn.HostParameterSet.AddParameter( lParamNumber , sName , arOnline , arOffline , ChannelType.Default , sType );
				if( p == null )
					return false;
			}
			// When the stored value already equals sValue, nothing is written and the method
			// returns true without saving.
			if( !p.Value.Equals( sValue ) )
			{
				if( conn == null )
					conn = GetConnector( editor , editorhelper , nConnectorId , true );
				if( conn == null )
					return false;

				// The parameter is fetched again through the writable connector, because the
				// instance read earlier may come from read-only access.
				p = conn.HostParameterSet.GetParameter( lParamNumber );
				if( p != null )
					p.Value = sValue;
				else
					return false;
			}

			// Only the helper path saves, and only after write access was taken. With an editor,
			// saving is left to that editor.
			if( editor == null && conn != null )
				editorhelper.Save( true , null );

			return true;
		}

		/// <summary>
		/// Gets the according Connector. The connector is obtained by the editor or by the editorhelper
		/// if the editor is null
		/// </summary>
		public static  IConnector GetConnector( IConnectorEditorFrame editor , IIoModuleEditorHelper editorhelper, int nConnectorId, bool writeAccess )
		{ 
			// Any exception from either source is swallowed and reported as null. The editor takes
			// precedence over the helper.
			try
			{
				if( editor != null )
					return editor.GetConnector( nConnectorId , writeAccess ); 
				if( editorhelper != null )
				return editorhelper.GetConnector( writeAccess ); 
				return null;
			}
			catch
			{
				return null;
			}
		}
	}
}
