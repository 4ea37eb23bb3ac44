using System;
using Allabex.Core.Data;

namespace Allabex.Meta.DomainControllers.Tasks
{
    public static class UsersTasks { public static void UsersList(string dictionaryName, string mode, DataSource dataSource) { } }
}
