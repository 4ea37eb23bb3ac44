/*
 * Enums for database kind, report note type and child export mode.
 */
using System;

namespace Allabex.Svod.Utils.Enums
{
	public enum DatabaseType { Central, Distrib }
	public enum ReportNoteTypes { NewReport }
	public enum SaveFormChildExportMode { DoNotExport, NotNeeded }
}
