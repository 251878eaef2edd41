/*
 * Binds each public field of a type to a delegate of that type, finding methods by metadata token.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Office365Backup.Runtime
{
	internal class DelegateResolver
	{
		internal delegate void ObjectCallback(object o);

		internal static Module manifestModule;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static DelegateResolver()
		{
			DelegateResolver.manifestModule = typeof(DelegateResolver).Assembly.ManifestModule;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResolveDelegates(int typeToken)
		{
			// 0x2000000 is the TypeDef token prefix, so row 5 yields 0x2000005.
			Type type = DelegateResolver.manifestModule.ResolveType(0x2000000 + typeToken);
			FieldInfo[] f = type.GetFields();
			MethodInfo method;
			for (int i = 0; i < f.Length; i++)
			{
				FieldInfo fi = f[i];
				// Field token 0x4000007 plus 0x6000000 gives 0xA000007, a MemberRef token with the
				// field's row.
				method = (MethodInfo)DelegateResolver.manifestModule.ResolveMethod(fi.MetadataToken + 0x6000000);
				fi.SetValue(null, Delegate.CreateDelegate(type, method));
			}
		}
	}
}
