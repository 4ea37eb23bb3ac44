/*
 * Handles ВИП.Бюджет user commands passed as method arguments. The command, login, password and
 * note go into EbudgetUsersParams, which a newly resolved EbudgetModel then processes.
 */
using Allabex.Svod.DomainModels;
using Allabex.Svod.DomainModels.EOD.EBudget;
using Allabex.Svod.DomainObjects.ModelIdentifiers.EOD.EBudget;
using Allabex.Svod.Utils.Structures.EOD.EBudget;
using Allabex.Core.Collections;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Web.Services;
using System;
using System.Web;
using System.Web.Services;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Сервис для работы с пользователями ВИП.Бюджет
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Users: Handler
    {
        public object Run(string ac, string u, string p, string note)
        {
            try
            {
                // Values are passed on as received, without trimming and without any contact
                // fields.
                var ebudgetUserParams = new EbudgetUsersParams
                {
                    Cmd = ac,
                    Login = u,
                    Password = p,
                    Note = note
                };

                // A new Guid on each call gives every request its own model identifier.
                var model = SimpleModelProvider.ResolveModel<EbudgetModel>(
                    null,
                    nameof(EbudgetModel.ID_EBUDGET_MODEL),
                    new EbudgetIdentifier { Guid = System.Guid.NewGuid() });

                return model.ProcessUsersCommand(ebudgetUserParams);
            }
            catch(Exception e)
            {
                // On failure, only the exception message is returned.
                return e.Message;
            }
        }
    }
}
