namespace Allabex.Svod.Web.Services {
	using System;

	using Allabex.Core.Diag;
	using Allabex.Core.Utils;
	using Allabex.Core.Localization;
	
	[Serializable]
	public enum QueueStatuses {
		NotStarted = 0,
		InProgress = 1,
		Finished = 2,
		Failed = 3
	}
}
