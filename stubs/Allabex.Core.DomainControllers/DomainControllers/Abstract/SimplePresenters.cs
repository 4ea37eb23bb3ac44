// Заглушка платформы Allabex.Core.DomainControllers.Abstract.SimplePresenters: презентеры открывают представления с данными модели.
using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Identifiers;
using Allabex.Core.Views.Abstract.Frame;
using Allabex.Core.Views.Abstract.ViewContext;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Ajax.UnderwayMessaging;

namespace Allabex.Core.DomainControllers.Abstract.SimplePresenters
{
	/// <summary>
	/// Презентер: создает модель своего типа, BeginOpen загружает ее данные и открывает представление
	/// (сообщение OpenView с именем представления, заголовком и таблицами данных)
	/// </summary>
	public abstract class PresenterBase
	{
		public DataSource DataSource { get; set; }
		public string ModelId { get; set; }
		public IOutcomeIdentifier OutcomeID { get; set; }
		public FrameType FrameType { get; set; }

		/// <summary>
		/// Тип модели; null - презентер без модели
		/// </summary>
		protected virtual Type ModelType
		{
			get { return null; }
		}

		/// <summary>
		/// Имя представления: имя презентера с View вместо Presenter
		/// </summary>
		public virtual string ViewName
		{
			get { return GetType().Name.Replace("Presenter", string.Empty) + "View"; }
		}

		private SimpleModelBase m_model;

		public SimpleModelBase Model
		{
			get { return m_model ?? (m_model = ModelType == null ? null : SimpleModelProvider.ResolveModel(ModelType, DataSource, ModelId, OutcomeID)); }
		}

		public void BeginOpen(ViewContextOverride viewContextOverride = null)
		{
			DataSet data = null;
			if (Model != null)
			{
				Model.GetData();
				data = Model.Data;
			}
			var title = viewContextOverride != null && viewContextOverride.FrameInfo != null ? viewContextOverride.FrameInfo.Text : null;
			AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.OpenView, null, null, ViewName, title, data);
		}
	}

	public static class DomainProvider
	{
		public static T ResolvePresenter<T>() where T : PresenterBase
		{
			return ResolvePresenter<T>(null, null, null, FrameType.Main);
		}

		public static T ResolvePresenter<T>(DataSource ds, IOutcomeIdentifier outcomeId) where T : PresenterBase
		{
			return ResolvePresenter<T>(ds, null, outcomeId, FrameType.Main);
		}

		public static T ResolvePresenter<T>(DataSource ds, IOutcomeIdentifier outcomeId, FrameType frameType) where T : PresenterBase
		{
			return ResolvePresenter<T>(ds, null, outcomeId, frameType);
		}

		public static T ResolvePresenter<T>(DataSource ds, FrameType frameType) where T : PresenterBase
		{
			return ResolvePresenter<T>(ds, null, null, frameType);
		}

		public static T ResolvePresenter<T>(DataSource ds, string modelId, IOutcomeIdentifier outcomeId) where T : PresenterBase
		{
			return ResolvePresenter<T>(ds, modelId, outcomeId, FrameType.Main);
		}

		public static T ResolvePresenter<T>(DataSource ds, string modelId, IOutcomeIdentifier outcomeId, FrameType frameType) where T : PresenterBase
		{
			return (T)ResolvePresenter(typeof(T), ds, modelId, outcomeId, frameType);
		}

		/// <summary>
		/// Открывает представление по умолчанию рабочего места (презентер по имени типа)
		/// </summary>
		public static void OpenDefaultView(ContainerViewInfo view)
		{
			var outcomeId = view.ViewID == null ? null : view.ViewID.OutcomeID;
			ResolvePresenter(Type.GetType(view.PresenterTypeName, true), null, null, outcomeId, FrameType.Main).BeginOpen();
		}

		public static PresenterBase ResolvePresenter(Type presenterType, DataSource ds, string modelId, IOutcomeIdentifier outcomeId, FrameType frameType)
		{
			var presenter = (PresenterBase)Activator.CreateInstance(presenterType);
			presenter.DataSource = ds ?? ApplicationContext.Current.MainDataSource;
			presenter.ModelId = modelId;
			presenter.OutcomeID = outcomeId;
			presenter.FrameType = frameType;
			return presenter;
		}
	}
}
