/*
 * xUnit builds a new instance for each test, so each test gets a fresh login role, users row, form
 * and organization keyed by its own id. It then posts to a client service as that login and checks
 * the reply and the stored rows.
 */
using System;
using Allabex.Core.Security;
using Npgsql;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class ClientTests
	{
		/// <summary>
		/// The database listens one port above the site, so a site on 8080 gives 8081.
		/// </summary>
		private static readonly int m_pg = new Uri(Site.Url).Port + 1;
		/// <summary>
		/// The c prefix makes the id start with a letter, as an unquoted role name needs.
		/// </summary>
		private readonly string m_id = "c" + Guid.NewGuid().ToString("N");

		public ClientTests() => Sql($"create role {m_id} login password 'p' in role svod_users; insert into users (login) values ('{m_id}');"
			+ $"insert into forms values (default, '{m_id}', 'F', 900); insert into organizations values (default, '{m_id}', 'O')");

		private static string Sql(string sql)
		{
			using (var cn = new NpgsqlConnection($"Host=127.0.0.1;Port={m_pg};Database=svod;Username=svod_service;Password=svod_service"))
			{
				cn.Open();
				return Convert.ToString(new NpgsqlCommand(sql, cn).ExecuteScalar());
			}
		}

		private string Cell() => Sql($"select value from saved_form_cells where row_code = '{m_id}'");

		private string Post(string service, params string[] args) => Site.Post($"Services/{service}.asmx?user={m_id}&password=p", args);

		[Fact]
		public void ExcelClientSaves()
		{
			var a = Post("ExcelClient", "receivedData", $"{m_id};{m_id};3;1;2026CHR(10){m_id};1;100CHR(10)020;1;50CHR(10)X;{m_id};3;1;2026CHR(10){m_id};{m_id};3;I;2026");
			Assert.Contains("4: отклонена: форма X", a);
			Assert.Contains("5: отклонена: неверный формат", a);
			Assert.Equal("100", Cell());
		}

		[Fact]
		public void ExcelClient2Saves()
		{
			Post("ExcelClient2", "dbServer", $"127.0.0.1:{m_pg}", "dbName", "svod", "receivedData", $"{m_id};{m_id};1;1;2026CHR(10){m_id};2;7");
			Assert.Equal("7", Cell());
		}

		[Fact]
		public void UpdateStores()
		{
			Assert.Equal("ok", Post("Update", "data", "s1"));
			Assert.Equal("s1", Sql($"select data from client_statistics where login = '{m_id}'"));
		}

		[Fact]
		public void PackageNewer()
		{
			Assert.Contains($"{m_id}\" name=\"F\" version=\"900", Post("Package", "data", "899"));
			// Version 899 is older than the form's 900, so the form is listed; 900 gives no newer
			// form.
			Assert.DoesNotContain(m_id, Post("Package", "data", "900"));
		}

		[Fact]
		public void HeatStores()
		{
			Assert.StartsWith("Данные приняты", Post("Heat", "procedureName", "SaveData", "parameters", "h1"));
			Assert.Equal("h1", Sql($"select parameters from heat_data where login = '{m_id}'"));
		}

		[Fact]
		public void HeatUnregistered()
		{
			Sql($"delete from users where login = '{m_id}'");
			Assert.Contains("не зарегистрирован", Post("Heat", "procedureName", "SaveData", "parameters", "h"));
		}

		[Fact]
		public void StatisticsDecrypts()
		{
			Assert.Contains("near \"IF\"", Post("Statistics", "data", CryptoManager.Encrypt("{appUri:'u',rootNode:'r'}")));
		}
	}
}
