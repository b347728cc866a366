// Stand-in for the engine: a shader found by name among the shader sources that loaded assemblies embed.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Finds the embedded .shader source whose first line declares this name; null when none does.
		/// </summary>
		public static Shader Find(string name)
		{
			string declaration = "Shader \"" + name + "\"";
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
					continue;
				foreach (string resource in assembly.GetManifestResourceNames())
				{
					if (!resource.EndsWith(".shader"))
						continue;
					using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
						if (reader.ReadLine() == declaration)
							return new Shader { name = name };
				}
			}
			return null;
		}
	}
}
