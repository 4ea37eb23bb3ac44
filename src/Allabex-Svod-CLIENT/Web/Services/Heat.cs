/*
 * Receives data from HEAT by running a named procedure with the given parameters on behalf of a
 * ВИП.Свод user. The caller is checked against the user registry first, and only a registered user
 * reaches HeatModel.ExecuteProcedure. Every outcome is returned as a string.
 */
using System;
using System.Web;
using System.Web.Services;

using Allabex.Core;
using Allabex.Core.Collections;
using Allabex.Core.Data;
using Allabex.Core.Serialization;
using Allabex.Core.Web.Services;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Utils;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Прием данных из системы HEAT
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Heat : Handler
    {
        /// <summary>
        /// An empty session id is returned here; Run chooses a per-user session instead.
        /// </summary>
        public override string SessionID
        {
            get
            {
                return string.Empty;
            }
        }

        /// <param name="user">Логин для ВИП.Свод</param>
        /// <param name="password">Пароль для ВИП.Свод</param>
        /// <param name="procedureName">Наименование процедуры (метода)</param>
        /// <param name="parameters">Параметры процедуры</param>
        public string Run(string user, string password, string procedureName, string parameters)
        {
            // Each login gets its own session id; for example, user "svc" uses "HEAT_HANDLER_svc".
            WebApplication.Current.UserSessionID = string.Format("HEAT_HANDLER_{0}", user);
            InitConnectionSettings(user, password);
            // The licensing mode is set on a clone, not on MainDataSource itself.
            var hds = (DataSource)ApplicationContext.Current.MainDataSource.Clone();
            hds.LicensingMode = LicensingMode.UserAudit;
            try
            {
                // A user link of zero or less means the login is unknown, and an exception during
                // the check is reported as bad credentials.
                if (LoadDataModel2.GetUserLink(null, hds) <= 0) return "Пользователь не зарегистрирован в комплексе";
            }
            catch (Exception)
            {
                return "Не удалось распознать указанную комбинацию имени пользователя и пароля";
            }

            try
            {
                return HeatModel.ExecuteProcedure(data: hds, procedureName: procedureName, parameters: parameters);
            }
            catch (Exception ex)
            {
                // Procedure errors are returned with their message instead of being thrown.
                return string.Format("Ошибка приема данных: {0}", ex.Message);
            }
        }
    }
}
