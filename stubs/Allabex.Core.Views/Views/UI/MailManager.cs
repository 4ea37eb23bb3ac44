using System;

namespace Allabex.Core.Views.UI.MailManager { public interface IMailGroupView { } }
