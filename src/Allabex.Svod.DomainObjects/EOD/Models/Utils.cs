/*
 * Loads an exchange-format XML report into the database and writes the result to a text protocol
 * instead of throwing. Three public overloads normalise their arguments and forward to Import.
 * Import checks the login, reads the form, organization, budget and period from the root
 * attributes, then creates a saved_forms version or updates the latest one. It then upserts the
 * cells, optionally computes or checks control ratios, and sets the report status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Allabex.Core.Collections;
using Allabex.Core.Data;
using Allabex.Svod.DomainModels.Abstract;
using Newtonsoft.Json;

namespace Allabex.Svod.EOD.Models.Utils
{
	/// <summary>
	/// Результат загрузки отчета: протокол
	/// </summary>
	public class ImportResult
	{
		public StringBuilder Protocol { get; } = new StringBuilder();
	}

	/// <summary>
	/// Загрузка отчета в формате обмена (XML) в основную БД
	/// </summary>
	public static class ImportHelper
	{
		/// <summary>
		/// Загрузка с подписями (Reports)
		/// </summary>
		public static ImportResult ImportAndGetProtocol(DataSource dataSource, string data, bool checkks, List<SerializableDictionary<string>> signdata, int newVersion, bool readyStatus, bool calc, string tempPath, string srcDescription)
		{
			// A null signdata gives null signatures: a new report stores NULL, and an existing
			// report keeps its old value.
			return Import(dataSource, data, null, null, signdata == null ? null : JsonConvert.SerializeObject(signdata), checkks, newVersion, readyStatus, calc, tempPath, srcDescription, null);
		}

		/// <summary>
		/// Загрузка из 1С: организация по ИНН и ОКТМО
		/// </summary>
		public static ImportResult ImportAndGetProtocol(DataSource dataSource, string data, string inn, string oktmo, string signature, bool checkks, int newVersion, bool readyStatus, bool calc, string tempPath, string srcDescription1, string srcDescription2, string srcDescription3, Allabex.Core.Tasks.TaskState state)
		{
			// The three description parts are joined with no separator, and null parts become
			// empty strings.
			return Import(dataSource, data, inn, oktmo, signature, checkks, newVersion, readyStatus, calc, tempPath, srcDescription1 + srcDescription2 + srcDescription3, null);
		}

		/// <summary>
		/// Загрузка с описанием источника; действие {"status": n} ставит отчету статус n
		/// </summary>
		public static ImportResult ImportAndGetProtocol(DataSource dataSource, string data, string signature, string tempPath, SerializableDictionary<string> srcDescription, SerializableDictionary<string> reportActions)
		{
			object status = null;
			// status stays null when reportActions is null or has no "status" key. The value is
			// converted with Convert.ToInt32 later, so "2" also works.
			reportActions?.TryGetValue("status", out status);
			// This overload never calculates or checks, and newVersion 0 means the latest existing
			// version is updated.
			return Import(dataSource, data, null, null, signature, false, 0, false, false, tempPath, srcDescription == null ? null : JsonConvert.SerializeObject(srcDescription), status);
		}

		private static ImportResult Import(DataSource ds, string data, string inn, string oktmo, string signatures, bool checkks, int newVersion, bool readyStatus, bool calc, string tempPath, string srcDescription, object status)
		{
			var result = new ImportResult();
			var protocol = result.Protocol;
			// If the login fails, the protocol holds only that message.
			if (!EodHelper.CheckUserLink(ds, out var message))
			{
				protocol.AppendLine(message);
				return result;
			}
			try
			{
				// The XML goes through a uniquely named temporary file, which is deleted even when
				// Load throws. A null data value leaves the file empty, so Load fails and the
				// catch handles it.
				var path = Path.Combine(tempPath, Guid.NewGuid() + ".xml");
				File.WriteAllText(path, data ?? "");
				var document = new XmlDocument();
				try
				{
					document.Load(path);
				}
				finally
				{
					File.Delete(path);
				}
				// GetAttribute returns "" for a missing attribute, which the checks below rely on.
				Func<string, string> attr = document.DocumentElement.GetAttribute;
				var form = DbHelper.Scalar(ds, "select link from forms where code = @p0", attr("form"));
				if (form == null)
				{
					protocol.AppendLine("Ошибка: не найдена форма " + attr("form"));
				}
				var organizationName = string.IsNullOrEmpty(inn) ? attr("organization") : string.Format("ИНН {0} ОКТМО {1}", inn, oktmo);
				// With an empty inn, the organization is matched by the code attribute. Otherwise
				// it is matched by INN, and also by OKTMO when one is given.
				var organization = DbHelper.Scalar(ds, "select link from organizations where case when @p0 = '' then code = @p2 else inn = @p0 and (@p1 = '' or oktmo = @p1) end", inn ?? "", oktmo ?? "", attr("organization"));
				if (organization == null)
				{
					protocol.AppendLine("Ошибка: не найдена организация " + organizationName);
				}
				// An empty budget becomes 0. This matches coalesce(link_budget, 0) and is stored
				// as NULL through nullif.
				var budget = attr("budget") == "" ? (object)0 : DbHelper.Scalar(ds, "select link from budgets where code = @p0", attr("budget"));
				if (budget == null)
				{
					protocol.AppendLine("Ошибка: не найден бюджет " + attr("budget"));
				}
				// The non-short-circuit | runs all three TryParse calls, so every period variable
				// is assigned before it is used below.
				if (!int.TryParse(attr("periodType"), out var periodType) | !int.TryParse(attr("periodNumber"), out var periodNumber) | !int.TryParse(attr("year"), out var year))
				{
					protocol.AppendLine("Ошибка: не указан период");
				}
				// All lookup errors are collected before returning, so one protocol lists every
				// missing item.
				if (protocol.Length > 0)
				{
					return result;
				}
				protocol.AppendLine(string.Format("Отчет {0}, организация {1}, период {2}-{3}-{4}", attr("form"), organizationName, periodType, periodNumber, year));
				var existing = DbHelper.Table(ds, @"select link, version, exchange_guid from saved_forms where link_form = @p0 and link_organization = @p1
and coalesce(link_budget, 0) = @p2 and period_type = @p3 and period_number = @p4 and year = @p5 order by version desc limit 1",
					form, organization, budget, periodType, periodNumber, year).Rows.Cast<DataRow>().FirstOrDefault();
				// The GUID comes from the attribute first, then from the existing report, then a
				// new one is made. A malformed GUID throws and ends in the catch.
				var guid = attr("guid") != "" ? Guid.Parse(attr("guid")) : existing?["exchange_guid"] as Guid? ?? Guid.NewGuid();
				int link;
				// A positive newVersion forces a new version: an existing version 3 becomes 4.
				if (existing == null || newVersion > 0)
				{
					var version = existing == null ? 1 : (int)existing["version"] + 1;
					link = (int)DbHelper.Scalar(ds, @"insert into saved_forms (link_form, link_organization, link_budget, period_type, period_number, year, version, exchange_guid, link_user, src_description, signatures)
values (@p0, @p1, nullif(@p2, 0), @p3, @p4, @p5, @p6, @p7, (select link from users where login = current_user), nullif(@p8, ''), nullif(@p9, '')) returning link",
						form, organization, budget, periodType, periodNumber, year, version, guid, srcDescription, signatures);
					message = version == 1 ? "Отчет создан" : "Создана новая версия " + version;
				}
				else
				{
					link = (int)existing["link"];
					// An empty description or empty signatures leave the stored value unchanged.
					DbHelper.Execute(ds, "update saved_forms set exchange_guid = @p1, src_description = coalesce(nullif(@p2, ''), src_description), signatures = coalesce(nullif(@p3, ''), signatures) where link = @p0",
						link, guid, srcDescription, signatures);
					message = "Отчет обновлен, версия " + existing["version"];
				}
				// A duplicate row/column pair makes ToDictionary throw. This reaches the catch
				// after saved_forms has already been written.
				var cells = document.GetElementsByTagName("cell").Cast<XmlElement>().ToDictionary(c => c.GetAttribute("row") + ":" + c.GetAttribute("column"), c => c.InnerText.Trim());
				SaveCells(ds, link, cells);
				protocol.AppendLine(message + ", ячеек: " + cells.Count);
				if (calc || checkks)
				{
					// All of the report's cells are reloaded, so ratios also see values stored by
					// earlier imports.
					cells = DbHelper.Table(ds, "select row_code || ':' || column_code, value from saved_form_cells where link_saved_form = @p0", link)
						.Rows.Cast<DataRow>().ToDictionary(r => (string)r[0], r => r[1] as string);
					var totals = new Dictionary<string, string>();
					var broken = false;
					// Ratios run in link order. With calc, each total is written back into cells,
					// so a later ratio that sums it uses the new value. For example, terms "1:1"
					// and "2:1" with values 5 and 7 give 12.
					foreach (DataRow ratio in DbHelper.Table(ds, "select name, row_code || ':' || column_code, terms from control_ratios where link_form = @p0 order by link", form).Rows)
					{
						var cell = (string)ratio[1];
						var terms = (string[])ratio[2];
						var sum = terms.Sum(t => Value(cells, t));
						if (calc)
						{
							// With calc set, no checking is done, and totals overwrite the
							// existing values.
							cells[cell] = totals[cell] = sum.ToString(CultureInfo.InvariantCulture);
							protocol.AppendLine(string.Format("Рассчитан итог {0} = {1}", cell, sum));
						}
						else if (Value(cells, cell) != sum)
						{
							broken = true;
							protocol.AppendLine(string.Format("Нарушено контрольное соотношение \"{0}\": {1} = {2}, сумма {3} = {4}", ratio[0], cell, Value(cells, cell), string.Join(" + ", terms), sum));
						}
					}
					// When only checking, totals is empty and nothing is inserted.
					SaveCells(ds, link, totals);
					if (broken && readyStatus)
					{
						protocol.AppendLine("Отчет не принят: нарушены контрольные соотношения");
						readyStatus = false;
					}
				}
				// readyStatus forces status 3 and overrides any status taken from the actions.
				status = readyStatus ? 3 : status;
				if (status != null)
				{
					protocol.AppendLine("Статус отчета: " + DbHelper.Scalar(ds, "update saved_forms set status = @p1 where link = @p0 returning (select name from saved_form_statuses where link = @p1)", link, Convert.ToInt32(status)));
				}
				protocol.AppendLine("GUID отчета: " + guid);
			}
			catch (Exception ex)
			{
				// Writes made before the exception remain in the database.
				protocol.AppendLine("Ошибка: " + ex.Message);
			}
			return result;
		}

		private static void SaveCells(DataSource ds, int link, Dictionary<string, string> cells)
		{
			// Keys are split by split_part, so "10:3" gives row "10" and column "3". unnest pairs
			// the keys and values by position.
			DbHelper.Execute(ds, @"insert into saved_form_cells select @p0, split_part(k, ':', 1), split_part(k, ':', 2), v from unnest(@p1::text[], @p2::text[]) t(k, v)
on conflict (link_saved_form, row_code, column_code) do update set value = excluded.value", link, cells.Keys.ToArray(), cells.Values.ToArray());
		}

		private static decimal Value(Dictionary<string, string> cells, string cell)
		{
			// The comma is replaced, so "1,5" gives 1.5. A missing, null or non-numeric value
			// gives 0.
			return cells.TryGetValue(cell, out var value) && decimal.TryParse((value ?? "").Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var result) ? result : 0;
		}
	}

	public static class EodHelper
	{
		/// <summary>
		/// Вход пользователя и его связь с комплексом; false - с сообщением в error
		/// </summary>
		public static bool CheckUserLink(DataSource dataSource, out string error)
		{
			try
			{
				// A link of 0 means the login is not registered. An exception while opening the
				// connection is reported as a bad user name or password.
				error = LoadDataModel2.GetUserLink(null, dataSource) > 0 ? null : "Пользователь не зарегистрирован в комплексе";
			}
			catch (Exception)
			{
				error = "Не удалось распознать указанную комбинацию имени пользователя и пароля";
			}
			return error == null;
		}
	}
}
