// Заглушка платформы Allabex.Core.ResourceProvider: значки из ресурсов сборок.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Allabex.Core.ResourceProvider
{
	/// <summary>
	/// Значок: имя ресурса изображения
	/// </summary>
	public class Icon
	{
		public string ImageName { get; set; }
	}

	public static class ResourceProvider
	{
		private static readonly List<Assembly> m_assemblies = new List<Assembly>();

		public static void AddResourceAssembly(Assembly[] assemblies)
		{
			m_assemblies.AddRange(assemblies.Except(m_assemblies));
		}

		public static Icon LoadIconFromImage(string imageName)
		{
			return new Icon { ImageName = imageName };
		}
	}
}
