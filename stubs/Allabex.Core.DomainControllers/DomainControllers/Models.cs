// Заглушка платформы Allabex.Meta.DomainControllers.Models: расширитель модели схемы редактирования документа (регистрируется в Unity).
using System;

namespace Allabex.Meta.DomainControllers.Models
{
	public class DocumentEditSchemaModelExtender : Allabex.Core.EOD.Models.DocumentTransformer.TransformTemplate.IDocumentEditSchemaModelExtender { }
}
