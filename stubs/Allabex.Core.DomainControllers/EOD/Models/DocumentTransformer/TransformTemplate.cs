using System;

namespace Allabex.Core.EOD.Models.DocumentTransformer.TransformTemplate
{
	public interface IDocumentEditSchemaModelExtender { }
}
