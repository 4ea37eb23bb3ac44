using System;

namespace Allabex.Core.DomainObjects.OutcomeIdentifiers.EOD
{
    public static class EODDocumentResolver { public static void SetEODDocumentType(Type documentType) { } }
}
