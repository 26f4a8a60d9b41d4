/*
 * Maps Java class names in the com/torvaria/mfc package to managed types for the Android runtime.
 * RegisterPackages gives TypeManager the package prefix together with a converter. The converter
 * builds its string table on first use and resolves a class name through it.
 */
#nullable restore
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Java.Interop {
	/// <summary>
	/// Resolves Java class names under com/torvaria/mfc to managed types through a fixed table.
	/// </summary>
	internal class __TypeRegistrations {
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2057", Justification = "Type.GetType (string) is used with a constant value.")]
		static global::System.Type? Lookup (string[] mappings, string javaType)
		{
			// Returns null when the name has no entry in the table, so no type load is tried.
			var managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			if (managedType == null) return null;
			// Resolves the managed name by reflection. Type.GetType also yields null when the name
			// matches no loadable type.
			return global::System.Type.GetType (managedType);
		}

		static string[]? package_com_torvaria_mfc_mappings;

		static global::System.Type? lookup_com_torvaria_mfc_package (string klass)
		{
			// The table is built on the first lookup and reused afterwards.
			if (package_com_torvaria_mfc_mappings == null) {
				// Each entry is "javaName:managedName". For example, com/torvaria/mfc/IFSC$Stub maps
				// to Com.Torvaria.Mfc._IFSC/Stub.
				package_com_torvaria_mfc_mappings = new string[] {
					"com/torvaria/mfc/IFSC$Default:Com.Torvaria.Mfc._IFSC/Default",
					"com/torvaria/mfc/IFSC$Stub:Com.Torvaria.Mfc._IFSC/Stub",
					"com/torvaria/mfc/IFSC$_Parcel:Com.Torvaria.Mfc._IFSC/_Parcel",
					"com/torvaria/mfc/IFelica$Default:Com.Torvaria.Mfc._IFelica/Default",
					"com/torvaria/mfc/IFelica$Stub:Com.Torvaria.Mfc._IFelica/Stub",
					"com/torvaria/mfc/IFelica$_Parcel:Com.Torvaria.Mfc._IFelica/_Parcel",
				};
			}

			return Lookup (package_com_torvaria_mfc_mappings, klass);
		}

		public static void RegisterPackages ()
		{
			// The package array and the converter array line up by index, so entry 0 of each
			// belong together.
			TypeManager.RegisterPackages (
				new[] { "com/torvaria/mfc" },
				new[] {
					(Converter<string, global::System.Type?>) lookup_com_torvaria_mfc_package,
				}
			);
		}
	}
}
