// Заглушка платформы Allabex.Core.Web.Ajax.Attributes: атрибут Ajax-метода страницы.
using System;

namespace Allabex.Core.Web.Ajax.Attributes
{
	[AttributeUsage(AttributeTargets.Method)]
	public class AjaxMethodAttribute : Attribute { public bool RequireSaveData { get; set; } }
}
