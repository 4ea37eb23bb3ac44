/*
 * Resolves a named entity to its stored list query and runs that query to fill an entity list
 * model.
 */
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Dictionary.SystemDictions;

namespace Allabex.Svod.DomainModels.Dictionary
{
	/// <summary>
	/// Справочник-сущность: запрос его списка (таблица entities)
	/// </summary>
	public class SvodEntity
	{
		public string Query { get; set; }
	}

	public static class SvodEntityManagerModel
	{
		public static SvodEntity GetEntity(Allabex.Core.Tasks.TaskState state, DataSource dataSource, string entityName)
		{
			// Query is null when no entities row has that name, since Scalar turns a missing row
			// into null.
			return new SvodEntity { Query = (string)DbHelper.Scalar(dataSource, "select query from entities where name = @p0", entityName) };
		}
	}

	public class EntityListModel : SimpleModelBase
	{
		public override void GetData()
		{
			// The identifier must be a BaseDictionaryIdentifier. Its entity's query text is
			// executed verbatim, without parameters.
			Data = DbHelper.Query(DataSource, ((BaseDictionaryIdentifier)OutcomeID).Entity.Query);
		}
	}
}
