/*
 * Maps a file title to an integer ID. It strips the path and extension, then reads the public
 * field of that name from the given type. For example, "img/logo.png" reads field logo, and a
 * title with no matching field gives 0.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;

namespace Fenmerio.Droid.Utils
{
	internal static class ResourceManagerEx
	{
		internal static int IdFromTitle (string title, Type type)
		{
			var name = Path.GetFileNameWithoutExtension (title);
			return GetId (type, name);
		}

		static int GetId (Type type, string propertyName)
		{
			FieldInfo[] props = type.GetFields ();
			FieldInfo prop = props.FirstOrDefault (p => p.Name == propertyName);
			if (prop != null) {
				return (int)prop.GetValue (type);
			}

			return 0;
		}
	}
}
