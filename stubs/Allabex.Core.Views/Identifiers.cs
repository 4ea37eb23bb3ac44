// Заглушка платформы Allabex.Core.Identifiers: идентификаторы сущностей, результатов и контекста представления.
using System;

namespace Allabex.Core.Identifiers
{
	public interface IOutcomeIdentifier { }
	public class EntityIdentifier { public EntityIdentifier(string id) { } }
	public class EmptyIdentifier : IOutcomeIdentifier { }
	public class ViewContextIdentifier { }
}
