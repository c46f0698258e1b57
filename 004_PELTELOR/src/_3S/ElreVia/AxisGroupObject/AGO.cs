/*
 * Looks up a kinematics configuration's parameter value by Id and its axis mapping by index, and
 * each lookup returns null when the configuration is null or nothing matches.
 */
using System;

using _3S.ElreVia;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	/// <summary>
	/// Various (static) helpers for <c>IKinematicsConfig</c> administration 
	/// </summary>
	internal static class AGO
	{
		public static IParameterValue FindParam(IKinematicsConfig kin, uint Id)
		{
			if(kin != null)
				return Fun.Find<IParameterValue>(delegate(IParameterValue pv) { return pv.Id == Id; }, kin.ParameterValues);
			return null;
		} // FindParam

		public static string FindMapping(IKinematicsConfig kin, uint Id)
		{
			// Id is unsigned, so only the upper bound needs checking; with three mappings, Id 2
			// returns the last entry and Id 3 returns null.
			return (kin == null || Id >= kin.AxisMapping.Count) ? null : kin.AxisMapping[(int)Id];
		} // FindMapping
	} // AGO
}
