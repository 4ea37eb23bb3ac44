// Заглушка платформы Allabex.Core.DomainModels.Abstract: простые модели и их создание.
using System;
using System.Data;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Identifiers;

namespace Allabex.Core.DomainModels.Abstract
{
	/// <summary>
	/// Простая модель: источник данных, идентификатор модели и объекта, данные (GetData заполняет Data)
	/// </summary>
	public abstract class SimpleModelBase
	{
		public DataSource DataSource { get; set; }
		public string ModelId { get; set; }
		public IOutcomeIdentifier OutcomeID { get; set; }
		public DataSet Data { get; protected set; }

		public virtual void GetData()
		{
		}
	}

	public static class SimpleModelProvider
	{
		public static T ResolveModel<T>() where T : SimpleModelBase
		{
			return ResolveModel<T>(null, null, null);
		}

		public static T ResolveModel<T>(DataSource dataSource) where T : SimpleModelBase
		{
			return ResolveModel<T>(dataSource, null, null);
		}

		public static T ResolveModel<T>(DataSource dataSource, IOutcomeIdentifier outcomeId) where T : SimpleModelBase
		{
			return ResolveModel<T>(dataSource, null, outcomeId);
		}

		/// <summary>
		/// Создает модель; источник null - основная БД
		/// </summary>
		public static T ResolveModel<T>(DataSource dataSource, string modelId, IOutcomeIdentifier outcomeId) where T : SimpleModelBase
		{
			return (T)ResolveModel(typeof(T), dataSource, modelId, outcomeId);
		}

		public static SimpleModelBase ResolveModel(Type modelType, DataSource dataSource, string modelId, IOutcomeIdentifier outcomeId)
		{
			var model = (SimpleModelBase)Activator.CreateInstance(modelType);
			model.DataSource = dataSource ?? ApplicationContext.Current.MainDataSource;
			model.ModelId = modelId;
			model.OutcomeID = outcomeId;
			return model;
		}
	}
}
