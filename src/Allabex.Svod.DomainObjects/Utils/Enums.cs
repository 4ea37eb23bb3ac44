using System;

namespace Allabex.Svod.Utils.Enums
{
    public enum DatabaseType { Distrib }
    public enum ReportNoteTypes { NewReport }
    public enum SaveFormChildExportMode { DoNotExport, NotNeeded }
}
