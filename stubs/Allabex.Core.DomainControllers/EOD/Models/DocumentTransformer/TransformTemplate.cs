// Заглушка платформы Allabex.Core.EOD.Models.DocumentTransformer.TransformTemplate: интерфейс расширителя модели схемы редактирования документа.
using System;

namespace Allabex.Core.EOD.Models.DocumentTransformer.TransformTemplate
{
	public interface IDocumentEditSchemaModelExtender { }
}
