using System;
using Allabex.Core.Data;

namespace Allabex.Svod.DomainModels.Dictionary
{
    public class __Entity { }
    public static class SvodEntityManagerModel { public static __Entity GetEntity(Allabex.Core.Tasks.TaskState state, DataSource dataSource, string entityName) { return null; } }
}
