namespace Allabex.Svod.DomainPresenters.Tasks
{
	/// <summary>
	/// Ответ сервиса ЕГРЮЛ: сведения об организации или ошибка сервиса
	/// </summary>
	public class EgrulAnswer
	{
		public string Inn { get; set; }

		public string Kpp { get; set; }

		public string Ogrn { get; set; }

		public string Name { get; set; }

		public string Address { get; set; }

		public string Director { get; set; }

		public string Error { get; set; }
	}
}
