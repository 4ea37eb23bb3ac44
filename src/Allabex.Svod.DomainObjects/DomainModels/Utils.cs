using System;
using Allabex.Core.Data;
using Allabex.Svod.Utils;

namespace Allabex.Svod.DomainModels.Utils
{
    public static class SvodStatistics
    {
        public static void SendStatistics() { }
        public static void SaveStatistics(DataSource data, string statdata) { }
    }
    public static class HeatModel
    {
        public static string ExecuteProcedure(DataSource data, string procedureName, string parameters) { return null; }
    }
    public static class FormPackageModel
    {
        public static object GetUserPackage(DataSource data, string version) { return null; }
    }
    public static class LicenseHelper
    {
        /// <summary>
        /// Активация подписью: ключа лицензии нет, подпись не принимается
        /// </summary>
        public static string ActivateSignature(DataSource dataSource, string signature)
        {
            return "Подпись не принята: ключ лицензии отсутствует";
        }

        /// <summary>
        /// Состояние активации комплекса
        /// </summary>
        public static string CheckActivate(DataSource dataSource)
        {
            return SvodApplication.LicenseInfo == null ? "Комплекс не активирован" : "Комплекс активирован";
        }
    }
}
