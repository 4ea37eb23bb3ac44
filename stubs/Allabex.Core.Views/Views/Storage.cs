// Заглушка платформы Allabex.Core.Views.Storage: ключи представлений.
using System;
using Allabex.Core.Identifiers;

namespace Allabex.Core.Views.Storage
{
	/// <summary>
	/// Ключ представления: объект, идентификатор модели, номер и тип (интерфейс) представления
	/// </summary>
	public class ViewStorageKey
	{
		public ViewStorageKey(EntityIdentifier entity, IOutcomeIdentifier outcomeId, Type viewType) : this(entity, outcomeId, 0, viewType) { }

		public ViewStorageKey(EntityIdentifier entity, IOutcomeIdentifier outcomeId, int index, Type viewType)
		{
			OutcomeID = outcomeId;
			ViewType = viewType;
		}

		public IOutcomeIdentifier OutcomeID { get; private set; }
		public Type ViewType { get; private set; }
	}

	/// <summary>
	/// Ключ представления, настройки которого хранятся в профиле
	/// </summary>
	public class ViewProfileSettingsKey : ViewStorageKey
	{
		public ViewProfileSettingsKey(EntityIdentifier entity, IOutcomeIdentifier outcomeId, Type viewType) : base(entity, outcomeId, viewType) { }
	}
}
