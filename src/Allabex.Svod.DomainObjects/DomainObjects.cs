/*
 * Holds the reporting period value and the connection factory for the PostgreSQL main database.
 */
using System;
using System.Data.Common;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;
using Npgsql;

namespace Allabex.Svod.DomainObjects
{
	/// <summary>
	/// Отчетный период: тип (1 - год, 2 - полугодие, 3 - квартал, 4 - месяц), номер в году и год
	/// </summary>
	[Serializable]
	public class Period
	{
		/// <summary>
		/// Indexed by PeriodType, so valid types are 1 to 4; slot 0 is an empty placeholder.
		/// </summary>
		private static readonly string[] m_typeNames = { string.Empty, "год", "полугодие", "квартал", "месяц" };

		public Period(byte periodType, int periodNumber, int year)
		{
			PeriodType = periodType;
			PeriodNumber = periodNumber;
			Year = year;
		}

		public byte PeriodType { get; private set; }
		public int PeriodNumber { get; private set; }
		public int Year { get; private set; }

		public string PeriodFullName
		{
			get
			{
				// Type 3, number 2 gives "2 квартал <year> года", while a yearly period shows only
				// the year followed by год.
				return PeriodType == 1
					? string.Format("{0} год", Year)
					: string.Format("{0} {1} {2} года", PeriodNumber, m_typeNames[PeriodType], Year);
			}
		}
	}

	/// <summary>
	/// Доступ к основной БД комплекса в PostgreSQL (Npgsql)
	/// </summary>
	public class SvodPostgreSQLAccess : DbAccess
	{
		public override DataSourceTypes DataSourceType { get { return DataSourceTypes.PostgreSQL; } }

		public override DbConnection CreateConnection(ConnectionSettings settings)
		{
			// The first part becomes Host and the second is parsed as Port with int.Parse, which
			// throws on non-numeric text; 5432 is the standard PostgreSQL port.
			var server = SplitServer(settings.Server, "5432");
			// Pooling is off, so every opened connection starts its own physical session.
			return new NpgsqlConnection(new NpgsqlConnectionStringBuilder
			{
				Host = server[0], Port = int.Parse(server[1]), Database = settings.DataBase,
				Username = settings.UserName, Password = settings.Password, Pooling = false
			}.ConnectionString);
		}
	}
}
