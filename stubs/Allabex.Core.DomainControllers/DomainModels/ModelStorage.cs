// Заглушка платформы Allabex.Core.DomainModels.Storage: хранилище моделей сессии.
using System.Collections.Generic;
using System.Linq;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Identifiers;
using Models = System.Collections.Concurrent.ConcurrentDictionary<Allabex.Core.DomainModels.Storage.ModelKey, object>;

namespace Allabex.Core.DomainModels.Storage
{
	public class ModelKey
	{
		public object AdditionalKeyPart { get; set; }
		public IOutcomeIdentifier OutcomeID { get; set; }
	}

	public static class ModelSeeker
	{
		private static Models Models
		{
			get
			{
				var session = ApplicationContext.Current.UserSession;
				return session["Models"] as Models ?? (Models)(session["Models"] = new Models());
			}
		}

		public static void Store(this SimpleModelBase model)
		{
			if (!Models.Values.Contains(model))
			{
				Models[new ModelKey { OutcomeID = model.OutcomeID, AdditionalKeyPart = new ViewContextIdentifier() }] = model;
			}
		}

		public static IEnumerable<ModelKey> FindModelKeys<T>()
		{
			return Models.Where(p => p.Value is T).Select(p => p.Key).ToList();
		}

		public static T FindModel<T>(ModelKey key)
		{
			return Models.TryGetValue(key, out var model) ? (T)model : default(T);
		}
	}
}
