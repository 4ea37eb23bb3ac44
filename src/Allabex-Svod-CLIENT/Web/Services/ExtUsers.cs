/*
 * Handles ВИП.Бюджет user commands whose values come from the HTTP request rather than from method
 * arguments. The command, login, password, note and contact fields are packed into
 * EbudgetUsersParams, a fresh EbudgetModel is resolved, and whatever ProcessUsersCommand returns
 * is passed back, or a failure message.
 */
using Allabex.Svod.DomainModels;
using Allabex.Svod.DomainModels.EOD.EBudget;
using Allabex.Svod.DomainObjects.ModelIdentifiers.EOD.EBudget;
using Allabex.Svod.Utils.Structures.EOD.EBudget;
using Allabex.Core.Collections;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Web.Services;
using System;
using System.Reflection;
using System.Web.Services;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Сервис для работы с пользователями ВИП.Бюджет
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Users2 : Handler
    {
        /// <summary>
        /// Left empty so Run needs no bound arguments; each value is read from Context.Request by
        /// name.
        /// </summary>
        protected override void RetreiveParameters(object[] args, ParameterInfo[] pi)
        {
        }

        public object Run()
        {
            try
            {
                // A missing key gives null through ?., and present values are trimmed; the contact
                // fields below are taken exactly as sent, without trimming.
                var ac = Context.Request["ac"]?.Trim();
                var u = Context.Request["u"]?.Trim();
                var p = Context.Request["p"]?.Trim();
                var note = Context.Request["note"]?.Trim();

                var fio = Context.Request["user_name"];
                var post = Context.Request["user_post"];
                var email = Context.Request["user_email"];
                var phone = Context.Request["user_phone"];

                var ebudgetUserParams = new EbudgetUsersParams
                {
                    Cmd = ac,
                    Login = u,
                    Password = p,
                    Note = note,
                    Fio = fio,
                    Post = post,
                    Email = email,
                    Phone = phone,
                };

                // A new Guid on each call gives every request its own model identifier.
                var model = SimpleModelProvider.ResolveModel<EbudgetModel>(
                    null,
                    nameof(EbudgetModel.ID_EBUDGET_MODEL),
                    new EbudgetIdentifier { Guid = System.Guid.NewGuid() });

                return model.ProcessUsersCommand(ebudgetUserParams);
            }
            catch (Exception e)
            {
                // Any exception becomes a "could not create user" text, with the error message on
                // its own line.
                return $"Не удалось создать пользователя.{Environment.NewLine}Ошибка: {e.Message}{Environment.NewLine}";
            }
        }
    }
}
