// Заглушка платформы Allabex.Core.Views.UI.MailManager: интерфейс представления группы почтового менеджера.
using System;

namespace Allabex.Core.Views.UI.MailManager { public interface IMailGroupView { } }
