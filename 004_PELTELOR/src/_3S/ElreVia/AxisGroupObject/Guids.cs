using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.AxisGroupObject
{
	/// <summary>
	/// Provide helper methods for <c>Guid</c>-instances.
	/// </summary>
	internal static class Guids
	{
		/// <summary>
		/// Provide component wise xor.
		/// 
		/// E.g. <c>Xor(gdA, gdB) = ?</c>, <c>Xor(gdA, ?) = gdB</c>, 
		/// <c>Xor(?, gdB) = gdA</c>.
		/// </summary>
		/// <param name="gdA"></param>
		/// <param name="gdB"></param>
		/// <returns></returns>
		public static Guid Xor(Guid gdA, Guid gdB)
		{
			// Xor with the same value again returns the original, so Xor(Xor(a, b), b) == a.
			byte[] gdaa = gdA.ToByteArray();
			byte[] gda1 = gdB.ToByteArray();
			byte[] gda = new byte[16];
			for(int i = 0; i != 16; ++i) 
				gda[i] = (byte)(gdaa[i] ^ gda1[i]);
			return new Guid(gda);
		} // Xor

		/// <summary>
		/// Increase a guid as If it is a 128bit number.
		/// 
		/// E.g. <c>Increase({000000ff-ffff-ffff-ffff-ffffffffffff}) 
		/// == {...000100}</c>.
		/// </summary>
		/// <param name="gd"></param>
		/// <returns></returns>
		public static Guid Increase(Guid gd)
		{
			byte[] gdaa = gd.ToByteArray();
			bool bCarry = true; 
			// ToByteArray puts the first GUID fields little-endian, so byte 0 is the lowest byte
			// of the first field, and the carry moves from there upward. When the carry runs past
			// all 16 bytes, all-ff wraps around to all zeros.
			for(int i = 0; bCarry && i < 16; ++i)
			{
				bCarry = (gdaa[i] == 0xff);
				gdaa[i]++;
			}
			return new Guid(gdaa);
		} // Increase

		/// <summary>
		/// Compute <c>TypeGuidAttribute</c> for a given type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public static Guid FromType<T>()
		{
			return TypeGuidAttribute.FromType(typeof(T)).Guid;
		} // FromType
	} // Guids
}
