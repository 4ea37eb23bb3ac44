/*
 * Lists the dictionary cache held by LoadDataModel2. Each row gives a cached entry's key and the
 * row count of its table, read from memory when the model loads its data.
 */
using System;
using System.Data;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Abstract;

namespace Allabex.Svod.DomainPresenters.Presenters.Dictionary.Cache
{
	public class DictionaryCachePresenter : PresenterBase
	{
		protected override Type ModelType => typeof(DictionaryCacheModel);
	}

	public class DictionaryCacheModel : SimpleModelBase
	{
		public override void GetData()
		{
			var table = new DataTable();
			table.Columns.Add("NAME");
			table.Columns.Add("ROWS");
			foreach (var pair in LoadDataModel2.DictCache)
				table.Rows.Add(pair.Key, pair.Value.Rows.Count);
			(Data = new DataSet()).Tables.Add(table);
		}
	}
}
