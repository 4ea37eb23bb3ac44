using System;

namespace Allabex.Meta.DomainControllers.Models
{
	public class DocumentEditSchemaModelExtender : Allabex.Core.EOD.Models.DocumentTransformer.TransformTemplate.IDocumentEditSchemaModelExtender { }
}
