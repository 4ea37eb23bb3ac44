using System.Collections.Generic;
using Allabex.Svod.DomainModels;
using System.Linq;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Очередь экспорта форм
    /// </summary>
    [System.Serializable]
    public class AsyncExportQueue
    {
        /// <summary>
        /// Идентификатор/ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Статусы очереди
        /// </summary>
        public QueueStatuses QueueStatus { get; set; }
        /// <summary>
        /// Источники данных для работы в очереди
        /// </summary>
        public SvodDataSourcesMap DataSourcesMap { get; set; }
        /// <summary>
        /// Признак, что все задачи выполнены
        /// </summary>
        public bool AllJobsComplete
        {
            // A null job list counts as all complete, so a queue with no jobs reads as finished.
            get
            {
                if (Jobs != null)
                {
                    return Jobs.All(j => j.Completed);
                }
                return true;
            }
        }
        /// <summary>
        /// Статус очереди для отображения пользователю
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Список задач для работы в очереди
        /// </summary>
        public List<AsyncExportJob> Jobs { get; set; }
        /// <summary>
        /// Получить следующую необработанную задачу очереди
        /// </summary>
        /// <returns></returns>
        public AsyncExportJob GetNextJob()
        {
            // Jobs are taken in list order. Returns null once every job is completed or the list
            // is null, which is the signal to stop.
            if (Jobs != null)
            {
                return Jobs.FirstOrDefault(j => !j.Completed);
            }
            return null;
        }
    }
}
