// Заглушка платформы Allabex.Core.Tasks: реестр задач по имени (статические методы с атрибутом Task) и состояние задачи.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Allabex.Core.Tasks
{
	/// <summary>
	/// Помечает статический метод как задачу с именем; метод возвращает TaskState
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class TaskAttribute : Attribute
	{
		public TaskAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class Task
	{
		private readonly MethodInfo m_method;

		public Task(MethodInfo method)
		{
			m_method = method;
		}

		public object Execute(params object[] args)
		{
			try
			{
				return m_method.Invoke(null, args);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}
	}

	public class TaskCollection
	{
		private readonly Dictionary<string, Task> m_tasks = new Dictionary<string, Task>();

		public Task this[string name]
		{
			get
			{
				Task task;
				if (!m_tasks.TryGetValue(name, out task))
				{
					throw new KeyNotFoundException(string.Format("Задача {0} не зарегистрирована", name));
				}
				return task;
			}
		}

		public IEnumerable<string> Names
		{
			get { return m_tasks.Keys; }
		}

		/// <summary>
		/// Регистрирует задачи сборок
		/// </summary>
		public void Register(IEnumerable<Assembly> assemblies)
		{
			var methods = assemblies.Distinct().SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static));
			foreach (var method in methods)
			{
				var attribute = (TaskAttribute)Attribute.GetCustomAttribute(method, typeof(TaskAttribute));
				if (attribute != null)
				{
					m_tasks[attribute.Name] = new Task(method);
				}
			}
		}
	}

	public static class TaskProvider
	{
		private static readonly TaskCollection m_tasks = new TaskCollection();

		public static TaskCollection Tasks
		{
			get { return m_tasks; }
		}
	}

	/// <summary>
	/// Состояние (ход и итог) задачи
	/// </summary>
	public class TaskState
	{
		public string ResultText { get; set; }
	}
}
